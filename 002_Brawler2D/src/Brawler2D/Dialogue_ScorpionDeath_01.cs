/*
 * Queues a long closing scene on the dialogue screen and shows it for the host's controller. A
 * DarkenPortraits call sits right after the first SetPortraits, and every line is preceded by its
 * own SetPortraits call. The line keys run from 1 to 5, then from 11 through 20 in order, and the
 * last three lines all use AddRightDialogue.
 */
namespace Brawler2D
{
    public class Dialogue_ScorpionDeath_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            // Placed after the first SetPortraits and before any line is queued; it is the only
            // DarkenPortraits call in this file, taking false for the first flag and true for the
            // other two.
            dialogue.DarkenPortraits(false,true,true);
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_1", 0, true);
            dialogue.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_END_2", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_3", 0, true);
            dialogue.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1","","");
            dialogue.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_END_4", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_5", 0, true);
            // The portraits are reset before each line even when they match the previous call, so
            // each line carries its own setup.
            dialogue.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_11", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionSad_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_12", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_13", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_14", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionDrama_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_15", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_16", 0, true);
            dialogue.SetPortraits("", "Portrait_ScorpionSad_Sprite", "", "","LOC_ID_NAME_SCORPION_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_17", 0, true);
            dialogue.SetPortraits("Portrait_TankTalk_Sprite", "", "", "", "","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_18", 0, true);
            dialogue.SetPortraits("Portrait_TankStern_Sprite", "", "", "", "","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_19", 0, true);
            // Every slot is empty for the final line, so no portrait or name is supplied for it.
            dialogue.SetPortraits("", "", "", "", "","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_20", 0, true);
            // Displayed only once the queue holds all fifteen lines.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
