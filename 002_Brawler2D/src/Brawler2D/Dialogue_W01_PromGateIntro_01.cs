/*
 * Alternates four lines between the sniper on the left and the engineer on the right, changing
 * portraits before each line, and then displays the dialogue screen.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    // Tell this class it's a dialogue class.
    public class Dialogue_W01_PromGateIntro_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();
            // Only the left slot is set at first; the right sprite and name stay empty until the
            // engineer's first line.
            ds.SetPortraits("Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_1", 0, true);
            // From here on both portraits show, but only the speaker's name key is filled and the
            // other name is passed as an empty string.
            ds.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_2", 00, true);
            ds.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_3", 00, true);
            ds.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_4", 00, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
