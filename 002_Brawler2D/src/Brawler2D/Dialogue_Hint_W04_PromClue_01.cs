/*
 * Loads a single W04 hint line, with a thinking portrait and the peddler name key, into the screen
 * manager's dialogue screen.
 */
using Microsoft.Xna.Framework;


namespace Brawler2D
{
    public class Dialogue_Hint_W04_PromClue_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            // The screen is cleared before any portraits or lines are set on it.
            DS.ClearAllDialogue();
            DS.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_HINT_W04_CLUE_01_1", 0.0f);

            // Shown only after it is filled, for the caller's host controller.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
