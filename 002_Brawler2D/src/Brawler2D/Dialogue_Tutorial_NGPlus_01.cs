/*
 * Queues one tutorial line on the right side of the dialogue screen with empty portraits, then
 * opens that screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_NGPlus_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            DS.SetPortraits("", "", "", "", "", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_1", 0.0f);

            // The screen is shown only after its content is set.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
