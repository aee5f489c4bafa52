/*
 * Shows one note through the shared dialogue screen. It turns on clouds, clears earlier lines, and
 * sets a single container image with a name key. It then queues one centred line and displays the
 * screen for the host controller.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    // Tell this class it's a dialogue class.
    public class Dialogue_W01_PromNote_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen ds = game.ScreenManager.getDialogueScreen();
            ds.addClouds = true;
            ds.ClearAllDialogue();
            ds.SetPortraits("", "", "UI_PromFull_W01_Note_02_Container", "", "", "LOC_ID_NAME_C_1");
            ds.AddCentreDialogue("LOC_ID_PROMNOTE_W01_NOTE_3", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
