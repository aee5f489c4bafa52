/*
 * Queues a three-line scene that goes left, right, left on the dialogue screen, then displays it
 * for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_MineIntruder_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            dScreen.ClearAllDialogue();

            dScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER_1", 0, true);

            // The name key is the fifth argument when the right side speaks and the fourth when
            // the left side speaks, in every call in these classes.
            dScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER_2", 0, true);

            dScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER_3", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
