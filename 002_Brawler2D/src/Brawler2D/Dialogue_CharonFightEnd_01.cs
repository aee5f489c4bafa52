/*
 * Builds a six-line back-and-forth between a right-side and a left-side speaker on the
 * ScreenManager's dialogue screen, then displays it for the host controller. Before each line,
 * SetPortraits supplies the sprite slots and one name key. The name goes in the fourth argument
 * for lines added with AddLeftDialogue and in the fifth for lines added with AddRightDialogue.
 */
namespace Brawler2D
{
    public class Dialogue_CharonFightEnd_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END_1");

            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END_2");

            // From here on the left sprite stays set even on right-hand lines, so the earlier
            // speaker's portrait is passed again in each call.
            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_StyxAngry_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END_3");

            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_StyxAngry_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END_4");

            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END_5");

            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_END_6");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
