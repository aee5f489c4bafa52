/*
 * Builds the twenty-line video game intro conversation on the DialogueScreen, then displays it for
 * the host controller. After the screen is cleared, each line is queued as a SetPortraits call
 * followed by an AddLeftDialogue or AddRightDialogue call. The Engineer holds the first slot in
 * every call. The Sniper holds the second slot from the second line on, except on the third line
 * and the final line, where the Fighter takes that slot.
 */
using InputSystem2;

namespace Brawler2D
{
    public class Dialogue_VideoGameIntro_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // The Engineer opens alone, with the Repair2 sprite and the name key in the left
            // slots.
            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_2", 0.0f, true);

            // This call leaves the second slot empty, so the Sniper sprite passed for the previous
            // line is not repeated for the third line.
            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_3", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_4", 0.0f, true);

            // From here on, the Sniper sprite is also passed with left-side lines, while only the
            // Engineer's name key is set.
            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_5", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_6", 0.0f, true);

            // The Engineer speaks eight left lines in a row, from INTRO_7 to INTRO_14, and only
            // the first-slot sprite changes between them.
            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_7", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_8", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_9", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_10", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_11", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerPlotting_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_12", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_13", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_14", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_15", 0.0f, true);

            // The Sniper's sprite switches to Shock for INTRO_16 and stays Shock in the next call
            // while the Engineer answers on the left.
            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_16", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerTalk_Sprite", "Portrait_SniperShock_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_17", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerTalk_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_18", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_19", 0.0f, true);

            // The last line replaces the Sniper with the Fighter in the second slot, with the
            // Fighter name key in the fifth slot for a right-side line.
            dialogueScreen.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_20", 0.0f, true);

            // Display is requested only after all twenty lines are queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
