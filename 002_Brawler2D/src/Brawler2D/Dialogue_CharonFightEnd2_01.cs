/*
 * Sets up a three-line speech from a single right-side speaker on the ScreenManager's dialogue
 * screen and then displays it for the host controller. The first two lines pass identical portrait
 * arguments. Only the third line swaps the right portrait sprite, and the name key stays the same
 * throughout.
 */
namespace Brawler2D
{
    public class Dialogue_CharonFightEnd2_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END2_1");

            dialogueScreen.SetPortraits("", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END2_2");

            dialogueScreen.SetPortraits("", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END2_3");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
