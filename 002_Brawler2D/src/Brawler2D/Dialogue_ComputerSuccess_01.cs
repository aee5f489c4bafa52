/*
 * Shows one centred message from the computer. It sets the dialogue screen's addClouds flag,
 * clears the screen, queues one line with a container portrait and the computer name key, then
 * displays the screen for the host controller.
 */
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class Dialogue_ComputerSuccess_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.addClouds = true;

            DS.ClearAllDialogue();

            DS.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_COMPUTER_1");
            DS.AddCentreDialogue("LOC_ID_SIGN_COMPUTER_SUCCESS_1", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
