/*
 * Builds a boss-end conversation of three right-side lines on the ScreenManager's dialogue screen
 * and then displays it for the host controller. The first two lines are fixed. A scan of the
 * PlayerManager's active players then picks one of two keys for the closing line.
 */
namespace Brawler2D
{
    public class Dialogue_HexxerMBEnd_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_HexxerMB_Sprite", "", "", "LOC_ID_NAME_HEXXER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXERMB_END_1");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_HexxerMB_Sprite", "", "", "LOC_ID_NAME_HEXXER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXERMB_END_2");

            // Stays false unless some active player reports a Dog_All level of -1 or lower. With
            // no active players the loop never runs, and the END_3 line is used.
            bool noDogSkill = false;

            PlayerManager playerMngr = game.PlayerManager;
            for (int i = 0; i < playerMngr.activePlayerArray_count; i++)
            {
                var player= playerMngr.activePlayerArray[i];
                var dogLvl = player.GetSkillLevel(SkillType.Dog_All);
                // One such player is enough, so the scan stops at the first match; for example,
                // levels 2 then -1 set the flag on the second player.
                if (dogLvl <= -1)
                {
                    noDogSkill = true;
                    break;
                }
            }

            // The two branches differ only in the text key; the portrait arguments are the same in
            // both.
            if (noDogSkill)
            {
                dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_HexxerMB_Sprite", "", "", "LOC_ID_NAME_HEXXER_MB_1", "");
                dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXERMB_END_4");
            }
            else
            {
                dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_HexxerMB_Sprite", "", "", "LOC_ID_NAME_HEXXER_MB_1", "");
                dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXERMB_END_3");
            }
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
