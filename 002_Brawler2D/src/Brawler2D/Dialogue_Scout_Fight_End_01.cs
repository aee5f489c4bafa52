/*
 * Queues one left line and one right line, keeping the left portrait while the right speaker is
 * added, then shows the dialogue screen for the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_Scout_Fight_End_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_SCOUT_FIGHT_END_1", 0, true);
            
            // The name key shifts to the fifth argument because the line that follows uses
            // AddRightDialogue.
            dialogue.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_Minitaur_Sprite", "", "", "LOC_ID_NAME_MINITAUR_B_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_SCOUT_FIGHT_END_2", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
