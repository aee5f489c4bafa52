/*
 * Queues one left line and one right reply on the dialogue screen and then displays it for the
 * host controller index.
 */
using System;

namespace Brawler2D
{   
    public class Dialogue_PolysemyTalk_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();
            diaScreen.SetPortraits("Portrait_FighterShrug_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_1", 0, true);
            // The left sprite from the previous call is passed again next to the new right sprite,
            // and the name key moves to fifth position.
            diaScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_POLYSEMY_TALK_2", 0, true);
     
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
