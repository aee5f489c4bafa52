/*
 * Clears the ScreenManager's dialogue screen and adds two right-side lines after identical
 * SetPortraits calls. It displays the screen for the host controller once both lines are queued.
 * The left and centre slots are empty strings throughout.
 */
namespace Brawler2D
{
    public class Dialogue_StyxTrap_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_TRAP_1");

            dialogueScreen.SetPortraits("", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_TRAP_2");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
