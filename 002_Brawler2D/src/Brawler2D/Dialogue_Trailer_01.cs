/*
 * Queues a twenty-one-line sequence and then shows the dialogue screen to the host controller. It
 * mixes named left and right lines with right-side lines whose six SetPortraits arguments are all
 * empty.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_Trailer_01 : IDialogueObj
    {


        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            
            // The sequence opens with a left line and only a left sprite key. Later calls decide,
            // line by line, which side keeps a sprite.
            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_1");
            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_FighterShrug_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_2");
            // All six keys are empty, so no sprite or name is set for this line, which is still
            // added through AddRightDialogue. The same form recurs for the keys ending in _5, _9,
            // _12, _15 and _19.
            dialogueScreen.SetPortraits("", "", "", "", "", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_3");
            // After the empty call, the right sprite and name keys are passed in full again. The
            // left sprite key used two lines earlier is not repeated.
            dialogueScreen.SetPortraits("", "Portrait_FighterShrug_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_4");
            dialogueScreen.SetPortraits("", "", "", "", "", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_5");
            dialogueScreen.SetPortraits("", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_6");
            // This left line still passes a right sprite key, so both sprite keys are set while
            // the left speaker talks.
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_7");
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_8");
            dialogueScreen.SetPortraits("", "", "", "", "", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_9");
            // The set of sprite keys changes here: a new left sprite key and no right sprite, as
            // at the start of the sequence.
            dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_10");
            dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_11");
            dialogueScreen.SetPortraits("", "", "", "", "", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_12");
            dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_13");
            dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_14");
            dialogueScreen.SetPortraits("", "", "", "", "", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_15");
            // This call and the next pass identical arguments, yet each line still gets its own
            // SetPortraits call.
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_16");
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_17");
            // Between the second and third left lines in a row, only the left sprite key changes.
            dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_18");
            dialogueScreen.SetPortraits("", "", "", "", "", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_19");
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TRAILER_20");
            // The closing right line keeps the left sprite key set, so the sequence ends with both
            // sprite keys present.
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TRAILER_21");
         

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
