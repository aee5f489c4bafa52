/*
 * Queues four lines, then shows the dialogue screen for the host's controller. The lines are a
 * right line, a left reply, a right answer and a final line with every slot empty.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Leveling_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "Portrait_Shopkeep_Sprite", "", "","LOC_ID_NAME_SHOPKEEP_1","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_LEVELING_1", 0, true);

            dialogue.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_Shopkeep_Sprite", "", "LOC_ID_NAME_TANK_1","","");
            dialogue.AddLeftDialogue("LOC_ID_TUTORIAL_LEVELING_2", 0, true);
            // Both portraits stay shown, and the name goes to the fifth argument since
            // AddRightDialogue follows.
            dialogue.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_Shopkeep_Sprite", "", "","LOC_ID_NAME_SHOPKEEP_1","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_LEVELING_3", 0, true);
            // Every slot is empty for the closing line, so it has no portrait or name.
            dialogue.SetPortraits("", "", "", "","","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_LEVELING_4", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
