/*
 * Builds the thirteen-line video game segway conversation between the Engineer, who holds the
 * first slot throughout, and the Sniper, who holds the second slot from the second line on. The
 * screen is cleared first. Each line is then queued as a SetPortraits call filling the speaker's
 * name slot, followed by the matching Add call. DisplayScreen is called once, at the end.
 */
using InputSystem2;

namespace Brawler2D
{
    public class Dialogue_VideoGameSegway_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // Only the Engineer is set for the opening line; the Sniper sprite first appears with
            // the second line.
            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_2", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_3", 0.0f, true);

            // This call repeats the previous call's arguments unchanged, keeping one SetPortraits
            // call per queued line. The same happens again for SEGWAY_10.
            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_4", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_SniperTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_5", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_6", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_7", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_8", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_9", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_10", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_11", 0.0f, true);

            // The closing two lines both belong to the Sniper, whose sprite changes from Think to
            // Talk while the Engineer stays on Repair.
            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_12", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_SEGWAY_13", 0.0f, true);

            // DisplayScreen follows the final pair, so the whole sequence is queued before the
            // screen is requested.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
