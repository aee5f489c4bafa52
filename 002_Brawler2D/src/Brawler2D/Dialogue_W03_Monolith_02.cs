/*
 * When a host player exists, the stage names Clue, Note and All queue one centre line with six
 * SetPortraits arguments. Then each player in the active array, up to its count, gets
 * W03_PromClue_02 set to level 0. The dialogue screen is displayed in every case.
 */
using System;

namespace Brawler2D
{   
    public class Dialogue_W03_Monolith_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.addClouds = true;
            diaScreen.ClearAllDialogue();

            PlayerObj hostPlayer = game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                switch (stageName)
                {
                    case "Clue":
                    case "Note":
                    case "All":
                        diaScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                        diaScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W03_CLUE_2", 0, true);
                        break;
                }

                PlayerManager pMan = hostPlayer.game.PlayerManager;
                // The loop covers indices 0 up to one below activePlayerArray_count. With two
                // active players it sets entries 0 and 1, and with a count of zero it changes
                // nothing.
                int limit = pMan.activePlayerArray_count;
                for (int i = 0; i < limit; i++ )
                {
                    pMan.activePlayerArray[i].SetSkillLevel(SkillType.W03_PromClue_02, 0);
                }
            }

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
