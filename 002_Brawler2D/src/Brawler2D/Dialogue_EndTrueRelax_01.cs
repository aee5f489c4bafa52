
/*
 * Builds a four-line exchange on the shared dialogue screen. It clears the screen first, passes a
 * portrait pair before each line, and displays the screen for the host controller once every line
 * is queued.
 */
namespace Brawler2D
{
    public class Dialogue_EndTrueRelax_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            //line 1
            dialogueScreen.SetPortraits("", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_TRUE_RELAX_1", 0f, true);

            //line 2
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            // The left speaker's name key sits in the fourth slot of the SetPortraits call just
            // above, which matches AddLeftDialogue. The fighter sprite is passed again on the
            // right.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_TRUE_RELAX_2", 0f, true);

            //line 3
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            // Lines three and four both speak from the right, each with its own sprite and name
            // key, while the left sprite is passed unchanged.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_TRUE_RELAX_3", 0f, true);

            //line 4 
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_TRUE_RELAX_4", 0f, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
