/*
 * Queues four lines, two left then two right, records the stage keyed "Dialogue_W04_IntroStyx_01"
 * as beaten for all players, and shows the dialogue screen to the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_W04_IntroStyx_01 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            
            dialogueScreen.SetPortraits("Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_INTROSTYX_1");
            dialogueScreen.SetPortraits("Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_INTROSTYX_2");
            // The left sprite key is passed again, so it stays set while the right side speaks.
            dialogueScreen.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_INTROSTYX_3");
            dialogueScreen.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_INTROSTYX_4");

            // The key is a literal here, not derived from ToString as in the clue notes, so
            // renaming the class leaves it unchanged. The state is set after the lines are queued
            // and before display.
            game.PlayerManager.SetAllPlayerStageState("Dialogue_W04_IntroStyx_01", StageState.Beaten, false, true, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
