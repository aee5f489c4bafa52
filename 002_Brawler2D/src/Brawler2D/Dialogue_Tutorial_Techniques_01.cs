/*
 * Queues two centred tutorial lines, then shows the dialogue screen for the host's controller.
 * Each line is backed by a video from the current arena when it is a Level_W01_01, and by a static
 * container otherwise.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Techniques_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();

            // A failed as cast, from a null arenaScreen or another level type, gives null, and
            // both lines then take the fallback branch.
            Level_W01_01 _curArena = game.ScreenManager.arenaScreen as Level_W01_01;
            if (_curArena != null)
            {
                dialogue.SetVideoPortrait(_curArena.evadeVideo, "", "", "UI_BlankText2_Container", "", "", "LOC_ID_NAME_TUT_EVADE_1");
            }
            else
            {
                dialogue.SetPortraits("", "", "UI_TutorialAbilities_Container", "", "", "LOC_ID_NAME_TUT_EVADE_1");
            }
            dialogue.AddCentreDialogue("LOC_ID_TUTORIAL_TECHNIQUES_1", 0, true);

            if (_curArena != null)
            {
                // The second video comes from the same arena instance as the first, read through
                // the one cast above.
                dialogue.SetVideoPortrait(_curArena.evade2Video, "", "", "UI_BlankText_Container", "", "", "LOC_ID_NAME_TUT_ATTACK_1");
            }
            else
            {
                dialogue.SetPortraits("", "", "UI_Tutorial_Override_Container", "", "", "LOC_ID_NAME_TUT_TECHNIQUES_1");
            }
            dialogue.AddCentreDialogue("LOC_ID_TUTORIAL_TECHNIQUES_2", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
