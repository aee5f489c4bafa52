/*
 * Builds a four-line speech from one right-side speaker on the ScreenManager's dialogue screen and
 * displays it for the host controller. Each line is preceded by its own SetPortraits call, so the
 * right sprite is set afresh before each of the four lines. Only the right sprite varies; the name
 * key is repeated.
 */
namespace Brawler2D
{
    public class Dialogue_Styx_Accord6_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD6_1");

            dialogueScreen.SetPortraits("", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD6_2");

            dialogueScreen.SetPortraits("", "Portrait_StyxAngry_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD6_3");

            dialogueScreen.SetPortraits("", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD6_4");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
