/*
 * Queues two more lines, left then right, after ClearAllDialogue, and shows the dialogue screen
 * for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_Turtle_Chase_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // Both sprites are set from the first call on; only the name key switches between the
            // fourth and the fifth argument.
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_CHASE_3", 0, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CHASE_4", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
