/*
 * Builds a four-line exchange on the dialogue screen and shows it. The screen is fetched, cleared,
 * filled by alternating SetPortraits and Add calls, and then displayed for the host controller
 * index. The speakers alternate left, right, left, right.
 */
using System;

namespace Brawler2D
{   
    public class Dialogue_DesertMessageSystem_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_MESSAGE_SYSTEM_1", 0, true);
            // Right-side lines here pass five strings with the name key fifth, and left-side lines
            // pass four with it fourth. The left sprite is passed again alongside the new right
            // one.
            diaScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_DESERT_MESSAGE_SYSTEM_2", 0, true);
            diaScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_FIGHTER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_MESSAGE_SYSTEM_3", 0, true);
            diaScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_DESERT_MESSAGE_SYSTEM_4", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
