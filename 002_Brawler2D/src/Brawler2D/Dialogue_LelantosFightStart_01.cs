/*
 * Queues one left-side line, passing a single sprite with the name key in fourth position, and
 * then displays the dialogue screen for the host controller index.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_LelantosFightStart_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_1", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
