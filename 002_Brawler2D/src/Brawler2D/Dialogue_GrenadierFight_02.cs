/*
 * Queues four lines that alternate left and right between the same two portrait sprites, then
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
    public class Dialogue_GrenadierFight_02 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            // Clearing comes before any portrait or line is set. Every dialogue class here fills
            // the screen returned by the same getDialogueScreen call.
            dialogueScreen.ClearAllDialogue();


            // Both sprite keys stay the same in all four calls. Only the name key switches,
            // between the fourth slot (paired with AddLeftDialogue) and the fifth (paired with
            // AddRightDialogue).
            dialogueScreen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "LOC_ID_NAME_NOT_BOB_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT2_1");
            dialogueScreen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "", "LOC_ID_NAME_BOB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT2_2");
            dialogueScreen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "LOC_ID_NAME_NOT_BOB_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT2_3");
            dialogueScreen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "", "LOC_ID_NAME_BOB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT2_4");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
