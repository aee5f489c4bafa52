/*
 * Adds note two on the centre slot when the stage name is "Clue", "Note" or "All". It then resets
 * the second clue skill to level 0 for each of the first activePlayerArray_count active players.
 * Both steps require a host player; without one, the screen still opens but this code adds nothing
 * to it.
 */
namespace Brawler2D
{
    public class Dialogue_W05_Monolith_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            // The clouds flag is set before the clear and before the screen is displayed.
            diaScreen.addClouds = true;
            diaScreen.ClearAllDialogue();

            PlayerObj playerObj = game.PlayerManager.hostPlayer;
            if (playerObj != null)
            {
                // Any other stage name adds no line, but the skill reset below still runs.
                switch (stageName)
                {
                    case "Clue":
                    case "Note":
                    case "All":
                        diaScreen.SetPortraits("", "", "UI_PromFull_W05_Note_02_Container", "", "", "LOC_ID_NAME_NOTE_1");
                        diaScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W05_CLUE_2", 0);
                        break;
                    default:
                        break;
                }

                PlayerManager playerManager = playerObj.game.PlayerManager;
                int num = playerManager.activePlayerArray_count;
                for (int i = 0; i < num; i++)
                {
                    playerManager.activePlayerArray[i].SetSkillLevel(SkillType.W05_PromClue_02, 0);
                }
            }

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
