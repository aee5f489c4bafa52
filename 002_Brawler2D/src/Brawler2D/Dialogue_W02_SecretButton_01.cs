/*
 * Shows one unnamed line with no portraits, added on the right with the clouds flag set, then
 * displays the dialogue screen to the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_W02_SecretButton_01 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.addClouds = true;
            dialogueScreen.ClearAllDialogue();

			// All six keys are empty, the same form Dialogue_Trailer_01 uses for several of its
			// right-side lines.
			dialogueScreen.SetPortraits("", "", "", "", "", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_SECRET_BUTTON_2");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
