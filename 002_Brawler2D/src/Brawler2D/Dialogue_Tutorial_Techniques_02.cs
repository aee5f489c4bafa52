/*
 * Queues two centred technique tutorial lines, a power-ability line and then a cancel line. Each
 * line first tries a video portrait from a Level_W01_01 arena. If the arena is null or of another
 * type, it falls back to a static container sprite. Each line keeps its own name key.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Techniques_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            bool SetPortraitArea = false;

            // A null arena fails this type test, so it gets the UI_TutorialAbilities_Container
            // fallback below.
            if (game.ScreenManager.arenaScreen is Level_W01_01)
            {
                Level_W01_01 arenaScreen = (Level_W01_01)game.ScreenManager.arenaScreen;
                DS.SetVideoPortrait(arenaScreen.powerAbilityVideo, "", "", "UI_BlankText2_Container", "", "", "LOC_ID_NAME_TUT_POWER_1");
                SetPortraitArea = true;
            }

            if (!SetPortraitArea)
            {
                DS.SetPortraits("", "", "UI_TutorialAbilities_Container", "", "", "LOC_ID_NAME_TUT_POWER_1");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_TECHNIQUES_3", 0.0f);

            // Resetting the flag lets the second line choose on its own. With Level_W01_01 it uses
            // interruptsVideo, otherwise UI_Tutorial_Override_Container, and both cases use the
            // cancel name key.
            SetPortraitArea = false;

            if (game.ScreenManager.arenaScreen is Level_W01_01)
            {
                Level_W01_01 arenaScreen = (Level_W01_01)game.ScreenManager.arenaScreen;
                DS.SetVideoPortrait(arenaScreen.interruptsVideo, "", "", "UI_BlankText_Container", "", "", "LOC_ID_NAME_TUT_CANCEL_1");
                SetPortraitArea = true;
            }

            if (!SetPortraitArea)
            {
                DS.SetPortraits("", "", "UI_Tutorial_Override_Container", "", "", "LOC_ID_NAME_TUT_CANCEL_1");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_TECHNIQUES_4", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
