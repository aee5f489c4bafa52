/*
 * Clears the ScreenManager's dialogue screen, queues a single right-side line with its portrait
 * and name key, and displays the screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_FartLaugh_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_B_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FART_LAUGH_1");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
