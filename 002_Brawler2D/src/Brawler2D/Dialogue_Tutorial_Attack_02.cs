/*
 * Queues one centred basic-attack tutorial line on the cleared dialogue screen. When the current
 * arena has a secondaries video, the line uses it as a video portrait; otherwise it uses a static
 * container.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Attack_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            bool SetPortraitArea = false;

            // The type test is false for a null arena, so any arena other than Level_W01_01, or no
            // arena at all, reaches the static attack container below.
            if (game.ScreenManager.arenaScreen is Level_W01_01)
            {
                Level_W01_01 arenaScreen = (Level_W01_01)game.ScreenManager.arenaScreen;
                DS.SetVideoPortrait(arenaScreen.secondariesVideo, "", "", "UI_BlankText2_Container", "", "", "LOC_ID_NAME_TUT_SECONDARY_1");
                SetPortraitArea = true;
            }

            if (!SetPortraitArea)
            {
                DS.SetPortraits("", "", "UI_TutorialAttack_Container", "", "", "LOC_ID_NAME_TUT_ATTACK_1");
            }

            DS.AddCentreDialogue("LOC_ID_TUTORIAL_BASIC_ATTACK_2", 0.0f);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
