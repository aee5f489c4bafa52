/*
 * Queues four translation tutorial lines: one left-side fighter line, two right-side engineer
 * lines and a final unnamed right-side line. The fighter portrait stays in the first slot while
 * the engineer speaks.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Translations_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();
            // Across these calls the name key sits in the fourth slot for left-side lines and in
            // the fifth slot for right-side lines.
            DS.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_TRANSLATIONS_1", 0.0f);
            DS.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_TRANSLATIONS_2", 0.0f);
            DS.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_TRANSLATIONS_3", 0.0f);
            // All slots are emptied so the last right-side line appears with no portrait or name.
            DS.SetPortraits("", "", "", "", "", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_TRANSLATIONS_4", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
