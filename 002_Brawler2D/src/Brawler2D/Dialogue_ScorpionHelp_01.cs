/*
 * Queues three lines that share one name key, moving the speaker from the right slot to the left
 * slot for the last line, then shows the dialogue screen to the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_ScorpionHelp_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "Portrait_ScorpionSad_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HELP_1", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionMad_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HELP_2", 0, true);
            // Sprites fill both slots here, and the name moves to the fourth argument to match
            // AddLeftDialogue.
            dialogue.SetPortraits("Portrait_ScorpionTalk_Sprite", "Portrait_ScorpionMad_Sprite", "", "LOC_ID_NAME_SCORPION_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_HELP_3", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
