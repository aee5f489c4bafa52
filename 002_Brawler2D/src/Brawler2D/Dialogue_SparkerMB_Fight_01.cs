/*
 * Builds a three-line speech from one right-side speaker on the ScreenManager's dialogue screen
 * and displays it for the host controller. The same SetPortraits arguments are passed before each
 * of the three lines. The left sprite, the centre sprite and the other two name slots are left as
 * empty strings.
 */
namespace Brawler2D
{
    public class Dialogue_SparkerMB_Fight_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_SparkerMB_Sprite", "", "", "LOC_ID_NAME_SPARKER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_SPARKERMB_FIGHT_1");

            dialogueScreen.SetPortraits("", "Portrait_SparkerMB_Sprite", "", "", "LOC_ID_NAME_SPARKER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_SPARKERMB_FIGHT_2");

            dialogueScreen.SetPortraits("", "Portrait_SparkerMB_Sprite", "", "", "LOC_ID_NAME_SPARKER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_SPARKERMB_FIGHT_3");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
