/*
 * Queues eight left-side journal lines with no portrait sprites, only a left name key, and shows
 * the dialogue screen to the host controller.
 */
using System;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Dialogue_PromJournal_02 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			// No sprite keys are given at all. The name key alone fills the fourth slot, which
			// matches the AddLeftDialogue calls.
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_1");
			// The identical SetPortraits call is repeated before each of the eight lines. This
			// keeps the pairing of one SetPortraits call per line that every dialogue here
			// follows, even when nothing changes.
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", ""); 
			dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_2");
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", ""); 
			dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_3");
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", ""); 
			dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_4");
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_5");
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", ""); 
			dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_6");
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", ""); 
            dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_7");
			dialogueScreen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", ""); 
            dialogueScreen.AddLeftDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_8");

            
            // Unlike the note dialogues, this one sets no clouds flag and records no stage state.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);

        }
    }
}
