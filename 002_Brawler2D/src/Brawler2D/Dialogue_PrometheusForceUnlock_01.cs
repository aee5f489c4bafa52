/*
 * Clears the shared dialogue screen and queues one left-side line, with a tank portrait and the
 * tank name key in the fourth slot, then displays the screen for the host controller.
 */
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class Dialogue_PrometheusForceUnlock_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();
            DS.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_FORCE_UNLOCK_1", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
