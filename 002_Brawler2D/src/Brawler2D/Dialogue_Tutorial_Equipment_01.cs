/*
 * Queues either three right-side lines or one, depending on the active players, then shows the
 * dialogue screen for the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Equipment_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();

            bool godMode = false;
            // The loop scans only the first activePlayerArray_count entries and stops at the first
            // player who is both host and has skillTreeUnlocked set. If no player qualifies,
            // godMode stays false.
            for (int i = 0; i < game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj p = game.PlayerManager.activePlayerArray[i];
                if (p.isHost && p.skillTreeUnlocked)
                {
                    godMode = true;
                    break;
                }
            }

            if (godMode)
            {
                dialogue.SetPortraits("", "Portrait_Shopkeep_Sprite", "", "", "LOC_ID_NAME_SHOPKEEP_1", "");
                dialogue.AddRightDialogue("LOC_ID_TUTORIAL_EQUIPMENT_1", 0, true);
                dialogue.SetPortraits("", "Portrait_Shopkeep_Sprite", "", "", "LOC_ID_NAME_SHOPKEEP_1", "");
                dialogue.AddRightDialogue("LOC_ID_TUTORIAL_EQUIPMENT_2", 0, true);
            }

            // This line is added in both cases; for example, with no qualifying player the queue
            // holds only this one line.
            dialogue.SetPortraits("", "", "", "","","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_EQUIPMENT_3", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
