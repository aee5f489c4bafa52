/*
 * Holds two dialogue objects. Dialogue_CrystalBag_02 only clears the dialogue screen and displays
 * it, adding no lines, while Dialogue_CrystalBag_01 queues a seven-line conversation among the
 * engineer, tank, fighter and sniper speakers, switching between left and right sides, before
 * displaying the screen for the host controller. Neither reads stageName.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_CrystalBag_02 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            // Displays the screen right after clearing it, with nothing queued in between.
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }

    /// <summary>
    /// Each block sets portraits and then adds one line; the side of the Add call follows the name
    /// key, the fourth argument for left and the fifth for right.
    /// </summary>
    public class Dialogue_CrystalBag_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "", "",
                "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRYSTAL_BAG_1", 0.0f, true);

            // The left sprite is an empty string here, so only the right speaker's sprite is set
            // for this line.
            dialogueScreen.SetPortraits("", "Portrait_TankUmm_Sprite", "",
                "", "LOC_ID_NAME_TANK_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRYSTAL_BAG_2", 0.0f, true);

            // From here both sides carry a sprite; the fighter speaks from the left while the
            // right keeps a tank sprite with no name.
            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_TankSpit_Sprite", "",
                "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRYSTAL_BAG_4", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerThumbsUp_Sprite", "",
                "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRYSTAL_BAG_5", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_TankUmm_Sprite", "",
                "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRYSTAL_BAG_6", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_SniperBored_Sprite", "",
                "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRYSTAL_BAG_7", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_SniperBored_Sprite", "",
                "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRYSTAL_BAG_8", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
