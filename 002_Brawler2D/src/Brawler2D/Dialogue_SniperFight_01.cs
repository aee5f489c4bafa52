/*
 * Queues a left line and a right reply and then displays the dialogue screen for the host
 * controller index.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_SniperFight_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SNIPER_FIGHT_1", 0, true);
            // The left sprite is repeated next to a right sprite, and the right name key differs
            // from the left one used in the previous call.
            diaScreen.SetPortraits("Portrait_SniperAim_Sprite", "Portrait_Sniper_Sprite", "", "", "LOC_ID_NAME_SNIPER_B_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_SNIPER_FIGHT_2", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
