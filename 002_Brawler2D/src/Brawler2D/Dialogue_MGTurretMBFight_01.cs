/*
 * Queues four lines (right, left, left, right) while the left sprite key changes across calls,
 * then shows the dialogue screen to the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_MGTurretMBFight_01 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // A left sprite key is supplied even though this line is on the right and the left
            // name slot is empty. The left side therefore has a sprite key from the first line on.
            dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_MGTurretMB_Sprite", "", "", "LOC_ID_NAME_MGTURRET_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MGTURRETMB_FIGHT_1");
            dialogueScreen.SetPortraits("Portrait_FighterNiceLow_Sprite", "Portrait_MGTurretMB_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MGTURRETMB_FIGHT_2");
            // Two left lines in a row each get their own SetPortraits call, which changes only the
            // left sprite key.
            dialogueScreen.SetPortraits("Portrait_FighterNiceLow2_Sprite", "Portrait_MGTurretMB_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MGTURRETMB_FIGHT_3");
            dialogueScreen.SetPortraits("Portrait_FighterNiceLow2_Sprite", "Portrait_MGTurretMB_Sprite", "", "", "LOC_ID_NAME_MGTURRET_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MGTURRETMB_FIGHT_4");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
