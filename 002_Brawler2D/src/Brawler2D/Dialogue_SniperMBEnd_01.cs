/*
 * Queues a right line and then a left reply, keeping the right portrait in place for the reply,
 * and shows the dialogue screen to the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_SniperMBEnd_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "Portrait_SniperMBSmall_Sprite", "", "","LOC_ID_NAME_SNIPER_MB_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_SNIPER_MB_END_1", 0, true);
            // The name key moves to the fourth argument to go with AddLeftDialogue.
            dialogue.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_SniperMBSmall_Sprite", "", "LOC_ID_NAME_SNIPER_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_SNIPER_MB_END_2", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
