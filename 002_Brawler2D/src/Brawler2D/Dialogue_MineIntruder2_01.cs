/*
 * Fills the dialogue screen with a four-line scene in which the right speaker talks twice and the
 * left speaker answers twice. Like the other dialogue classes, it clears the screen first and
 * shows it for the host controller only at the end.
 */
namespace Brawler2D
{
    public class Dialogue_MineIntruder2_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            dScreen.ClearAllDialogue();

            dScreen.SetPortraits("", "Portrait_TurtleTongue_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER2_1", 0, true);

            dScreen.SetPortraits("", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER2_2", 0, true);

            // From here the name key moves to the fourth argument, matching the switch to
            // AddLeftDialogue.
            dScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER2_3", 0, true);

            dScreen.SetPortraits("Portrait_SniperGrapple_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER2_4", 0, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
