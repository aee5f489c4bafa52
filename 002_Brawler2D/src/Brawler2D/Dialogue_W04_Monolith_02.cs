/*
 * Mirrors the first monolith for the second W04 note. With a host present, a stageName of "Clue",
 * "Note" or "All" queues the centre note, W04_PromClue_02 is set to 0 for every active player, and
 * if the host's W04_PromClue_01 level is above -1 both note levels are set to 0. Any other
 * stageName queues no line, but the skill levels still change and the screen is still displayed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Dialogue_W04_Monolith_02 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.addClouds = true;
            dialogueScreen.ClearAllDialogue();

            PlayerObj player = game.PlayerManager.hostPlayer;

            if (player != null)
            {
                switch (stageName)
                {
                    case "Clue":
                    case "Note":
                    case "All":
                        dialogueScreen.SetPortraits("", "", "UI_PromFull_W04_Note_02_Container", "", "", 
                            "LOC_ID_NAME_NOTE_1");
                        dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W04_NOTE_2", 0.0f, true);
                        break;
                }

                PlayerManager pManager = player.game.PlayerManager;
                // The count is read once and used as the bound for both loops below.
                int count = pManager.activePlayerArray_count;
                for (int i = 0; i < count; i++)
                {
                    pManager.activePlayerArray[i].SetSkillLevel(SkillType.W04_PromClue_02, 0);                    
                }
                // Only the host's level is checked, yet every active player gets both notes; for
                // example, clue 01 at 0 from an earlier visit to the first monolith passes this
                // test.
                if (player.GetSkillLevel(SkillType.W04_PromClue_01) > -1)
                {
                    for (int i = 0; i < count; i++)
                    {
                        PlayerObj obj = pManager.activePlayerArray[i];
                        obj.SetSkillLevel(SkillType.W04_PromNote_01, 0);
                        obj.SetSkillLevel(SkillType.W04_PromNote_02, 0);
                    }
                }
            }
        

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
