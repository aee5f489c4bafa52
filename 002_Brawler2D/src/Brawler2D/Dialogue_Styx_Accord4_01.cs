/*
 * Builds a four-line exchange on the ScreenManager's dialogue screen: a right-side line, a
 * left-side reply, then two more right-side lines. DisplayScreen for the host controller follows.
 */
namespace Brawler2D
{
    public class Dialogue_Styx_Accord4_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_StyxAngry_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD4_1");

            // From this call on, the left sprite stays fixed while the right sprite changes per
            // line. The name key moves to the fourth slot only for this left-hand line.
            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_StyxAngry_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_ACCORD4_2");

            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD4_3");

            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD4_4");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
