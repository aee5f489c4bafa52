/*
 * Queues two right-side lines under the shield knight portrait, setting it again before the second
 * line, then opens the dialogue screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_TurretArena_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            // Clearing at the start means these two lines are the only ones queued when the screen
            // opens.
            diaScreen.ClearAllDialogue();

            //Get Portraits
            diaScreen.SetPortraits("", "Portrait_ShieldKnightMB_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_MB_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURRET_ARENA_1", 0);
            diaScreen.SetPortraits("", "Portrait_ShieldKnightMB_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_MB_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURRET_ARENA_2", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
