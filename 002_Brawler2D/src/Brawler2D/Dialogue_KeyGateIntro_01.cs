/*
 * Queues a left line with only a left portrait, then a right line that adds a right portrait
 * beside it, and shows the dialogue screen to the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_KeyGateIntro_01 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_KEY_GATE_INTRO_1");
            // The left sprite key is passed again, so it stays set while the right speaker talks.
            // Only the name key moves, to the fifth slot.
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_KEY_GATE_INTRO_2");
           
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
