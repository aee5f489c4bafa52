/*
 * Queues three lines, all spoken from the right, and adds a left portrait from the second line on,
 * then shows the dialogue screen for the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_GrenadierMBIntro_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "Portrait_GrenadierMB_Sprite", "", "","LOC_ID_NAME_NOT_BOB_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_MB_INTRO_1", 0, true);
            // The left sprite is filled but its name argument is empty, so only the right-hand
            // name is given while the left portrait is shown beside it.
            dialogue.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_GrenadierMB_Sprite", "", "","LOC_ID_NAME_NOT_BOB_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_MB_INTRO_2", 0, true);
            dialogue.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_GrenadierMB_Sprite", "", "","LOC_ID_NAME_NOT_BOB_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_MB_INTRO_3", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
