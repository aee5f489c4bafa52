/*
 * Queues two left-side lines from Tank and a right-side reply from the Fighter, then opens the
 * dialogue screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_NexusForestExit_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            //Get Portraits
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_NEXUS_FOREST_EXIT_1", 0);
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_NEXUS_FOREST_EXIT_2", 0);
            // Tank's sprite stays in the first slot for the Fighter's reply, while the name moves
            // to the fifth slot to match the right-side call below.
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_NEXUS_FOREST_EXIT_3", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
