/*
 * Fills the dialogue screen from the game's screen manager with two left-side lines and their
 * portrait settings, then opens that screen for the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_StyxKeyGate1_01 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            // Clears earlier lines first so only these two are shown.
            dialogueScreen.ClearAllDialogue();
           
            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "",  "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_STYXKEYGATE1_1");
            // Fills a second portrait slot but leaves its name slot empty.
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_STYXKEYGATE1_3");
 
            // Called last, once every line is queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
