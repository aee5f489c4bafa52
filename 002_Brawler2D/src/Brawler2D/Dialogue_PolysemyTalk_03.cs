/*
 * Queues five lines and then displays the dialogue screen for the host controller index. The lines
 * alternate left and right, and the scene ends with two right-side lines in a row. After the first
 * call, both sprites are passed each time, with one side's expression changing at a time.
 */
using System;

namespace Brawler2D
{   
    public class Dialogue_PolysemyTalk_03: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();            
            // In this scene, left-side calls pass four strings with the name key fourth, and
            // right-side calls pass five with it fifth.
            diaScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_5", 0, true);
            diaScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_6", 0, true);
            diaScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_FIGHTER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_7", 0, true);
            diaScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_8", 0, true);
            // This is the second right-side line in a row, and only the right sprite changes; the
            // left sprite is repeated unchanged.
            diaScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_9", 0, true);
     
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
