/*
 * Plays a back-and-forth between a left speaker, first the sniper and then the tank, and Cronus on
 * the right, queuing each line after a SetPortraits call. The side of each Add call matches where
 * the name key sits: the fourth argument goes with AddLeftDialogue, the fifth with
 * AddRightDialogue. From the second line on, the side that is not speaking keeps a sprite but gets
 * an empty name key. After the last line the screen is shown for the host controller; stageName is
 * not read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_CronusFight_02 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // The first line sets only the left sprite, so Cronus has no portrait until the next
            // call fills slot two.
            dialogueScreen.SetPortraits("Portrait_SniperShock_Sprite", "", "", 
                "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_2", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_SniperShock_Sprite", "Portrait_CronusCold_Sprite", "", 
                "", "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_3", 0.0f, true);

            // The speaker switches to the left here: the name key moves from the fifth to the
            // fourth argument and the call below becomes AddLeftDialogue, while Cronus's sprite
            // stays in slot two.
            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_CronusCold_Sprite",
                "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_4", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_CronusCold_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_5", 0.0f, true);

            // Consecutive right-side lines keep the name key in slot five and only swap sprites,
            // so each line can show a different sprite on both sides.
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_CronusMad_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_6", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_CronusBored_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_7", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_CronusTalk_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_8", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_CronusMad_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_9", 0.0f, true);

            // This tank line sits between two Cronus lines, so the name key flips to slot four
            // here and back to slot five at the next call.
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_CronusCold_Sprite", "", 
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_11", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_CronusMad_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");

            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_12", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_CronusHappy_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_13", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_CronusTalk_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");

            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_14", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_CronusBored_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");

            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_15", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_CronusMad_Sprite", "", "",
                "LOC_ID_NAME_CRONUS_1", "");

            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_18", 0.0f, true);

            // Displayed once, after all fourteen lines are queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
