/*
 * Clears the dialogue screen, empties all six portrait slots, queues one right-side tweaks
 * tutorial line, then shows the screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_GameTweaks_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            DS.SetPortraits("", "", "", "", "", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_GAME_TWEAKS_1", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
