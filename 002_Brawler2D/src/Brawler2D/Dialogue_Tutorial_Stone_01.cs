/*
 * Queues two left-side engineer lines. The tank portrait stays in the second slot throughout, and
 * the engineer's first slot changes between the two lines. The screen is displayed last.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Stone_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();
            DS.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_TankUmm_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_TUTORIAL_STONE_1", 0.0f);
            DS.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_TankUmm_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_TUTORIAL_STONE_2", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
