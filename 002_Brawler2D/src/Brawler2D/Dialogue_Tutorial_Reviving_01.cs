/*
 * Queues two centred revive tutorial lines. Each line gets a video portrait from the arena, or a
 * portrait setup that keeps only the revive name key when there is no arena. The screen is shown
 * last.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Reviving_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            ArenaScreen arenaScreen = game.ScreenManager.arenaScreen;

            // This checks only for null, not for a level type, so any arena screen supplies its
            // revive1Video here.
            if(arenaScreen != null)
            {
                DS.SetVideoPortrait(arenaScreen.revive1Video, "", "", "UI_BlankText2_Container", "", "", "LOC_ID_NAME_TUT_REVIVE_1");
            }
            else
            {
                DS.SetPortraits("", "", "", "", "", "LOC_ID_NAME_TUT_REVIVE_1");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_REVIVING_1", 0.0f);

            // The null check is repeated for the second line, which pairs revive2Video with
            // UI_BlankText_Container.
            if (arenaScreen != null)
            {
                DS.SetVideoPortrait(arenaScreen.revive2Video, "", "", "UI_BlankText_Container", "", "", "LOC_ID_NAME_TUT_REVIVE_1");
            }
            else
            {
                DS.SetPortraits("", "", "", "", "", "LOC_ID_NAME_TUT_REVIVE_1");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_REVIVING_2", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
