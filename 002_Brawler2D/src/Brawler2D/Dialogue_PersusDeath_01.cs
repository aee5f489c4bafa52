/*
 * Queues a seventeen-line exchange among four characters on the shared dialogue screen, then
 * displays it for the given controller. Portrait and name changes are interleaved with the lines:
 * each SetPortraits call is placed just before the line it pairs with. Three pauses are slotted
 * between lines.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    // Tell this class it's a dialogue class.
    public class Dialogue_PersusDeath_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();
            // SetPortraits takes the left, right and centre sprite names, then the three matching
            // name keys in the same order. The centre pair is empty in every call in this file.
            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_1", 0, true);
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_2", 0, true);
            // The delay is queued between keys 2 and 3. The later delays are 0.5f and 1.5f, which
            // makes 2.5f in all across the sequence.
            ds.AddDelay(0.5f);
            // Repeats the first call's arguments exactly, so Tank stays on the left and Fighter on
            // the right.
            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_FIGHTER_1", "");
            // 00 is the integer literal zero, the same value as the 0 passed to the left lines.
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_3", 00, true);
            ds.AddDelay(0.5f);
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_4", 0, true);
            // The switch to the engineer on the right is placed ahead of the 1.5f pause and the
            // right line that follows it.
            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddDelay(1.5f);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_5", 00, true);
            ds.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_SNIPER_1", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_6", 0, true);
            ds.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_SNIPER_1", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_7", 00, true);
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_8", 0, true);
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerPlotting_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_9", 00, true);
            ds.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_EngineerPlotting_Sprite", "", "LOC_ID_NAME_SNIPER_1", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_10", 0, true);
            ds.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_TankTalk_Sprite", "", "LOC_ID_NAME_SNIPER_1", "LOC_ID_NAME_TANK_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_11", 00, true);
            ds.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_TankTalk_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "LOC_ID_NAME_TANK_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_12", 0, true);
            ds.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_13", 00, true);
            ds.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_14", 0, true);
            ds.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_15", 00, true);
            // Only the right sprite and name change here, and the engineer stays on the left while
            // keys 16 and 17 are both added on the right.
            ds.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_TankStern_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "LOC_ID_NAME_TANK_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_16", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PERSES_DEATH_17", 00, true);
            // Display comes only after all seventeen lines and three delays are queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
