/*
 * Clears the screen, centres the filler container with the note name key, and queues the second
 * W03 clue line as the only entry before display. addClouds is not assigned here.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    // Tell this class it's a dialogue class.
    public class Dialogue_W03_PromClue_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();
            ds.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
            ds.AddCentreDialogue("LOC_ID_PROMNOTE_W03_CLUE_2", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
