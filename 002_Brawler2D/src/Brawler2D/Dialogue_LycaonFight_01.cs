/*
 * Queues three lines (two left-side, then one right-side) and then displays the dialogue screen
 * for the host controller index.
 */
using System;

namespace Brawler2D
{   
    public class Dialogue_LycaonFight_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            // This first call passes only four strings, so no right sprite or right name is given
            // yet.
            diaScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAON_FIGHT_1", 0, true);
            // Both name keys are filled here even though the line that follows is still a
            // left-side line.
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Lycaon_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_LYCAON_B_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAON_FIGHT_2", 0, true);
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Lycaon_Sprite", "", "", "LOC_ID_NAME_LYCAON_B_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LYCAON_FIGHT_3", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
