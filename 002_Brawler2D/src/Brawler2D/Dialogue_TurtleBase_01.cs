/*
 * Sets up a three-line scene on the dialogue screen, with one left line followed by two right
 * lines, and shows it for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_TurtleBase_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            dScreen.ClearAllDialogue();

            dScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_1", 0, true);

            dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_2", 0, true);

            // Only the right sprite differs from the previous call, so the two right-side lines
            // are paired with different sprites.
            dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_3", 0, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
