/*
 * Shows one centred note, with a container sprite key, no name key and the clouds flag set, then
 * displays the dialogue screen to the host controller. Unlike the clue notes, it records no stage
 * state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_W02_PromNote_04 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.addClouds = true;
            dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("", "", "UI_PromFull_W02_Note_04_Container", "", "", "");
			dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W02_NOTE_7");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
