/*
 * Builds a five-line exchange between two speakers on the dialogue screen, then shows it for the
 * host controller. RunDialogue clears the screen and pairs each SetPortraits call with one Add
 * call. It displays the screen only after every line is queued.
 */
namespace Brawler2D
{
    public class Dialogue_FirstRobot_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            // Clearing first means the sequence below starts empty rather than adding to lines
            // already held by the screen.
            dScreen.ClearAllDialogue();

            dScreen.SetPortraits("Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_ROBOT_1", 0, true);

            dScreen.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_ROBOT_2", 0, true);

            dScreen.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_TankUmm_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_ROBOT_3", 0, true);

            dScreen.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_TankUmm_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_ROBOT_4", 0, true);

            dScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_TankUmm_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_ROBOT_5", 0, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
