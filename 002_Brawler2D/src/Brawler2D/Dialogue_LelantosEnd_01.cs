/*
 * Clears the dialogue screen, calls DarkenPortraits once, queues fifteen lines and then displays
 * the screen for the host controller index. Most lines are right-side lines for one speaker, with
 * left-side replies. Every SetPortraits call except the last fills only the speaking side's sprite
 * and leaves the other side's sprite empty. The final call passes no strings at all.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_LelantosEnd_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            // This is called once, after clearing and before any portrait or line is set. Its
            // three flags are not changed again in this method.
            diaScreen.DarkenPortraits(false, true, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_1", 0, true);

            diaScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_END_2", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_3", 0, true);

            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_END_4", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_5", 0, true);
                                    
            // The keys jump from END_5 to END_11 here, so a key's numeric suffix is not the line's
            // position among these calls.
            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_11", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_12", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_13", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_14", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_15", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_16", 0, true);

            diaScreen.SetPortraits("", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_17", 0, true);

            // The left side returns for the last two spoken lines. The name key is fourth and the
            // right sprite is empty.
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_END_18", 0, true);

            diaScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_END_19", 0, true);

            // All five strings are empty, so this final right-side line is added with no sprite
            // and no name key passed.
            diaScreen.SetPortraits("", "", "", "", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_END_20", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
