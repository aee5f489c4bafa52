/*
 * Clears the dialogue screen and queues a single left-side line, with a fighter portrait and the
 * fighter name key in the fourth slot, then shows the screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_PrometheusForceTalk_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();
            DS.SetPortraits("Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_FORCE_TALK_1", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
