/*
 * Plays a scripted ending cutscene and records that it was reached. OnEnter unlocks the
 * achievement, flags every active player, saves the crown setting and stops ambience. LoadContent
 * adds a spritesheet, a song bank and a centered narration text. Initialize sets up the layer-28
 * sprites and the "Fan", then fills m_cutsceneLS with a serial script: narration lines, two
 * picture sequences, a shaking line, two dialogues, a fade from black, a camera pan and a jump to
 * the parade screen. The script and the tweens call this class's methods and the cutsceneFade
 * property by their string names, so renaming any of them breaks the script. Draw layers a black
 * overlay, the narration text and foreground sprites over the base scene.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;
using System;
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
namespace Brawler2D
{
	class Cutscene_W99_End_01 : CutsceneScreen
	{
		/// <summary>
		/// Filled in Initialize with every object on layer 28, and cleared in Dispose.
		/// </summary>
		private List<BrawlerContainerObj> m_playerList;
		/// <summary>
		/// Created in LoadContent and used by Initialize's script actions, so LoadContent has to
		/// finish before Initialize runs.
		/// </summary>
		private BrawlerTextObj m_narrationText;
		private Dialogue_EndTrueRelax_01 m_alexInterruptDialogue;
		private Dialogue_EndTrueView_01 m_endDialogue;
        /// <summary>
        /// Set by PlayDialogueSlam and cleared half a second later by StopTextShake; Draw reads it
        /// to jitter the text.
        /// </summary>
        private bool m_shakeText;

        /// <summary>
        /// Alpha multiplier for the full-screen black overlay drawn in Draw. It is public so Tween
        /// can reach it by name, and FadeCutscene tweens it from 1 to 0.
        /// </summary>
        public float cutsceneFade { get; set; }

		public Cutscene_W99_End_01(GameController game) : base(game)
		{
			this.m_defaultSongType = SongType.World5_BaseCamp;
			this.m_playerList = new List<BrawlerContainerObj>();
			this.m_alexInterruptDialogue = new Dialogue_EndTrueRelax_01();
			this.m_endDialogue = new Dialogue_EndTrueView_01();
			this.hasGlobalFade = true;
			// Starting at 1 keeps the scene under full black until FadeCutscene runs.
			this.cutsceneFade = 1f;
		}
		/// <summary>
		/// Coroutine that yields null once per spritesheet loading step, so loading can be spread
		/// across frames. It also loads the bank for the song that FadeCutscene plays later, and
		/// runs the base loading last.
		/// </summary>
		public override IEnumerable<object> LoadContent()
		{
			foreach (object obj in SpriteLibrary.LoadSpritesheetCoro(this.Game.disposableContent, "art//misc//endspritesheet"))
			{
				yield return null;
			}
			this.Game.ScreenManager.AddLoadedSpritesheetPath("art//misc//endspritesheet");
			SongEV.BankLoader(SongType.World1_BaseCamp_Old, false);
			this.m_narrationText = new BrawlerTextObj("LoveYa35");
			this.m_narrationText.forceDraw = true;
			this.m_narrationText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
			this.m_narrationText.TextureColor = new Color(255, 241, 203);
			this.m_narrationText.FontSize = 20;
			// (480, 270) is the center of the 960x540 area that Draw's overlay covers, and the
			// text is centered on it.
			this.m_narrationText.Position = new Vector2(480f, 270f);
			this.m_narrationText.WordWrap = 800;
			this.m_narrationText.dropShadowOffset = new Vector2(2f, 2f);
			// Starts hidden; each PlayDialogue call sets it back to 1.
			this.m_narrationText.Opacity = 0f;
			foreach (object obj2 in base.LoadContent())
			{
				yield return null;
			}
			yield break;
		}
		/// <summary>
		/// Marks the ending on each active player and picks the crown. A host with newGamePlusCount
		/// 0 gets OneCrownOn, 1 or more gets TwoCrownsOn, and no host leaves OneCrownOn. The config
		/// is saved before base.OnEnter.
		/// </summary>
		public override void OnEnter()
		{
			AchievementHelper.TriggerAchievement(AchievementType.END_TRUE);
			for (int i = 0; i < this.Game.PlayerManager.activePlayerArray_count; i++)
			{
				this.Game.PlayerManager.activePlayerArray[i].END_TRUE = true;
			}
			SaveManager.configFile.showCrown = CrownType.OneCrownOn;
			PlayerObj hostPlayer = this.Game.PlayerManager.hostPlayer;
			if (hostPlayer != null && hostPlayer.newGamePlusCount > 0)
			{
				SaveManager.configFile.showCrown = CrownType.TwoCrownsOn;
			}
			SaveManager.SaveConfig();
			base.OnEnter();
			// Ambience is stopped after base.OnEnter; FadeCutscene starts it again.
			this.StopAmbience(FMOD.Studio.STOP_MODE.IMMEDIATE);
		}
		public override void Initialize()
		{
            // Each object on layer 28 is cast to BrawlerContainerObj, so any other type on that
            // layer throws.
            for (int i = 0; i < this.m_layerArray_count; i++)
            {
                LayerList layerList = this.m_layerArray[i];
                if (layerList.layerID == 28)
                {
                    for (int j = 0; j < layerList.count; j++)
                    {
                        this.m_playerList.Add((BrawlerContainerObj)layerList.values[j]);
                    }
                }
            }
			foreach (BrawlerContainerObj current in this.m_playerList)
			{
				current.isPixelSprite = true;
				current.hasShadow = true;
				// The shadow is 10 narrower than the sprite, and its Y offset is the distance from
				// the object's Y to the bottom of its absolute bounds.
				current.shadowWidth = current.SpriteBounds.Width - 10f;
				BrawlerContainerObj shadowOwner = current;
				CDGRect absBounds = current.AbsBounds;
				shadowOwner.shadowYOffset = absBounds.Bottom - current.Y;
				current.AnimationSpeed = 0.1f;
				current.PlayAnimation("StandStart", "StandEnd", true, false);
				// This second PlayAnimation replaces the stand loop for the object named Sniper
				// only.
				if (current.Name == "Sniper")
				{
					current.PlayAnimation("SleepOpenStart", "SleepCloseEnd", true, false);
				}
			}
			// The level must hold an object named Fan of this type. It animates at 0.05, half the
			// players' 0.1.
			BrawlerContainerObj brawlerContainerObj = this.GetObjByName("Fan") as BrawlerContainerObj;
			brawlerContainerObj.isPixelSprite = true;
			brawlerContainerObj.AnimationSpeed = 0.05f;
			brawlerContainerObj.PlayAnimation(true, false);
            base.Initialize();
            // Steps marked Serial wait for the one before them to finish. Each narration block
            // calls PlayDialogue, waits for typewriting to end, holds, and then fades the text out
            // over 0.5s.
            LogicSet.Begin(this.m_cutsceneLS);
            LogicSet.Add(new DelayAction(1f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayDialogue", new object[]
			{
				"LOC_ID_ACT_ACT_10_END_TRUE_1"
			}), SequenceType.Serial);
            // The wait ends when isTypewriting reads 0, which is Convert.ToSingle(false).
            LogicSet.Add(new PropertyValueReachedAction(this.m_narrationText, "isTypewriting", Convert.ToSingle(false)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(2f), SequenceType.Serial);
            LogicSet.Add(new TweenPropertyAction(this.m_narrationText, 0.5f, Tween.EaseNone, true, new object[]
			{
				"Opacity",
				0
			}), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "PlayDialogue", new object[]
			{
				"LOC_ID_ACT_ACT_10_END_TRUE_2"
			}), SequenceType.Serial);
            LogicSet.Add(new PropertyValueReachedAction(this.m_narrationText, "isTypewriting", Convert.ToSingle(false)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1.5f), SequenceType.Serial);
            // Marked Parallel, so the text fade overlaps the next serial step and PlayPicSequence1
            // starts as the text fades.
            LogicSet.Add(new TweenPropertyAction(this.m_narrationText, 0.5f, Tween.EaseNone, true, new object[]
			{
				"Opacity",
				0
			}), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "PlayPicSequence1", new object[0]), SequenceType.Serial);
            // The last picture in sequence 1 starts fading at 2.8s and is gone at 3.3s, so the
            // next line begins while it is still fading.
            LogicSet.Add(new DelayAction(3f), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "PlayDialogue", new object[]
			{
				"LOC_ID_ACT_ACT_10_END_TRUE_3"
			}), SequenceType.Serial);
            LogicSet.Add(new PropertyValueReachedAction(this.m_narrationText, "isTypewriting", Convert.ToSingle(false)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1.5f), SequenceType.Serial);
            LogicSet.Add(new TweenPropertyAction(this.m_narrationText, 0.5f, Tween.EaseNone, true, new object[]
			{
				"Opacity",
				0
			}), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "PlayPicSequence2", new object[0]), SequenceType.Serial);
            // In sequence 2 the last picture is gone at 4.0s, so this 5s wait leaves one second of
            // empty screen.
            LogicSet.Add(new DelayAction(5f), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "PlayDialogue", new object[]
			{
				"LOC_ID_ACT_ACT_10_END_TRUE_4"
			}), SequenceType.Serial);
            LogicSet.Add(new PropertyValueReachedAction(this.m_narrationText, "isTypewriting", Convert.ToSingle(false)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(2f), SequenceType.Serial);
            // Shows the whole line at once, with a sound and a shake instead of typewriting.
            LogicSet.Add(new RunFunctionAction(this, "PlayDialogueSlam", new object[]
            {
                "LOC_ID_ACT_ACT_10_END_TRUE_5"
            }), SequenceType.Serial);

            // The tail of the script runs the interrupt dialogue, fades in 0.5s later, starts a
            // 10s camera pan 2s after that, and runs the end dialogue 5s into the pan. After a
            // further 8.5s it leaves through EndCutscene.
            LogicSet.Add(new DelayAction(5f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayAlexInterrupt", new object[0]), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "FadeCutscene", new object[0]), SequenceType.Serial);

            LogicSet.Add(new DelayAction(2f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "MoveCameraUp", new object[0]), SequenceType.Serial);
            LogicSet.Add(new DelayAction(5f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayEndDialogue", new object[0]), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(8f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene", new object[0]), SequenceType.Serial);

            // Closes the script that Begin opened on m_cutsceneLS.
            LogicSet.End();
		}
		/// <summary>
		/// Restores full opacity, because the previous block faded the text to 0. It sets the
		/// localized text and starts typewriting, and the script waits on that typewriting.
		/// </summary>
		public void PlayDialogue(string locString)
		{
			this.m_narrationText.Opacity = 1f;
			this.m_narrationText.Text = LocaleBuilder.getString(locString, this.m_narrationText);
			this.m_narrationText.StartTypewriting(20f);
		}
        public void PlayDialogueSlam(string locString)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_promdead", false, false);
            this.m_narrationText.Opacity = 1f;
            this.m_narrationText.Text = LocaleBuilder.getString(locString, this.m_narrationText);
            this.m_shakeText = true;
            // Calls StopTextShake by name after 0.5s, which ends the jitter in Draw.
            Tween.RunFunction(0.5f, this, "StopTextShake", new object[0]);
        }

        public void StopTextShake()
        {
            this.m_shakeText = false;
        }
		/// <summary>
		/// Lays out five sprites in a row at x = 480 + 125·k for k = -2..2, giving 230, 355, 480,
		/// 605 and 730, all at y 270. Each appears through a zero-length tween delayed 0.2s more
		/// than the previous one, and fades over 0.5s starting 2s after it appears. For example,
		/// the fourth appears at 0.6s and fades from 2.6s to 3.1s.
		/// </summary>
		public void PlayPicSequence1()
		{
			float spacing = 125f;
			float startDelay = 0f;
			float delay = 2f;
			float delayStep = 0.2f;
			BrawlerSpriteObj sprite1 = this.Game.SpriteManager.GetFGSprite("Titan_Minotaur");
			sprite1.disableAutoKill = true;
			sprite1.Position = new Vector2(480f - spacing * 2f, 270f);
			sprite1.Opacity = 0f;
			sprite1.forceDraw = true;
			Tween.To(sprite1, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			// The sound is attached to the zero-length tween just created, so it plays the moment
			// each sprite appears.
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_kingfall", false, false });
			Tween.To(sprite1, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay,
				"Opacity",
				0
			});
			startDelay += delayStep;
			BrawlerSpriteObj sprite2 = this.Game.SpriteManager.GetFGSprite("Titan_Turtle");
			sprite2.disableAutoKill = true;
			sprite2.Position = new Vector2(480f - spacing * 1f, 270f);
			sprite2.Opacity = 0f;
			sprite2.forceDraw = true;
			Tween.To(sprite2, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_kingfall", false, false });
			Tween.To(sprite2, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay + startDelay,
				"Opacity",
				0
			});
			startDelay += delayStep;
			BrawlerSpriteObj sprite3 = this.Game.SpriteManager.GetFGSprite("Titan_Scorpion");
			sprite3.disableAutoKill = true;
			sprite3.Position = new Vector2(480f - 0f, 270f);
			sprite3.Opacity = 0f;
			sprite3.forceDraw = true;
			Tween.To(sprite3, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_kingfall", false, false });
			Tween.To(sprite3, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay + startDelay,
				"Opacity",
				0
			});
			startDelay += delayStep;
			BrawlerSpriteObj sprite4 = this.Game.SpriteManager.GetFGSprite("Titan_Charon");
			sprite4.disableAutoKill = true;
			sprite4.Position = new Vector2(480f + spacing * 1f, 270f);
			sprite4.Opacity = 0f;
			sprite4.forceDraw = true;
			Tween.To(sprite4, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_kingfall", false, false });
			Tween.To(sprite4, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay + startDelay,
				"Opacity",
				0
			});
			startDelay += delayStep;
			BrawlerSpriteObj sprite5 = this.Game.SpriteManager.GetFGSprite("Titan_Cronus");
			sprite5.disableAutoKill = true;
			sprite5.Position = new Vector2(480f + spacing * 2f, 270f);
			sprite5.Opacity = 0f;
			sprite5.forceDraw = true;
			Tween.To(sprite5, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_kingfall", false, false });
			Tween.To(sprite5, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay + startDelay,
				"Opacity",
				0
			});
		}
		/// <summary>
		/// Same pattern as PlayPicSequence1, with three pictures at x 205, 480 and 755. They appear
		/// at 0, 1 and 2 seconds, each stays for 1.5s, then fades over 0.5s.
		/// </summary>
		public void PlayPicSequence2()
		{
			float spacing = 275f;
			float startDelay = 0f;
			float delay = 1.5f;
			float delayStep = 1f;
			BrawlerSpriteObj sprite1 = this.Game.SpriteManager.GetFGSprite("Prom_Pic_01");
			sprite1.disableAutoKill = true;
			sprite1.Position = new Vector2(480f - spacing * 1f, 270f);
			sprite1.Opacity = 0f;
			sprite1.forceDraw = true;
			Tween.To(sprite1, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_wemust", false, false });
			Tween.To(sprite1, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay + startDelay,
				"Opacity",
				0
			});
			startDelay += delayStep;
			BrawlerSpriteObj sprite2 = this.Game.SpriteManager.GetFGSprite("Prom_Pic_02");
			sprite2.disableAutoKill = true;
			sprite2.Position = new Vector2(480f + spacing * 0f, 270f);
			sprite2.Opacity = 0f;
			sprite2.forceDraw = true;
			Tween.To(sprite2, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_wemust", false, false });
			Tween.To(sprite2, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay + startDelay,
				"Opacity",
				0
			});
			startDelay += delayStep;
			BrawlerSpriteObj sprite3 = this.Game.SpriteManager.GetFGSprite("Prom_Pic_03");
			sprite3.disableAutoKill = true;
			sprite3.Position = new Vector2(480f + spacing * 1f, 270f);
			sprite3.Opacity = 0f;
			sprite3.forceDraw = true;
			Tween.To(sprite3, 0f, Tween.EaseNone, new object[]
			{
				"delay",
				startDelay,
				"Opacity",
				1
			});
			Tween.AddEndHandlerToLastTween(GameController.soundManager, "PlayEvent", new object[] { "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_wemust", false, false });
			Tween.To(sprite3, 0.5f, Tween.EaseNone, new object[]
			{
				"delay",
				delay + startDelay,
				"Opacity",
				0
			});
			startDelay += delayStep;
		}
		/// <summary>
		/// Starts the interrupt dialogue for the host controller; the script moves on after its own
		/// 0.5s delay.
		/// </summary>
		public void PlayAlexInterrupt()
		{
			this.m_alexInterruptDialogue.RunDialogue(this.Game, this.hostControllerIndex, "");
		}
		/// <summary>
		/// Restarts ambience and lets the current music fade out. The text fades over 1s, and the
		/// black overlay fades from 1 to 0 over 1s after a 0.5s delay, so the scene is fully
		/// visible 1.5s after the call. When the overlay tween ends, the song whose bank
		/// LoadContent loaded starts playing.
		/// </summary>
		public void FadeCutscene()
		{
			this.PlayAmbience();
			this.StopMusic(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			Tween.To(this.m_narrationText, 1f, Tween.EaseNone, new object[]
			{
				"Opacity",
				0
			});
			Tween.To(this, 1f, Tween.EaseNone, new object[]
			{
				"delay",
				0.5f,
				"cutsceneFade",
				0
			});
			Tween.AddEndHandlerToLastTween(this, "PlayMusic", new object[]
			{
                SongType.World1_BaseCamp_Old
			});
		}
		public void PlayEndDialogue()
		{
			this.m_endDialogue.RunDialogue(this.Game, this.hostControllerIndex, "");
		}
		/// <summary>
		/// Tween.By is relative, so the camera's Y drops by 300 from wherever it is, with quad
		/// ease-in-out over 10s.
		/// </summary>
		public void MoveCameraUp()
		{
			Tween.By(this.Camera, 10f, Ease.Quad.EaseInOut, new object[]
			{
				"Y",
				-300
			});
		}
		/// <summary>
		/// Loads the parade screen for the same host controller.
		/// </summary>
		public override void EndCutscene()
		{
			this.Game.ScreenManager.LoadScreen("Cutscene_W01_Parade", this.hostControllerIndex);
		}
		/// <summary>
		/// The overlay is drawn before the text and the foreground sprites, so both stay visible
		/// even while cutsceneFade is 1.
		/// </summary>
		public override void Draw(float elapsedSeconds)
		{
			base.Draw(elapsedSeconds);
			this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
			// Multiplying Color.Black by cutsceneFade scales its alpha: 1 is opaque, 0.5
			// half-covered and 0 invisible.
			this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * this.cutsceneFade);
            if (this.m_shakeText)
            {
                // Saves the position, adds a random offset for this frame only, draws, then
                // restores the position so offsets never build up across frames.
                Vector2 posOffset = this.m_narrationText.PositionNoOffset;
                Vector2 vecOffset = new Vector2(cs.Blit.RNG.get(731).RandomInt(-2, 2), cs.Blit.RNG.get(732).RandomInt(-2, 2));
                this.m_narrationText.PositionNoOffset += vecOffset;
                this.m_narrationText.Draw(this.Camera, elapsedSeconds);
                this.m_narrationText.PositionNoOffset = posOffset;
            }
            else
            {
                this.m_narrationText.Draw(this.Camera, elapsedSeconds);
            }
			this.Game.SpriteManager.DrawFGObjects(this.Camera, elapsedSeconds);
			this.Camera.End();
		}
		/// <summary>
		/// The IsDisposed guard makes repeat calls do nothing. The text is disposed and the
		/// references dropped before base.Dispose.
		/// </summary>
		public override void Dispose()
		{
			if (!this.IsDisposed)
			{
				this.m_playerList.Clear();
				this.m_playerList = null;
				this.m_narrationText.Dispose();
				this.m_narrationText = null;
				this.m_alexInterruptDialogue = null;
				this.m_endDialogue = null;
				base.Dispose();
			}
		}
	}
}
