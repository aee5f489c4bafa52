/*
 * Builds a five-line conversation on the ScreenManager's dialogue screen, with one left-side line
 * among four right-side ones, then displays it for the host controller. Before each line,
 * SetPortraits sets both sprites and a single name key. The key goes in the fourth argument for
 * the left line and the fifth for right lines.
 */
namespace Brawler2D
{
    public class Dialogue_Styx_Accord2_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_StyxAngry_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD2_1");

            // The left sprite added here is passed again in every later call, with a different
            // left sprite on the last one.
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_StyxAngry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_ACCORD2_2");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD2_3");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD2_4");

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD2_5");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
