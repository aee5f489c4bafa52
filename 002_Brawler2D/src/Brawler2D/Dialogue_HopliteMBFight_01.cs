/*
 * Queues a four-line scene on the dialogue screen, then shows it for the host controller. Each
 * line has its own SetPortraits call before it, so the portraits can change between lines, as the
 * left sprite does from the first line to the second.
 */
namespace Brawler2D
{
    public class Dialogue_HopliteMBFight_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            dScreen.ClearAllDialogue();

            dScreen.SetPortraits("Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_HOPLITEMB_FIGHT_1", 0, true);

            dScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_HOPLITEMB_FIGHT_2", 0, true);

            dScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_HopliteMB_Sprite", "", "", "LOC_ID_NAME_HOPLITE_MB_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_HOPLITEMB_FIGHT_3", 0, true);

            dScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_HopliteMB_Sprite", "", "", "LOC_ID_NAME_HOPLITE_MB_1", "");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_HOPLITEMB_FIGHT_4", 0, true);



            // Display comes after the last Add call, so the screen opens with all four lines
            // queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
