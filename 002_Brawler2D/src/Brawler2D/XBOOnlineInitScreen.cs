/*
 * Runs the waiting screen for an online session: it either creates a lobby or joins one given by a
 * launch argument, then moves on to the loadout screen or back to the title. OnEnter starts a
 * 15-second timeout and schedules LaunchJoinProcess one second later. The lobby callbacks and the
 * timeout in Update share alreadyQueuedScreen, so normally one of them queues the next screen.
 * While waiting, Update drifts two layers of embers across the screen and blinks the waiting text,
 * and Draw layers background, embers, logo, a dark band and the text.
 */
using System;
using System.Collections.Generic;
using cs.Blit;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
	internal class XBOOnlineInitScreen : BrawlerScreen
	{
		/// <summary>
		/// Seconds Update waits, counted from OnEnter, before giving up and loading the title
		/// screen.
		/// </summary>
		private const float JOIN_TIMEOUT = 15f;
		/// <summary>
		/// Static switch read by LaunchJoinProcess: true creates a new lobby, false tries to join
		/// the one named in the game arguments.
		/// </summary>
		public static bool create;
		private float m_TimeOutCounter;
		/// <summary>
		/// Set once any path has scheduled the next screen; the create callbacks and the timeout
		/// check it so a second screen change is not queued.
		/// </summary>
		private bool alreadyQueuedScreen;
		private BrawlerTextObj m_waitText;
		private BrawlerSpriteObj m_engagementBG;
		private BrawlerSpriteObj m_logo;
		private List<BrawlerSpriteObj> m_bgEmbersList;
		private List<BrawlerSpriteObj> m_fgEmbersList;
		private float m_blinkCounter;
		/// <summary>
		/// Cleared by the join callback and by the timeout.
		/// </summary>
		public static bool awaiting_instance;
		public XBOOnlineInitScreen(GameController game) : base(game)
		{
			this.m_screenType = ScreenType.XBOOnlineInit;
			this.hasGlobalFade = true;
			this.m_defaultSongType = SongType.Title;
			base.UpdateIfCovered = false;
		}
		/// <summary>
		/// Coroutine loader: yields once per step of the spritesheet load, builds the screen
		/// objects, then yields through the base loader.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<object> LoadContent()
		{
			foreach (object current in SpriteSystem2.SpriteLibrary.LoadSpritesheetCoro(base.Game.nonDisposableContent, "Art//Misc//EngagementScreenSpritesheet"))
			{
				yield return null;
			}
			base.Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//EngagementScreenSpritesheet");
			this.m_waitText = new BrawlerTextObj("LoveYa35");
			this.m_waitText.forceDraw = true;
			this.m_waitText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
			this.m_waitText.FontSize = 22f;
			this.m_waitText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_WAITING_ONLINE", this.m_waitText);
			this.m_waitText.Position = new Vector2(480f, 138f);
			this.m_waitText.TextureColor = new Color(248, 233, 216);
			this.m_waitText.dropShadowOffset = new Vector2(1f, 2f);
			this.m_engagementBG = new BrawlerSpriteObj("EngagementBG_Sprite");
			this.m_engagementBG.forceDraw = true;
			this.m_engagementBG.Scale = new Vector2(2f);
			this.m_engagementBG.Position = new Vector2(480f, 270f);
			this.m_logo = new BrawlerSpriteObj("EngagementLogo_Sprite");
			this.m_logo.forceDraw = true;
			this.m_logo.Position = new Vector2(480f, 290f);
			this.m_logo.forceWholeMovements = true;
			this.m_fgEmbersList = new System.Collections.Generic.List<BrawlerSpriteObj>();
			this.m_bgEmbersList = new System.Collections.Generic.List<BrawlerSpriteObj>();
			// Fifteen background embers, slower (10 to 20 units per second) and half transparent.
			for (int i = 0; i < 15; i++)
			{
				BrawlerSpriteObj brawlerSpriteObj = new BrawlerSpriteObj("BlurEmber_0" + RNG.get(682).RandomInt(1, 7));
				brawlerSpriteObj.forceDraw = true;
				brawlerSpriteObj.Position = new Vector2(RNG.get(683).RandomFloat(-100f, 1060f), RNG.get(684).RandomFloat(200f, 440f));
				brawlerSpriteObj.AccelerationX = RNG.get(685).RandomFloat(10f, 20f);
				brawlerSpriteObj.Rotation = RNG.get(686).RandomFloat(0f, 340f);
				brawlerSpriteObj.rotationSpeed = RNG.get(687).RandomFloat(0f, 20f);
				brawlerSpriteObj.Opacity = 0.5f;
				this.m_bgEmbersList.Add(brawlerSpriteObj);
			}
			// Thirty foreground embers, faster (30 to 60) and fully opaque, drawn over the
			// background ones.
			for (int j = 0; j < 30; j++)
			{
				BrawlerSpriteObj brawlerSpriteObj2 = new BrawlerSpriteObj("Ember_0" + RNG.get(688).RandomInt(1, 7));
				brawlerSpriteObj2.forceDraw = true;
				brawlerSpriteObj2.Position = new Vector2(RNG.get(689).RandomFloat(-100f, 1060f), RNG.get(690).RandomFloat(250f, 500f));
				brawlerSpriteObj2.AccelerationX = RNG.get(691).RandomFloat(30f, 60f);
				brawlerSpriteObj2.Rotation = RNG.get(692).RandomFloat(0f, 340f);
				brawlerSpriteObj2.rotationSpeed = RNG.get(693).RandomFloat(0f, 40f);
				this.m_fgEmbersList.Add(brawlerSpriteObj2);
			}
			foreach (object current2 in base.LoadContent())
			{
				yield return null;
			}
			yield break;
		}
		public override void OnEnter()
		{
			this.m_TimeOutCounter = JOIN_TIMEOUT;
			this.alreadyQueuedScreen = false;
			this.m_blinkCounter = 1f;
			base.Camera.Zoom = 1f;
			base.Camera.Position = Vector2.Zero;
			FadeScreen(0.5f, 1f, 0f);
			// The join or create starts one second after entering, with the timeout already
			// running.
			Tweener.Tween.RunFunction(1f, this, "LaunchJoinProcess", new object[0]);
			base.OnEnter();
		}
		public void LaunchJoinProcess()
		{
			// Message polling is turned off before the lobby call.
			Net.pollMessages = false;
			if (create)
			{
				string strName = "Squad Loadout";
				int numPlayers = 4;
				bool privGame = false;
				System.Action<bool> callback = delegate(bool ok)
				{
					if (ok)
					{
						if (!alreadyQueuedScreen)
						{
							Tweener.Tween.RunFunction(0.5f, Net.sm, "DisplayScreen", new object[]
							{
								ScreenType.Loadout,
								this.hostControllerIndex
							});
							GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_title_submenu_confirm", null, false, false);
						}
						// The flag is set even when nothing was queued, which also stops the
						// timeout in Update from firing later.
						alreadyQueuedScreen = true;
						return;
					}
					if (!alreadyQueuedScreen)
					{
						Tweener.Tween.RunFunction(0.5f, Net.sm, "LoadScreen", new object[]
						{
							ScreenType.Title,
							"",
							0
						});
						GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", null, false, false);
					}
					alreadyQueuedScreen = true;
				};
				BlitNet.Lobby.Create(strName, (byte)numPlayers, privGame, callback);
				return;
			}
			ulong idFromServer;
			// Joins only if the last game argument parses as a nonzero unsigned number: arguments
			// "foo", "12345" join host 12345, while "0" or "abc" join nothing and leave the
			// timeout to return to the title.
			if (Net.g.m_gameArgs.Length > 0 && ulong.TryParse(Net.g.m_gameArgs[Net.g.m_gameArgs.Length - 1], out idFromServer) && idFromServer != 0UL)
			{
				ulong host = idFromServer;
				System.Action<bool> callback2 = delegate(bool ok)
				{
					awaiting_instance = false;
					if (ok)
					{
						// Removes any existing loadout screen before a fresh one is displayed in
						// character-select-only mode with all players deactivated.
						if (Net.HasScreen<LoadoutScreen>())
						{
							ScreenManager.RemoveScreen(Net.GetScreen<LoadoutScreen>(), false);
						}
						Net.g.IsArcadeMode = false;
						Net.sm.loadoutScreenCharSelectOnly = true;
						Net.pm.DeactivateAllPlayers();
						Tweener.Tween.RunFunction(0f, Net.sm, "DisplayScreen", new object[]
						{
							ScreenType.Loadout,
							-1
						});
						this.alreadyQueuedScreen = true;
						return;
					}
					if (!alreadyQueuedScreen)
					{
						Tweener.Tween.RunFunction(0f, Net.sm, "LoadScreen", new object[]
						{
							ScreenType.Title,
							"",
							0
						});
						GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", false, false);
					}
					this.alreadyQueuedScreen = true;
				};
				BlitNet.Lobby.Join(host, callback2);
			}
			// Clears the arguments after the join path, whether or not a join started, so the same
			// host is not joined again; the create path returns before this.
			Net.g.m_gameArgs = new string[0];
		}
		public override void Update(float elapsedSeconds)
		{
			this.m_TimeOutCounter -= elapsedSeconds;
			// Timeout fallback: if no callback has queued a screen within 15 seconds, return to
			// the title.
			if (this.m_TimeOutCounter <= 0f && !this.alreadyQueuedScreen)
			{
				awaiting_instance = false;
				Tweener.Tween.RunFunction(0f, Net.sm, "LoadScreen", new object[]
				{
					ScreenType.Title,
					"",
					0
				});
				this.alreadyQueuedScreen = true;
			}
			for (int i = 0; i < this.m_bgEmbersList.Count; i++)
			{
				BrawlerSpriteObj embers = this.m_bgEmbersList[i];
				embers.X += embers.AccelerationX * elapsedSeconds;
				embers.Rotation += embers.rotationSpeed * elapsedSeconds;
				// An ember past the right edge at 1060 wraps to -100 with a new height, speed and
				// rotation, so the count stays fixed.
				if (embers.X > 1060f)
				{
					embers.X = -100f;
					embers.Y = RNG.get(694).RandomFloat(200f, 440f);
					embers.AccelerationX = RNG.get(695).RandomFloat(10f, 20f);
					embers.Rotation = RNG.get(696).RandomFloat(0f, 360f);
				}
			}
			for (int j = 0; j < this.m_fgEmbersList.Count; j++)
			{
				BrawlerSpriteObj embers2 = this.m_fgEmbersList[j];
				embers2.X += embers2.AccelerationX * elapsedSeconds;
				embers2.Rotation += embers2.rotationSpeed * elapsedSeconds;
				if (embers2.X > 1060f)
				{
					embers2.X = -100f;
					embers2.Y = RNG.get(697).RandomFloat(250f, 500f);
					embers2.AccelerationX = RNG.get(698).RandomFloat(30f, 60f);
					embers2.Rotation = RNG.get(699).RandomFloat(0f, 360f);
				}
			}
			// Blink cycle: text stays visible for 1 second, hidden for 0.5 seconds; when the
			// counter runs out while visible it hides and gets 0.5, otherwise it shows and gets 1.
			this.m_blinkCounter -= elapsedSeconds;
			if (this.m_blinkCounter <= 0f)
			{
				this.m_waitText.Visible = !this.m_waitText.Visible;
				this.m_blinkCounter = 1f;
				if (!this.m_waitText.Visible)
				{
					this.m_blinkCounter = 0.5f;
				}
			}
			base.Update(elapsedSeconds);
		}
		public override void Draw(float elapsedSeconds)
		{
			base.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
			// Fills the whole 960 by 540 view with black first, then draws back to front.
			base.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black);
			this.m_engagementBG.Draw(base.Camera, elapsedSeconds);
			foreach (BrawlerSpriteObj current in this.m_bgEmbersList)
			{
				current.Draw(base.Camera, elapsedSeconds);
			}
			foreach (BrawlerSpriteObj current2 in this.m_fgEmbersList)
			{
				current2.Draw(base.Camera, elapsedSeconds);
			}
			this.m_logo.Draw(base.Camera, elapsedSeconds);
			// Translucent black band from y 100 to 175 sits behind the waiting text at y 138 so it
			// stays readable over the embers.
			base.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 100, 960, 75), Color.Black * 0.75f);
			this.m_waitText.Draw(base.Camera, elapsedSeconds);
			base.Camera.End();
			// Base drawing runs after this screen's batch has ended.
			base.Draw(elapsedSeconds);
		}
		public override void Dispose()
		{
			// Disposes the text, logo and every ember, then clears both lists before the base
			// cleanup; the guard makes a second call do nothing.
			if (!this.IsDisposed)
			{
				this.m_waitText.Dispose();
				this.m_waitText = null;
				this.m_logo.Dispose();
				this.m_logo = null;
				for (int i = 0; i < this.m_bgEmbersList.Count; i++)
				{
					this.m_bgEmbersList[i].Dispose();
					this.m_bgEmbersList[i] = null;
				}
				this.m_bgEmbersList.Clear();
				this.m_bgEmbersList = null;
				for (int j = 0; j < this.m_fgEmbersList.Count; j++)
				{
					this.m_fgEmbersList[j].Dispose();
					this.m_fgEmbersList[j] = null;
				}
				this.m_fgEmbersList.Clear();
				this.m_fgEmbersList = null;
				base.Dispose();
			}
		}
	}
}
