/*
 * Queues one right-side line followed by four left-side lines and then displays the dialogue
 * screen for the host controller index. The right sprite is passed unchanged in every later call,
 * and the left sprite changes only for the last line.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_SeeingKeyWall_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_SEEING_KEY_WALL_1", 0, true);
            // From here on, each left-side call passes five strings, with the name key fourth and
            // the fifth empty. The next two calls repeat these arguments exactly.
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SEEING_KEY_WALL_2", 0, true);
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SEEING_KEY_WALL_3", 0, true);
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SEEING_KEY_WALL_4", 0, true);
            diaScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SEEING_KEY_WALL_5", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
