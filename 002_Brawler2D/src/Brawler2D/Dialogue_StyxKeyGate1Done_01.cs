/*
 * Queues one left line and one right line, with only one side's sprite key set each time, and
 * shows the dialogue screen to the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_StyxKeyGate1Done_01 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            
            dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_STYXKEYGATE1DONE_1");
            // The left sprite key is emptied for this line, so only the right sprite key is set
            // while the right speaker talks.
            dialogueScreen.SetPortraits("", "Portrait_LeechMB_Sprite", "", "", "LOC_ID_NAME_LEECH_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_STYXKEYGATE1DONE_2");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
