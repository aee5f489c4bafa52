/*
 * Adds two right-side lines from one speaker, with no left portrait, and then displays the
 * dialogue screen for the host controller index.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_HexxerIntro_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("", "Portrait_Hexxer_Sprite", "", "", "LOC_ID_NAME_HEXXER_B_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXER_INTRO_1", 0, true);
            // The same portrait and name arguments are passed again before the second line, not
            // left over from the first call.
            diaScreen.SetPortraits("", "Portrait_Hexxer_Sprite", "", "", "LOC_ID_NAME_HEXXER_B_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXER_INTRO_2", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
