/*
 * Builds a short cutscene conversation between a fighter and an engineer, then opens the dialogue
 * screen for the host controller. The shared dialogue screen is cleared, lines are queued in
 * order, and the middle exchange is chosen by the host player's progress on one stage.
 */
namespace Brawler2D;

public class Dialogue_ToCoeusGate_01: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        // Clearing first drops anything left queued from an earlier conversation, so only these
        // lines play.
        dialogueScreen.ClearAllDialogue();

        // Portraits and the speaker name are set right before each line is added, and that pairing
        // is kept in both branches below.
        dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TO_COEUS_GATE_1", 0.0f );
		
		PlayerObj playerObj = game.PlayerManager.hostPlayer;
		
		// A null host player, or any stage state below Unlocked, takes the else branch; both
		// branches end with the same closing line.
		if ( playerObj != null && playerObj.GetStageState( "PrometheusGate_W01_Interlude_01" ) >= StageState.Unlocked )
		{
	        dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
	        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TO_COEUS_GATE_4", 0.0f ); 
	     
	        dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
	        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TO_COEUS_GATE_5", 0.0f );
	        
	        dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
	        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TO_COEUS_GATE_6", 0.0f ); 	       
		}
		else
		{
	        dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
	        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TO_COEUS_GATE_2", 0.0f ); 
	     
	        dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
	        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TO_COEUS_GATE_3", 0.0f );
	        
	        dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
	        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TO_COEUS_GATE_6", 0.0f ); 	       
	    }
		
		// The screen is shown only after every line is queued.
		game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex );
    }
}
