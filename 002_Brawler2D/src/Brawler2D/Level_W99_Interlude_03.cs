/*
 * An arena screen where the host picks one of four ideologies by using computer enemies, confirms
 * the pick in a yes/no dialog, and then moves on to a matching cutscene screen. Initialize
 * collects the computers from the global enemy array, binds each one's tag to a choice callback
 * and starts them inactive. A choice callback queues ChooseIdeology and runs a dialogue.
 * ChooseIdeology pauses the screen and opens the dialog only for the host player, and while it is
 * open HandleInput and Draw route to it. ConfirmChoice maps the stored ideology to a cutscene.
 * ChooseNone instead marks the stage beaten, fades the scene out and loads the titan boss screen.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using InputSystem2;
using Tweener;
using static BlitNet;
using JalmeVik;
using Steamworks;
using SpriteSystem2;



namespace Brawler2D
{
	class Level_W99_Interlude_03 : ArenaScreen
	{
		/// <summary>
		/// ConfirmChoice maps each value but None to a cutscene screen name; None is the default
		/// held in m_chosenIdeology until a choice is stored.
		/// </summary>
		public enum IdeologyType
		{
			None,
			Menoetius,
			Coeus,
			Lelantos,
			Styx
		}
		private OptionsDialogObj m_confirmDialog;
		private Level_W99_Interlude_03.IdeologyType m_chosenIdeology;
		/// <summary>
		/// Gates HandleInput and Draw; it is set by ChooseIdeology and cleared by both dialog
		/// responses.
		/// </summary>
		private bool m_confirmDialogDisplayed;
		
		/// <summary>
		/// Only ever set to the host player, whose input map drives the dialog.
		/// </summary>
		private PlayerObj m_controllingPlayer;

		private List<Enemy_Prometheus_Computer> m_computerList;
		private Enemy_Prometheus_Sitting m_prometheus;
		
		private BrawlerSpriteObj m_moon;
		private Dialogue_Prometheus_Attacked_01 m_endDialogue;
		private Dialogue_ChooseStyx_01 m_chooseStyxDialogue;
		private Dialogue_ChooseMinotaur_01 m_chooseMinotaurDialogue;
		private Dialogue_ChooseTurtle_01 m_chooseTurtleDialogue;
		private Dialogue_ChooseScorpion_01 m_chooseScorpionDialogue;

		/// <summary>
		/// Read-only access to the inherited ambience event instance.
		/// </summary>
		public FMOD.Studio.EventInstance ambience
		{
			get { return this.m_ambienceEvent; }
		}

		/// <summary>
		/// Started in RunEndSequence, stopped with fade-out 2.5 seconds later by a tween, and
		/// stopped immediately again in Dispose.
		/// </summary>
		private FMOD.Studio.EventInstance m_rumbleSFX;

		/// <summary>
		/// The dialogues are created here so the choice callbacks and ChooseNone can run them at
		/// any time after construction.
		/// </summary>
		public Level_W99_Interlude_03(GameController game)
			: base(game)
		{
			this.timeOfDay = TimeOfDay.SemiOpacityHack;
			this.m_defaultSongType = SongType.None;
			this.m_computerList = new List<Enemy_Prometheus_Computer>();
			this.m_endDialogue = new Dialogue_Prometheus_Attacked_01();
			this.m_chooseMinotaurDialogue = new Dialogue_ChooseMinotaur_01();
			this.m_chooseScorpionDialogue = new Dialogue_ChooseScorpion_01();
			this.m_chooseStyxDialogue = new Dialogue_ChooseStyx_01();
			this.m_chooseTurtleDialogue = new Dialogue_ChooseTurtle_01();
			this.DISPLAY_CAMERA_BOUNDS = false;
			this.disableCheckpoints = true;
			this.givesMasteryPoints = false;
		}

		/// <summary>
		/// Yields once per step of the dialog's loading and then once per step of the base loading,
		/// so the caller can spread the work over frames. The dialog's text and handlers are set
		/// only after its own content has loaded.
		/// </summary>
		public override IEnumerable<object> LoadContent()
		{
			this.m_confirmDialog = new OptionsDialogObj(this.Game);
			this.m_confirmDialog.n_replicable = true;
			foreach (object current in this.m_confirmDialog.LoadContent())
			{
				yield return null;
			}
			this.m_confirmDialog.SetDialogText("LOC_ID_MISC_IDEOLOGY");
			this.m_confirmDialog.SetConfirm("LOC_ID_GENERAL_YES", new OptionsDialogObj.ResponseHandler(this.ConfirmChoice));
			this.m_confirmDialog.SetCancel("LOC_ID_GENERAL_NO", new OptionsDialogObj.ResponseHandler(this.CancelChoice));
			this.m_confirmDialog.Position = new Vector2(480f, 270f);
			foreach (object current2 in base.LoadContent())
			{
				yield return null;
			}
			yield break;
		}

		public override void Initialize()
		{
			BrawlerContainerObj campfire = this.GetObjByName("Campfire") as BrawlerContainerObj;
			campfire.isPixelSprite = true;
			campfire.PlayAnimation("OnStart", "OnEnd", true, false);
			campfire.AnimationSpeed = 0.1f;
			// Each tag binds a computer to its choice callback. The tag is spelled "Menotius"
			// here, so the level data must use that spelling. A computer with any other tag still
			// gets a hologram but no callback.
			for (int i = 0; i < this.globalEnemyArray_count; i++)
			{
				EnemyObj enemyObj = this.globalEnemyArray[i];
				Enemy_Prometheus_Computer enemy_Prometheus_Computer = enemyObj as Enemy_Prometheus_Computer;
				if (enemy_Prometheus_Computer != null)
				{
					this.m_computerList.Add(enemy_Prometheus_Computer);
					string tag;
					if ((tag = enemyObj.Tag) != null)
					{
						if (tag == "Menotius")
						{
							enemy_Prometheus_Computer.altResponseMethod = new Enemy_Prometheus_Computer.AltResponseHandler(this.ChooseMenotius);
						}
						else if (tag == "Coeus")
						{
							enemy_Prometheus_Computer.altResponseMethod = new Enemy_Prometheus_Computer.AltResponseHandler(this.ChooseCoeus);
						}
						else if (tag == "Lelantos")
						{
							enemy_Prometheus_Computer.altResponseMethod = new Enemy_Prometheus_Computer.AltResponseHandler(this.ChooseLelantos);
						}
						else if (tag == "Styx")
						{
							enemy_Prometheus_Computer.altResponseMethod = new Enemy_Prometheus_Computer.AltResponseHandler(this.ChooseStyx);
						}
					}
					// The sprite name is built from the raw tag; a null tag concatenates as empty,
					// giving "Hologram__Container".
					enemy_Prometheus_Computer.symbolSprite.ChangeSprite("Hologram_" + enemyObj.Tag + "_Container");
					enemy_Prometheus_Computer.symbolSprite.Scale = new Vector2(1.5f);
					enemy_Prometheus_Computer.symbolSprite.PlayAnimation(true, false);
					// Starts each hologram at a random frame so the animations don't run in step.
					enemy_Prometheus_Computer.symbolSprite.GoToFrame(cs.Blit.RNG.get(817).RandomInt(1, enemy_Prometheus_Computer.symbolSprite.TotalFrames));
					enemy_Prometheus_Computer.symbolSprite.Opacity = 0.8f;
					enemy_Prometheus_Computer.hostOnly = true;
				}
				Enemy_Prometheus_Sitting enemy_Prometheus_Sitting = enemyObj as Enemy_Prometheus_Sitting;
				if (enemy_Prometheus_Sitting != null)
				{
					// If several sitting enemies exist, the last one in the array is kept.
					this.m_prometheus = enemy_Prometheus_Sitting;
				}
			}
			this.m_moon = (this.GetObjByName("PrometheusMoon") as BrawlerSpriteObj);
			// Must run after the loop, because it walks m_computerList and dereferences
			// m_prometheus.
			this.DeactivateComputers(false);
			base.Initialize();
		}

		public override void OnEnter()
		{
			base.OnEnter();
			base.PlayMusic("event:/SFX/Environments/Space/sfx_env_space");
		}

		public override void Update(float elapsedSeconds)
		{
			BrawlerSpriteObj moon = this.m_moon;
			// Scaled by elapsed time so the spin speed doesn't depend on frame rate; at 60 fps
			// each frame adds about 0.0167.
			moon.Rotation += 1f * elapsedSeconds;
			base.Update(elapsedSeconds);
		}

		/// <summary>
		/// Each Choose* callback queues ChooseIdeology by name through a zero-delay tween instead
		/// of calling it directly, and starts its own dialogue at once. The method name string must
		/// match ChooseIdeology exactly.
		/// </summary>
		public void ChooseMenotius(PlayerObj player)
		{
			Tween.RunFunction(0f, this, "ChooseIdeology", new object[]
			{
				Level_W99_Interlude_03.IdeologyType.Menoetius,
				player
			});
			this.m_chooseMinotaurDialogue.RunDialogue(this.Game, this.hostControllerIndex, "");
		}

		public void ChooseCoeus(PlayerObj player)
		{
			Tween.RunFunction(0f, this, "ChooseIdeology", new object[]
			{
				Level_W99_Interlude_03.IdeologyType.Coeus,
				player
			});
			this.m_chooseTurtleDialogue.RunDialogue(this.Game, this.hostControllerIndex, "");
		}

		public void ChooseLelantos(PlayerObj player)
		{
			Tween.RunFunction(0f, this, "ChooseIdeology", new object[]
			{
				Level_W99_Interlude_03.IdeologyType.Lelantos,
				player
			});
			this.m_chooseScorpionDialogue.RunDialogue(this.Game, this.hostControllerIndex, "");
		}

		public void ChooseStyx(PlayerObj player)
		{
			Tween.RunFunction(0f, this, "ChooseIdeology", new object[]
			{
				Level_W99_Interlude_03.IdeologyType.Styx,
				player
			});
			this.m_chooseStyxDialogue.RunDialogue(this.Game, this.hostControllerIndex, "");
		}

		/// <summary>
		/// Calls from any player other than the host are ignored. The stored player and ideology
		/// are read later by HandleInput and ConfirmChoice.
		/// </summary>
		public void ChooseIdeology(Level_W99_Interlude_03.IdeologyType ideologyType, PlayerObj controllingPlayer)
		{
			if( controllingPlayer == this.Game.PlayerManager.hostPlayer )
			{
				this.PauseScreen();
				this.m_controllingPlayer = controllingPlayer;
				this.m_chosenIdeology = ideologyType;
				this.m_confirmDialog.Display();
				this.m_confirmDialogDisplayed = true;
			}
		}

		/// <summary>
		/// The "none" ending marks the stage beaten for all players and starts the end sequence
		/// 0.15 seconds later, while the closing dialogue runs.
		/// </summary>
		public void ChooseNone()
		{
			this.Game.PlayerManager.SetAllPlayerStageState(this.stageName, StageState.Beaten, false, true, true);
			this.HideMessageText();
			Tween.RunFunction(0.15f, this, "RunEndSequence", new object[0]);
			m_endDialogue.RunDialogue( this.Game, this.hostControllerIndex, "" );
		}

		/// <summary>
		/// Timeline: the shake and rumble start at once, the rumble fades out at 2.5 s, and every
		/// layer object, enemy and computer symbol sprite fades to zero opacity over 1 s. The boss
		/// screen loads at 4 s, well after the fades end.
		/// </summary>
		public void RunEndSequence()
		{
			this.ShakeScreen(5f, new Vector2(2f));
			this.m_rumbleSFX = GameController.soundManager.PlayEvent( "event:/SFX/Front End/Cut Scenes/End/sfx_cutscene_end_falling_start", null, false, false);
			Tween.RunFunction( 2.5f, GameController.soundManager, "StopEvent", new object[] { m_rumbleSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT } );
			for (int i = 0; i < this.m_layerArray_count; i++)
			{
				LayerList layerList = this.m_layerArray[i];
				for (int j = 0; j < layerList.count; j++)
				{
					Tween.To(layerList.values[j], 1f, Tween.EaseNone, new object[]
					{
						"Opacity",
						0
					});
				}
			}
			for (int k = 0; k < this.globalEnemyArray_count; k++)
			{
				Tween.To(this.globalEnemyArray[k], 1f, Tween.EaseNone, new object[]
				{
					"Opacity",
					0
				});
			}
			foreach (Enemy_Prometheus_Computer current in this.m_computerList)
			{
				Tween.To(current.symbolSprite, 1f, Tween.EaseNone, new object[]
				{
					"Opacity",
					0
				});
			}
			Tween.RunFunction(4f, this, "LoadTitanBoss", new object[0]);
		}

		public void LoadTitanBoss()
		{
			// The display name is set before LoadScreen.
			this.Game.ScreenManager.stageFakeName = "LOC_ID_LEVEL_NAME_W99_TitanBoss_01";
			this.Game.ScreenManager.LoadScreen("Level_W99_TitanBoss_01", 0);
		}

		/// <summary>
		/// Turns every computer on and makes the sitting enemy hittable by weapons.
		/// </summary>
		public void ActivateComputers()
		{
			foreach (Enemy_Prometheus_Computer current in this.m_computerList)
			{
				current.computerActive = true;
			}
			this.m_prometheus.weaponCollidable = true;
		}

		/// <summary>
		/// Initialize passes false, which only flags the computers inactive; ConfirmChoice passes
		/// true, which also calls TurnOffComputer on each one. In both cases the sitting enemy is
		/// deactivated and made unhittable.
		/// </summary>
		public void DeactivateComputers(bool turnOff)
		{
			foreach (Enemy_Prometheus_Computer current in this.m_computerList)
			{
				if (turnOff)
				{
					current.TurnOffComputer();
				}
				current.computerActive = false;
			}
			this.m_prometheus.Active = false;
			this.m_prometheus.weaponCollidable = false;
		}

		/// <summary>
		/// Triggers the achievement and flags every active player, then disables the computers so
		/// no second choice can start. The ideology chosen earlier selects the cutscene screen. The
		/// fade is queued at 1 s and the screen load at 3 s, so the fade begins before the new
		/// screen loads.
		/// </summary>
		private void ConfirmChoice()
		{
			string levelName = "";
			AchievementHelper.TriggerAchievement(AchievementType.END_DECISION);
			for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
			{
				Game.PlayerManager.activePlayerArray[i].END_DECISION = true;
			}
			this.DeactivateComputers(true);
			this.HideMessageText();
			switch (this.m_chosenIdeology)
			{
				case Level_W99_Interlude_03.IdeologyType.Menoetius:
					Console.WriteLine("You have chosen Menotius");
					levelName = "Cutscene_Act10_Minotaur";
					break;
				case Level_W99_Interlude_03.IdeologyType.Coeus:
					Console.WriteLine("You have chosen Coeus");
					levelName = "Cutscene_Act10_Turtle";
					break;
				case Level_W99_Interlude_03.IdeologyType.Lelantos:
					Console.WriteLine("You have chosen Lelantos");
					levelName = "Cutscene_Act10_Scorpion";
					break;
				case Level_W99_Interlude_03.IdeologyType.Styx:
					Console.WriteLine("You have chosen Styx");
					levelName = "Cutscene_Act10_Styx";
					break;
			}
			Tween.RunFunction(3f, Game.ScreenManager, "LoadScreen", new object[] { levelName, this.hostControllerIndex });
			Tween.RunFunction(1f, this, "FadeScreen", new object[] { 1, 0, 1 });
			this.ShakeScreen(2f, new Vector2(2f));
			// Unpausing and clearing the flag return input and drawing to the level while the
			// queued tweens run.
			this.UnpauseScreen();
			this.m_confirmDialogDisplayed = false;
		}

		/// <summary>
		/// Only closes the dialog. The stored ideology and player stay until the next choice
		/// overwrites them.
		/// </summary>
		private void CancelChoice()
		{
			this.UnpauseScreen();
			this.m_confirmDialogDisplayed = false;
		}

		/// <summary>
		/// While the dialog is open, only the controlling player's input reaches it, and the base
		/// input handling is skipped entirely.
		/// </summary>
		public override void HandleInput()
		{
			if (this.m_confirmDialogDisplayed)
			{
				this.m_confirmDialog.HandleInput(this.m_controllingPlayer.inputMap, false);
				return;
			}
			base.HandleInput();
		}

		public override void Draw(float elapsedSeconds)
		{
			// A black 1000×1000 rectangle is drawn first as the backdrop under the level. The
			// dialog gets its own pass after base.Draw so it lands on top.
			base.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
			base.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 1000, 1000), Color.Black);
			base.Camera.End();
			base.Draw(elapsedSeconds);
			base.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
			if (this.m_confirmDialogDisplayed)
			{
				this.m_confirmDialog.Draw(base.Camera, elapsedSeconds);
			}
			base.Camera.End();
		}

		/// <summary>
		/// The IsDisposed check makes repeated calls do nothing. The rumble is stopped immediately
		/// in case its fade-out tween has not fired yet.
		/// </summary>
		public override void Dispose()
		{
			if (!this.IsDisposed)
			{
				GameController.soundManager.StopEvent( m_rumbleSFX, FMOD.Studio.STOP_MODE.IMMEDIATE );
				this.m_rumbleSFX = null;

				this.m_confirmDialog.Dispose();
				this.m_confirmDialog = null;

				this.m_controllingPlayer = null;

				this.m_computerList.Clear();
				this.m_computerList = null;
				this.m_prometheus = null;
				this.m_endDialogue = null;

				this.m_chooseMinotaurDialogue = null;
				this.m_chooseScorpionDialogue = null;
				this.m_chooseStyxDialogue = null;
				this.m_chooseTurtleDialogue = null;

				this.m_moon = null;

				base.Dispose();
			}
		}
	}
}
