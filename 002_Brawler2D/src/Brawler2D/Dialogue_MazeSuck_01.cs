/*
 * Queues four cutscene lines on the shared dialogue screen, alternating left and right, then
 * displays that screen for the host controller. Sprites change between lines, so each SetPortraits
 * call repeats both sprites and sets only the speaking side's name key: the fourth argument for
 * left and the fifth for right.
 */
namespace Brawler2D
{
    public class Dialogue_MazeSuck_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MAZE_SUCK_1", 0, true);

            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MAZE_SUCK_2", 0, true);

            dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MAZE_SUCK_3", 0, true);

            // Only the right sprite changes here; the left sprite is the one set for the previous
            // line.
            dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MAZE_SUCK_4", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
