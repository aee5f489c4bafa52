/*
 * Queues an eight-line cutscene that opens with a right line, then alternates left and right, and
 * displays it on the dialogue screen for the host controller. The right sprite is the same in
 * every call, while the left sprite changes every two lines. Each call names only the speaker,
 * using the fourth argument for left lines and the fifth for right lines, with one exception noted
 * below.
 */
namespace Brawler2D
{
    public class Dialogue_PeddlerIntro_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // No left sprite or name is set yet, and the right speaker carries the unknown-name
            // key; later calls switch the right name to the peddler key.
            dialogueScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_UNKNOWN_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_1", 0, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_2", 0, true);

            // Unlike the other calls, both the fourth and the fifth name keys are set while a left
            // line is added.
            dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_3", 0, true);

            dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_4", 0, true);

            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_5", 0, true);

            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_6", 0, true);

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_7", 0, true);

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PEDDLER_INTRO_8", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
