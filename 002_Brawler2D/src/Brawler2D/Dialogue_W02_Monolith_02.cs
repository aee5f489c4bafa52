/*
 * Picks the second note or clue page by stageName and queues it as centre dialogue. "Clue" and
 * "Note" each choose a SkillType that every active player then receives at level 0 through
 * SetSkillLevel, while "All" queues both the clue line and the note line without touching skills.
 * Whatever the case, the dialogue screen is displayed for the host controller at the end.
 */
namespace Brawler2D;

public class Dialogue_W02_Monolith_02: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
        // The flag is set on the shared screen before clearing and is not reset here.
        dialogueScreen.addClouds = true;

        dialogueScreen.ClearAllDialogue();

		PlayerObj playerObj = game.PlayerManager.hostPlayer;
        
        // The host player only gates the switch; if it is null, the screen still opens with no
        // queued lines.
        if ( playerObj != null )
		{
			SkillType setLevelSkill = SkillType.None;
			
			switch ( stageName )
			{
				case "Clue":
				{
					dialogueScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
					dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W02_CLUE_2", 0.0f);

					setLevelSkill = SkillType.W02_PromClue_02;
					break;
				}
				case "Note":
				{
					dialogueScreen.SetPortraits("", "", "UI_PromFull_W02_Note_02_Container", "", "", "");
					dialogueScreen.AddCentreDialogue("LOC_ID_ITEM_POPUP_ROSETTA_UNTRANSLATED", 0.0f);     
	                
					setLevelSkill = SkillType.W02_PromNote_02;
					break;
				}
				case "All":
				{
					dialogueScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
					dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W02_CLUE_2", 0.0f);
	                
					dialogueScreen.SetPortraits("", "", "UI_PromFull_W02_Note_02_Container", "", "", "");
					dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W02_NOTE_3", 0.0f);     
					break;
				}
			}
			
			// For example, stageName "Note" sets W02_PromNote_02 here, and a count of 2 active
			// players runs the loop for indices 0 and 1.
			if ( setLevelSkill != SkillType.None )
			{
		    	// Set all players to note/clue skill level
	            PlayerManager playerManager = playerObj.game.PlayerManager;

	            int playerTotal = playerManager.activePlayerArray_count;

	            for (int p = 0; p < playerTotal; p++)
	            {
	                // Set all players note clue skill level
	                playerManager.activePlayerArray[p].SetSkillLevel(setLevelSkill, 0);
	            }
			}
		}
		
		game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex );
    }
}
