/*
 * Queues a three-line exchange (right, left, right) on the dialogue screen and then displays it
 * for the host controller index. Each line is preceded by its own SetPortraits call.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_LelantosCallsHelp_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_CALLS_HELP_1", 0, true);

            // For this left-side line the name key moves to the fourth argument and the fifth is
            // empty. This is the reverse of the right-side calls around it.
            diaScreen.SetPortraits("Portrait_ShieldKnight_Sprite", "Portrait_ScorpionMad_Sprite", "", "LOC_ID_NAME_SHIELDKNIGHT_A_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_CALLS_HELP_2", 0, true);

            diaScreen.SetPortraits("Portrait_ShieldKnight_Sprite", "Portrait_ScorpionSad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_CALLS_HELP_3", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
