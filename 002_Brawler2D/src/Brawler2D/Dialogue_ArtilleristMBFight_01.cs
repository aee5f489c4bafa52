/*
 * Builds the three-line exchange for the Artillerist MB fight. The DialogueScreen from the
 * ScreenManager is cleared, then lines are queued on the right, left and right, each after a
 * SetPortraits call that fills the speaker's name slot. Finally the Dialogue screen is displayed
 * for the host controller.
 */
using InputSystem2;

namespace Brawler2D
{
    public class Dialogue_ArtilleristMBFight_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // The Artillerist MB portrait is alone in the second slot, with its name key in the
            // fifth slot to match the right-side line that follows.
            dialogueScreen.SetPortraits("", "Portrait_ArtilleristMB_Sprite", "", "", "LOC_ID_NAME_ARTILLERIST_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_1", 0.0f, true);

            // Tank joins in the first slot, and the name key moves to the fourth slot because this
            // line is added on the left.
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ArtilleristMB_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_2", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ArtilleristMB_Sprite", "", "", "LOC_ID_NAME_ARTILLERIST_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_3", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
