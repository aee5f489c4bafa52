/*
 * Runs a scrolling credits sequence. LoadContent builds an ordered list of strings whose first
 * character tags how each entry is shown. OnEnter passes that list to InitializeCreditsText, which
 * turns each entry into a text object or foreground sprite tweened upward. A running start delay
 * makes each entry follow the previous one, and ExitCredits is scheduled for after the last entry
 * has had time to scroll. HandleInput and the networked master drive the shared
 * GameController.timeScaleMod: 5 while fast-forwarding, 0 while the skip dialog is open.
 * ExitCredits either fades in a band picture (special credits) or fades to black and loads the
 * ending dialogue or the camp screen.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using Tweener;
using SpriteSystem2;
using FMOD.Studio;
using static BlitNet;

namespace Brawler2D
{
	public class CreditsScreen : BrawlerScreen
	{
		/// <summary>
		/// Used as the duration in seconds of each text tween and of name-sprite tweens, and added
		/// once more to the final delay before ExitCredits runs, so changing it retimes the whole
		/// sequence.
		/// </summary>
		const float TEXT_SPEED = 10f; // lower = faster

		private Color m_titleColour = new Color(242, 106, 46);
        private Color m_nameColor = new Color(255, 241, 203);

		/// <summary>
		/// Five dust particles placed at random screen positions in LoadContent; nothing here moves
		/// them, they are only drawn each frame.
		/// </summary>
		List<Dust_ParticleObj> m_filmDustList;

		/// <summary>
		/// Countdown in seconds used by Update; each time it reaches zero the dust line toggles
		/// visibility and a new random interval is drawn.
		/// </summary>
		float m_dustLineCounter;
		SpriteObj m_dustLineSprite;

        /// <summary>
        /// Each entry's first character selects its handling in InitializeCreditsText: '!' and '$'
        /// titles, '#' logo image, '@' picture image, '&amp;' name-side image, '%' end text, '*'
        /// long history text, '^' extra delay. Any other first character is plain name text. Every
        /// entry needs at least one character because index 0 is read unconditionally.
        /// </summary>
        protected List<string> m_creditsTextList;

        /// <summary>
        /// Tweened from 0 to 1 by ExitCredits and used as the alpha of a full-screen black quad in
        /// Draw. It is a public property so the tween can address it by the name
        /// "blackFadeOpacity".
        /// </summary>
        public float blackFadeOpacity { get; set; }

        Dialogue_EndFalseNewPlan_01 m_fakeEndDialogue;

		/// <summary>
		/// Set once ExitCredits runs; after that, HandleInput stops offering fast-forward and only
		/// watches for the final confirm on the special credits.
		/// </summary>
		bool m_creditsEnding = false;

		/// <summary>
		/// Starts fully transparent; only the special credits fade it in, and HandleInput waits
		/// until its opacity reaches 0.9 before accepting confirm.
		/// </summary>
		SpriteObj m_bandPic;

        /// <summary>
        /// True while the skip dialog is open: the master then holds the time scale at 0 and Draw
        /// renders the dialog in a second pass.
        /// </summary>
        bool m_displaySkipCutscene;
        /// <summary>
        /// Makes the dialog ignore input on the frame it opens, so the press that opened it is not
        /// also handled by the dialog.
        /// </summary>
        bool m_dialogJustDisplayed;
        OptionsDialogObj m_skipCutsceneDialog;
        /// <summary>
        /// Audio snapshot event started when the skip dialog opens; it is stopped before being
        /// replaced, on either dialog choice, and in Dispose.
        /// </summary>
        EventInstance m_lowerVolSnapshot;

        /// <summary>
        /// Grace period in seconds before Update starts restarting silent music; OnEnter sets it to
        /// 1.
        /// </summary>
        float m_songCheckTimer;

		/// <summary>
		/// The subclass check runs in the base constructor, so SpecialCreditsScreen gets its own
		/// default song without overriding anything.
		/// </summary>
		public CreditsScreen(GameController game) : base(game)
		{
			m_screenType = ScreenType.Credits;
            hasGlobalFade = true;

			m_creditsTextList = new List<string>();
            pauseType = PauseType.HostPlayerOnly;

            if (this is SpecialCreditsScreen)
            {
                m_defaultSongType = SongType.World5_Main;
            }
            else
            {
                m_defaultSongType = SongType.CharSelect;
            }
		}

        /// <summary>
        /// Coroutine: each yielded object hands control back so spritesheet and dialog loading can
        /// spread across frames, and the base loading runs last.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
			// Filmstrip dust effect

			int dustNum;

			m_filmDustList = new List<Dust_ParticleObj>();
			for (int i = 0; i < 5; i++)
			{
				dustNum = cs.Blit.RNG.get(1060).RandomInt(1, 7);
				Dust_ParticleObj newDust = new Dust_ParticleObj("Title_Dust0" + dustNum.ToString() + "_Sprite", 1);
				newDust.forceDraw = true;
				newDust.position = new Vector2(cs.Blit.RNG.get(1061).RandomInt(0, GlobalEV.ScreenWidth), cs.Blit.RNG.get(1062).RandomInt(0, GlobalEV.ScreenHeight));
				m_filmDustList.Add(newDust);
			}

            m_dustLineSprite = new SpriteObj("DustLine_Sprite");
            m_dustLineSprite.forceDraw = true;
            // Only the Y of 0 matters long term; Update replaces X with a random value every time
            // the line becomes visible.
            m_dustLineSprite.Position = new Vector2(540, 0);
            m_dustLineSprite.PlayAnimation(true);
            m_dustLineSprite.AnimationSpeed = 0.05f;

            m_bandPic = new SpriteObj("Band_Pic");
            m_bandPic.forceDraw = true;
            m_bandPic.Position = new Vector2(480, 270);
            // Kept invisible until ExitCredits on the special credits tweens Opacity to 1.
            m_bandPic.Opacity = 0;

            // The screen manager keeps a registry of loaded spritesheet paths; a sheet is loaded
            // only if absent, and its path is recorded only after loading finishes.
            if (!Game.ScreenManager.HasLoadedSpritesheetPath("Art//Misc//TitleScreenSpritesheet"))
            {
                foreach (object n in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//TitleScreenSpritesheet")) { yield return n; }

                Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//TitleScreenSpritesheet");
            }
            if (!Game.ScreenManager.HasLoadedSpritesheetPath("Art//Misc//CreditsSpritesheet"))
            {
                foreach (object n in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//CreditsSpritesheet")) { yield return n; }

                Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//CreditsSpritesheet");
            }

			// Set up text
			m_creditsTextList = new List<string>();
			// List order is scroll order. Sections use the pattern title '!' key, name line, '&'
			// side image; history sections are the triple '@' picture, '*' text, '^0.5' extra
			// delay, all of which only appear or count in special credits.
			m_creditsTextList.Add("#Credits_Logo");
            m_creditsTextList.Add("!LOC_ID_CREDITS_DEVELOPED_BY");
			m_creditsTextList.Add("BraroFen");

            m_creditsTextList.Add("!LOC_ID_CREDITS_DESIGN");
			m_creditsTextList.Add("Alden 'Captain of the Chess Club' Roe");
			m_creditsTextList.Add("&Credits_Alden");

            m_creditsTextList.Add("!LOC_ID_CREDITS_LEAD_PROGRAMMING");
			m_creditsTextList.Add("Brent Roe");
			m_creditsTextList.Add("&Credits_Brent");

			m_creditsTextList.Add("@FIRST_BUILD_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_FIRST_BUILD");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_PROGRAMMING");
			m_creditsTextList.Add("Colin Marsh");
			m_creditsTextList.Add("&Credits_Colin");

            m_creditsTextList.Add("!LOC_ID_CREDITS_PIXEL_ART_AND_ANIMATION");
			m_creditsTextList.Add("Dario Fenn");
			m_creditsTextList.Add("&Credits_Dario");

			m_creditsTextList.Add("@SETTING_DESIGN_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_SETTING_DESIGN");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_ENVIRONMENT_ARTIST");
			m_creditsTextList.Add("Elena  'Studio Vale' Quist");
			m_creditsTextList.Add("&Credits_Elena");

            m_creditsTextList.Add("!LOC_ID_CREDITS_GRAPHICS_DESIGN");
			m_creditsTextList.Add("Fiona Hale");
			m_creditsTextList.Add("&Credits_Fiona");

			m_creditsTextList.Add("@TANK_DESIGN_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_TANK_DESIGN");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_CONCEPT_ART");
			m_creditsTextList.Add("Greta Lund");
			m_creditsTextList.Add("&Credits_Greta");

            m_creditsTextList.Add("!LOC_ID_CREDITS_LEVEL_ART_DESIGN");
			m_creditsTextList.Add("Hugo Roe");
			m_creditsTextList.Add("&Credits_Hugo");

			m_creditsTextList.Add("@SECOND_BUILD_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_SECOND_BUILD");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_MUSIC_COMPOSITION");
			m_creditsTextList.Add("Ivan Brask (Echo Hollow Audio)");
			m_creditsTextList.Add("&Credits_Ivan");

            m_creditsTextList.Add("!LOC_ID_CREDITS_SFX_DESIGN");
			m_creditsTextList.Add("Jonas Verbeek");
			m_creditsTextList.Add("&Credits_Jonas");

			m_creditsTextList.Add("@ENGINEER_DESIGN_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_ENGINEER_DESIGN");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_MOTION_DESIGN");
			m_creditsTextList.Add("Karla Montes");
			m_creditsTextList.Add("&Credits_Karla");

            m_creditsTextList.Add("!LOC_ID_CREDITS_PRODUCTION");
			m_creditsTextList.Add("Leon Roe");
			m_creditsTextList.Add("&Credits_Leon");

			m_creditsTextList.Add("@MAP_BUILD_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_MAP_BUILD");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_EXTRA_SPECIAL_THANKS");
			m_creditsTextList.Add("Mira Roe, Nolan Pryce,\nand Olive Roe-Pryce");
			m_creditsTextList.Add("&Credits_MNO");
            // A single space has no tag, so it becomes an empty-looking name line that still adds
            // 0.65 s of spacing before the next entry.
            m_creditsTextList.Add(" ");

            m_creditsTextList.Add("!LOC_ID_CREDITS_VOCALS");
            m_creditsTextList.Add("Petra Dovan");
            m_creditsTextList.Add("Rosa Dovan");
            m_creditsTextList.Add("Sienna Holt");
            m_creditsTextList.Add("Tessa Ingram");

            m_creditsTextList.Add("!LOC_ID_CREDITS_VIOLINIST");
			m_creditsTextList.Add("Una Vossberg");

            m_creditsTextList.Add("!LOC_ID_CREDITS_WEBSITE");
			m_creditsTextList.Add("Victor Nolte\nWes Tarn");
            m_creditsTextList.Add(" ");

            m_creditsTextList.Add("!LOC_ID_CREDITS_FMOD");
			m_creditsTextList.Add("Firelight Technologies");
            m_creditsTextList.Add("^0.5");

			// A '#' logo; logos are the only images shown in the normal credits, and each adds 4.5
			// s of spacing.
			m_creditsTextList.Add("#Credits_GalvoBex_Logo");

            m_creditsTextList.Add("!LOC_ID_CREDITS_NETWORK_AND_CONSOLE_ADAPTATION");
			m_creditsTextList.Add("GalvoBex SL");

            m_creditsTextList.Add("!LOC_ID_CREDITS_GALVOBEX_ENGINEERS");
			m_creditsTextList.Add("Adrian Cortes");
			m_creditsTextList.Add("Marco Montes");
			m_creditsTextList.Add("Bruno Lareda");
			m_creditsTextList.Add("Carlos Ribas");
			m_creditsTextList.Add("Diego QXTZ");
			m_creditsTextList.Add("Emilio Sorin");
			m_creditsTextList.Add("Felipe Tovar");
			// The '$' tag gives title font, size and colour, but clears scrollSprite, so the
			// remainder is drawn with DrawNonLocText as literal text rather than as a localization
			// key.
			m_creditsTextList.Add("$QA - Bluebird Testing");
			m_creditsTextList.Add("Gonzalo Ibarra");
			m_creditsTextList.Add("Hector Salcedo");
			m_creditsTextList.Add("Felipe Bermejo");
			m_creditsTextList.Add("Jordi Valero");
			m_creditsTextList.Add("Bruno Olmedo");

			m_creditsTextList.Add("@THIRD_BUILD_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_THIRD_BUILD");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_SPECIAL_THANKS_PLAYTEST");
			m_creditsTextList.Add("Walter Finch and the students at UofT and OCAD");
            m_creditsTextList.Add(" ");
			m_creditsTextList.Add("Xavier Roe, Yuri Pell, Zoe Hale");
			m_creditsTextList.Add("Ada Kerr, Blake Osei");
			m_creditsTextList.Add("Cora Lindqvist, Daisy Mott");
			m_creditsTextList.Add("Eli Barton");

			m_creditsTextList.Add("@FIGHTER_DESIGN_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_FIGHTER_DESIGN");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_SPECIAL_THANKS");
			m_creditsTextList.Add("Fabien Morel (Canard PC), Gavin Stroud");
			m_creditsTextList.Add("Henry Vos, Ivo Hale, Jack Pardo");
			m_creditsTextList.Add("Kurt Ashby, Liam Tso, Colin Rusk");
            m_creditsTextList.Add("Milo Fang, Otto Brandt");
			m_creditsTextList.Add("Paul 'Kaiju4242' Dunmore");
			m_creditsTextList.Add("The team at Supergiant Games");
			m_creditsTextList.Add("Game Audio Slack");
			m_creditsTextList.Add("Kurt Langford");
			m_creditsTextList.Add("Quentin Ravel Sorbo");

			m_creditsTextList.Add("@MENOETIUS_DESIGN_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_MENOETIUS_DESIGN");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_ID_XBOX");
			m_creditsTextList.Add("Ralph Corbin");
			m_creditsTextList.Add("Stan Dorsey");
			m_creditsTextList.Add("Troy Elwood");
			m_creditsTextList.Add("Vince Farrow");
			m_creditsTextList.Add("Wade Garner");
			m_creditsTextList.Add("Abel Hopper");
			m_creditsTextList.Add("Colin Ortega de Vela");
			m_creditsTextList.Add("Drew Paxton");
			m_creditsTextList.Add("Evan Quill");
			m_creditsTextList.Add("Faye Ridley");
			m_creditsTextList.Add("Gus Talon");

			m_creditsTextList.Add("@FOURTH_BUILD_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_FOURTH_BUILD");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add("!LOC_ID_CREDITS_LOCALIZATION");
			m_creditsTextList.Add("Lingua Bridge Localization");
            m_creditsTextList.Add(" ");

			m_creditsTextList.Add("@SNIPER_DESIGN_Pic");
			m_creditsTextList.Add("*LOC_ID_CREDITS_HISTORY_SNIPER_DESIGN");
			m_creditsTextList.Add("^0.5");

            m_creditsTextList.Add(" ");

            // The '%' entry is drawn through DrawText like a title key, but gets the smaller name
            // font, name colour and 0.65 s spacing.
            m_creditsTextList.Add("%LOC_ID_CREDITS_END_THANKS");
            m_creditsTextList.Add(" ");
            m_creditsTextList.Add(" ");
            m_creditsTextList.Add(" ");
			// Must stay last: the final index is tweened only down to Y 250 over 5 s so it remains
			// on screen instead of scrolling off.
			m_creditsTextList.Add("!LOC_ID_CREDITS_END_TITLE");

            m_fakeEndDialogue = new Dialogue_EndFalseNewPlan_01();

            m_skipCutsceneDialog = new OptionsDialogObj(Game);
            m_skipCutsceneDialog.n_replicable = true;
            foreach (object n in m_skipCutsceneDialog.LoadContent()){yield return n;}

            m_skipCutsceneDialog.SetDialogText("LOC_ID_OPTIONS_SKIP_CUTSCENE");
            // Confirm and cancel are wired to SkipCutscene and Cancel in the Dialogue Callbacks
            // region.
            m_skipCutsceneDialog.SetConfirm("LOC_ID_GENERAL_YES", SkipCutscene);
            m_skipCutsceneDialog.SetCancel("LOC_ID_GENERAL_NO", Cancel);
            m_skipCutsceneDialog.Position = new Vector2(480, 240);
            m_skipCutsceneDialog.forceDraw = true;
            // Goes through BaseLoadContent because this method is an iterator.
            foreach (object n in BaseLoadContent()) { yield return n; }
        }

		/// <summary>
		/// Players are reset and the credit tweens are all created before the music starts;
		/// m_songCheckTimer then gives the song one second to begin before Update checks it.
		/// </summary>
		public override void OnEnter()
		{
            Net.AcceptTimeScale = true;
            Game.PlayerManager.ResetAllPlayerStates(true);
			FadeScreen(0.5f, 1f, 0f);
			InitializeCreditsText();

            PlayMusic(m_defaultSongType);
            m_songCheckTimer = 1;

            base.OnEnter();
		}

        /// <summary>
        /// Walks the list once, creating every object up front with its own tween delay.
        /// creditsDelay grows per entry: text adds before its tween, images add after. Example: the
        /// '#' logo tweens at delay 0 and moves the delay to 4.5; the next '!' title adds 1.25 and
        /// tweens at 5.75; the unprefixed line after it adds 0.65 and tweens at 6.4.
        /// </summary>
        public void InitializeCreditsText()
		{
			float creditsDelay = 0f;

			for (int i = 0; i < m_creditsTextList.Count; i++)
			{
				string newText = m_creditsTextList[i];

                bool useSerifFont = false;
                bool isTitleText = false;
                bool isNameText = false;
                bool isLogoText = false;
                bool loadImage = false;
                bool isHistoryBlock = false;
                bool tempTitleBlock = false;
                bool isLongBlock = false;
                bool scrollSprite = true;
                float creditsDelayMod = 0;

                // The tag is read from the raw entry; every case that consumes a tag strips it
                // with Substring(1) before use.
                int charHeader = (int)newText[0];

				switch (charHeader)
				{
                    case (int)'!':
                    case (int)'$':
						useSerifFont = true;
                        // '!' and '$' share the title style; only '$' switches off localized
                        // drawing via scrollSprite.
                        if (newText[0] == '$')
                        {
                            scrollSprite = false;
                        }
						newText = newText.Substring(1);
						break;
                    case (int)'#':
                    case (int)'@':
						isTitleText = true;
                        // '#' and '@' both take the image branch; only '#' logos pass the
                        // normal-credits filter there.
                        if (newText[0] == '#')
                        {
                            isLogoText = true;
                        }
                        newText = newText.Substring(1);
						break;
                    case (int)'&':
						isNameText = true;
						newText = newText.Substring(1);
						break;
                    case (int)'%':
						tempTitleBlock = true;
						newText = newText.Substring(1);
						break;
                    case (int)'*':
						isLongBlock = true;
						newText = newText.Substring(1);
						break;
                    case (int)'^':
						isHistoryBlock = true;
						newText = newText.Substring(1);
						// The rest of the entry is a number, e.g. "^0.5" gives 0.5 s, added to
						// creditsDelay only when screenType is SpecialCredits.
						creditsDelayMod = float.Parse(newText, System.Globalization.NumberStyles.Any, Game.cultureInfo);
						break;
                    // These characters have no handling, so such entries keep their first
                    // character and are treated as plain name text, the same as the default.
                    case (int)'"':
                        break;
                    case (int)'\'':
                        break;
                    case (int)'(':
                        break;
                    case (int)')':
                        break;
				}
	
				// History delays create no object; they only widen the gap before the next entry.
				if (isHistoryBlock)
				{
					if (this.screenType == ScreenType.SpecialCredits)
					{
						creditsDelay += creditsDelayMod;
					}
				}
                else if (!isTitleText && !isNameText)
				{
					BrawlerTextObj newCreditObj;

                    // Titles, '%' and '*' entries are looked up as localization keys; names and
                    // '$' entries are drawn as written. All start at (480, 570) and are tweened
                    // upward.
                    if (scrollSprite && (useSerifFont || tempTitleBlock || isLongBlock))
                    {
                        newCreditObj = Game.TextManager.DrawText(new Vector2(480, 570), newText, 999999f, 1f);
                    }
                    else
                    {
                        newCreditObj = Game.TextManager.DrawNonLocText(new Vector2(480, 570), newText, 999999f, 1f);
                    }

					// Title text size
					newCreditObj.ChangeFont("LoveYa35");
					newCreditObj.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
					if (useSerifFont)
					{
						newCreditObj.FontSize = 20;
						newCreditObj.TextureColor = m_titleColour;
						creditsDelay += 1.25f;
					}
					else 
					{
						// Everything else is the smaller text
						newCreditObj.FontSize = 17;
                        // Long history text is 12 pt and wrapped at 850. It adds no delay, so it
                        // scrolls together with the picture above it. In the normal credits the
                        // loop moves on here, before colour or tween are applied.
                        if (isLongBlock)
                        {
                            newCreditObj.FontSize = 12;
                            newCreditObj.WordWrap = 850;

                            creditsDelay += 0f;
                            if (this.screenType != ScreenType.SpecialCredits && !isLogoText)
                            {
                                continue;
                            }
                        }
                        else
                        {
						    creditsDelay += 0.65f;
                        }
						newCreditObj.TextureColor = m_nameColor;
					}

					// Intro delay
					if (i == 0)
					{
						creditsDelay = 0;
					}

					// Final line fadeout timing
					if (i == m_creditsTextList.Count - 1)
					{
						// A 5 s tween to Y 250 leaves the closing line resting on screen while
						// ExitCredits waits.
						Tween.To(newCreditObj, 5f, Tween.EaseNone, "delay", creditsDelay, "Y", 250f);
					}
					else
					{
						// Each other text moves from Y 570 to -100, 670 px in TEXT_SPEED seconds,
						// about 67 px/s at the default 10.
						Tween.To(newCreditObj, TEXT_SPEED, Tween.EaseNone, "delay", creditsDelay, "Y", -100);
					}
				}
				else
				{
					// Add in the image
					if (this.screenType == ScreenType.SpecialCredits || isLogoText)
					{
						if (!isNameText)
						{
                            BrawlerSpriteObj newCreditObj = Game.SpriteManager.GetFGSprite(newText);
							newCreditObj.Position = new Vector2(480, 780 + 10);
							newCreditObj.forceDraw = true;
                            newCreditObj.disableAutoKill = true;
							// Images travel from Y 790 to -330, 1120 px. The duration 10 ×
							// 1040/620 ≈ 16.77 s gives about 66.8 px/s, close to the 67 px/s of
							// text, so images and text keep pace.
							Tween.To(newCreditObj, TEXT_SPEED * (1040/620f), Tween.EaseNone, "delay", creditsDelay, "Y", -320-10);

							if (isLogoText)
							{
								// Spacing after the image before the next entry starts: 4.5 s for
								// a logo, 5.65 s for a history picture.
								creditsDelay += 4.5f;
							}
							else
							{
								creditsDelay += 5.65f;
							}
						}
						else
						{
                            // A '&' entry adds no delay, so this side image starts 0.1 s before
                            // the name line just added, at X 150 beside it, and moves 680 px in
                            // TEXT_SPEED seconds.
                            BrawlerSpriteObj newCreditObj = Game.SpriteManager.GetFGSprite(newText);
							newCreditObj.Position = new Vector2(150, 575);
							newCreditObj.forceDraw = true;
                            newCreditObj.disableAutoKill = true;
							Tween.To(newCreditObj, TEXT_SPEED, Tween.EaseNone, "delay", creditsDelay - 0.1f, "Y", -105);
						}
					}

				}
			}
			
			// Only trigger end once last text sequence is done
			Tween.RunFunction(creditsDelay + TEXT_SPEED, this, "ExitCredits");
		}

		/// <summary>
		/// Called by the scheduled tween or by SkipCutscene. It marks the ending for HandleInput,
		/// then picks the exit path.
		/// </summary>
		public void ExitCredits()
		{
			m_creditsEnding = true;
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            // With no host player, the normal credits return straight to the title screen without
            // any fade.
            if (hostPlayer == null && !(this is SpecialCreditsScreen))
            {
                Game.ScreenManager.LoadScreen(ScreenType.Title, "", 0);
                return;
            }

            if (this is SpecialCreditsScreen)
            {
                // The special credits keep the music and only fade in the band picture; leaving
                // then waits for confirm in HandleInput.
                Tween.To(m_bandPic, .5f, Tween.EaseNone, "Opacity", 1);
            }
            else
            {
                StopMusic();

                Tween.To(this, .5f, Tween.EaseNone, "blackFadeOpacity", 1);

                // The dialogue flag is cleared before scheduling, so the ending dialogue runs at
                // most once per time it is set.
                if (Game.ScreenManager.playCreditsDialogue)
                {
                    Game.ScreenManager.playCreditsDialogue = false;
                    Tween.RunFunction(1, this, "RunEndingDialogue");
                }
                else
                {
                    // Both branches wait 1 s, the fade taking 0.5 s of that, before the next
                    // screen or dialogue.
                    Tween.RunFunction(1, Game.ScreenManager, "LoadScreen", "Camp", hostControllerIndex);
                }
            }
		}

        /// <summary>
        /// Grants the false-ending achievement and flags every active player. It then starts the
        /// dialogue immediately and loads the cutscene screen 0.25 s later.
        /// </summary>
        public void RunEndingDialogue()
        {
            AchievementHelper.TriggerAchievement(AchievementType.END_FALSE);

            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                Game.PlayerManager.activePlayerArray[i].END_FALSE = true;
            }

            Tween.RunFunction(0.25f, Game.ScreenManager, "LoadScreen", "Cutscene_Act8", hostControllerIndex);
            m_fakeEndDialogue.RunDialogue(Game, hostControllerIndex, "");
        }

		/// <summary>
		/// Resets the time scale to 1 so a fast-forward (5) or frozen (0) value does not carry over
		/// to the next screen.
		/// </summary>
		public override void OnExit()
        {
            Net.AcceptTimeScale = false;
            GameController.timeScaleMod = 1f;

            StopMusic();
            base.OnExit();
		}

        /// <summary>
        /// Sends the value to the network master and applies it locally. HandleInput casts the
        /// float to byte, which truncates, so only whole values such as 0, 1 and 5 carry over
        /// exactly.
        /// </summary>
        public static void TimeScaleSync(byte i) 
        {
            Net.Master.TimeScaleSync(i);
            GameController.timeScaleMod = i;
        }

        /// <summary>
        /// Notifies the network and then loads the camp with the controller index of player slot 0.
        /// </summary>
        public static void FinishGame()
        {
            Net.Master.FinishGame();
            GameController.g_game.ScreenManager.LoadScreen("Camp", (int)GameController.g_game.PlayerManager.playerArray[0].controllerIndex);
        }

        /// <summary>
        /// Opens the skip dialog the same way the Pause branch of HandleInput does, but without
        /// calling Net.Master.CreditsSkipDialogue.
        /// </summary>
        public void NetworkCreditsSkipDialogue()
        {
            GameController.soundManager.StopEvent(m_lowerVolSnapshot);
            m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene");
            m_dialogJustDisplayed = true;
            m_displaySkipCutscene = true;
            m_skipCutsceneDialog.Reset();
            m_skipCutsceneDialog.Display();
        }

		/// <summary>
		/// Runs every frame: it bails to the title on a queued online request and broadcasts the
		/// current time scale. On the master, it then resets the scale to 1, or to 0 while the
		/// dialog is open. Because of that reset, the fast-forward value 5 lasts only while Confirm
		/// is registered as pressed.
		/// </summary>
		public override void HandleInput()
		{
            if (Game.QueuedOnlineRequest())
            {
                Tween.RunFunction(0, Net.sm, "LoadScreen", ScreenType.Title, "", 0);
                return;
            }

            // Sends the value left by the previous frame, before the master reset below overwrites
            // it.
            TimeScaleSync((byte)GameController.timeScaleMod);

            if (Lobby.IsMaster)
            {
                if (m_displaySkipCutscene)
                {
                    GameController.timeScaleMod = 0f;
                }
                else
                {
                    GameController.timeScaleMod = 1f;
                }
            }

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

             // Normal-credits controls apply when this is not the special screen and either no
             // host exists or no ending dialogue is pending. Only the master handles them; other
             // peers return.
             if (screenType != ScreenType.SpecialCredits && (hostPlayer == null || Game.ScreenManager.playCreditsDialogue == false))
             {
                 if (!Lobby.IsMaster)
                 {
                     return;
                 }

                 // Fast forward
                 if (m_displaySkipCutscene)
                 {
                     // Skips the dialog's input for one frame after it opens, then clears the
                     // flag.
                     if (!m_dialogJustDisplayed)
                     {
                         m_skipCutsceneDialog.HandleInput(Game.InputMap);
                     }
                     m_dialogJustDisplayed = false;
                     return;
                 }
                 else if (Game.InputMap.Pressed(PlayerAction.Menu_Confirm))
                 {
                     GameController.timeScaleMod = 5;
                 }
                 else if (Game.InputMap.JustPressed(PlayerAction.Pause))
                 {
                     // Any earlier snapshot is stopped before a new one starts, so only one is
                     // held in m_lowerVolSnapshot.
                     GameController.soundManager.StopEvent(m_lowerVolSnapshot);
                     m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene");
                     m_dialogJustDisplayed = true;
                     m_displaySkipCutscene = true;

                     // Tells the network the skip dialog opened before showing it locally.
                     Net.Master.CreditsSkipDialogue();
                     m_skipCutsceneDialog.Reset();
                     m_skipCutsceneDialog.Display();
                 }
                    
             	return;
             }
		
			// True credits input
            if (!m_creditsEnding)
            {
                if (hostPlayer != null)
                {
                    if (hostPlayer.inputMap.Pressed(PlayerAction.Menu_Confirm) ||
                (hostPlayer.useKeyboard && Game.InputManager.MouseLeftPressed()))
                    {
                        // Fast forward
                        GameController.timeScaleMod = 5f;
                        return;
                    }

                    // Turns off skip mode
                    if (hostPlayer.inputMap.Pressed(PlayerAction.Menu_Cancel) || hostPlayer.inputMap.Pressed(PlayerAction.Pause))
                    {
                        // Sets the scale to 0. On the master the reset at the top of the next
                        // frame restores 1.
                        GameController.timeScaleMod = 0f;
                        return;
                    }
                }
                else
                {
                    if (Game.InputMap.Pressed(PlayerAction.Menu_Confirm) ||
                (Game.InputManager.MouseLeftPressed()))
                    {
                        // Fast forward
                        GameController.timeScaleMod = 5f;
                        return;
                    }

                    // Turns off skip mode
                    if (Game.InputMap.Pressed(PlayerAction.Menu_Cancel) || Game.InputMap.Pressed(PlayerAction.Pause))
                    {
                        GameController.timeScaleMod = 0f;
                        return;
                    }
                }
            }
            else // When text has finished and banners are sliding up
            {
                // After the ending, only the special credits accept input, and only once the band
                // picture is nearly opaque.
                if (screenType == ScreenType.SpecialCredits && m_bandPic.Opacity >= 0.9f)
                {
                    if (hostPlayer != null)
                    {
                        if (hostPlayer.inputMap.JustPressed(PlayerAction.Menu_Confirm))
                        {
                            // With a host, FinishGame notifies the network before loading the
                            // camp; without one, the camp loads directly.
                            FinishGame();
                        }
                    }
                    else
                    {
                        if (Game.InputMap.JustPressed(PlayerAction.Menu_Confirm))
                        {
                            Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
                        }
                    }

                }
            }
		}
		
		/// <summary>
		/// Bails to the title on a queued online request. Otherwise it restarts the default song if
		/// music is silent after the grace timer. It then flickers the dust line: visible for
		/// 0.2–0.6 s, hidden for 0.1–2 s, at a new random X each time.
		/// </summary>
		public override void Update(float elapsedSeconds)
		{
            if (Game.QueuedOnlineRequest())
            {
                Tween.RunFunction(0, Net.sm, "LoadScreen", ScreenType.Title, "", 0);
                return;
            }

            if (m_songCheckTimer > 0)
            {
                m_songCheckTimer -= elapsedSeconds;
            }

            if (m_songCheckTimer <= 0 && !GameController.soundManager.isMusicPlaying)
            {
                PlayMusic(m_defaultSongType);
            }

			m_dustLineCounter -= elapsedSeconds;
			if (m_dustLineCounter <= 0)
			{
				if (m_dustLineSprite.Visible)
				{
					m_dustLineCounter = cs.Blit.RNG.get(1063).RandomFloat(0.1f, 2f);
					m_dustLineSprite.Visible = false;
				}
				else
				{
					m_dustLineSprite.Position = new Vector2(cs.Blit.RNG.get(1064).RandomInt(30, 930), 0);
					m_dustLineSprite.Visible = true;
					m_dustLineCounter = cs.Blit.RNG.get(1065).RandomFloat(0.2f, 0.6f);
				}
			}
			
			base.Update(elapsedSeconds);
		}
		#region Dialogue Callbacks
        /// <summary>
        /// Restores the normal time scale before ExitCredits, since the open dialog had held it at
        /// 0.
        /// </summary>
        private void SkipCutscene()
        {
            GameController.timeScaleMod = 1;
            GameController.soundManager.StopEvent(m_lowerVolSnapshot);
            m_displaySkipCutscene = false;
            ExitCredits();
        }

        /// <summary>
        /// Leaves the time scale alone; on the master, HandleInput sets it back to 1 on the next
        /// frame once the flag is cleared.
        /// </summary>
        private void Cancel()
        {
            m_displaySkipCutscene = false;
            GameController.soundManager.StopEvent(m_lowerVolSnapshot);
        }
        #endregion Dialogue Callbacks



		/// <summary>
		/// Draw order sets the layering. A warm tint goes under the text and sprites, and the same
		/// tint goes again over the dust. The black fade covers all of it, and the band picture is
		/// drawn after the fade so it stays visible on black. The skip dialog is drawn in a second
		/// batch over a dimming quad.
		/// </summary>
		public override void Draw(float elapsedSeconds)
		{
			Camera.GraphicsDevice.Clear(Color.Black);
			Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp);

            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), new Color(251, 195, 129) * 0.15f);

            Game.TextManager.Draw(Camera, elapsedSeconds);
			Game.SpriteManager.DrawFGObjects(Camera, elapsedSeconds);


            foreach (Dust_ParticleObj dust in m_filmDustList)
			{
				dust.Draw(Camera, elapsedSeconds);
			}
            m_dustLineSprite.Draw(Camera, elapsedSeconds);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), new Color(251, 195, 129) * 0.15f);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), Color.Black * blackFadeOpacity);

			m_bandPic.Draw(Camera, elapsedSeconds);
			
			Camera.End();

            if (m_displaySkipCutscene)
            {
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp);
                Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), Color.Black * fadeOpacity);
                m_skipCutsceneDialog.Draw(Camera, elapsedSeconds);
                Camera.End();
            }
            base.Draw(elapsedSeconds);
		}
		

		/// <summary>
		/// The IsDisposed check makes repeated calls harmless. Each owned object is disposed and
		/// the reference cleared, and the audio snapshot is stopped, before the base dispose.
		/// </summary>
		public override void Dispose()
		{
			if (IsDisposed == false)
			{
                for (int i = 0; i < m_filmDustList.Count; i++)
                {
                    m_filmDustList[i].Dispose();
                    m_filmDustList[i] = null;
                }
                m_filmDustList.Clear();
				m_filmDustList = null;

                m_dustLineSprite.Dispose();
                m_dustLineSprite = null;

                m_creditsTextList.Clear();
                m_creditsTextList = null;

                m_bandPic.Dispose();
                m_bandPic = null;

                m_skipCutsceneDialog.Dispose();
                m_skipCutsceneDialog = null;

                GameController.soundManager.StopEvent(m_lowerVolSnapshot);
                m_lowerVolSnapshot = null;

				base.Dispose();
			}
		}

        #region Coroutine Caller Functions
        /// <summary>
        /// Wrapper so the iterator LoadContent can run the base loader, since base member access
        /// from inside an iterator body produces unverifiable code in C#.
        /// </summary>
        private IEnumerable<object> BaseLoadContent()
        {
            return base.LoadContent();
        }
        #endregion Coroutine Caller Functions
    }
}
