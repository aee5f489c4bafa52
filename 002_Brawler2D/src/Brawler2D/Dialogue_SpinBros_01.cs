/*
 * Builds a three-line scene that opens with the right speaker, then the left, then the right
 * again, and displays it for the host controller once every line is queued.
 */
namespace Brawler2D
{
    public class Dialogue_SpinBros_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            dScreen.ClearAllDialogue();

            dScreen.SetPortraits("", "Portrait_Spinner_Sprite", "", "", "LOC_ID_NAME_SPINBROS01_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_SPIN_BATTLE_1", 0, true);

            // The right sprite is passed again alongside the new left sprite, since each line's
            // SetPortraits call lists both sides.
            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_Spinner_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SPIN_BATTLE_2", 0, true);

            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_Spinner_Sprite", "", "", "LOC_ID_NAME_SPINBROS01_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_SPIN_BATTLE_3", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
