/*
 * Queues three Cronus lines on the right, each with its own portrait sprite, after a single
 * DarkenPortraits call, and shows the dialogue screen for the host controller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_CronusPrison_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // Comes after ClearAllDialogue and before the first SetPortraits, the same order the
            // other Cronus monologues use.
            dialogueScreen.DarkenPortraits(false, true, true);

            dialogueScreen.SetPortraits("", "Portrait_CronusTalk_Sprite", "", 
                "", "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_PRISON_1", 0.0f, true);

            dialogueScreen.SetPortraits("", "Portrait_CronusHappy_Sprite", "", 
                "", "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_PRISON_2", 0.0f, true);

            // Third and last line; every call in this method fills only slot two and slot five,
            // the right-side pair.
            dialogueScreen.SetPortraits("", "Portrait_CronusMad_Sprite", "",
                "", "LOC_ID_NAME_CRONUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRONUS_PRISON_3", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
