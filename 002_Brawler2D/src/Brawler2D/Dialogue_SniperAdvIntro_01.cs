/*
 * Queues two right-side lines for one speaker, using identical SetPortraits arguments, and then
 * displays the dialogue screen for the host controller index.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_SniperAdvIntro_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("", "Portrait_Sniper_Sprite", "", "", "LOC_ID_NAME_SNIPER_A_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_SNIPER_ADV_INTRO_1", 0, true);
            // The arguments match the previous call exactly; they are passed again before the
            // second line as well.
            diaScreen.SetPortraits("", "Portrait_Sniper_Sprite", "", "", "LOC_ID_NAME_SNIPER_A_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_SNIPER_ADV_INTRO_2", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
