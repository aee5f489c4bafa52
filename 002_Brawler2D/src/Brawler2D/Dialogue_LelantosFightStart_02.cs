/*
 * Queues a ten-line exchange between a left and a right speaker and then displays the dialogue
 * screen for the host controller index. From the second line on, both sprites are passed on every
 * call. Usually one side's expression changes while the other is repeated, and the name key moves
 * between fourth and fifth to match the side of the line that follows.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_LelantosFightStart_02: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_2", 0, true);

            // The left sprite repeats the one from the previous call, so only the right sprite and
            // the name key change here.
            diaScreen.SetPortraits("Portrait_SniperShock_Sprite", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_3", 0, true);

            // The left sprite switches to a different character here while the right one is kept.
            // The name key moves to fourth, matching the left-side line that follows.
            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_4", 0, true);

            diaScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_ScorpionLaugh_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_5", 0, true);

            diaScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_ScorpionDrama_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_6", 0, true);

            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionDrama_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_7", 0, true);

            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionLaugh_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_8", 0, true);

            diaScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_ScorpionLaugh_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_9", 0, true);

            // The keys skip from 9 to 11 and then to 13, so a suffix does not give a line's
            // position among these calls.
            diaScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_ScorpionSurprise_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_11", 0, true);

            diaScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIGHT_START_13", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
