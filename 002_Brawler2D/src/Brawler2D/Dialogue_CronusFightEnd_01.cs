/*
 * Builds the end-of-fight exchange between Cronus and Tank as a queue of alternating right and
 * left lines. The portraits are set again before every line, so each line carries its own
 * expression sprite. The dialogue screen opens for the host controller only after all eight lines
 * are queued.
 */
namespace Brawler2D
{
    public class Dialogue_CronusFightEnd_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            // Called after the clear and before any line is queued, so it is in place from the
            // first line onward.
            diaScreen.DarkenPortraits(false, true, true);

            //Get Portraits
            diaScreen.SetPortraits("", "Portrait_CronusTalk_Sprite", "", "", "LOC_ID_NAME_CRONUS_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_1", 0);
            // The same Cronus talk portrait is set again here because each line in this file is
            // preceded by its own SetPortraits call.
            diaScreen.SetPortraits("", "Portrait_CronusTalk_Sprite", "", "", "LOC_ID_NAME_CRONUS_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_2", 0);

            // Left-side lines fill the first sprite and fourth name arguments, where right-side
            // lines use the second and fifth.
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_4", 0);

            diaScreen.SetPortraits("", "Portrait_CronusMad_Sprite", "", "", "LOC_ID_NAME_CRONUS_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_5", 0);
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_7", 0);
            diaScreen.SetPortraits("", "Portrait_CronusTalk_Sprite", "", "", "LOC_ID_NAME_CRONUS_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_8", 0);
            diaScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_9", 0);

            diaScreen.SetPortraits("", "Portrait_CronusHappy_Sprite", "", "", "LOC_ID_NAME_CRONUS_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_10", 0);
            diaScreen.SetPortraits("", "Portrait_CronusTalk_Sprite", "", "", "LOC_ID_NAME_CRONUS_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_END_11", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
