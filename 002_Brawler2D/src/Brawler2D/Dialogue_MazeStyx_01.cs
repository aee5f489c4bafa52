/*
 * Queues five lines that alternate left and right, changing one or both sprite keys before each,
 * and shows the dialogue screen to the host controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace Brawler2D
{
    public class Dialogue_MazeStyx_01 : IDialogueObj
    {

        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MAZE_STYX_1");
            // From here on both sprite keys are passed on every call, so each line has a sprite
            // key on both sides. The name slot follows the side of the Add call.
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MAZE_STYX_2");
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MAZE_STYX_3");
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MAZE_STYX_4");
            // Both sprite keys change in this one call, before the final left line.
            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MAZE_STYX_6");
           

            // Display comes after all five lines are queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
