/*
 * Builds a conversation of two left-side engineer lines, an optional third, one right-side fighter
 * line and two left-side tank lines, then displays the dialogue screen for the host controller.
 * Whether the optional line appears depends on the host player's warmongerTutorialComplete flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_FirstCrystal_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "", "", 
                "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CRYSTAL_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "", "", 
                "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CRYSTAL_2", 0.0f, true);

            // Only the host player is read; the other active players do not affect the optional
            // line.
            PlayerObj player = game.PlayerManager.hostPlayer;

            // The null check comes first, so the flag is never read from a missing player; with no
            // host the line is skipped and the conversation has five lines instead of six.
            if (player != null && player.warmongerTutorialComplete)
            {
                dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "", "", 
                "LOC_ID_NAME_ENGINEER_1", "", "");
                dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CRYSTAL_3", 0.0f, true);
            }

            // This call fills both sides and moves the name key to slot five, switching to the
            // right for the fighter's line.
            dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_FighterThink_Sprite", "", 
                "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_CRYSTAL_4", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterNice_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CRYSTAL_5", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterNice_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CRYSTAL_6", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
