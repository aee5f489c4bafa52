/*
 * Runs the end-of-stage results screen. On entry it decides success or failure from whether every
 * player is down, freezes each character, sends local players' stats over the network, formats the
 * level time, updates the host's checkpoint and can write a session stats record. Tweens then
 * bring the header text in, and CompletedTextTransitionIn sets a flag that Update polls until the
 * stats counter, raised in OnEnter for local players and in NetWrapUpStats for remote ones,
 * reaches the active player count. Update then computes the best values and schedules
 * TextShrinkTransition, which lays out and reveals the stats panels and time badge. Confirm input
 * is ignored until the transition finishes and no panel is animating; NextScreen then offers a
 * checkpoint dialog after a failure or loads the next stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using JalmeVik;
using InputSystem2;
using FMOD;
using FMOD.Studio;
using cs.Blit;

namespace Brawler2D
{
	public class WrapUpScreen : BrawlerScreen
	{
		/// <summary>
		/// Header sprites for the two outcomes. Draw shows only one of them, chosen by
		/// m_missionFailed, below the shared mission text container.
		/// </summary>
		private ContainerObj m_completedTextSprite;
		private ContainerObj m_failedTextSprite;

		private ContainerObj m_missionTextContainer;
		/// <summary>
		/// Local positions of the mission text container's children, captured at load in child
		/// order. MissionTextTransitionIn moves every child to the container's center, so
		/// ResetSprites restores each one from this list by the same index.
		/// </summary>
		private List<Vector2> m_containerStoredPos;

		private BrawlerTextObj m_continueText;
		private SpriteObj m_continueBG;

		private SpriteObj m_ember1;
		private SpriteObj m_ember2;

		/// <summary>
		/// Set in OnEnter when all players are down. It picks the header text, the music sting, the
		/// checkpoint bookkeeping, the secret-input check and what NextScreen does.
		/// </summary>
		private bool m_missionFailed;

		/// <summary>
		/// True from OnEnterTransition until TransitionComplete. While it is set, HandleInput hands
		/// input to the base screen instead of accepting confirm.
		/// </summary>
		private bool m_transitioning;

		/// <summary>
		/// Four panels are allocated whatever the player count. SetStatsObjs fills them from index
		/// 0, and in single player the one player takes two panels.
		/// </summary>
		private WrapUpStatsObj[] m_statsObjArray;

		/// <summary>
		/// Running maximum over every active player's damage dealt. OnEnter resets it to 0 and
		/// Update fills it once all stats have arrived.
		/// </summary>
		private int m_mostDmgDealt;
		public int mostDmgDealt { get { return m_mostDmgDealt; } }

		/// <summary>
		/// Starts at int.MaxValue so the first player's value always replaces it. If there are no
		/// active players it stays at int.MaxValue.
		/// </summary>
		private int m_leastDmgTaken;
		public int leastDmgTaken { get { return m_leastDmgTaken; } }

		private byte m_mostRevives;
		public byte mostRevives { get { return m_mostRevives; } }

		private int m_mostEnemiesDefeated;
		public int mostEnemiesDefeated { get { return m_mostEnemiesDefeated; } }

		/// <summary>
		/// Mixer snapshot instance. OnEnter stops it immediately before starting a new one, so
		/// re-entering the screen does not stack snapshots; OnExit lets it fade out.
		/// </summary>
		FMOD.Studio.EventInstance m_snapshotEvent;

		/// <summary>
		/// Y of child 0 of each header container, read at load. ResetSprites writes this one value
		/// to every child, undoing the 20-pixel drop applied in CompletedTextTransitionIn.
		/// </summary>
		float m_storedFailYPos;
		float m_storedSuccessYPos;

		//Player stats screen stuff
		BrawlerSpriteObj m_timeBG;
		/// <summary>
		/// Pieces of the rotated time badge. m_timeNumber holds the hh:mm:ss text that OnEnter
		/// formats.
		/// </summary>
		BrawlerTextObj m_timeTitle;
		BrawlerTextObj m_timeNumber;
		BrawlerContainerObj m_timeContainer;

		/// <summary>
		/// Directional sequence that HandleSecretInput matches. m_inputIndex counts how many steps
		/// have matched so far; m_firstInputAction holds the first matched action, with Menu_Cancel
		/// meaning nothing has matched yet.
		/// </summary>
		PlayerAction[] m_styxInputArray;
		PlayerAction m_firstInputAction;
		int m_inputIndex;

		/// <summary>
		/// Yes/no dialog offered after a failure. While m_displayCheckpointDialog is true,
		/// HandleInput sends all host input to the dialog and Draw renders it on top.
		/// </summary>
		OptionsDialogObj m_loadCheckpointDialog;
		bool m_displayCheckpointDialog;

		/// <summary>
		/// Set at the end of CompletedTextTransitionIn. Update keeps checking the network stats
		/// counter while it is set and clears it once the best values are computed.
		/// </summary>
		bool m_waitingForPlayerStats;

		public WrapUpScreen(GameController game) : base(game)
		{
			m_screenType = ScreenType.WrapUp;
			pauseType = PauseType.HostControllerOnly;
			// Six steps: Down, Up, Down, Left, Up, Right. GetDPadEquivalent also accepts the Alt
			// variant of each step.
			m_styxInputArray = new PlayerAction[] { PlayerAction.Menu_Down, PlayerAction.Menu_Up, PlayerAction.Menu_Down, PlayerAction.Menu_Left, PlayerAction.Menu_Up, PlayerAction.Menu_Right };

			m_displayControllingPlayer = true;
		}

		/// <summary>
		/// Coroutine that yields null between loading steps so loading can be spread over frames.
		/// The caller must enumerate it to the end for every field to be created.
		/// </summary>
		public override IEnumerable<object> LoadContent()
		{
			//Do this for the 4 characters we'll have in the scene
			m_statsObjArray = new WrapUpStatsObj[4];
			for (int i = 0; i < 4; i++)
			{
				WrapUpStatsObj statsObj = new WrapUpStatsObj();
				foreach (object obj in statsObj.LoadContent())
				{ yield return null; }

				// This starting position is temporary; SetStatsObjs repositions every panel it
				// uses.
				statsObj.Position = new Vector2(480, 260);

				statsObj.forceDraw = true;

				m_statsObjArray[i] = (statsObj);
			}
			
			//Load up the mission compelte text container
			m_missionTextContainer = new ContainerObj("WrapUp_MissionTextLarge_Container");
			m_missionTextContainer.forceDraw = true;
			m_missionTextContainer.Position = new Vector2(480, 130);

			//Cache the position of the container objs for resetting the animation later
			m_containerStoredPos = new List<Vector2>();
			// Assumes every child is a SpriteObj, since each one's Position is read directly after
			// the cast.
			for (int j = 0; j < m_missionTextContainer.NumChildren; j++)
			{
				SpriteObj obj = m_missionTextContainer.GetChildAt(j) as SpriteObj;
				m_containerStoredPos.Add(obj.Position);
			}

			m_completedTextSprite = new ContainerObj("Complete_TextLarge_Sprite");
			m_completedTextSprite.forceDraw = true;
			m_completedTextSprite.Position = new Vector2(m_missionTextContainer.X, m_missionTextContainer.Y + 90);

			// Only child 0's Y is stored, so the header children are expected to share one
			// baseline.
			m_storedSuccessYPos = m_completedTextSprite.GetChildAt(0).Y;			

			m_failedTextSprite = new ContainerObj("Failed_TextLarge_Sprite");
			m_failedTextSprite.forceDraw = true;
			m_failedTextSprite.Position = m_completedTextSprite.Position;

			m_storedFailYPos = m_failedTextSprite.GetChildAt(0).Y;

			//Load up the Continue text with bg
			m_continueBG = new JalmeVik.SpriteObj("SmallDialogSelectedBox_Sprite");
			m_continueBG.forceDraw = true;
			// This position is overwritten by ResetSprites, which puts the continue box at (860,
			// 490) on every OnEnter.
			m_continueBG.Position = new Vector2(m_failedTextSprite.X + 180, m_failedTextSprite.Y + 75);
			m_continueBG.ScaleX = 1.35f;

			m_continueText = new BrawlerTextObj("LoveYa15");
			m_continueText.forceDraw = true;
			m_continueText.FontSize = 12;
			m_continueText.TextAlign = TextAlign.Center;
			m_continueText.WidthAnchorAlign = WidthAlign.Center;
			m_continueText.HeightAnchorAlign = HeightAlign.Center;
			m_continueText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_CONTINUE", m_continueText);
			m_continueText.Position = m_continueBG.Position;

			//Embers
			m_ember1 = new SpriteObj("WrapUp_Embers");
			m_ember1.forceDraw = true;
			// Each ember strip gets a small random tilt between -5 and 5, drawn from its own RNG
			// stream.
			m_ember1.Rotation = RNG.get(680).RandomFloat(-5, 5);
			m_ember1.Position = new Vector2(480, m_missionTextContainer.Y + 70);

			m_ember2 = new SpriteObj("WrapUp_Embers");
			m_ember2.forceDraw = true;
			m_ember2.Rotation = RNG.get(681).RandomFloat(-5, 5);
			// The second strip sits one screen width (960) left of the first. Update moves both
			// right and wraps each from 1440 back to -480, a 1920 span, so together they cover the
			// screen without a gap.
			m_ember2.Position = new Vector2(m_ember1.X - 960, m_ember1.Y);
			m_ember2.Flip = SpriteEffects.FlipHorizontally;

			//Load up the container that displays the amount of time it took to beat the stage
			m_timeContainer = new BrawlerContainerObj("");
			m_timeContainer.forceDraw = true;
			m_timeContainer.Rotation = -15;
			m_timeContainer.Position = new Vector2(165, 100);

			m_timeBG = new BrawlerSpriteObj("AirCrit_RedBG");
			m_timeBG.Scale = new Vector2(2, 2);

			//Title text
			m_timeTitle = new BrawlerTextObj("LoveYa35");
			m_timeTitle.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_TIME", m_timeTitle);
			m_timeTitle.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
			m_timeTitle.FontSize = 20;
			m_timeTitle.dropShadowOffset = new Vector2(1, 2);
			m_timeTitle.Position = new Vector2(-50, 0);

			m_timeNumber = new BrawlerTextObj("Banger35");
			m_timeNumber.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Center);
			// Initial text; OnEnter replaces it with the real level time whenever an arena screen
			// exists.
			m_timeNumber.Text = "00:05:59";
			m_timeNumber.dropShadowOffset = new Vector2(1, 2);
			m_timeNumber.FontSize = m_timeTitle.FontSize - 2;
			// The title is right-anchored at x = -50 and the number is left-anchored 5 pixels to
			// its right, so the two meet around that point.
			m_timeNumber.Position = new Vector2(m_timeTitle.X + 5, -5);


			m_timeContainer.AddChild(m_timeBG);
			m_timeContainer.AddChild(m_timeTitle);
			m_timeContainer.AddChild(m_timeNumber);

			m_loadCheckpointDialog = new OptionsDialogObj(Game);
			m_loadCheckpointDialog.n_replicable = true;
			foreach (object obj in m_loadCheckpointDialog.LoadContent())
			{ yield return null; }
			m_loadCheckpointDialog.SetDialogText("LOC_ID_MISC_CHECKPOINT");
			// No goes to camp and Yes reloads from the checkpoint. Cancel input is disabled so a
			// choice has to be confirmed explicitly.
			m_loadCheckpointDialog.SetCancel("LOC_ID_GENERAL_NO", CancelLoadFromCheckpoint);
			m_loadCheckpointDialog.SetConfirm("LOC_ID_GENERAL_YES", LoadFromCheckpoint);
			m_loadCheckpointDialog.Position = new Vector2(480, 240);
			m_loadCheckpointDialog.forceDraw = true;
			m_loadCheckpointDialog.disableCancelInput = true;
			
			// The base screen's content is loaded last, after this screen's own objects.
			foreach (object obj in base.LoadContent())
			{ yield return null; }
			yield break;
		}

		public override void OnEnter()
		{
			m_displayCheckpointDialog = false;
			// The dialog is hidden and reset on every entry; only NextScreen shows it again.
			m_loadCheckpointDialog.Reset();

			ResetControllingPlayerAnimPositions();

			// Restarts the secret sequence on each entry.
			m_inputIndex = 0;
			m_firstInputAction = PlayerAction.Menu_Cancel;

			//Kill the snapshot if it exists
			GameController.soundManager.StopEvent(m_snapshotEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
			m_snapshotEvent = GameController.soundManager.PlayEvent("snapshot:/mission_complete");
			//Reset/Zero out stuff
			m_mostDmgDealt = 0;
			m_mostRevives = 0;
			m_leastDmgTaken = int.MaxValue;
			m_mostEnemiesDefeated = 0;

			m_missionFailed = false;

			// A failure flags every active player as justDied. LoadFromCheckpoint clears the flag
			// again.
			if (Game.PlayerManager.allPlayersDown)
			{
				m_missionFailed = true;

				for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
				{
					Game.PlayerManager.activePlayerArray[i].justDied = true;
				}
			}

			base.OnEnter();

			// Every panel is hidden here; DisplayStatsObj makes them visible one by one later.
			for (int i = 0; i < 4; i++)
			{
				m_statsObjArray[i].Visible = false;
			}

			Game.ScreenManager.arenaScreen.StopLevelTimer();

			// Order matters here. ResetSprites restores the base positions, and OnEnterTransition
			// then offsets and hides elements relative to those positions, e.g. the continue box
			// moves from Y 490 to 540.
			ResetSprites();

			OnEnterTransition();


			//Play final anims on the character
			for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
			{
				PlayerObj player = Game.PlayerManager.activePlayerArray[i];
				PlayerClassObj playerClass = player.currentPlayerClass;

				if (playerClass != null)
				{
					playerClass.StopAllActions();
					playerClass.CurrentSpeed = 0;
					playerClass.player.inputMap.SetAllLocks(true);
					playerClass.State = CharacterState.Attacking;
					playerClass.Heading = Vector2.Zero;
					playerClass.ClearOutLeftJoystick();

					if (!m_missionFailed)
					{
						playerClass.PlayAnimationThenFunction("ReadyStart", "ReadyEnd", playerClass, "PlayAnimation", "ReadyLoopStart", "ReadyLoopEnd", true, false);
					}
				}

				// Save States
				if (player.IsLocal())
				{
					byte pIndex = (byte)player.playerIndex;

					int gold = player.goldCollected;
					int dmgDealt = player.totalDamageDealt;
					int dmgTaken = player.totalDmgTaken;
					byte revives = player.totalRevives;
					int enemDefeated = player.totalEnemiesDefeated;

					ClassType classType = player.currentClassType;

					int currentMasteryPoints_A =
						player.GetCurrentMasteryPoints(
							player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonA));
					int currentMasteryPoints_B =
						player.GetCurrentMasteryPoints(
							player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonB));
					int currentMasteryPoints_X =
						player.GetCurrentMasteryPoints(
							player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonX));
					int currentMasteryPoints_Y =
						player.GetCurrentMasteryPoints(
							player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonY));

					Net.Master.SendWrapUpStats(pIndex,
																		 gold, dmgDealt, dmgTaken, revives, enemDefeated,
																		 currentMasteryPoints_A, currentMasteryPoints_B,
																		 currentMasteryPoints_X, currentMasteryPoints_Y);

					Net.numPlayerStatsUpdatedWrapUp++;
				}
			}

			ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;

			if (arenaScreen != null)
			{
				// Splits whole seconds into hours, minutes and seconds, zero-padding each below
				// 10. Example: 3725 s gives 3725/3600 = 1 h, remainder 125, 125/60 = 2 min,
				// remainder 5, so the text is "01:02:05". Hour counts of 100 or more print three
				// digits.
				int hoursPlayed, minutesPlayed, secondsPlayed;
				int timeSpentInLevel = (int)arenaScreen.timeSpentInLevel;

				hoursPlayed = timeSpentInLevel / 3600;
				timeSpentInLevel -= (hoursPlayed * 3600);

				minutesPlayed = (int)(timeSpentInLevel / 60f);

				timeSpentInLevel -= (minutesPlayed * 60);

				secondsPlayed = timeSpentInLevel;

				string hour = hoursPlayed.ToString();
				if (hoursPlayed < 10)
					hour = "0" + hour;

				string minute = minutesPlayed.ToString();
				if (minutesPlayed < 10)
					minute = "0" + minute;

				string second = secondsPlayed.ToString();
				if (secondsPlayed < 10)
					second = "0" + second;

				m_timeNumber.Text = hour + ":" + minute + ":" + second;
			}

			if (!m_missionFailed)
			{
				PlayMusic("event:/Music/sting_victory");
			}
			else
			{
				PlayMusic("event:/Music/sting_failure_slam");
			}

			// Store the stage name to go back to.
			if (m_missionFailed)
			{
				if (arenaScreen != null)
				{
					PlayerObj player = Game.PlayerManager.hostPlayer;
					if (player != null)
					{
						if (Game.ScreenManager.lastStageDiedIn != arenaScreen.stageName)
						{
							player.numBaseCampVisits = 0;
						}

						if(!arenaScreen.overrideCheckpointName)
						{
							player.checkpointStageName = arenaScreen.stageName;
						}
						
					}
					Game.ScreenManager.lastStageDiedIn = arenaScreen.stageName;
				}
			}
			else
			{
				// On success, the host's checkpoint zone and stage are cleared and the visit count
				// reset, so a later failure starts fresh.
				PlayerObj player = Game.PlayerManager.hostPlayer;
				if (player != null)
				{
					player.checkpointTransitionZoneTag = "";
					player.checkpointStageName = "";
					player.numBaseCampVisits = 0;
				}
			}

			// Builds one session record with a fixed block of fields per class. Each active player
			// writes the block for their current class, so two players on the same class leave the
			// later player's values in it.
			if (GlobalEV.RECORD_SESSION && arenaScreen != null)
			{
				SaveManager.ResetStatsFile();
				SaveManager.statsFile.nameOfStage = Game.ScreenManager.arenaScreen.stageName;
				SaveManager.statsFile.timeSpentInStage = (int)arenaScreen.timeSpentInLevel;
				SaveManager.statsFile.goldGainedInStage = arenaScreen.goldGainedInLevel;
				SaveManager.statsFile.goldFromEndChest = arenaScreen.goldGainedFromLastChest;

				SaveManager.statsFile.beatStage = (!m_missionFailed);

				for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
				{
					PlayerObj player = Game.PlayerManager.activePlayerArray[i];
					ClassType currentClass = player.currentClassType;
					

					switch (currentClass)
					{
						case ClassType.Engineer:
							{
								SaveManager.statsFile.engineerName = player.playerName;
								SaveManager.statsFile.engineerLvl = player.GetClassLevel(player.currentClassType);
								SaveManager.statsFile.engineerDmg = player.totalDamageDealt;
								SaveManager.statsFile.engineerGold = player.goldCollected;
								SaveManager.statsFile.engineerMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																									 player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																									 player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																									 player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
								SaveManager.statsFile.engineerTotalGold = player.totalGoldCollected;
								SaveManager.statsFile.engineerTotalTime = (int)player.totalTimePlayed;
							}
							break;

						case ClassType.Tank:
							{
								SaveManager.statsFile.tankName = player.playerName;
								SaveManager.statsFile.tankLvl = player.GetClassLevel(player.currentClassType);
								SaveManager.statsFile.tankDmg = player.totalDamageDealt;
								SaveManager.statsFile.tankGold = player.goldCollected;
								SaveManager.statsFile.tankMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																							 player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																							 player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																							 player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
								SaveManager.statsFile.tankTotalGold = player.totalGoldCollected;
								SaveManager.statsFile.tankTotalTime = (int)player.totalTimePlayed;
							}
							break;

						case ClassType.Fighter:
							{
								SaveManager.statsFile.fighterName = player.playerName;
								SaveManager.statsFile.fighterLvl = player.GetClassLevel(player.currentClassType);
								SaveManager.statsFile.fighterDmg = player.totalDamageDealt;
								SaveManager.statsFile.fighterGold = player.goldCollected;
								SaveManager.statsFile.fighterMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
								SaveManager.statsFile.fighterTotalGold = player.totalGoldCollected;
								SaveManager.statsFile.fighterTotalTime = (int)player.totalTimePlayed;
							}
							break;

						case ClassType.Sniper:
							{
								SaveManager.statsFile.sniperName = player.playerName;
								SaveManager.statsFile.sniperLvl = player.GetClassLevel(player.currentClassType);
								SaveManager.statsFile.sniperDmg = player.totalDamageDealt;
								SaveManager.statsFile.sniperGold = player.goldCollected;
								SaveManager.statsFile.sniperMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
								SaveManager.statsFile.sniperTotalGold = player.totalGoldCollected;
								SaveManager.statsFile.sniperTotalTime = (int)player.totalTimePlayed;
							}
							break;
					}

					// Record the stats for the classes the players aren't currently playing,
					// but only in single player because mp games classes aren't tracked
					if(Game.PlayerManager.isSinglePlayer)
					{
							// The other class's block takes its level and damage from the other
							// profile, while gold, mastery and totals come from the same player
							// values used above.
							ClassType otherClass = player.GetOtherClassType();
						switch(otherClass)
						{
							case ClassType.Engineer:
								{
									SaveManager.statsFile.engineerName = player.playerName;
									SaveManager.statsFile.engineerLvl = player.GetClassLevel(player.GetOtherClassType());
									SaveManager.statsFile.engineerDmg = player.otherTotalDmgDealt;
									SaveManager.statsFile.engineerGold = player.goldCollected;
									SaveManager.statsFile.engineerMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																										player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																										player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																										player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
									SaveManager.statsFile.engineerTotalGold = player.totalGoldCollected;
									SaveManager.statsFile.engineerTotalTime = (int)player.totalTimePlayed;
								}
								break;

							case ClassType.Tank:
								{
									SaveManager.statsFile.tankName = player.playerName;
									SaveManager.statsFile.tankLvl = player.GetClassLevel(player.GetOtherClassType());
									SaveManager.statsFile.tankDmg = player.otherTotalDmgDealt;
									SaveManager.statsFile.tankGold = player.goldCollected;
									SaveManager.statsFile.tankMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																								player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
									SaveManager.statsFile.tankTotalGold = player.totalGoldCollected;
									SaveManager.statsFile.tankTotalTime = (int)player.totalTimePlayed;
								}
								break;

							case ClassType.Fighter:
								{
									SaveManager.statsFile.fighterName = player.playerName;
									SaveManager.statsFile.fighterLvl = player.GetClassLevel(player.GetOtherClassType());
									SaveManager.statsFile.fighterDmg = player.otherTotalDmgDealt;
									SaveManager.statsFile.fighterGold = player.goldCollected;
									SaveManager.statsFile.fighterMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																									player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																									player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																									player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
									SaveManager.statsFile.fighterTotalGold = player.totalGoldCollected;
									SaveManager.statsFile.fighterTotalTime = (int)player.totalTimePlayed;
								}
								break;

							case ClassType.Sniper:
								{
									SaveManager.statsFile.sniperName = player.playerName;
									SaveManager.statsFile.sniperLvl = player.GetClassLevel(player.GetOtherClassType());
									SaveManager.statsFile.sniperDmg = player.otherTotalDmgDealt;
									SaveManager.statsFile.sniperGold = player.goldCollected;
									SaveManager.statsFile.sniperMasteryLvl = player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) +
																									player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) +
																									player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) +
																									player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
									SaveManager.statsFile.sniperTotalGold = player.totalGoldCollected;
									SaveManager.statsFile.sniperTotalTime = (int)player.totalTimePlayed;
								}
								break;
						}
					}
				}
				// The record is added only after every active player has been written into it.
				SaveManager.AddStatsFile();
			}
		}

		public override void OnExit()
		{
			// Loop sounds on all four panels are faded out, including panels that were never
			// shown.
			foreach (WrapUpStatsObj statsObj in m_statsObjArray)
			{
				statsObj.StopLoopSFX(STOP_MODE.ALLOWFADEOUT);
			}

			GameController.soundManager.StopEvent(m_snapshotEvent, STOP_MODE.ALLOWFADEOUT);

			base.OnExit();
		}

		/// <summary>
		/// Assigns players to panels in order; in single player, player 0 fills panel 0 and, with
		/// the flag set, panel 1. The final index is the panel count, and the panels are centered
		/// on x 480 with 237 between them. Example with 3 panels: offset = 2 × -118.5 = -237, so
		/// the x positions are 243, 480 and 717, all at y 340.
		/// </summary>
		private void SetStatsObjs(float delay)
		{
			int index = 0;
			for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
			{
				PlayerObj player = Game.PlayerManager.activePlayerArray[i];
				m_statsObjArray[index].SetPlayer(player, false);
				if (Game.PlayerManager.isSinglePlayer && 
						index == 0)
				{
					m_statsObjArray[index+1].SetPlayer(player, true);
					index++;
				}
				index++;
			}

			//The total width of the scene is 960. Therefore, the distance from each container should be around
			// -x and +x from center. So take all the visible controllers and split them into even slices around the center.
			float distanceBetweenObjs = 237;

			Vector2 centerOfScreen = new Vector2(480, 350);

			for (int j = 0; j < index; j++)
			{
				float xOffset = (index - 1) * -(distanceBetweenObjs / 2);
				float increment = distanceBetweenObjs * j;

				m_statsObjArray[j].Position = centerOfScreen + new Vector2(xOffset + increment, -10);

				// Panels appear 0.15 s apart after the given delay, and the time badge follows one
				// step after the last panel.
				Tween.RunFunction(delay + (.15f * j), this, "DisplayStatsObj", m_statsObjArray[j]);
			}

			Tween.RunFunction(delay + (.15f * index), this, "DisplayTimeBeaten");
		}

		public void DisplayTimeBeaten()
		{
			// Scales the badge from the zero set in ResetSprites to full size, with a slight
			// overshoot.
			Tween.To(m_timeContainer, .25f, Ease.Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
		}

		public void DisplayStatsObj(WrapUpStatsObj statsObj)
		{
			// Visible is set before the panel's own OnEnter and Animate run; Draw and HandleInput
			// use the panel's animating state to hold off confirm.
			statsObj.Visible = true;
			statsObj.OnEnter();
			statsObj.Animate();
		}

		/// <summary>
		/// Stops every tween on the containers and their children before restoring anything, so
		/// tweens left from an earlier visit cannot pull values away after the reset. It then
		/// restores positions, scales, opacities and sprites.
		/// </summary>
		public void ResetSprites()
		{
			//Stop animations
			Tween.StopAllContaining(m_missionTextContainer, false);
			Tween.StopAllContaining(m_completedTextSprite, false);
			Tween.StopAllContaining(m_failedTextSprite, false);
			Tween.StopAllContaining(m_timeContainer, false);

			m_timeContainer.Scale = Vector2.Zero;

			//Reset positions
			m_missionTextContainer.Position = new Vector2(480, 170);
			m_completedTextSprite.Position = new Vector2(m_missionTextContainer.X, m_missionTextContainer.Y + 120);
			m_failedTextSprite.Position = new Vector2(m_missionTextContainer.X, m_missionTextContainer.Y + 120);

			m_continueBG.Position = new Vector2(860, 490);
			m_continueText.Position = m_continueBG.Position;

			for (int i = 0; i < m_missionTextContainer.NumChildren; i++)
			{
				SpriteObj child = m_missionTextContainer.GetChildAt(i) as SpriteObj;
				Tween.StopAllContaining(child, false);

				// Positions come from the list built at load, in the same child order.
				child.Position = m_containerStoredPos[i];
				child.Scale = Vector2.One;
			}

			for (int i = 0; i < m_failedTextSprite.NumChildren; i++)
			{
				JalmeVik.SpriteObj child = m_failedTextSprite.GetChildAt(i) as SpriteObj;
				Tween.StopAllContaining(child, false);

				child.Scale = Vector2.One;
				child.Y = m_storedFailYPos;
				child.Opacity = 1;
			}

			for (int i = 0; i < m_completedTextSprite.NumChildren; i++)
			{
				JalmeVik.SpriteObj child = m_completedTextSprite.GetChildAt(i) as SpriteObj;
				Tween.StopAllContaining(child, false);

				child.Scale = Vector2.One;
				child.Y = m_storedSuccessYPos;
				child.Opacity = 1;
			}

			// Reassigns each container's sprite, which restores its original graphic.
			m_missionTextContainer.ChangeSprite("WrapUp_MissionTextLarge_Container");
			m_completedTextSprite.ChangeSprite("Complete_TextLarge_Sprite");
			m_failedTextSprite.ChangeSprite("Failed_TextLarge_Sprite");

			m_continueBG.Opacity = 1;
			m_continueText.Opacity = 1;
			m_missionTextContainer.Opacity = 1;
			m_failedTextSprite.Opacity = 1;

			//Reset scale
			m_missionTextContainer.Scale = Vector2.One;
			m_completedTextSprite.Scale = Vector2.One;
			m_failedTextSprite.Scale = Vector2.One;

			//Reset embers
			m_ember1.Y = 200;
			m_ember2.Y = 200;
			m_ember1.Opacity = 1;
			m_ember2.Opacity = 1;
		}

		/// <summary>
		/// Hides the continue box and text and moves them 50 pixels down, hides the embers, starts
		/// both header animations, and fades the embers in after 0.25 s.
		/// </summary>
		public void OnEnterTransition()
		{
			m_transitioning = true;

			//Transition the end text
			m_continueBG.Y = m_continueBG.Y + 50;
			m_continueBG.Opacity = 0;

			m_continueText.Y += 50;
			m_continueText.Opacity = 0;

			m_ember1.Opacity = 0;
			m_ember2.Opacity = 0;

			MissionTextTransitionIn();
			CompletedTextTransitionIn();
			Tween.RunFunction(.25f, this, "EmberTransitionIn");
		}

		public void EmberTransitionIn()
		{
			Tween.To(m_ember1, .2f, Tween.EaseNone, "Opacity", 1);
			Tween.To(m_ember2, .2f, Tween.EaseNone, "Opacity", 1);
		}

		/// <summary>
		/// On success, each child shrinks to zero, jumps to the container's center and tweens back
		/// out while growing. Delays rise by 0.1 s up to the middle child and then fall; with 5
		/// children, middleIndex is 3 and the delays are 0, .1, .2, .1, 0, so the outer letters
		/// appear first.
		/// </summary>
		public void MissionTextTransitionIn()
		{
			if (!m_missionFailed)
			{
				//Transition the text in
				CDGRect bounds = m_missionTextContainer.Bounds;
				float centerX = bounds.Center.X;
				int middleIndex = (int)(m_missionTextContainer.NumChildren / 2) + 1;
				int index = 0;
				for (int i = 0; i < m_missionTextContainer.NumChildren; i++)
				{
					SpriteObj child = m_missionTextContainer.GetChildAt(i) as SpriteObj;
					child.Scale = Vector2.Zero;

					float startingDelay = (index * .1f);

					float distanceFromCenter = centerX - child.X;
					child.X += distanceFromCenter;

					Tween.To(child, .25f, Ease.Back.EaseOut, "delay", startingDelay, "ScaleX", 1, "ScaleY", 1);
					Tween.By(child, .25f, Ease.Back.EaseOut, "delay", startingDelay, "X", -distanceFromCenter);

					if (i >= middleIndex - 1)
						index--;

					else
						index++;
				}
			}

			else
			{
				// On failure, the whole container instead fades in over one second while rising 50
				// pixels from below.
				m_missionTextContainer.Opacity = 0;
				m_missionTextContainer.Y += 50;

				Tween.To(m_missionTextContainer, 1f, Ease.Quad.EaseInOut, "Opacity", 1);

				Tween.By(m_missionTextContainer, 1f, Ease.Quad.EaseOut, "Y", -50);
			}

		}

		public void CompletedTextTransitionIn()
		{
			// Each child starts transparent and 20 pixels low, then rises and fades in over 0.5 s.
			// On success the starts are staggered 0.25 + 0.1·i seconds; the container also grows
			// slowly to 1.25 over 10 s, a tween that TextShrinkTransition stops.
			if (!m_missionFailed)
			{
				for (int i = 0; i < m_completedTextSprite.NumChildren; i++)
				{
					float startingDelay = .25f + (.10f * i);

					SpriteObj child = m_completedTextSprite.GetChildAt(i) as SpriteObj;
					child.Opacity = 0;

					child.Y += 20;
					Tween.By(child, .5f, Ease.Quad.EaseOut, "delay", startingDelay, "Y", -20);
					Tween.To(child, .5f, Tween.EaseNone, "delay", startingDelay, "Opacity", 1);
				}

				Tween.To(m_completedTextSprite, 10f, Ease.Quad.EaseOut, "ScaleX", 1.25f, "ScaleY", 1.25f);
			}

			else
			{
				// The failure header staggers its children twice as far apart, 0.25 + 0.2·i
				// seconds, and delays its slow growth by 0.25 s.
				for (int i = 0; i < m_failedTextSprite.NumChildren; i++)
				{
					float startingDelay = .25f + (.20f * i);

					SpriteObj child = m_failedTextSprite.GetChildAt(i) as SpriteObj;
					child.Opacity = 0;

					child.Y += 20;
					Tween.By(child, .5f, Ease.Quad.EaseOut, "delay", startingDelay, "Y", -20);
					Tween.To(child, .5f, Tween.EaseNone, "delay", startingDelay, "Opacity", 1);
				}

				Tween.To(m_failedTextSprite, 10f, Ease.Quad.EaseOut, "delay", .25f, "ScaleX", 1.25f, "ScaleY", 1.25f);
			}

			// From here on, Update starts checking whether every player's stats have arrived.
			m_waitingForPlayerStats = true;
		}

		public void ContinueTransitionIn()
		{
			// Tween.By adds 1 to the opacity of 0 set in OnEnterTransition and raises the elements
			// back by the 50 pixels they were moved down.
			Tween.By(m_continueBG, .2f, Ease.Quad.EaseOut, "Opacity", 1);
			Tween.By(m_continueBG, .2f, Ease.Quad.EaseOut, "Y", -50);

			Tween.By(m_continueText, .2f, Ease.Quad.EaseOut, "Opacity", 1);
			Tween.By(m_continueText, .2f, Ease.Quad.EaseOut, "Y", -50);


			// Attaches to the last tween created above, so TransitionComplete runs when the
			// continue text finishes.
			Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
		}

		/// <summary>
		/// Update runs this 2.5 s after the stats arrive. It shrinks the header to 0.6 scale and
		/// moves it up with the embers, first stopping the slow 10-second growth so that tween
		/// cannot fight the shrink.
		/// </summary>
		public void TextShrinkTransition()
		{
			//Shrink the text on the top of the screen
			Tween.To(m_missionTextContainer, .5f, Ease.Quad.EaseInOut, "ScaleX", 0.6f, "ScaleY", 0.6f, "Y", 50);
			Tween.To(m_ember1, .5f, Ease.Quad.EaseInOut, "Y", 80);
			Tween.To(m_ember2, .5f, Ease.Quad.EaseInOut, "Y", 80);

			if (!m_missionFailed)
			{
				Tween.StopAllContaining(m_completedTextSprite, false);
				Tween.To(m_completedTextSprite, .5f, Ease.Quad.EaseInOut, "ScaleX", 0.6f, "ScaleY", 0.6f, "Y", 120);
			}

			else
			{
				Tween.StopAllContaining(m_failedTextSprite, false);
				Tween.To(m_failedTextSprite, .5f, Ease.Quad.EaseInOut, "ScaleX", 0.6f, "ScaleY", 0.6f, "Y", 120);
			}

			// The panels begin appearing 0.6 s in, just after the 0.5 s shrink ends.
			SetStatsObjs(.6f);

			//Transition the end text
			Tween.RunFunction(2.25f, this, "TransitionComplete");
		}

		public void TransitionComplete()
		{
			// Re-enables confirm handling, then starts the base screen's controlling-player
			// animation.
			m_transitioning = false;

			RunControllingPlayerAnimationIn();
		}

		private void LoadFromCheckpoint()
		{
			// Clears the justDied flag set on failure in OnEnter before reloading.
			for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
			{
				Game.PlayerManager.activePlayerArray[i].justDied = false;
			}
			Game.ScreenManager.loadFromCheckpoint = true;

			// Loads the checkpoint stage when one is recorded, otherwise the arena's current
			// stage.
			if (Game.PlayerManager.hostPlayer.checkpointStageName != "")
			{
				Game.ScreenManager.LoadScreen(Game.PlayerManager.hostPlayer.checkpointStageName, hostControllerIndex);
			}
			else
			{
				Game.ScreenManager.LoadScreen(Game.ScreenManager.arenaScreen.stageName, hostControllerIndex);
			}
		}
		private void CancelLoadFromCheckpoint()
		{
			Game.ScreenManager.loadFromCheckpoint = false;
			Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
		}

		public void NextScreen()
		{
			// Notifies the network before choosing the destination.
			Net.Master.WrapUpScreen();
			//Mission failed
			if (m_missionFailed)
			{
				// After a failure, the checkpoint dialog is shown with Yes highlighted and then
				// takes over input; if the stage disables checkpoints, the game goes straight to
				// camp.
				if (!Game.ScreenManager.arenaScreen.disableCheckpoints)
				{
					m_loadCheckpointDialog.Display();
					m_loadCheckpointDialog.SetCancelHighlight(false);
					m_displayCheckpointDialog = true;
				}
				else
				{
					Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
				}

			}

			//Mission pass
			else
			{
				string nextStage = Game.ScreenManager.arenaScreen.stageToLoad;

				// With no follow-up stage, the host's current map is loaded.
				if (string.IsNullOrEmpty(nextStage))
				{
					Game.ScreenManager.LoadScreen(Game.PlayerManager.hostPlayer.currentMap, hostControllerIndex);
				}
				else
				{
					PlayerObj player = Game.PlayerManager.hostPlayer;
					//Don't play dialogues only shows on the very first time post-credits unless the end_false variant has been triggered
					if (player != null && player.dialogueDisplayType == DialogueDisplayType.NeverPlay && nextStage.Contains("Cutscene_") && !Game.ScreenManager.ignoreDialogueType(nextStage))
					{
						Level_W05_TitanBoss_01 titanBossScreen = Game.ScreenManager.arenaScreen as Level_W05_TitanBoss_01;
						// activate 'END FALSE' flow after post credits
						if (titanBossScreen != null && !player.END_FALSE)
						{
							Game.ScreenManager.LoadScreen(nextStage, hostControllerIndex);
						}
						else
						{
							Game.PlayerManager.SetAllPlayerStageState(nextStage, StageState.Beaten, false, true, true);
							Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
						}
					}
					else
					{
						Game.ScreenManager.LoadScreen(nextStage, hostControllerIndex);
					}
				}
			}
		}


		public override void HandleInput()
		{
			PlayerObj player = Game.PlayerManager.hostPlayer;

			// While the checkpoint dialog is open it receives all host input and nothing else here
			// runs.
			if (m_displayCheckpointDialog)
			{
				m_loadCheckpointDialog.HandleInput(player.inputMap, false);
			}
			else
			{
				bool animatingStatsObjs = false;
				foreach (WrapUpStatsObj statsObj in m_statsObjArray)
				{
					if (statsObj.isAnimating)
					{
						animatingStatsObjs = true;
						break;
					}
				}

				// The secret sequence is checked every frame on a failure, even while the
				// transition is still running.
				if (m_missionFailed)
				{
					HandleSecretInput();
				}

				if (!m_transitioning && !animatingStatsObjs)
				{
					// Advancing needs the host's menu confirm, or a left mouse click when the host
					// is a local keyboard player.
					if (player != null && (player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) || (player.useKeyboard && player.IsLocal() && Game.InputManager.MouseLeftJustPressed())))
					{
						NextScreen();
					}
				}
				else
				{
					// While transitioning or animating, input goes to the base screen instead of
					// advancing.
					base.HandleInput();
				}
			}
		}

		/// <summary>
		/// Steps through m_styxInputArray one press at a time. Any button or key press that is not
		/// the expected action or its Alt equivalent resets progress to the start; matching all six
		/// resets progress and unlocks the secret note. Example: Down, Up, Down, Left, Up, Right
		/// unlocks it, while Down, Up, Up goes back to the start on the second Up.
		/// </summary>
		public void HandleSecretInput()
		{
			int num = Game.UpdateGlobalInputState();
			// Turns the global input state into a controller index: the result minus 1, clamped to
			// 0..3.
			PlayerIndex dataFix = (PlayerIndex)(int)MathHelper.Clamp(num - 1, 0, 3);
			if (m_firstInputAction == PlayerAction.Menu_Cancel || m_firstInputAction == m_styxInputArray[0])
			{
				float inputCount = m_styxInputArray.Length;
				if (m_inputIndex < inputCount)
				{
					// Only frames with a fresh press are judged, so holding a button or pressing
					// nothing does not reset progress.
					if (Game.InputManager.AnyButtonJustPressed(dataFix) || Game.InputManager.AnyKeyJustPressed())
					{
						PlayerAction correctInput = m_styxInputArray[m_inputIndex];
						PlayerAction? dpadCorrectInput = GetDPadEquivalent(correctInput);
						bool correctAnswer = false;
						correctAnswer = Game.InputMap.JustPressed(correctInput, BrawlerMap.Locking.LOCK_IGNORE);

						if (!correctAnswer && dpadCorrectInput.HasValue)
						{
							correctAnswer = Game.InputMap.JustPressed(dpadCorrectInput.Value, BrawlerMap.Locking.LOCK_IGNORE);
						}

						if (correctAnswer)
						{
							if (m_inputIndex == 0)
							{
								m_firstInputAction = correctInput;
							}
							m_inputIndex++;
						}
						else
						{
							m_firstInputAction = PlayerAction.Menu_Cancel;
							m_inputIndex = 0;
						}
						if (m_inputIndex >= inputCount)
						{
							m_firstInputAction = PlayerAction.Menu_Cancel;
							m_inputIndex = 0;
							Secrets.UnlockPrometheusNote();
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the four menu directions to their Alt actions. Any other action gets null, so only
		/// the primary binding is checked for it.
		/// </summary>
		private PlayerAction? GetDPadEquivalent(PlayerAction action)
		{
			switch (action)
			{
				case PlayerAction.Menu_Left:
					return PlayerAction.Menu_AltLeft;
				case PlayerAction.Menu_Right:
					return PlayerAction.Menu_AltRight;
				case PlayerAction.Menu_Up:
					return PlayerAction.Menu_AltUp;
				case PlayerAction.Menu_Down:
					return PlayerAction.Menu_AltDown;
				default:
					return null;
			}
		}

		/// <summary>
		/// Sets the picture screen's container only if that screen already exists, but shows the
		/// picture screen either way.
		/// </summary>
		public void DisplaySecretMonolith()
		{
			PictureScreen reference = Game.ScreenManager.GetScreenFromType(ScreenType.Picture, false) as PictureScreen;
			if (reference != null)
			{
				reference.SetContainer("UI_PromFull_W99_Note_04a_Container");
			}
			Game.ScreenManager.DisplayScreen(ScreenType.Picture, hostControllerIndex);
		}

		public override void PauseScreen()
		{
			// Music is paused and resumed alongside the base screen's pause handling.
			GameController.soundManager.PauseAllMusic();
			base.PauseScreen();

		}

		public override void UnpauseScreen()
		{
			GameController.soundManager.ResumeAllMusic();
			base.UnpauseScreen();
		}

		public override void Update(float elapsedSeconds)
		{
			// Embers drift right at 20 pixels per second and wrap at 1440 back to -480.
			m_ember1.X += 20f * elapsedSeconds;
			m_ember2.X += 20f * elapsedSeconds;

			float maxPos = 1440;
			float minPos = -480;

			if (m_ember1.X > maxPos)
				m_ember1.X = minPos;

			if (m_ember2.X > maxPos)
				m_ember2.X = minPos;

			// Every panel updates each frame, including hidden ones.
			foreach (WrapUpStatsObj statsObj in m_statsObjArray)
			{
				statsObj.Update(elapsedSeconds);
			}

			//Check if we have enough player stats
			if (m_waitingForPlayerStats)
			{
				int visiblePlayers = Game.PlayerManager.activePlayerArray_count;
				// Waits until the stats counter covers every active player. Example: damage dealt
				// of 120 and 340 and damage taken of 50 and 10 give a most-dealt of 340 and a
				// least-taken of 10.
				if (Net.numPlayerStatsUpdatedWrapUp >= visiblePlayers)
				{
					//Calculate the outstanding values
					for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
					{
						PlayerObj player = Game.PlayerManager.activePlayerArray[i];
						if (player.totalDamageDealt > m_mostDmgDealt)
						{
							m_mostDmgDealt = player.totalDamageDealt;
						}

						if (player.totalDmgTaken < m_leastDmgTaken)
						{
							m_leastDmgTaken = player.totalDmgTaken;
						}

						if (player.totalRevives > m_mostRevives)
						{
							m_mostRevives = player.totalRevives;
						}

						if (player.totalEnemiesDefeated > m_mostEnemiesDefeated)
						{
							m_mostEnemiesDefeated = player.totalEnemiesDefeated;
						}
						
						// Account for the 'second' player profile in a single player game
						if(Game.PlayerManager.isSinglePlayer && player.isHost)
						{
							if(player.otherTotalDmgDealt > m_mostDmgDealt)
							{
								m_mostDmgDealt = player.otherTotalDmgDealt;
							}

							if(player.otherTotalDmgTaken < m_leastDmgTaken)
							{
								m_leastDmgTaken = player.otherTotalDmgTaken;
							}

							if(player.otherTotalRevives > m_mostRevives)
							{
								m_mostRevives = player.otherTotalRevives;
							}
							if(player.otherTotalEnemiesDefeated > m_mostEnemiesDefeated)
							{
								m_mostEnemiesDefeated = player.otherTotalEnemiesDefeated;
							}

						}
					}
					// Clearing the flag makes this block run once, and the shrink transition is
					// scheduled 2.5 s later.
					m_waitingForPlayerStats = false;

					Tween.RunFunction(2.5f, this, "TextShrinkTransition");
				}
			}

			base.Update(elapsedSeconds);
		}

		public override void Draw(float elapsedSeconds)
		{
			// Draw order runs back to front: embers, continue box, header, panels,
			// controlling-player animation, then the dialog on top.
			Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

			m_ember1.Draw(Camera, elapsedSeconds);
			m_ember2.Draw(Camera, elapsedSeconds);

			m_continueBG.Draw(Camera, elapsedSeconds);
			m_continueText.Draw(Camera, elapsedSeconds);
			// The mission text container is drawn in both outcomes; only the second header sprite
			// differs.
			if (!m_missionFailed)
			{
				m_missionTextContainer.Draw(Camera, elapsedSeconds);
				m_completedTextSprite.Draw(Camera, elapsedSeconds);
			}
			else
			{
				m_missionTextContainer.Draw(Camera, elapsedSeconds);
				m_failedTextSprite.Draw(Camera, elapsedSeconds);
			}

			foreach (WrapUpStatsObj statsObj in m_statsObjArray)
			{
				statsObj.Draw(Camera, elapsedSeconds);
			}

			DrawControllingPlayerAnimation(elapsedSeconds);

			if (m_displayCheckpointDialog)
			{
				m_loadCheckpointDialog.Draw(Camera, elapsedSeconds);
			}

			Camera.End();

			// The base screen draws after this batch has ended.
			base.Draw(elapsedSeconds);
		}

		public override void RefreshTextObjs()
		{
			// Each panel re-localizes its text before the base screen refreshes its own.
			foreach (WrapUpStatsObj statsObj in m_statsObjArray)
			{
				statsObj.RefreshLanguage();
			}

			base.RefreshTextObjs();
		}

		/// <summary>
		/// Receives one remote player's stats. It raises the counter that Update compares with the
		/// active player count, overwrites that player's totals, and writes the mastery points onto
		/// the equipment currently equipped in the four button slots of the player's current class.
		/// </summary>
		public void NetWrapUpStats(byte pIndex,
		                           int gold, int DmgDealt, int DmgTaken, byte revives, int enemDefeated,
		                           int currentMasteryPoints_A, int currentMasteryPoints_B, int currentMasteryPoints_X, int currentMasteryPoints_Y)
		{
			Net.numPlayerStatsUpdatedWrapUp++;
			PlayerObj player = GameController.g_game.PlayerManager.GetPlayerAtPlayerIndex(pIndex);
			player.goldCollected = gold;
			player.totalDamageDealt = DmgDealt;
			player.totalDmgTaken = DmgTaken;
			player.totalRevives = revives;
			player.totalEnemiesDefeated = enemDefeated;

			ClassType classType = player.currentClassType;
			player.SetMasteryPoints(player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonA), currentMasteryPoints_A, false);
			player.SetMasteryPoints(player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonB), currentMasteryPoints_B, false);
			player.SetMasteryPoints(player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonX), currentMasteryPoints_X, false);
			player.SetMasteryPoints(player.GetEquippedEquipment(classType, EquipmentSlotType.ButtonY), currentMasteryPoints_Y, false);
		}
	}
}
