/*
 * Shows a single left-side line from the sniper, in a shocked portrait, on the shared dialogue
 * screen. The method clears old dialogue first, then sets the portrait and name key and queues the
 * line before displaying the screen for the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Tweener;
using Tweener.Ease;
using JalmeVik;

namespace Brawler2D
{
    public class Dialogue_SecretGarden_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // Only the left portrait and its name key (index 3) are filled; the other slots stay
            // empty.
            dialogueScreen.SetPortraits("Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SECRET_GARDEN_1");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
