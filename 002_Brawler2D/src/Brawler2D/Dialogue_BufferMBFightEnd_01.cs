/*
 * Queues a closing exchange on the ScreenManager's dialogue screen: one line from the right-hand
 * speaker, then a reply from the left-hand speaker. The screen is shown to the host controller
 * only after both lines are added.
 */
namespace Brawler2D
{
    public class Dialogue_BufferMBFightEnd_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_BufferMB_Sprite", "", "", "LOC_ID_NAME_BUFFER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_BUFFERMB_FIGHT_END_1");

            // The right sprite from the first line is passed again here, while the name key moves
            // to the fourth slot to go with the left-hand line.
            dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_BufferMB_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_BUFFERMB_FIGHT_END_2");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
