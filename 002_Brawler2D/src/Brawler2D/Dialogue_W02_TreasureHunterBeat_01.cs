/*
 * Queues a single left-side line with one portrait and its name, then shows the dialogue screen
 * for the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_W02_TreasureHunterBeat_01 :IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            // Clearing first ensures only this line is queued.
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_W02_TREASURE_BEAT_1", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
