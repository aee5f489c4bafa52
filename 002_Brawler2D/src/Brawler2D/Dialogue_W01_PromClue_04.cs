/*
 * Shows one centred note and records the stage keyed by this class's name as beaten for all
 * players. It refreshes camp icons when the arena screen is a camp, then displays the dialogue
 * screen.
 */
using System;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Dialogue_W01_PromClue_04 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.addClouds = true;
            dialogueScreen.ClearAllDialogue();

			dialogueScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
			dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_4");

			// The stage is recorded as beaten before the dialogue screen is displayed, so the
			// state is set within RunDialogue before the screen is even shown.
			game.PlayerManager.SetAllPlayerStageState(this.ToString().Replace("Brawler2D.",""), StageState.Beaten, true, false, false);
			Camp_Base campscreen = game.ScreenManager.arenaScreen as Camp_Base;
            if (campscreen != null)
            {
                campscreen.RefreshMonolithPlayerIcons();
            }

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
