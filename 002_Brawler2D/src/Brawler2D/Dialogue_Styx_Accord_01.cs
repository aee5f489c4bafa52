/*
 * Builds a seven-line scene on the ScreenManager's dialogue screen, using two different right-side
 * name keys and one left-side name key, then displays it for the host controller. SetPortraits
 * runs before every line and supplies the sprites plus one name key. That key is the fourth
 * argument for AddLeftDialogue lines and the fifth for AddRightDialogue lines.
 */
namespace Brawler2D
{
    public class Dialogue_Styx_Accord_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_RadioTalk_Sprite", "", "", "LOC_ID_NAME_RADIO_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD_2");

            dialogueScreen.SetPortraits("", "Portrait_StyxAngry_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD_3");

            // The left sprite set here is repeated in the calls that follow, so each later
            // right-hand line passes it again.
            dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_StyxAngry_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_ACCORD_4");

            dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD_5");

            dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD_6");

            dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_RadioQuiet_Sprite", "", "", "LOC_ID_NAME_RADIO_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYX_ACCORD_7");

            // Both sprites change on this last line, yet only the left name key is given because
            // the line is added on the left.
            dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_TankSpit_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_ACCORD_8");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
