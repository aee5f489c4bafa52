/*
 * Builds a six-line cutscene on the shared dialogue screen and then shows it. The queue is cleared
 * first, and each line is queued right after a SetPortraits call that sets up its speakers.
 * DisplayScreen runs last, so the screen opens on the finished queue for the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_ForceWallIntro_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            // Clearing first keeps lines queued by an earlier scene from playing ahead of these.
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_FORCE_WALL_INTRO_1", 0, true);

            dialogue.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_FORCE_WALL_INTRO_2", 0, true);

            // The left sprite stays while only the fifth (right) name argument is filled, matching
            // the AddRightDialogue call that follows.
            dialogue.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerRepair_Sprite", "", "","LOC_ID_NAME_ENGINEER_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_FORCE_WALL_INTRO_3", 0, true);

            dialogue.SetPortraits("", "Portrait_EngineerRepair2_Sprite", "", "","LOC_ID_NAME_ENGINEER_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_FORCE_WALL_INTRO_4", 0, true);

            dialogue.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_TANK_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_FORCE_WALL_INTRO_5", 0, true);

            dialogue.SetPortraits("Portrait_FighterAngry_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_FORCE_WALL_INTRO_6", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
