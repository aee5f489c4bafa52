/*
 * Queues a single right-side cutscene line, with only the second sprite and the fifth name slot
 * filled, then displays the dialogue screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_KeyGateEnd_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_KEY_GATE_END_1", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
