/*
 * Queues two centred interrupt and combo tutorial lines. Each line gets its own portrait setup: a
 * video from the arena when it is Level_W01_02, otherwise all six slots are emptied. The screen is
 * displayed only after both lines are queued.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_InterruptCombo_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            bool SetPortraitArea = false;

            // A null or different arena fails this type test, so the fallback below empties every
            // portrait slot for the first line.
            if (game.ScreenManager.arenaScreen is Level_W01_02)
            {
                Level_W01_02 arenaScreen = (Level_W01_02)game.ScreenManager.arenaScreen;
                DS.SetVideoPortrait(arenaScreen.interruptsVideo, "", "", "UI_BlankText2_Container", "", "", "LOC_ID_NAME_TUT_ATTACK_1");
                SetPortraitArea = true;
            }

            if (!SetPortraitArea)
            {
                DS.SetPortraits("", "", "", "", "", "");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_INTERRUPT_COMBO_1", 0.0f);

            // The flag is reset so the second line makes its own choice. It then picks comboVideo
            // on UI_BlankText_Container instead of interruptsVideo on UI_BlankText2_Container.
            SetPortraitArea = false;

            if (game.ScreenManager.arenaScreen is Level_W01_02)
            {
                Level_W01_02 arenaScreen = (Level_W01_02)game.ScreenManager.arenaScreen;
                DS.SetVideoPortrait(arenaScreen.comboVideo, "", "", "UI_BlankText_Container", "", "", "LOC_ID_NAME_TUT_ATTACK_1");
                SetPortraitArea = true;
            }

            if (!SetPortraitArea)
            {
                DS.SetPortraits("", "", "", "", "", "");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_INTERRUPT_COMBO_2", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
