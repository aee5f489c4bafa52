/*
 * Queues a five-line exchange in which Tank speaks on the left and the Engineer, then the Fighter,
 * speak on the right. After these lines are queued, it opens the dialogue screen for the host
 * controller.
 */
namespace Brawler2D
{
    public class Dialogue_EndTrueView_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            //Get Portraits
            diaScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_TRUE_VIEW_1", 0);

            // From here on, both sprite slots are filled but only the speaker's name slot is set,
            // and the side of each Add call matches that name.
            diaScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_TRUE_VIEW_2", 0);

            diaScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_EngineerPlotting_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_TRUE_VIEW_3", 0);

            // Tank's left sprite changes between lines even when Tank is not the one speaking,
            // switching to the sip and surprise poses.
            diaScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_TRUE_VIEW_5", 0);

            diaScreen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_FighterOoh_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_TRUE_VIEW_6", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
