/*
 * Queues nine lines between a tank speaker on the left and, on the right, the engineer and then
 * the fighter, then shows the dialogue screen for the host controller. Each line is preceded by
 * SetPortraits, with the name key in the fourth argument for left lines and in the fifth for right
 * lines, matching the Add call that follows. The last two lines pass an empty right sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_EndFalseNewPlan_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRepair_Sprite", "",
                "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "",
                "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_2", 0.0f, true);

            // Same sprites and name as the call above, repeated so the third line still has its
            // own setup call.
            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "",
                "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_3", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRead_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_4", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRepair_Sprite", "",
                "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_5", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerThumbsUp_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_6", 0.0f, true);

            // The right speaker changes from the engineer to the fighter only here, for this one
            // line.
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterThink_Sprite", "",
                "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_7", 0.0f, true);

            // The right sprite is an empty string for the final two lines, so only the tank's
            // sprite is set while he finishes.
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "",
                "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_8", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "",
                "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_NEW_PLAN_9", 0.0f, true);

            // Shown after the ninth line is queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
