/*
 * Queues three shopkeep tutorial lines: two left-side tank lines with stern and then umm
 * portraits, and a final right-side line. Every Add call is preceded by its own SetPortraits call.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Shopkeep_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();
            DS.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_SHOPKEEP_1", 0.0f);
            DS.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_SHOPKEEP_2", 0.0f);
            // Clearing all six slots means the closing right-side line is added with no portrait
            // and no name.
            DS.SetPortraits("", "", "", "", "", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_SHOPKEEP_3", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
