/*
 * Shows the first W04 note alone in the centre slot with addClouds set, and opens the dialogue
 * screen for the host controller; unlike the monolith version it changes no skill levels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_W04_PromNote_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.addClouds = true;
            dialogueScreen.ClearAllDialogue();

            // Only the third sprite and sixth name arguments are filled, the centre pair used with
            // AddCentreDialogue.
            dialogueScreen.SetPortraits("", "", "UI_PromFull_W04_Note_01_Container", "", "",
                "LOC_ID_NAME_NOTE_1");
            dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W04_NOTE_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
