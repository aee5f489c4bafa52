/*
 * Loads nine consecutive COLDFEET lines, keys 2 through 10, all on the right side of the shared
 * dialogue screen, and then displays it for the host controller.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    // Tell this class it's a dialogue class.
    public class Dialogue_Test : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();
            // The Fighter portrait and name fill the left slot even though no left line is added,
            // and the Tank pair on the right frames every line below.
            ds.SetPortraits("LoadoutUI_FighterPortrait_Sprite", "LoadoutUI_TankPortrait_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "LOC_ID_NAME_TANK_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_2", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_3", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_4", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_5", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_6", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_7", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_8", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_9", 00, true);
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_10", 00, true);
            // Shown only once the queue holds all nine lines.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
