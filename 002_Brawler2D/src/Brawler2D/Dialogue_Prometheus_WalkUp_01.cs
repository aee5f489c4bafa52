
/*
 * Queues one left-side Tank line, with no right portrait, on the shared dialogue screen and shows
 * that screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_Prometheus_WalkUp_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            //line 1
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            // The name key in the fourth slot matches the AddLeftDialogue call below.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_WALKUP_1", 0f, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
