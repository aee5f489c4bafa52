/*
 * Queues five lines (left, right, right, left, right) and then displays the dialogue screen for
 * the host controller index. The key suffixes are not contiguous, so they do not give a line's
 * position.
 */
using System;

namespace Brawler2D
{   
    public class Dialogue_PolysemyTalk_04: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();            
            diaScreen.SetPortraits("Portrait_FighterShrug_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_11", 0, true);
            diaScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_12", 0, true);
            diaScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_14", 0, true);
            // This left-side call passes only four strings, with the second one empty. No right
            // sprite is passed for this line, even though the calls before it passed one.
            diaScreen.SetPortraits("Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_16", 0, true);
            diaScreen.SetPortraits("Portrait_FighterHappy_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_17", 0, true);
     
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
