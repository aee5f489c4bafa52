/*
 * Queues an eleven-line conversation on the dialogue screen and shows it for the host's
 * controller. Each line is preceded by a SetPortraits call. The name key sits in the fourth
 * argument before AddLeftDialogue and in the fifth before AddRightDialogue. A portrait often stays
 * in place on the silent side between lines. The screen is displayed only after the whole queue is
 * built.
 */
namespace Brawler2D
{
    public class Dialogue_LelantosHide_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            // Clearing first keeps lines left over from a previous scene out of this one.
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_1",0, true);
            dialogue.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_2", 0, true);
            dialogue.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_3",0, true);
            dialogue.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionSurprise_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_4", 0, true);
            dialogue.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionDrama_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_5", 0, true);
            dialogue.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_ScorpionDrama_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_6",0, true);
            dialogue.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_7", 0, true);
            // The right portrait is emptied for this line, so the left speaker appears alone until
            // the next call fills the right slot again.
            dialogue.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_8",0, true);
            dialogue.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_9", 0, true);
            dialogue.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_10", 0, true);
            // Both portraits stay in place for the closing line, while the name moves to the
            // fourth argument to match the left-side line.
            dialogue.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_HIDE_11", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
