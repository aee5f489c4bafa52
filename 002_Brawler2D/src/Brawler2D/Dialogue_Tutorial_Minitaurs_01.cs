/*
 * Queues two centred minitaur tutorial lines, each with its own portrait step. When the arena is
 * Level_W01_01, the lines use minitaur1Video and then minitaur2Video. Otherwise every slot is
 * emptied for that line. The screen is displayed last.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Minitaurs_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            bool SetPortraitArea = false;

            // Because the type test fails on null, a missing arena also takes the empty-portrait
            // fallback below, just like an arena of another level.
            if (game.ScreenManager.arenaScreen is Level_W01_01)
            {
                Level_W01_01 arenaScreen = (Level_W01_01)game.ScreenManager.arenaScreen;
                DS.SetVideoPortrait(arenaScreen.minitaur1Video, "", "", "UI_BlankText2_Container", "", "", "LOC_ID_NAME_TUT_EVADE_1");
                SetPortraitArea = true;
            }

            if (!SetPortraitArea)
            {
                DS.SetPortraits("", "", "", "", "", "");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_MINITAURS_ETC_1", 0.0f);

            // The flag is cleared so the second line repeats the check on its own. With
            // Level_W01_01 it pairs minitaur2Video with UI_BlankText_Container.
            SetPortraitArea = false;

            if (game.ScreenManager.arenaScreen is Level_W01_01)
            {
                Level_W01_01 arenaScreen = (Level_W01_01)game.ScreenManager.arenaScreen;
                DS.SetVideoPortrait(arenaScreen.minitaur2Video, "", "", "UI_BlankText_Container", "", "", "LOC_ID_NAME_TUT_EVADE_1");
                SetPortraitArea = true;
            }

            if (!SetPortraitArea)
            {
                DS.SetPortraits("", "", "", "", "", "");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_MINITAURS_ETC_2", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
