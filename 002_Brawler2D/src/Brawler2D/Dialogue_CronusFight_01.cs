/*
 * Shows a single left-side line from the sniper speaker, with only the left portrait and left name
 * key set, then displays the dialogue screen for the host controller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_CronusFight_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // The left sprite pairs with the fourth argument, so the name key sits there while the
            // right and centre slots stay empty.
            dialogueScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", 
                "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRONUS_FIGHT_1", 0.0f, true);
           
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
