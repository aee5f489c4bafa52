/*
 * Queues a four-line cutscene on the game's shared dialogue screen, then shows that screen for the
 * host controller. Each line follows its own SetPortraits call, whose name key sits in the fourth
 * argument for a left line and in the fifth for a right line.
 */
namespace Brawler2D
{
    public class Dialogue_BufferFight_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            // Called before any line is queued, so only the lines below are added.
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_BUFFER_FIGHT_1", 0, true);

            dialogueScreen.SetPortraits("Portrait_SniperAim_Sprite", "Portrait_Buffer_Sprite", "", "", "LOC_ID_NAME_BUFFER_B_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_BUFFER_FIGHT_2", 0, true);

            dialogueScreen.SetPortraits("Portrait_SniperAim_Sprite", "Portrait_Buffer_Sprite", "", "", "LOC_ID_NAME_BUFFER_B_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_BUFFER_FIGHT_3", 0, true);

            dialogueScreen.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_Buffer_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_BUFFER_FIGHT_5", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
