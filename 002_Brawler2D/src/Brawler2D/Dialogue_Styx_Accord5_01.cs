/*
 * Queues four right-side lines from one speaker on the ScreenManager's dialogue screen and then
 * displays it for the host controller. The first two lines share one right sprite and the last two
 * share another. The name key and the empty left and centre slots do not change.
 */
namespace Brawler2D
{
    public class Dialogue_Styx_Accord5_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_StyxAngry_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD5_1");

            dialogueScreen.SetPortraits("", "Portrait_StyxAngry_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD5_2");

            // The right sprite switches here and is kept for the final line.
            dialogueScreen.SetPortraits("", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD5_3");

            dialogueScreen.SetPortraits("", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD5_5");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
