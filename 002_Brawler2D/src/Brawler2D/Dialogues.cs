/*
 * Builds scripted conversations and notes for the dialogue screen. Each class implements
 * IDialogueObj with a single RunDialogue method. That method fetches the dialogue screen from
 * game.ScreenManager, empties it with ClearAllDialogue, then queues lines by pairing a
 * SetPortraits call with an AddLeftDialogue, AddRightDialogue or AddCentreDialogue call. Last, it
 * calls DisplayScreen with ScreenType.Dialogue for hostControllerIndex. Text is given only as
 * LOC_ID keys and portraits only as sprite names, so the wording lives outside these classes. The
 * classes keep no fields of their own; what they share is the screen object the manager hands
 * back, so each method keeps the order clear, queue, display.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;

namespace Brawler2D
{
	/// <summary>
	/// Shows a single note rather than a conversation. The container sprite goes in the third
	/// SetPortraits argument, the text goes through AddCentreDialogue, and no speaker name key is
	/// passed. The three PromNote classes differ only in container sprite and text key: container
	/// 01 pairs with NOTE_1, 02 with NOTE_3 and 03 with NOTE_5. Match them by this table, not by
	/// number.
	/// </summary>
	public class Dialogue_W02_PromNote_03 : IDialogueObj
	{
		/// <summary>
		/// game supplies the ScreenManager that both the screen lookup and the final display go
		/// through; hostControllerIndex is passed unchanged to DisplayScreen.
		/// </summary>
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            // The three PromNote classes set addClouds, and they set it before ClearAllDialogue;
            // none of the other classes in this file touches the flag.
            screen.addClouds = true;
            // The note is queued after the clear, so moving this call below AddCentreDialogue
            // would remove the entry the method just queued.
            screen.ClearAllDialogue();
            // The third argument is non-empty only in the PromNote classes, and only they use
            // AddCentreDialogue.
            screen.SetPortraits("", "", "UI_PromFull_W02_Note_03_Container", "", "", "");
            screen.AddCentreDialogue("LOC_ID_PROMNOTE_W02_NOTE_5", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Same steps as the other PromNote classes, with the _02 container and the NOTE_3 key.
	/// </summary>
	public class Dialogue_W02_PromNote_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.addClouds = true;
            screen.ClearAllDialogue();
            screen.SetPortraits("", "", "UI_PromFull_W02_Note_02_Container", "", "", "");
            screen.AddCentreDialogue("LOC_ID_PROMNOTE_W02_NOTE_3", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Same steps as the other PromNote classes, with the _01 container and the NOTE_1 key.
	/// </summary>
	public class Dialogue_W02_PromNote_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.addClouds = true;
            screen.ClearAllDialogue();
            screen.SetPortraits("", "", "UI_PromFull_W02_Note_01_Container", "", "", "");
            screen.AddCentreDialogue("LOC_ID_PROMNOTE_W02_NOTE_1", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	    /// <summary>
	    /// Queues six consecutive left-side lines under one speaker name key and no portrait
	    /// sprites. The identical SetPortraits call is repeated before each AddLeftDialogue, so
	    /// every queued line keeps its own portrait setup, as everywhere else in this file. To add
	    /// a page, copy both lines of a pair and keep the 2_1 to 2_6 key order, since lines play in
	    /// the order they are added.
	    /// </summary>
	    public class Dialogue_SecretJournal_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
            // No sprite is given, only the name key in the fourth argument, which goes with the
            // left-side Add call below.
            screen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
            screen.AddLeftDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_1", 0.0f, true);
            screen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
            screen.AddLeftDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_2", 0.0f, true);
            screen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
            screen.AddLeftDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_3", 0.0f, true);
            screen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
            screen.AddLeftDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_4", 0.0f, true);
            screen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
            screen.AddLeftDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_5", 0.0f, true);
            screen.SetPortraits("", "", "", "LOC_ID_NAME_JOURNAL_1", "", "");
            screen.AddLeftDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_6", 0.0f, true);

            // Display dialogue (requires user input)
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
	/// <summary>
	/// Two right-side lines from one speaker, with the same SetPortraits arguments before each.
	/// </summary>
	public class Dialogue_ShieldKnightIntro_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
            // In this file, each AddRightDialogue that shows a speaker name is preceded by a
            // SetPortraits call holding that name key in the fifth argument, and the right-side
            // sprite sits in the second.
            screen.SetPortraits("", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_B_1", "");
            screen.AddRightDialogue("LOC_ID_CUTSCENE_SHIELDKNIGHT_INTRO_1", 0.0f, true); 
			screen.SetPortraits("", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_B_1", "");
            screen.AddRightDialogue("LOC_ID_CUTSCENE_SHIELDKNIGHT_INTRO_2", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Queues only INTRO_3. INTRO_1 and INTRO_2 are queued by Dialogue_MGTurretIntro_01, so the
	/// three keys are split across two separate RunDialogue calls, and each call clears the screen
	/// first.
	/// </summary>
	public class Dialogue_MGTurretIntro_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
            screen.SetPortraits("", "Portrait_MGTurret_Sprite", "", "", "LOC_ID_NAME_MGTURRET_B_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_MGTURRET_INTRO_3", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Two speakers, one per side: the turret on the right, then a left-side reply.
	/// </summary>
	public class Dialogue_MGTurretIntro_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
            screen.SetPortraits("", "Portrait_MGTurret_Sprite", "", "", "LOC_ID_NAME_MGTURRET_B_1", "");
            screen.AddRightDialogue("LOC_ID_CUTSCENE_MGTURRET_INTRO_1", 0.0f, true);

			// The turret sprite stays in the second argument while the left speaker talks, so both
			// portraits are passed. The name key moves to the fourth argument because this line
			// goes through AddLeftDialogue.
			screen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_MGTurret_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            screen.AddLeftDialogue("LOC_ID_CUTSCENE_MGTURRET_INTRO_2", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Queues Nexus intro keys 8 and 9; keys 1 to 4 belong to Dialogue_NexusIntro_01 and 11 to 13
	/// to Dialogue_NexusIntro_03.
	/// </summary>
	public class Dialogue_NexusIntro_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
			// Both speakers' sprites are given for each line. Only the name slot (fourth for left,
			// fifth for right), the right-side sprite variant and the Add method change between
			// the two lines.
			screen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_8", 0.0f, true);
			screen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_9", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// One left speaker talks twice and then a right speaker answers; the key numbers used are 11,
	/// 12 and 13.
	/// </summary>
	public class Dialogue_NexusIntro_03 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
			// A change of expression for the same speaker is done by a new SetPortraits before the
			// next line, with a different sprite and the same name key, as the next pair shows
			// going from Worry to Stern.
			screen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_11", 0.0f, true);
			screen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_12", 0.0f, true);
			// The left sprite is kept while the right one appears, so the earlier speaker stays in
			// the call as the new one answers on the right.
			screen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_13", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Four lines alternating left and right, keys 1 to 4 in order.
	/// </summary>
	public class Dialogue_NexusIntro_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
			// The right-side slot is empty for the opening line, so only the left sprite and name
			// are passed.
			screen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_1", 0.0f, true);
			screen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_2", 0.0f, true);

			// The left speaker changes between lines: the first argument and the fourth-argument
			// name key are replaced together, while the right-side sprite carries over.
			screen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_3", 0.0f, true);
			// Only the right sprite variant changes from Read to Sneaky; the left sprite is
			// repeated so it stays the same for this line.
			screen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_NEXUS_INTRO_4", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	
	/// <summary>
	/// Queues APPROACH2 keys 4 and 5; keys 1 to 3 are queued separately by
	/// Dialogue_Turtle_Approach2_01.
	/// </summary>
	public class Dialogue_Turtle_Approach2_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			// The right slot is empty for the first line, then filled for the reply while the left
			// sprite is repeated.
			screen.SetPortraits("Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH2_4", 0.0f, true);
			screen.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_FighterHandShake_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH2_5", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Queues APPROACH2 keys 1 to 3: two left lines from one speaker with a sprite change between
	/// them, then one right-side reply.
	/// </summary>
	public class Dialogue_Turtle_Approach2_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH2_1", 0.0f, true);
			// Same name key as the line above; only the sprite changes from Think to Talk.
			screen.SetPortraits("Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH2_2", 0.0f, true);
			screen.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH2_3", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Alternates left and right speakers with a fresh sprite pair for each line. The FIGHT2 keys
	/// queued are 1, 2, 5, 6, 7, 8, 10, 11 and 13. Numbers between them are not played by this
	/// class, so a new line needs its key chosen explicitly rather than by counting.
	/// </summary>
	public class Dialogue_Turtle_Fight2_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_1", 0.0f, true);
			screen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_TurtleLove_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_2", 0.0f, true);
			
			// Both sprites change at once, so the listener's expression updates together with the
			// speaker's line.
			screen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_TurtleHide_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_5", 0.0f, true);
			screen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_TurtleLaugh_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_6", 0.0f, true);

			screen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_TurtleLaugh_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_7", 0.0f, true);
			screen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_TurtleSurprise_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_8", 0.0f, true);

			screen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_TurtleHide_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_10", 0.0f, true);
			screen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_11", 0.0f, true);

			// Repeats the previous SetPortraits arguments so the closing right-side line still has
			// its own portrait setup, keeping one SetPortraits per Add call.
			screen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT2_13", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Runs twelve LOSS2 keys in order, 1 to 12, moving from right-side lines to left and back.
	/// </summary>
	public class Dialogue_Turtle_Loss2_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			// The first three lines pass no name key in any slot, so only a right-side sprite is
			// given. Each of them swaps that sprite to change expression.
			screen.SetPortraits("", "Portrait_TurtleAngry_Sprite", "", "", "", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_1", 0.0f, true);
			screen.SetPortraits("", "Portrait_TurtleHalf_Sprite", "", "", "", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_2", 0.0f, true);
			screen.SetPortraits("", "Portrait_TurtleWorry_Sprite", "", "", "", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_3", 0.0f, true);

			// A left sprite and name appear while the right slot keeps a sprite with no name key,
			// so the right character stays pictured without speaking.
			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_TurtleTongue_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_4", 0.0f, true);
			// The right slot is emptied here, so the next two left lines show only the left
			// sprite.
			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_5", 0.0f, true);
			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_6", 0.0f, true);

			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_7", 0.0f, true);

			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_8", 0.0f, true);

			// The only call in this file with both the fourth and fifth arguments filled. It is
			// followed by AddLeftDialogue, so the line is queued on the left even though both name
			// keys are passed.
			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_SNIPER_1", "LOC_ID_NAME_TANK_1", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_9", 0.0f, true);

			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_10", 0.0f, true);
			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_11", 0.0f, true);
			screen.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS2_12", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Keys used are LOSS 1, 2, 3, 4, 6 and 7. Most lines are right-side, with one left line in
	/// between.
	/// </summary>
	public class Dialogue_Turtle_Loss_01a : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("", "Portrait_TurtleWorry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS_1", 0.0f, true);

			// Left sprite and name are added while the right sprite from the first line is kept.
			screen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_TurtleWorry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS_2", 0.0f, true);
			screen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_TurtleLaugh_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS_3", 0.0f, true);
			
			// The left sprite changes to Irritated even though the line is on the right, so the
			// listener's portrait changes during the other speaker's line.
			screen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleHalf_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS_4", 0.0f, true);

			screen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleHide_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS_6", 0.0f, true);
			screen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleTongue_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_LOSS_7", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Two left-side lines from one speaker with the sprite changed between them and the right slot
	/// left empty.
	/// </summary>
	public class Dialogue_Turtle_Fight_01a : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_1", 0.0f, true);

			screen.SetPortraits("Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_2", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Three lines: left, right, then left again, keeping both sprites once the second speaker
	/// appears.
	/// </summary>
	public class Dialogue_Turtle_Approach_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH_1", 0.0f, true);

			screen.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH_2", 0.0f, true);

			// Same two sprites as the previous call; only the name key moves from the fifth to the
			// fourth argument and the Add call switches to the left side.
			screen.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_APPROACH_3", 0.0f, true);
			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
		/// <summary>
		/// Right, left, then a final right line with nothing passed to SetPortraits.
		/// </summary>
		public class Dialogue_CommanderIntro_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
            // Dialogue
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
            screen.SetPortraits("", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_E_1", "");
            screen.AddRightDialogue("LOC_ID_CUTSCENE_COMMANDER_INTRO_1", 0.0f, true);

            // The right sprite is repeated, and the left sprite with its fourth-argument name key
            // is added for the reply.
            screen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_Hoplite_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            screen.AddLeftDialogue("LOC_ID_CUTSCENE_COMMANDER_INTRO_2", 0.0f, true);
			
            // All six arguments are empty, so the final right-side line is queued without any
            // sprite or name key. Every other SetPortraits call in this file passes at least one
            // non-empty value.
            screen.SetPortraits("", "", "", "", "", "");
            screen.AddRightDialogue("LOC_ID_CUTSCENE_COMMANDER_INTRO_3", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Five lines in which both sprites stay the same throughout.
	/// </summary>
	public class Dialogue_GrenadierFight_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			// Only the name key changes: LOC_ID_NAME_NOT_BOB_1 in the fourth argument goes with
			// the four left lines, and LOC_ID_NAME_BOB_1 in the fifth with the single right line.
			screen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "LOC_ID_NAME_NOT_BOB_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT_1", 0.0f, true);
			screen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "LOC_ID_NAME_NOT_BOB_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT_2", 0.0f, true);
			screen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "", "LOC_ID_NAME_BOB_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT_3", 0.0f, true);
			screen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "LOC_ID_NAME_NOT_BOB_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT_4", 0.0f, true);
			screen.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_Grenadier_Sprite", "", "LOC_ID_NAME_NOT_BOB_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_GRENADIER_FIGHT_5", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Two right-side lines from one speaker with the left slot empty; the sprite changes from
	/// Surprise to Hide between them.
	/// </summary>
	public class Dialogue_MineIntruder3_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("", "Portrait_TurtleSurprise_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER3_1", 0.0f, true);
			screen.SetPortraits("", "Portrait_TurtleHide_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_MINE_INTRUDER3_2", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Queues BASE keys 11, 12, 14, 16, 17 and 18 in that order; keys 8 and 9 are in
	/// Dialogue_TurtleBase_03 and 5 and 6 in Dialogue_TurtleBase_02.
	/// </summary>
	public class Dialogue_TurtleBase_04 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();
			screen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_11", 0.0f, true);
			// Both sprites change for the right-side reply: left Sip becomes Spit, and the right
			// portrait switches character.
			screen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_12", 0.0f, true);
			
			// Returns to the first sprite pair for a right-side line, now naming the character in
			// the second argument via the fifth.
			screen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_14", 0.0f, true);

			screen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_16", 0.0f, true);
			
			// The left speaker now has the name key, while the right sprite from the line above is
			// kept.
			screen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_17", 0.0f, true);
			screen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_18", 0.0f, true);

			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// One left line and one right reply, BASE keys 8 and 9. Both sprites are passed each time and
	/// only the right variant changes.
	/// </summary>
	public class Dialogue_TurtleBase_03 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerPlotting_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			screen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_8", 0.0f, true);
			screen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_9", 0.0f, true);
			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
	/// <summary>
	/// Two right-side lines, BASE keys 5 and 6. The left sprite is shown but has no name key, so
	/// only the right speaker is named.
	/// </summary>
	public class Dialogue_TurtleBase_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
		{
			// Dialouge
            DialogueScreen screen = game.ScreenManager.getDialogueScreen();
            screen.ClearAllDialogue();

			screen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_5", 0.0f, true);
			// Only the right sprite changes, from Talk to Sneaky; the left sprite and the
			// fifth-argument name key are repeated.
			screen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			screen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_6", 0.0f, true);


			// Display dialogue (requires user input)
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
