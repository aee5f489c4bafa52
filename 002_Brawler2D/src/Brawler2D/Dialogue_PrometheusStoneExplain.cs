/*
 * Runs a conversation between tank or fighter speakers on the left and the speaker named
 * LOC_ID_NAME_PEDDLER_1 on the right, with one line that depends on the host player. If the host
 * exists and has skillTreeUnlocked, a left-side shopkeep line is added; otherwise a right-side
 * line from the same right speaker takes its place. Either way three more lines follow and the
 * dialogue screen is displayed for the host controller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_PrometheusStoneExplain : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", 
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_PrometheusTalk_Sprite", "", 
                "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_2", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_PrometheusThink_Sprite", "", 
                "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_3", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusThink_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_4", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusShrug_Sprite", "",
                "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_5", 0.0f, true);

            // Read after five lines are queued, so the branch below decides only the sixth line.
            PlayerObj player = game.PlayerManager.hostPlayer;

            // The null check runs first; a missing host player falls to the else branch, the same
            // as a host with skillTreeUnlocked false.
            if (player != null && player.skillTreeUnlocked)
            {
                // The shopkeep sprite takes the left slot while the right keeps the shrug sprite
                // from the line before.
                dialogueScreen.SetPortraits("Portrait_Shopkeep_Sprite", "Portrait_PrometheusShrug_Sprite", "",
                "LOC_ID_NAME_SHOPKEEP_1", "", "");
                dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_6", 0.0f, true);
            }
            else
            {
                // Here the left keeps the irritated tank sprite and the name key sits in slot five
                // for the right speaker.
                dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusThink_Sprite","", "",
                "LOC_ID_NAME_PEDDLER_1", "");
                dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_7", 0.0f, true);
            }

            // Lines after the branch are the same on both paths, so each run queues nine lines.
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_PrometheusTalk_Sprite", "",
                "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_8", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_PrometheusTalk_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_9", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_PrometheusTalk_Sprite", "",
                "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_STONE_EXPLAIN_10", 0.0f, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
