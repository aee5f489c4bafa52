/*
 * Queues two right-side lines from the same speaker, with a sprite change between them, and then
 * displays the dialogue screen for the host controller index.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_LelantosShootFast_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("", "Portrait_ScorpionSurprise_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SHOOT_FAST_1", 0, true);
            // This call has the same shape as the previous SetPortraits call; only the right
            // sprite argument changes.
            diaScreen.SetPortraits("", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SHOOT_FAST_2", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
