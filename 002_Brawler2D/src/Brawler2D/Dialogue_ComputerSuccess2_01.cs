/*
 * Shows one centred line from the computer speaker on the shared dialogue screen, with addClouds
 * set, whenever RunDialogue is called for a given host controller.
 */
namespace Brawler2D
{
    public class Dialogue_ComputerSuccess2_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen ds = game.ScreenManager.getDialogueScreen();

            ds.addClouds = true;
            ds.ClearAllDialogue();
            ds.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_COMPUTER_1");
            ds.AddCentreDialogue("LOC_ID_SIGN_COMPUTER_SUCCESS2_1", 0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
