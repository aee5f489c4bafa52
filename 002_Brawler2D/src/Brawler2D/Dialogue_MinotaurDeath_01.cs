/*
 * Queues a ten-line exchange between the minotaur and the tank and shows it for the host
 * controller. Its RunDialogue clears the shared dialogue screen and sets portrait darkening once.
 * It then adds each line after a SetPortraits call that picks the speaker's expression and puts
 * the name key on the speaking side. The stageName argument is not read here.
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
    public class Dialogue_MinotaurDeath_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            // The darkening setting is applied once, before any line is queued, and is not changed
            // again for the ten lines below.
            dialogueScreen.DarkenPortraits(false, true, true);

            // Minotaur lines go on the right with its name at argument index 4; tank lines go on
            // the left with the name at index 3, and the portrait slot of the side not speaking is
            // left empty.
            dialogueScreen.SetPortraits("", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_1");

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_2");

            dialogueScreen.SetPortraits("", "Portrait_MinotaurLaugh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_3");

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_4");

            // The minotaur's portrait varies line by line (Talk, Laugh, Arm), so each line sets
            // its own sprite.
            dialogueScreen.SetPortraits("", "Portrait_MinotaurArm_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_5");

            dialogueScreen.SetPortraits("", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_6");

            dialogueScreen.SetPortraits("", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_7");

            dialogueScreen.SetPortraits("", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_8");

            dialogueScreen.SetPortraits("", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_9");

            dialogueScreen.SetPortraits("", "Portrait_MinotaurArm_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_DEATH_10");

            // Showing the screen comes last, after all ten lines are queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
