/*
 * Runs the title menu: a four-item horizontal menu over a slowly panning level backdrop,
 * two-option submenus for Play and Extras, two hidden eight-step direction sequences, a timed
 * message banner and an idle countdown that switches to attract mode. LoadContent is a coroutine
 * that builds every sprite, particle and the CutsceneScreen backdrop, and it must run to the end
 * before Initialize, which uses that backdrop. OnEnter resets state and pushes elements
 * off-screen, then chained Tween.RunFunction calls slide them back and finally unlock input. Each
 * frame HandleInput reads keys, pads and mouse and sets the menu and submenu flags that
 * HandleConfirm and HandleSuboptionConfirm act on. Update advances the timers and the camera pan,
 * and Draw renders the backdrop through the HSV shader under the overlay and menu.
 */
namespace Brawler2D
{
    using System;
    using System.Collections.Generic;
    using JalmeVik;
    using cs.Blit;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using SpriteSystem2;
    using Tweener;
    using Ease = Tweener.Ease;

    class TitleScreen : BrawlerScreen
    {
        #region Constants

        /// <summary>
        /// Seconds without activity before Update switches to attract mode. The countdown only runs
        /// while the game window is active, and OnEnter or any press or mouse movement seen by
        /// HandleInput sets it back to this value.
        /// </summary>
        private const float ATTRACT_MODE_TIMER = 30;

        #endregion

        #region Enums

        /// <summary>
        /// Order of the top-level menu items. LoadContent builds m_selectionList from
        /// Enum.GetValues in this order and HandleConfirm casts the cursor index back to this enum,
        /// so reordering members moves items on screen (x = 500 + index * 130) and changes what
        /// each index does when confirmed.
        /// </summary>
        private enum SelectionListOrder
        {
            Play,
            Extras,
            Options,
            Quit,
        }

        #endregion

        #region Public Properties

        public float trailerFadeOpacity { get; set; }

        #endregion

        #region Private Members

        /// <summary>
        /// Grey for unselected items. Draw repaints every item each frame, giving the one at
        /// m_currentSelectionIndex m_menuSelectedColour instead.
        /// </summary>
        private static readonly Color m_menuColour = new Color(51, 51, 51);
        private static readonly Color m_menuSelectedColour = new Color(255, 105, 38);

        /// <summary>
        /// First hidden eight-step direction sequence, matched step by step in HandleInput;
        /// completing it calls DisplayFMFPic.
        /// </summary>
        private PlayerAction[] m_fmfArray;
        /// <summary>
        /// Second hidden eight-step sequence; completing it only resets the matcher and ends
        /// HandleInput for that frame.
        /// </summary>
        private PlayerAction[] m_monolithInputArray;
        /// <summary>
        /// Menu_Cancel here means no sequence is in progress; otherwise it holds the first step
        /// already matched, and that value decides which of the two sequences HandleInput keeps
        /// checking.
        /// </summary>
        private PlayerAction m_firstInputAction;
        /// <summary>
        /// Steps matched so far; one counter serves both sequences because only one is followed at
        /// a time.
        /// </summary>
        private int m_inputIndex;

        private List<ClickableTextObj> m_selectionList;
        /// <summary>
        /// Cursor into m_selectionList; because of how the list is built, its value is also a
        /// SelectionListOrder value.
        /// </summary>
        private int m_currentSelectionIndex;
        /// <summary>
        /// Index of the item whose confirm opened the current submenu, so HandleMouseInput can
        /// close the submenu when that same item is clicked again.
        /// </summary>
        private int m_indexSelected;

        private SpriteObj m_metalFrameTop;
        private SpriteObj m_metalFrameBottom;
        private SpriteObj m_metalFrameLeft;
        private SpriteObj m_metalFrameRight;
        private SpriteObj m_tvGradient;

        private SpriteObj m_titleLogo;
        private SpriteObj m_menuBarBG;

        private SpriteObj m_bgGlow;
        private SpriteObj m_fgGlow;

        private SpriteObj m_bulletIcon;

        private SpriteObj m_fighterPortrait;
        private SpriteObj m_tankPortrait;
        private SpriteObj m_sniperPortrait;
        private SpriteObj m_engineerPortrait;

        private ClickableSpriteObj m_suboptionButton1;
        private ClickableSpriteObj m_suboptionButton2;

        private BrawlerTextObj m_suboptionText1;
        private BrawlerTextObj m_suboptionText2;

        /// <summary>
        /// True while a submenu is open; HandleInput then swaps left/right menu navigation for
        /// up/down toggling between the two submenu buttons.
        /// </summary>
        private bool m_suboptionSelected;
        /// <summary>
        /// True when the upper submenu button is highlighted, false for the lower one.
        /// </summary>
        private bool m_firstSuboptionSelected;
        /// <summary>
        /// Chooses the submenu content: true for Extras (trailer, credits), false for Play
        /// (offline, online).
        /// </summary>
        private bool m_extraSuboptionSelected;

        private List<Dust_ParticleObj> m_filmDustList;
        private SpriteObj m_dustLineSprite;
        /// <summary>
        /// Seconds left in the current visible or hidden phase of m_dustLineSprite; Update switches
        /// phase when it reaches zero.
        /// </summary>
        private float m_dustLineCounter;

        /// <summary>
        /// Filled in LoadContent; every ember starts at (260, 380), hidden and still, until
        /// EmberAnimationIn shows it and gives it a speed.
        /// </summary>
        private List<Ember_ParticleObj> m_emberListRight;
        private List<Ember_ParticleObj> m_emberListLeft;

        /// <summary>
        /// Level scene drawn as the moving background; it supplies the camera start position used
        /// in OnEnter and the limits applied by ConstrainCamera in Update.
        /// </summary>
        private CutsceneScreen m_gameScreenBackdrop;
        /// <summary>
        /// Pan direction for Update; flipped whenever a frame's pan leaves the camera X unchanged.
        /// </summary>
        private bool m_movingRight;
        /// <summary>
        /// While true HandleInput returns at once; OnEnter sets it and EmberAnimationIn clears it
        /// at the end of the entrance animation.
        /// </summary>
        private bool m_isAnimating;

        /// <summary>
        /// Looping sound handle started in OnEnter; OnEnter stops the previous instance first so
        /// re-entering never leaves two playing, and OnExit lets it fade out.
        /// </summary>
        private FMOD.Studio.EventInstance m_grainLoop;

        private BrawlerTextObj m_versionNumberText;

        private BrawlerTextObj m_boilerInfoText;

        /// <summary>
        /// Draw shows the banner only while this is true; HideMessageText2 clears it after the
        /// slide-out ends, so the banner stays visible while it leaves.
        /// </summary>
        private bool m_displayMessageText;
        private PlayerActionTextObj m_messageText;
        private BrawlerSpriteObj m_messageBG;
        /// <summary>
        /// Seconds until the banner hides itself; Update only counts it while above zero, so zero
        /// means no hide is pending.
        /// </summary>
        private float m_messageTextDisplayCounter;

        /// <summary>
        /// Handle of the most recent menu-switch sound, kept so Dispose can stop it.
        /// </summary>
        private FMOD.Studio.EventInstance m_menuSwitchSFX;

        /// <summary>
        /// First crown set, one per portrait, shown for CrownType.OneCrownOn and TwoCrownsOn.
        /// </summary>
        private SpriteObj m_tankCrown;
        private SpriteObj m_sniperCrown;
        private SpriteObj m_engineerCrown;
        private SpriteObj m_fighterCrown;
        /// <summary>
        /// Second crown set drawn slightly above the first, shown only for CrownType.TwoCrownsOn.
        /// </summary>
        private SpriteObj m_tankCrown2;
        private SpriteObj m_sniperCrown2;
        private SpriteObj m_engineerCrown2;
        private SpriteObj m_fighterCrown2;

        /// <summary>
        /// Countdown in seconds to attract mode; Update lowers it and calls PlayAttractMode once it
        /// is at or below zero.
        /// </summary>
        public float m_attractModeCounter; 
        #endregion
        /// <summary>
        /// Mouse position seen by the previous HandleInput; any difference counts as activity and
        /// restarts the attract countdown.
        /// </summary>
        Vector2 m_previousMousePos;

        #region Constructor

        /// <summary>
        /// Allocates only the particle lists and the two sequences; every sprite and the backdrop
        /// are built later in LoadContent.
        /// </summary>
        public TitleScreen(GameController game) : base(game)
        {
            m_screenType = ScreenType.Title;

            m_filmDustList = new List<Dust_ParticleObj>();
            m_emberListRight = new List<Ember_ParticleObj>();
            m_emberListLeft = new List<Ember_ParticleObj>();

            // Right, Up, Right, Down, Left, Down, Left, Up. Its first step differs from the other
            // sequence's first step (Up), which lets HandleInput tell the two apart after a single
            // press.
            m_fmfArray = new PlayerAction[8]{ PlayerAction.Menu_Right, PlayerAction.Menu_Up,
                               PlayerAction.Menu_Right, PlayerAction.Menu_Down,
                               PlayerAction.Menu_Left, PlayerAction.Menu_Down,
                               PlayerAction.Menu_Left, PlayerAction.Menu_Up
            };

            m_monolithInputArray = new PlayerAction[8] { PlayerAction.Menu_Up, PlayerAction.Menu_Down,
                               PlayerAction.Menu_Up, PlayerAction.Menu_Down,
                               PlayerAction.Menu_Left, PlayerAction.Menu_Right,
                               PlayerAction.Menu_Up, PlayerAction.Menu_Down
            };

            this.hasGlobalFade = true;
            m_defaultSongType = SongType.Title;
            this.UpdateIfCovered = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Coroutine: each yield return null hands control back to the loader so loading spreads
        /// over frames. Callers must enumerate it fully, since base.LoadContent runs only at the
        /// very end.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            foreach (var item in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//TitleScreenSpritesheet"))
            {
                yield return null;
            }

            // The sheet path is recorded with the ScreenManager once its load has finished.
            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//TitleScreenSpritesheet");

            foreach (var item in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//misc//endspritesheet"))
            {
                yield return null;
            }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//misc//endspritesheet");

            #region Sprite Loading

            m_metalFrameTop = new SpriteObj("Title_MetalFrameTop_Sprite");
            m_metalFrameTop.forceDraw = true;
            m_metalFrameTop.Scale = new Vector2(2f);

            m_metalFrameBottom = new SpriteObj("Title_MetalFrameBottom_Sprite");
            m_metalFrameBottom.forceDraw = true;
            m_metalFrameBottom.Scale = new Vector2(2f);
            m_metalFrameBottom.Position = new Vector2(0, 540);

            m_metalFrameLeft = new SpriteObj("Title_MetalFrameLeft_Sprite");
            // Stretches the side frame vertically to the 540-unit height of the 960x540 layout
            // space that every position on this screen uses.
            m_metalFrameLeft.ScaleY = 540 / m_metalFrameLeft.AbsSpriteBounds.Height;
            m_metalFrameLeft.forceDraw = true;

            m_metalFrameRight = new SpriteObj("Title_MetalFrameRight_Sprite");
            m_metalFrameRight.forceDraw = true;
            m_metalFrameRight.ScaleY = 540 / m_metalFrameRight.AbsSpriteBounds.Height;
            m_metalFrameRight.Position = new Vector2(960, 0);
            m_tvGradient = new SpriteObj("Title_ShadowGradient_Sprite");
            m_tvGradient.forceDraw = true;
            m_tvGradient.Scale = new Vector2(2f);

            m_titleLogo = new SpriteObj("Title_Logo_Animated_Sprite");
            m_titleLogo.forceDraw = true;
            m_titleLogo.Position = new Vector2(270, 400);
            m_titleLogo.forceWholeMovements = true;

            m_menuBarBG = new SpriteObj("Title_MenuBG_Sprite");
            m_menuBarBG.forceDraw = true;
            m_menuBarBG.Position = new Vector2(0, 400);

            m_bulletIcon = new SpriteObj("Title_BulletIcon_Sprite");
            m_bulletIcon.forceDraw = true;
            // Bullet is vertically centred on the menu bar; Draw overwrites its X every frame so
            // it sits 35 units left of the selected item.
            m_bulletIcon.Position = new Vector2(440, m_menuBarBG.Y + m_menuBarBG.SpriteBounds.Height / 2);

            m_fgGlow = new SpriteObj("Title_FGGlow_Sprite");
            m_fgGlow.forceDraw = true;
            m_fgGlow.Scale = new Vector2(2);
            m_fgGlow.Position = new Vector2(0, 540);
            m_bgGlow = new SpriteObj("Title_BGGlow_Sprite");
            m_bgGlow.forceDraw = true;
            m_bgGlow.Scale = new Vector2(2);
            m_bgGlow.Position = new Vector2(0, 540);

            m_fighterPortrait = new SpriteObj("Title_Fighter_Sprite");
            m_fighterPortrait.forceDraw = true;
            m_fighterPortrait.Opacity = 1;
            m_fighterPortrait.Position = new Vector2(200, 410);

            m_tankPortrait = new SpriteObj("Title_Tank_Sprite");
            m_tankPortrait.forceDraw = true;
            m_tankPortrait.Opacity = m_fighterPortrait.Opacity;
            m_tankPortrait.Position = new Vector2(0, 460);

            m_engineerPortrait = new SpriteObj("Title_Engineer_Sprite");
            m_engineerPortrait.forceDraw = true;
            m_engineerPortrait.Position = new Vector2(120, 400);
            m_engineerPortrait.Opacity = m_fighterPortrait.Opacity;

            m_sniperPortrait = new SpriteObj("Title_Sniper_Sprite");
            m_sniperPortrait.forceDraw = true;
            m_sniperPortrait.Position = new Vector2(380, 440);
            m_sniperPortrait.Opacity = m_fighterPortrait.Opacity;

            //Choice picking sprites
            m_suboptionButton1 = new ClickableSpriteObj(Game, "Title_SuboptionSelected_Sprite");
            m_suboptionButton1.forceDraw = true;
            // Upper submenu button sits 32 below the bar's centre line, under the Play item at x
            // 500; UpdateSuboptionSprites places it again whenever the submenu content changes.
            m_suboptionButton1.Position = new Vector2(495f, m_menuBarBG.Y + m_menuBarBG.SpriteBounds.Height / 2 + 32);

            m_suboptionButton2 = new ClickableSpriteObj(Game, "Title_SuboptionUnselected_Sprite");
            m_suboptionButton2.forceDraw = true;
            // Lower button is 37 lower and 8 further left than the upper one;
            // UpdateSuboptionSprites reapplies the same offset.
            m_suboptionButton2.Position = m_suboptionButton1.Position + new Vector2(-8f, 37);

            m_suboptionText1 = new BrawlerTextObj("LoveYa35");
            m_suboptionText1.forceDraw = true;
            m_suboptionText1.Position = new Vector2(m_suboptionButton1.X, m_suboptionButton1.Y + 1);
            m_suboptionText1.TextAlign = TextAlign.Center;
            m_suboptionText1.WidthAnchorAlign = WidthAlign.Center;
            m_suboptionText1.HeightAnchorAlign = HeightAlign.Center;
            m_suboptionText1.FontSize = 10;

            m_suboptionText2 = new BrawlerTextObj("LoveYa35");
            m_suboptionText2.forceDraw = true;
            m_suboptionText2.Position = new Vector2(m_suboptionButton2.X, m_suboptionButton2.Y + 1);
            m_suboptionText2.TextAlign = TextAlign.Center;
            m_suboptionText2.WidthAnchorAlign = WidthAlign.Center;
            m_suboptionText2.HeightAnchorAlign = HeightAlign.Center;
            m_suboptionText2.FontSize = 10;

            // One ClickableTextObj per enum value in value order, so list index i matches
            // SelectionListOrder value i. Items are 130 apart from x 500: Play 500, Extras 630,
            // Options 760, Quit 890.
            Array selectionListArray = Enum.GetValues(typeof(SelectionListOrder));
            m_selectionList = new List<ClickableTextObj>();
            for (int i = 0; i < selectionListArray.Length; i++)
            {
                SelectionListOrder selectionList = (SelectionListOrder)selectionListArray.GetValue(i);

                ClickableTextObj selectionObj = new ClickableTextObj(Game, "LoveYa35");
                selectionObj.FontSize = 12f;
                selectionObj.forceDraw = true;
                selectionObj.TextAlign = TextAlign.Center;
                selectionObj.WidthAnchorAlign = WidthAlign.Center;
                selectionObj.HeightAnchorAlign = HeightAlign.Center;
                selectionObj.Position = new Vector2(500 + i * 130, m_menuBarBG.Y + m_menuBarBG.SpriteBounds.Height / 2 + 1);

                switch (selectionList)
                {
                    case SelectionListOrder.Play:
                        {
                            selectionObj.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_PLAY", selectionObj);
                        }
                        break;
                    case SelectionListOrder.Options:
                        {
                            selectionObj.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_OPTIONS", selectionObj);
                        }
                        break;

                    case SelectionListOrder.Extras:
                        {
                            selectionObj.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_EXTRAS", selectionObj);
                        }
                        break;
                    case SelectionListOrder.Quit:
                        {
                            selectionObj.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_QUIT", selectionObj);
                        }
                        break;

                    default:
                        break;
                }
                m_selectionList.Add(selectionObj);
            }

            #endregion

            // Five dust specks at random positions inside 960x540, each using one of the numbered
            // dust sprites picked at random.
            for (int i = 0; i < 5; i++)
            {
                Dust_ParticleObj dustObj = new Dust_ParticleObj("Title_Dust0" + RNG.get(1019).RandomInt(1, 7).ToString() + "_Sprite");
                dustObj.forceDraw = true;
                dustObj.position = new Vector2(RNG.get(1020).RandomInt(0, 960), RNG.get(1021).RandomInt(0, 540));
                m_filmDustList.Add(dustObj);
            }

            m_dustLineSprite = new SpriteObj("DustLine_Sprite");
            m_dustLineSprite.forceDraw = true;
            m_dustLineSprite.Position = new Vector2(540, 0);
            m_dustLineSprite.PlayAnimation();
            m_dustLineSprite.AnimationSpeed = 1f / 20f;

            // Right-hand burst of 15 embers aimed between -40 and 0; the left burst below uses
            // -170 to -130, so both fans spray to opposite sides from the same origin. Each
            // heading comes from CDGMath.AngleToVector, and startingPos keeps the origin.
            for (int i = 0; i < 15; i++)
            {
                float rotation = RNG.get(1022).RandomFloat(-40, 0);
                Ember_ParticleObj emberObj = new Ember_ParticleObj("Title_Ember0" + RNG.get(1023).RandomInt(1, 8).ToString() + "_Sprite");
                emberObj.forceDraw = true;
                emberObj.position = new Vector2(260, 380);
                emberObj.heading = CDGMath.AngleToVector(rotation);
                emberObj.rotation = rotation;
                emberObj.startingPos = emberObj.position;
                m_emberListRight.Add(emberObj);
            }

            for (int i = 0; i < 10; i++)
            {
                float rotation = RNG.get(1024).RandomFloat(-170, -130);
                Ember_ParticleObj emberObj = new Ember_ParticleObj("Title_Ember0" + RNG.get(1025).RandomInt(1, 8).ToString() + "_Sprite");
                emberObj.forceDraw = true;
                emberObj.position = new Vector2(260, 380);
                emberObj.heading = CDGMath.AngleToVector(rotation);
                emberObj.rotation = rotation;
                emberObj.startingPos = emberObj.position;
                m_emberListLeft.Add(emberObj);
            }

            // The backdrop is created and loaded inside the scope from
            // LogicSet.NetworkedIgnoredScope, which closes once its level data and content are
            // loaded; both loads yield per step like the sprite sheets.
            using (LogicSet.NetworkedIgnoredScope())
            {
                m_gameScreenBackdrop = new CutsceneScreen(Game);
                foreach (var item in ParseLevelDataHelper.ParseLevelData(Game, m_gameScreenBackdrop, "Title_World01", Game.nonDisposableContent))
                {
                    yield return null;
                }

                foreach (var item in m_gameScreenBackdrop.LoadContent())
                {
                    yield return null;
                }
            }

            m_versionNumberText = new BrawlerTextObj("LoveYa15");
            m_versionNumberText.forceDraw = true;
            m_versionNumberText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_versionNumberText.FontSize = 7;
            // Suffix depends on build flags and IS_LQA is tested first: "lqa" for that build, "d"
            // for a demo build, nothing otherwise.
            if (GlobalEV.IS_LQA)
            {
                m_versionNumberText.Text = "v" + (byte)1 + "." + (byte)0 + "." + (byte)3 + "lqa";
            }
            else if (GlobalEV.CREATE_DEMO_VERSION)
            {
                m_versionNumberText.Text = "v" + (byte)1 + "." + (byte)0 + "." + (byte)3 + "d";
            }
            else
            {
                m_versionNumberText.Text = "v" + (byte)1 + "." + (byte)0 + "." + (byte)3 + "";
            }
            // Appends a dash, a number and a letter chosen by GlobalEV.ENABLE_ONLINE_CHEAT ("C"
            // when set, "R" otherwise).
            if (typeof(Log).GetMember("released") != null)
            {
                m_versionNumberText.Text += "-" + (byte)22 + (GlobalEV.ENABLE_ONLINE_CHEAT ? "C" : "R");
            }
            // Anchored bottom-right just inside the 960x540 frame; the boiler text below shares
            // its Y, font size and colour but is centred at x 480.
            m_versionNumberText.Position = new Vector2(925, 522);
            m_versionNumberText.TextureColor = Color.White;
            m_versionNumberText.dropShadowOffset = new Vector2(1, 2);

            m_boilerInfoText = new BrawlerTextObj("LoveYa15");
            m_boilerInfoText.forceDraw = true;
            m_boilerInfoText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Bottom);
            m_boilerInfoText.FontSize = m_versionNumberText.FontSize;
            m_boilerInfoText.Text = "Copyright (C) 2018, Northwind Studio LLC.  Full Metal Furies is a trademark of Northwind Studio LLC.  All Right Reserved.";
            m_boilerInfoText.Position = new Vector2(480, m_versionNumberText.Y);
            m_boilerInfoText.TextureColor = m_versionNumberText.TextureColor;
            m_boilerInfoText.dropShadowOffset = new Vector2(1, 2);

            // Banner centred at x 480 and 120 high; DisplayMessageText and HideMessageText slide
            // it sideways and the text always copies its X.
            m_messageBG = new BrawlerSpriteObj("UI_SystemMessageBG_Sprite");
            m_messageBG.forceDraw = true;
            m_messageBG.Position = new Vector2(480, 120);

            m_messageText = new PlayerActionTextObj("LoveYa35");
            m_messageText.forceDraw = true;
            m_messageText.FontSize = 15;
            m_messageText.TextureColor = new Color(191, 179, 153);
            m_messageText.WidthAnchorAlign = WidthAlign.Center;
            m_messageText.HeightAnchorAlign = HeightAlign.Center;
            m_messageText.TextAlign = TextAlign.Center;
            m_messageText.Position = m_messageBG.Position;

            //Crowns
            m_fighterCrown = new SpriteObj("Fighter_Crown");
            m_fighterCrown.forceDraw = true;
            m_fighterCrown.Position = new Vector2(383, 57);

            m_tankCrown = new SpriteObj("Tank_Crown");
            m_tankCrown.forceDraw = true;
            m_tankCrown.Position = new Vector2(120, 15);

            m_engineerCrown = new SpriteObj("Engineer_Crown");
            m_engineerCrown.forceDraw = true;
            m_engineerCrown.Position = new Vector2(268, 142);

            m_sniperCrown = new SpriteObj("Sniper_Crown");
            m_sniperCrown.forceDraw = true;
            m_sniperCrown.Position = new Vector2(415, 217);

            m_fighterCrown2 = new SpriteObj("Fighter_Crown");
            m_fighterCrown2.forceDraw = true;
            m_fighterCrown2.Position = new Vector2(378, 27);

            m_tankCrown2 = new SpriteObj("Tank_Crown");
            m_tankCrown2.forceDraw = true;
            m_tankCrown2.Position = new Vector2(115, -15);

            m_engineerCrown2 = new SpriteObj("Engineer_Crown");
            m_engineerCrown2.forceDraw = true;
            m_engineerCrown2.Position = new Vector2(268, 112);

            m_sniperCrown2 = new SpriteObj("Sniper_Crown");
            m_sniperCrown2.forceDraw = true;
            m_sniperCrown2.Rotation = -10;
            m_sniperCrown2.Position = new Vector2(393, 200);

            // Every crown starts hidden; OnEnter decides which set to show from the saved config.
            m_sniperCrown.Visible = false;
            m_tankCrown.Visible = false;
            m_fighterCrown.Visible = false;
            m_engineerCrown.Visible = false;

            m_sniperCrown2.Visible = false;
            m_tankCrown2.Visible = false;
            m_fighterCrown2.Visible = false;
            m_engineerCrown2.Visible = false;

            // Base content loads last, after everything this screen owns.
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Must run after LoadContent, since it initialises m_gameScreenBackdrop; it then sets the
        /// shader manager's HSV values, HSV opacity and colour overlay before base initialisation.
        /// </summary>
        public override void Initialize()
        {
            m_gameScreenBackdrop.Initialize();
            Game.shaderManager.SetHSVProperties(0f, 0.2f, -0.5f, 0.1f);
            Game.shaderManager.SetHSVShaderOpacity(1f);
            Game.shaderManager.SetColourOverlayColour(new Color(240, 185, 120, 35));

            base.Initialize();
        }

        public override void OnEnter()
        {
            Net.pollMessages = false;
            BlitNet.enabled = true;

            uP2P.rich("RichPresenceGeneric", LocaleBuilder.getResourceString("LOC_ID_RICH_PRESENCE_GENERIC_DESCRIPTION"));

            // Attract countdown and sequence matcher are reset so a partial sequence from an
            // earlier visit cannot carry over.
            m_attractModeCounter = ATTRACT_MODE_TIMER;

            m_inputIndex = 0;
            m_firstInputAction = PlayerAction.Menu_Cancel;

            // Any earlier fade is stopped so re-entering restarts it: opacity 0, then after a 2 s
            // delay a 0.5 s fade to 1.
            Tween.StopAllContaining(m_versionNumberText, false);
            m_versionNumberText.Opacity = 0;
            Tween.To(m_versionNumberText, .5f, Tween.EaseNone, "delay", 2, "Opacity", 1);

            Tween.StopAllContaining(m_boilerInfoText, false);
            m_boilerInfoText.Opacity = 0;
            Tween.To(m_boilerInfoText, .5f, Tween.EaseNone, "delay", 2, "Opacity", 1);

            this.PlayMusic(SongType.Title);
            // The previous loop is stopped before a new one starts so two instances never overlap.
            GameController.soundManager.StopEvent(m_grainLoop, FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_grainLoop = GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_tape_on");

            Game.PlayerManager.DeactivateAllPlayers();

            this.Camera.Zoom = 1f;

            m_movingRight = true;

            // Entry always starts with the submenu closed, the upper option highlighted and
            // submenu items transparent.
            m_suboptionSelected = false;
            m_firstSuboptionSelected = true;
            ResetSubmenuAnimation();
            UpdateSuboptionSprites();

            // Entrance timeline: ResetOnEnterAnimation hides and offsets everything, the screen
            // fades for 0.5 s, and after 1 s OnEnterAnimationIn slides in menu and logo, portraits
            // follow at 1.25 s, embers at 1.5 s, which also unlocks input. m_isAnimating is set
            // after the reset because ResetOnEnterAnimation clears it.
            ResetOnEnterAnimation();
            FadeScreen(.5f, 1, 0);
            Tween.RunFunction(1, this, "OnEnterAnimationIn");
            m_isAnimating = true;

            m_gameScreenBackdrop.ForceCurrentZone();

            // The camera returns to the backdrop's start position on every entry, after
            // ForceCurrentZone.
            this.Camera.Position = m_gameScreenBackdrop.cameraStartPos;
            Game.ScreenManager.ClearStageAnimationStates();
            base.OnEnter();

            if (GlobalEV.RECORD_SESSION)
            {
                SaveManager.SaveSessionStats();
                SaveManager.ClearStatsList();
            }

            // Both sets are hidden first so a changed setting never leaves old crowns visible;
            // OneCrownOn then shows the first set and TwoCrownsOn shows both.
            DisplayFirstCrown(false);
            DisplaySecondCrown(false);
            if (SaveManager.configFile.showCrown == CrownType.OneCrownOn)
            {
                DisplayFirstCrown(true);
            }
            else if (SaveManager.configFile.showCrown == CrownType.TwoCrownsOn)
            {
                DisplayFirstCrown(true);
                DisplaySecondCrown(true);
            }

            // Places the mouse at virtual (480, 320) converted to physical pixels by the screen
            // scale; for example a scale of 2 gives (960, 640). Skipped when the window is
            // inactive.
            float screenScaleX = Game.ScreenManager.virtualScreen.physicalScaleX;
            float screenScaleY = Game.ScreenManager.virtualScreen.physicalScaleY;
            if (Game.IsActive)
                Game.InputMap.SetMousePos(new Vector2(480f * screenScaleX, 320f * screenScaleY));
        }

        /// <summary>
        /// Shows or hides the four first-set crowns together.
        /// </summary>
        public void DisplayFirstCrown(bool value)
        {
            m_sniperCrown.Visible = value;
            m_tankCrown.Visible = value;
            m_fighterCrown.Visible = value;
            m_engineerCrown.Visible = value;
        }

        /// <summary>
        /// Shows or hides the four second-set crowns together.
        /// </summary>
        public void DisplaySecondCrown(bool value)
        {
            m_sniperCrown2.Visible = value;
            m_tankCrown2.Visible = value;
            m_fighterCrown2.Visible = value;
            m_engineerCrown2.Visible = value;
        }

        /// <summary>
        /// Lets the grain loop fade out, plays the closing tape sound and stops the music before
        /// base exit handling.
        /// </summary>
        public override void OnExit()
        {
            GameController.soundManager.StopEvent(m_grainLoop, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_tape_off");
            StopMusic();

            base.OnExit();
        }

        /// <summary>
        /// Pushes portraits and both crown sets 1000 left and the menu bar, bullet and items 1000
        /// down, then hides the logo, glows and embers. Each offset is undone only by the matching
        /// Tween.By in PortraitSwipeIn or MenuSwipeIn, so every call needs exactly one swipe-in
        /// afterwards or those elements stay off-screen.
        /// </summary>
        public void ResetOnEnterAnimation()
        {
            m_isAnimating = false;

            m_fighterPortrait.X -= 1000;
            m_sniperPortrait.X -= 1000;
            m_tankPortrait.X -= 1000;
            m_engineerPortrait.X -= 1000;

            m_fighterCrown.X -= 1000;
            m_sniperCrown.X -= 1000;
            m_tankCrown.X -= 1000;
            m_engineerCrown.X -= 1000;

            m_fighterCrown2.X -= 1000;
            m_sniperCrown2.X -= 1000;
            m_tankCrown2.X -= 1000;
            m_engineerCrown2.X -= 1000;

            m_titleLogo.Visible = false;
            m_fgGlow.Opacity = 0;
            m_bgGlow.Opacity = 0;

            m_bulletIcon.Y += 1000;
            m_menuBarBG.Y += 1000;
            foreach (var item in m_selectionList)
            {
                item.Y += 1000;
            }

            foreach (var item in m_emberListLeft)
            {
                item.visible = false;
            }

            foreach (var item in m_emberListRight)
            {
                item.visible = false;
            }
        }

        /// <summary>
        /// Starts the rest of the entrance: menu and logo now, portraits 0.25 s later, embers 0.5 s
        /// later.
        /// </summary>
        public void OnEnterAnimationIn()
        {
            MenuSwipeIn();
            Tween.RunFunction(.25f, this, "PortraitSwipeIn");
            Tween.RunFunction(.5f, this, "EmberAnimationIn");
        }

        public void PortraitSwipeIn()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_char_swipe");

            // Staggered swipe: sniper first, fighter and tank 0.05 s later, engineer 0.1 s later.
            // Each crown uses its portrait's delay, duration and ease so it stays on its portrait,
            // and the +1000 undoes ResetOnEnterAnimation's offset.
            Easing easeOutBack = Ease.Back.EaseOutSmall;
            Tween.By(m_sniperPortrait, .45f, easeOutBack, "X", 1000);
            Tween.By(m_fighterPortrait, .45f, easeOutBack, "delay", 0.05f, "X", 1000);
            Tween.By(m_tankPortrait, .45f, easeOutBack, "delay", 0.05f, "X", 1000);
            Tween.By(m_engineerPortrait, .45f, easeOutBack, "delay", 0.1f, "X", 1000);

            Tween.By(m_sniperCrown, .45f, easeOutBack, "X", 1000);
            Tween.By(m_fighterCrown, .45f, easeOutBack, "delay", 0.05f, "X", 1000);
            Tween.By(m_tankCrown, .45f, easeOutBack, "delay", 0.05f, "X", 1000);
            Tween.By(m_engineerCrown, .45f, easeOutBack, "delay", 0.1f, "X", 1000);

            Tween.By(m_sniperCrown2, .45f, easeOutBack, "X", 1000);
            Tween.By(m_fighterCrown2, .45f, easeOutBack, "delay", 0.05f, "X", 1000);
            Tween.By(m_tankCrown2, .45f, easeOutBack, "delay", 0.05f, "X", 1000);
            Tween.By(m_engineerCrown2, .45f, easeOutBack, "delay", 0.1f, "X", 1000);

            // Background glow tweens from the 0 set by ResetOnEnterAnimation up to 1.
            Tween.By(m_bgGlow, .25f, Tween.EaseNone, "delay", .05f, "Opacity", 1);
        }

        public void MenuSwipeIn()
        {
            // Menu bar, items and bullet rise 1000 over 0.25 s, returning to their layout from the
            // offset in ResetOnEnterAnimation.
            Tween.By(m_menuBarBG, .25f, Ease.Quad.EaseOut, "Y", -1000);
            foreach (var item in m_selectionList)
            {
                Tween.By(item, .25f, Ease.Quad.EaseOut, "Y", -1000);
            }
            Tween.By(m_bulletIcon, .25f, Ease.Quad.EaseOut, "Y", -1000);

            m_titleLogo.Visible = true;
            m_titleLogo.AnimationSpeed = 1f / 24f;
            m_titleLogo.PlayAnimation(false, false);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_logo_swipe");
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_menubar_swipe");
        }

        /// <summary>
        /// Final entrance step; clearing m_isAnimating lets HandleInput respond again.
        /// </summary>
        public void EmberAnimationIn()
        {
            m_isAnimating = false;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_ember_explosion");
            foreach (var item in m_emberListLeft)
            {
                item.visible = true;
            }

            foreach (var item in m_emberListRight)
            {
                item.visible = true;
            }

            Tween.By(m_fgGlow, .25f, Tween.EaseNone, "Opacity", 1);
            // A zero-length tween sets each ember's speed through the tween system: right embers
            // get 100 to 1000, left embers 100 to 700, and all use a slowdown of 800.
            foreach (var item in m_emberListRight)
            {
                item.animate = true;
                float speed = RNG.get(1026).RandomFloat(100, 1000);
                item.slowdown = 800;
                Tween.To(item, 0, Tween.EaseNone, "speed", speed);
            }

            foreach (var item in m_emberListLeft)
            {
                item.animate = true;
                float speed = RNG.get(1027).RandomFloat(100, 700);
                item.slowdown = 800;
                Tween.To(item, 0, Tween.EaseNone, "speed", speed);
            }
        }

        /// <summary>
        /// Hides the submenu through opacity only; Draw still draws the four objects every frame.
        /// </summary>
        public void ResetSubmenuAnimation()
        {
            m_suboptionButton1.Opacity = 0;
            m_suboptionButton2.Opacity = 0;

            m_suboptionText1.Opacity = 0;
            m_suboptionText2.Opacity = 0;
        }

        /// <summary>
        /// Stops tweens still running on the submenu, lifts it 20 units, then tweens it back down
        /// 20 while fading in over 0.1 s, the lower pair 0.05 s later. The lift is relative, so the
        /// caller places the items first (HandleConfirm calls UpdateSuboptionSprites); for example
        /// a button at Y0 goes to Y0 - 20 and returns to Y0.
        /// </summary>
        public void SubmenuAnimationIn()
        {
            ResetSubmenuAnimation();
            Tween.StopAllContaining(m_suboptionButton1, false);
            Tween.StopAllContaining(m_suboptionText1, false);
            Tween.StopAllContaining(m_suboptionButton2, false);
            Tween.StopAllContaining(m_suboptionText2, false);

            float moveUpAmount = 20;
            m_suboptionButton1.Y -= moveUpAmount;
            m_suboptionButton2.Y -= moveUpAmount;

            m_suboptionText1.Y -= moveUpAmount;
            m_suboptionText2.Y -= moveUpAmount;
            
            Tween.By(m_suboptionButton1, .1f, Tween.EaseNone, "Y", moveUpAmount, "Opacity", 1);
            Tween.By(m_suboptionText1, .1f, Tween.EaseNone, "Y", moveUpAmount, "Opacity", 1);
            Tween.By(m_suboptionButton2, .1f, Tween.EaseNone, "delay", .05f, "Y", moveUpAmount, "Opacity", 1);
            Tween.By(m_suboptionText2, .1f, Tween.EaseNone, "delay", .05f, "Y", moveUpAmount, "Opacity", 1);
        }

        /// <summary>
        /// Reverse of SubmenuAnimationIn: items rise 20 and fade by -1, so they end 20 above their
        /// layout until UpdateSuboptionSprites places them again.
        /// </summary>
        public void SubmenuAnimationOut()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_close");

            Tween.StopAllContaining(m_suboptionButton1, false);
            Tween.StopAllContaining(m_suboptionText1, false);
            Tween.StopAllContaining(m_suboptionButton2, false);
            Tween.StopAllContaining(m_suboptionText2, false);

            float moveUpAmount = -20;
            Tween.By(m_suboptionButton1, .1f, Tween.EaseNone, "Y", moveUpAmount, "Opacity", -1);
            Tween.By(m_suboptionText1, .1f, Tween.EaseNone, "Y", moveUpAmount, "Opacity", -1);
            Tween.By(m_suboptionButton2, .1f, Tween.EaseNone, "delay", .05f, "Y", moveUpAmount, "Opacity", -1);
            Tween.By(m_suboptionText2, .1f, Tween.EaseNone, "delay", .05f, "Y", moveUpAmount, "Opacity", -1);
        }

        public override void HandleInput()
        {
            // Negative host indexes become 0; the pad index is host minus one clamped to 0..3, so
            // host 0 or 1 both read PlayerIndex.One and host 2 reads PlayerIndex.Two.
            int hostControllerIndex = Game.UpdateGlobalInputState();
            if (hostControllerIndex < 0)
            {
                hostControllerIndex = 0;
            }

            PlayerIndex currentIndex = (PlayerIndex)MathHelper.Clamp(hostControllerIndex - 1, 0, 3);

            // During the entrance animation nothing here runs, base.HandleInput included.
            if (m_isAnimating)
            {
                return;
            }

            Vector2 currMousePos = new Vector2(Game.InputManager.mouseX, Game.InputManager.mouseY);
            // Any button, key or mouse movement restarts the attract countdown.
            if (Game.InputManager.AnyButtonJustPressed(currentIndex) || Game.InputManager.AnyKeyJustPressed() || currMousePos != m_previousMousePos)
            {
                m_attractModeCounter = ATTRACT_MODE_TIMER;
            }

            // When Log.released is false, the X button or F11 starts Recording.Replay.
            if (!Log.released && (Game.InputManager.ButtonJustPressed(Buttons.X) != 0 || Game.InputManager.KeyJustPressed(Keys.F11)))
            {
                Recording.Replay();
            }

            m_previousMousePos = currMousePos;

            //Easter egg: FMF
            if (m_firstInputAction == PlayerAction.Menu_Cancel || (m_firstInputAction == m_fmfArray[0] && m_firstInputAction != m_monolithInputArray[0]))
            {
                float arrayLength = m_fmfArray.Length;
                if (m_inputIndex < arrayLength)
                {
                    // Steps are tested only on frames with a fresh press, so idle frames keep
                    // progress; a press matches either through the action or its Alt variant from
                    // GetDPadEquivalent.
                    if (Game.InputManager.AnyButtonJustPressed(currentIndex) || Game.InputManager.AnyKeyJustPressed())
                    {
                        PlayerAction actionBeingChecked = m_fmfArray[m_inputIndex];
                        PlayerAction? nextDPadEquivalent = GetDPadEquivalent(actionBeingChecked);
                        bool inputPass = false;
                        inputPass = Game.InputMap.JustPressed(actionBeingChecked);
                        if (!inputPass && nextDPadEquivalent != null)
                        {
                            inputPass = Game.InputMap.JustPressed(nextDPadEquivalent.Value);
                        }

                        if (inputPass)
                        {
                            if (m_inputIndex == 0)
                            {
                                m_firstInputAction = actionBeingChecked;
                            }
                            m_inputIndex++;
                        }
                        else
                        {
                            // A wrong press resets the matcher; the second block then runs in this
                            // same frame from the reset state and may take this press as its own
                            // first step.
                            m_firstInputAction = PlayerAction.Menu_Cancel;
                            m_inputIndex = 0;
                        }

                        // All eight steps matched: the matcher resets and the picture is shown.
                        if (m_inputIndex >= arrayLength)
                        {
                            m_firstInputAction = PlayerAction.Menu_Cancel;
                            m_inputIndex = 0;
                            DisplayFMFPic(currentIndex);
                        }
                    }
                }
            }

            //Easter egg: Monolith
            if (m_firstInputAction == PlayerAction.Menu_Cancel || (m_firstInputAction != m_fmfArray[0] && m_firstInputAction == m_monolithInputArray[0]))
            {
                float arrayLength = m_monolithInputArray.Length;
                if (m_inputIndex < arrayLength)
                {
                    if (Game.InputManager.AnyButtonJustPressed(currentIndex) || Game.InputManager.AnyKeyJustPressed())
                    {
                        PlayerAction actionBeingChecked = m_monolithInputArray[m_inputIndex];
                        PlayerAction? nextDPadEquivalent = GetDPadEquivalent(actionBeingChecked);
                        bool inputPass = false;
                        inputPass = Game.InputMap.JustPressed(actionBeingChecked);
                        if (!inputPass && nextDPadEquivalent != null)
                        {
                            inputPass = Game.InputMap.JustPressed(nextDPadEquivalent.Value);
                        }

                        if (inputPass)
                        {
                            if (m_inputIndex == 0)
                            {
                                m_firstInputAction = actionBeingChecked;
                            }
                            m_inputIndex++;
                        }
                        else
                        {
                            // A wrong press resets the matcher and is then tested as the first
                            // step of the other sequence, so a Right that breaks this one starts
                            // that one: after Up, Down, a Right leaves m_firstInputAction Right
                            // and m_inputIndex 1.
                            m_firstInputAction = PlayerAction.Menu_Cancel;
                            m_inputIndex = 0;
                            if (m_firstInputAction == PlayerAction.Menu_Cancel)
                            {
                                actionBeingChecked = m_fmfArray[m_inputIndex];
                                nextDPadEquivalent = GetDPadEquivalent(actionBeingChecked);
                                inputPass = Game.InputMap.JustPressed(actionBeingChecked);
                                if (!inputPass && nextDPadEquivalent != null)
                                {
                                    inputPass = Game.InputMap.JustPressed(nextDPadEquivalent.Value);
                                }

                                if (inputPass)
                                {
                                    m_firstInputAction = m_fmfArray[0];
                                    m_inputIndex++;
                                }
                            }
                        }

                        // Completing this sequence resets the matcher and returns, skipping menu
                        // handling and base.HandleInput for that frame.
                        if (m_inputIndex >= arrayLength)
                        {
                            m_firstInputAction = PlayerAction.Menu_Cancel;
                            m_inputIndex = 0;
                            return;
                        }
                    }
                }
            }

            // Taken before mouse handling so a cursor moved by mouse hover also plays the switch
            // sound below.
            int prevCursorIndex = m_currentSelectionIndex;

            HandleMouseInput();

            if (!m_suboptionSelected)
            {
                // These directions also feed the sequences above in the same frame, so entering a
                // sequence moves the menu cursor as well.
                if (Game.InputMap.JustPressed(PlayerAction.Menu_Right) || Game.InputMap.JustPressed(PlayerAction.Menu_AltRight))
                {
                    m_currentSelectionIndex++;
                }
                else if (Game.InputMap.JustPressed(PlayerAction.Menu_Left) || Game.InputMap.JustPressed(PlayerAction.Menu_AltLeft))
                {
                    m_currentSelectionIndex--;
                }

                // Wraps both ways using the list count: Left from Play goes 0 to -1 to 3 (Quit),
                // Right from Quit goes 3 to 4 to 0 (Play).
                if (m_currentSelectionIndex < 0)
                {
                    m_currentSelectionIndex = m_selectionList.Count - 1;
                }

                if (m_currentSelectionIndex > m_selectionList.Count - 1)
                {
                    m_currentSelectionIndex = 0;
                }

                if (prevCursorIndex != m_currentSelectionIndex)
                {
                    m_menuSwitchSFX = GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_menu_switch");
                }

                if (Game.InputMap.JustPressed(PlayerAction.Menu_Confirm))
                {
                    // Receives hostControllerIndex as returned, not the clamped pad index used for
                    // reading input.
                    this.HandleConfirm(hostControllerIndex);
                }
            }
            else if (m_suboptionSelected)
            {
                // Any up or down press toggles the highlight, since there are only two buttons.
                if (Game.InputMap.JustPressed(PlayerAction.Menu_Down) || Game.InputMap.JustPressed(PlayerAction.Menu_AltDown) ||
                    Game.InputMap.JustPressed(PlayerAction.Menu_Up) || Game.InputMap.JustPressed(PlayerAction.Menu_AltUp))
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_submenu_switch");
                    m_firstSuboptionSelected = !m_firstSuboptionSelected;
                    UpdateSuboptionSprites();
                }

                if (Game.InputMap.JustPressed(PlayerAction.Menu_Confirm))
                {
                    this.HandleSuboptionConfirm(hostControllerIndex);
                }
                else if (Game.InputMap.JustPressed(PlayerAction.Menu_Cancel))
                {
                    m_suboptionSelected = false;
                    SubmenuAnimationOut();
                }
            }

            base.HandleInput();
        }

        /// <summary>
        /// Runs click checks on every menu item and both submenu buttons each frame and shows the
        /// cursor. The first highlighted item wins: with the submenu closed hover moves the cursor
        /// at once, with it open hover is only remembered in newCursorIndex.
        /// </summary>
        private void HandleMouseInput()
        {
            displayCursor = true;
            int i = 0;

            int newCursorIndex = m_currentSelectionIndex;
            foreach (var item in m_selectionList)
            {
                item.HandleInputClickCheck();
                if (item.highlighted)
                {
                    if (m_suboptionSelected)
                    {
                        newCursorIndex = i;
                        break;
                    }
                    else
                    {
                        m_currentSelectionIndex = i;
                        break;
                    }
                }
                i++;
            }

            m_suboptionButton1.HandleInputClickCheck();
            m_suboptionButton2.HandleInputClickCheck();

            // Hovering the button that isn't highlighted swaps the highlight; hovering the current
            // one does nothing, so the sound plays once per change.
            if (m_suboptionSelected)
            {
                bool _switch = false;
                if (!m_firstSuboptionSelected && m_suboptionButton1.highlighted)
                {
                    _switch = true;
                    m_firstSuboptionSelected = true;
                }
                else if (m_firstSuboptionSelected && m_suboptionButton2.highlighted)
                {
                    _switch = true;
                    m_firstSuboptionSelected = false;
                }

                if (_switch)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_submenu_switch");
                    UpdateSuboptionSprites();
                }
            }

            // Only the item at the cursor is tested for a click; hover has already moved the
            // cursor under the mouse. Mouse confirms pass controller index 0.
            if (!m_suboptionSelected)
            {
                var highlightedButton = m_selectionList[m_currentSelectionIndex];
                if (highlightedButton.clicked)
                {
                    HandleConfirm(0);
                    return;
                }
            }
            else
            {
                // With the submenu open, clicking the item that opened it closes it; clicking
                // another item closes it and confirms that item, for example a click on Play while
                // Extras is open opens Play's submenu. A click on either button confirms the
                // highlight hover has just set.
                var clickedMenuButton = m_selectionList[m_indexSelected];
                var clickedNextButton = m_selectionList[newCursorIndex];
                if (clickedMenuButton.clicked)
                {
                    m_suboptionSelected = false;
                    SubmenuAnimationOut();
                }
                else if (clickedNextButton.clicked)
                {
                    m_suboptionSelected = false;
                    SubmenuAnimationOut();
                    m_currentSelectionIndex = newCursorIndex;
                    HandleConfirm(0);
                }
                if (m_suboptionButton1.clicked || m_suboptionButton2.clicked)
                {
                    HandleSuboptionConfirm(0);
                }
                return;
            }
        }

        public void PlayTrailer()
        {
            // Loads the trailer screen with an empty argument.
            Game.ScreenManager.LoadScreen(ScreenType.Trailer, "");
        }

        public void PlayAttractMode()
        {
            // Loads attract mode; Update calls this when the idle countdown runs out.
            Game.ScreenManager.LoadScreen(ScreenType.AttractMode, "");
        }

        /// <summary>
        /// Lays out the submenu for its current content and highlight. Font sizes and scale return
        /// to defaults first so switching content or language never keeps a shrunk label.
        /// </summary>
        private void UpdateSuboptionSprites()
        {
            m_suboptionText1.FontSize = 10;
            m_suboptionText2.FontSize = 10;
            m_suboptionText1.ScaleX = 1f;

            if (m_extraSuboptionSelected)
            {
                // Extras submenu sits at x 625, under Extras at 630; the Play submenu below sits
                // at 495, under Play at 500.
                m_suboptionButton1.Position = new Vector2(625f, m_menuBarBG.Y + m_menuBarBG.SpriteBounds.Height / 2 + 32);

                // Only in the Extras submenu: French shrinks the first label to size 8 at 0.9
                // width and German the second to size 9. RefreshTextObjs repeats these rules and
                // must stay in step with them.
                switch (LocaleBuilder.languageType)
                {
                    case LanguageType.French:
                        m_suboptionText1.FontSize = 8;
                        m_suboptionText1.ScaleX = .9f;
                        break;
                    case LanguageType.German:
                        m_suboptionText2.FontSize = 9;
                        break;
                }

                m_suboptionText1.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_TRAILER", m_suboptionText1);
                m_suboptionText2.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_CREDITS", m_suboptionText2);
            }
            else
            {
                m_suboptionButton1.Position = new Vector2(495f, m_menuBarBG.Y + m_menuBarBG.SpriteBounds.Height / 2 + 32);
                m_suboptionText1.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_OFFLINE", m_suboptionText1);
                m_suboptionText2.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_ONLINE", m_suboptionText2);
            }

            m_suboptionButton2.Position = m_suboptionButton1.Position + new Vector2(-8f, 37);
            m_suboptionText1.Position = new Vector2(m_suboptionButton1.X, m_suboptionButton1.Y + 1);
            m_suboptionText2.Position = new Vector2(m_suboptionButton2.X, m_suboptionButton2.Y + 1);

            // Both buttons reset to unselected and then one is swapped, so exactly one is
            // highlighted.
            m_suboptionButton1.ChangeSprite("Title_SuboptionUnselected_Sprite");
            m_suboptionButton2.ChangeSprite("Title_SuboptionUnselected_Sprite");
            if (m_firstSuboptionSelected)
            {
                m_suboptionButton1.ChangeSprite("Title_SuboptionSelected_Sprite");
            }
            else
            {
                m_suboptionButton2.ChangeSprite("Title_SuboptionSelected_Sprite");
            }
        }

        private void HandleConfirm(int controllerIndex)
        {
            // Recorded before acting so HandleMouseInput knows which item opened a submenu.
            m_indexSelected = m_currentSelectionIndex;
            // Every choice except Options plays the select sound here.
            if (m_currentSelectionIndex != (int)SelectionListOrder.Options)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Title Screen/sfx_title_menu_select");
            }
            switch ((SelectionListOrder)m_currentSelectionIndex)
            {
                case SelectionListOrder.Play:
                    {
                        // With online enabled Play opens the offline/online submenu; otherwise it
                        // goes straight to the loadout screen with a lobby limit of 4.
                        if (GlobalEV.ENABLE_ONLINE)
                        {
                            m_suboptionSelected = true;
                            m_firstSuboptionSelected = true;
                            m_extraSuboptionSelected = false;
                            UpdateSuboptionSprites();
                            SubmenuAnimationIn();
                        }
                        else
                        {
                            BlitNet.Lobby.MaxPlayers(4);
                            Game.ScreenManager.DisplayScreen(ScreenType.Loadout, controllerIndex);
                            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_title_submenu_confirm");
                        }
                    }
                    break;

                case SelectionListOrder.Options:
                    {
                        // Options is shown through Tween.RunFunction with zero delay rather than a
                        // direct DisplayScreen call.
                        Tween.RunFunction(0f, Game.ScreenManager, "DisplayScreen", ScreenType.Options, controllerIndex);
                    }
                    break;
                case SelectionListOrder.Extras:
                    {
                        m_suboptionSelected = true;
                        m_firstSuboptionSelected = true;
                        m_extraSuboptionSelected = true;
                        UpdateSuboptionSprites();
                        SubmenuAnimationIn();
                    }
                    break;
                case SelectionListOrder.Quit:
                    {
                        Game.Exit();
                    }
                    break;
            }
        }

        /// <summary>
        /// In the Play submenu both choices set loadoutScreenCharSelectOnly: the upper goes to the
        /// loadout screen with a lobby limit of 4, the lower opens the online init screen with its
        /// create flag, and in a demo build the lower choice does nothing more. In the Extras
        /// submenu the upper loads the trailer and the lower the credits.
        /// </summary>
        private void HandleSuboptionConfirm(int controllerIndex)
        {
            if (!m_extraSuboptionSelected)
            {
                Game.ScreenManager.loadoutScreenCharSelectOnly = true;
                if (m_firstSuboptionSelected)
                {
                    BlitNet.Lobby.MaxPlayers(4);
                    Game.ScreenManager.DisplayScreen(ScreenType.Loadout, controllerIndex);
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_title_submenu_confirm");
                }
                else if (!m_firstSuboptionSelected && !GlobalEV.CREATE_DEMO_VERSION)
                {
                    XBOOnlineInitScreen.create = true;
                    Game.ScreenManager.DisplayScreen(ScreenType.XBOOnlineInit, controllerIndex);
                }
            }
            else
            {
                if (m_firstSuboptionSelected)
                {
                    Game.ScreenManager.LoadScreen(ScreenType.Trailer, "");
                }
                else
                {
                    Game.ScreenManager.LoadScreen(ScreenType.Credits, "");
                }
            }
        }

        public void DisplayFMFPic(PlayerIndex playerIndex)
        {
            // Plays the secret stinger and sets the picture only if the picture screen already
            // exists, then shows that screen.
            PlaySecretStinger();
            PictureScreen screen = Game.ScreenManager.GetScreenFromType(ScreenType.Picture, false) as PictureScreen;
            if (screen != null)
                screen.SetSprite("Band_Pic");
            Game.ScreenManager.DisplayScreen(ScreenType.Picture, hostControllerIndex);
        }

        public void DisplayMessageText(string locID, float duration)
        {
            // Banner starts at x -520 and tweens +1000 to 480, the centre, over 0.5 s; the text
            // follows.
            m_messageBG.X = -520;
            m_messageText.X = m_messageBG.X;
            Tween.By(m_messageBG, .5f, Ease.Cubic.EaseOut, "X", 1000);
            Tween.By(m_messageText, .5f, Ease.Cubic.EaseOut, "X", 1000);

            m_displayMessageText = true;
            m_messageText.Text = LocaleBuilder.getString(locID, m_messageText);

            // Update counts this down and calls HideMessageText at zero; a duration of zero or
            // less never hides automatically.
            m_messageTextDisplayCounter = duration;
        }

        /// <summary>
        /// Snaps the banner to the centre, then slides it +1000 to x 1480, off the right edge. The
        /// end handler on the last tween (the text) clears the draw flag, and zeroing the counter
        /// stops Update from calling this again.
        /// </summary>
        public void HideMessageText()
        {
            m_messageBG.X = 480;
            m_messageText.X = m_messageBG.X;
            Tween.By(m_messageBG, .5f, Ease.Cubic.EaseIn, "X", 1000);
            Tween.By(m_messageText, .5f, Ease.Cubic.EaseIn, "X", 1000);
            Tween.AddEndHandlerToLastTween(this, "HideMessageText2");
            m_messageTextDisplayCounter = 0;
        }

        public void HideMessageText2()
        {
            m_displayMessageText = false;
        }

        public override void Update(float elapsedSeconds)
        {
            Game.CheckAndStartOnline();
            // Counts only while the window is active; once at or below zero, PlayAttractMode is
            // called on each Update until the countdown is reset.
            if (Game.IsActive)
                m_attractModeCounter -= elapsedSeconds;
            if (m_attractModeCounter <= 0)
            {
                PlayAttractMode();
            }

            if (m_messageTextDisplayCounter > 0)
            {
                m_messageTextDisplayCounter -= elapsedSeconds;
                if (m_messageTextDisplayCounter <= 0)
                {
                    HideMessageText();
                }
            }

            // Dust line alternates phases: visible for 0.2 to 0.6 s at a random X from 30 to 930,
            // then hidden for 0.1 to 2 s.
            m_dustLineCounter -= elapsedSeconds;
            if (m_dustLineCounter <= 0)
            {
                if (m_dustLineSprite.Visible)
                {
                    m_dustLineCounter = RNG.get(1028).RandomFloat(.1f, 2f);
                    m_dustLineSprite.Visible = false;
                }
                else
                {
                    m_dustLineSprite.Position = new Vector2(RNG.get(1029).RandomInt(30, 930), 0);
                    m_dustLineSprite.Visible = true;
                    m_dustLineCounter = RNG.get(1030).RandomFloat(.2f, .6f);
                }
            }

            // Ping-pong pan at 10 units per second. ConstrainCamera clamps X, and an unchanged X
            // means a limit was hit, so the direction flips; for example at the right limit X +
            // 0.16 clamps back to the same value. A frame with elapsedSeconds 0 also leaves X
            // unchanged and flips it.
            float prevCamX = this.Camera.X;
            float cameraSpeed = 10;
            if (m_movingRight)
            {
                this.Camera.X += cameraSpeed * elapsedSeconds;
            }
            else
            {
                this.Camera.X -= cameraSpeed * elapsedSeconds;
            }

            m_gameScreenBackdrop.ConstrainCamera();

            if (prevCamX == this.Camera.X)
            {
                m_movingRight = !m_movingRight;
            }
            
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Maps the four menu directions to their Alt variants so the hidden sequences accept
        /// either input; any other action returns null and has no fallback.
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
        /// Three passes: the backdrop goes to spareRT and is drawn through the HSV shader, then a
        /// batch with the warm overlay, dust, glow, portraits, crowns and embers, then an unshaded
        /// batch with foreground glow, frame, menu, texts, logo, banner and cursor.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            // Previous render target is saved so the backdrop can draw into spareRT, cleared to
            // transparent, and drawing then returns to that target.
            RenderTarget2D priorRT = this.Camera.currentRenderTarget;

            this.Camera.GraphicsDevice.SetRenderTarget(Game.shaderManager.spareRT);
            this.Camera.GraphicsDevice.Clear(Color.Transparent);
            
            #region Background World Stuff Here

            //Set up draw to RT
            m_gameScreenBackdrop.Draw(elapsedSeconds);

            //Set up draw back to the main RT.
            this.Camera.GraphicsDevice.SetRenderTarget(priorRT);

            #endregion

            #region HSL stuff
            //Setup to draw the RT with the World bg
            //Set the shader...
            Game.shaderManager.Begin(ShaderType.HSV);

            // spareRT is drawn at the origin with the HSV shader active, so only the backdrop gets
            // the colour adjustment.
            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.GetCurrentShader());
            this.Camera.Draw(Game.shaderManager.spareRT, Vector2.Zero, Color.White);
            this.Camera.End();

            Game.shaderManager.End();
            #endregion

            //Draw the overlay
            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
            // Full-screen warm tint at 45% drawn with GenericTexture over the shaded backdrop.
            this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), new Color(251, 195, 129) * .45f);

            foreach (var item in m_filmDustList)
            {
                item.Draw(this.Camera, elapsedSeconds);
            }

            m_dustLineSprite.Draw(this.Camera, elapsedSeconds);

            m_tvGradient.Draw(this.Camera, elapsedSeconds);

            m_bgGlow.Draw(this.Camera, elapsedSeconds);

            m_fighterPortrait.Draw(this.Camera, elapsedSeconds);
            m_tankPortrait.Draw(this.Camera, elapsedSeconds);

            m_engineerPortrait.Draw(this.Camera, elapsedSeconds);
            m_sniperPortrait.Draw(this.Camera, elapsedSeconds);

            // Crowns are drawn after portraits so they sit on top of them.
            m_fighterCrown.Draw(this.Camera, elapsedSeconds);
            m_tankCrown.Draw(this.Camera, elapsedSeconds);
            m_sniperCrown.Draw(this.Camera, elapsedSeconds);
            m_engineerCrown.Draw(this.Camera, elapsedSeconds);

            m_fighterCrown2.Draw(this.Camera, elapsedSeconds);
            m_tankCrown2.Draw(this.Camera, elapsedSeconds);
            m_sniperCrown2.Draw(this.Camera, elapsedSeconds);
            m_engineerCrown2.Draw(this.Camera, elapsedSeconds);

            foreach (var item in m_emberListRight)
            {
                item.Draw(this.Camera, elapsedSeconds);
            }

            foreach (var item in m_emberListLeft)
            {
                item.Draw(this.Camera, elapsedSeconds);
            }

            this.Camera.End();

            //Everything else after this is constant
            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);

            // Foreground glow is in the last batch, so it covers embers and portraits.
            m_fgGlow.Draw(this.Camera, elapsedSeconds);

            m_metalFrameRight.Draw(this.Camera, elapsedSeconds);
            m_metalFrameLeft.Draw(this.Camera, elapsedSeconds);
            m_metalFrameBottom.Draw(this.Camera, elapsedSeconds);
            m_metalFrameTop.Draw(this.Camera, elapsedSeconds);

            //Logic uses this, be careful about when I draw this
            m_menuBarBG.Draw(this.Camera, elapsedSeconds);
            // Each item is recoloured every frame, and the bullet's X is set here so it follows
            // cursor moves from keys or mouse; the bullet is drawn after this loop, so it uses
            // this frame's value.
            byte index = 0;
            foreach (var item in m_selectionList)
            {
                item.TextureColor = m_menuColour;
                if (index == m_currentSelectionIndex)
                {
                    item.TextureColor = m_menuSelectedColour;
                    m_bulletIcon.X = item.AbsBounds.Left - 35;
                }

                item.Draw(this.Camera, elapsedSeconds);
                index++;
            }

            m_versionNumberText.Draw(this.Camera, elapsedSeconds);
            m_boilerInfoText.Draw(this.Camera, elapsedSeconds);
            // Submenu objects are always drawn; opacity alone hides them.
            m_suboptionButton1.Draw(this.Camera, elapsedSeconds);
            m_suboptionButton2.Draw(this.Camera, elapsedSeconds);
            m_suboptionText1.Draw(this.Camera, elapsedSeconds);
            m_suboptionText2.Draw(this.Camera, elapsedSeconds);

            m_bulletIcon.Draw(this.Camera, elapsedSeconds);

            m_titleLogo.Draw(this.Camera, elapsedSeconds);

            if (m_displayMessageText)
            {
                m_messageBG.Draw(this.Camera, elapsedSeconds);
                m_messageText.Draw(this.Camera, elapsedSeconds);
            }

            // Cursor drawn last so it sits above everything.
            DrawCursor(elapsedSeconds);

            this.Camera.End();
            base.Draw(elapsedSeconds);
        }

        /// <summary>
        /// Reapplies the submenu label sizing after a text refresh using the same rules as
        /// UpdateSuboptionSprites; only sizes change here, not positions or highlight.
        /// </summary>
        public override void RefreshTextObjs()
        {
            m_suboptionText1.FontSize = 10;
            m_suboptionText2.FontSize = 10;
            m_suboptionText1.ScaleX = 1f;

            if (m_extraSuboptionSelected)
            {
                switch (LocaleBuilder.languageType)
                {
                    case LanguageType.French:
                        m_suboptionText1.FontSize = 8;
                        m_suboptionText1.ScaleX = .9f;
                        break;
                    case LanguageType.German:
                        m_suboptionText2.FontSize = 9;
                        break;
                }
            }

            base.RefreshTextObjs();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Guarded by IsDisposed so a second call does nothing. Disposes every owned sprite, text,
        /// particle and the backdrop and nulls the fields, stops both sound handles immediately and
        /// calls base.Dispose last.
        /// </summary>
        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                Array.Clear(m_fmfArray, 0, m_fmfArray.Length);
                m_fmfArray = null;

                Array.Clear(m_monolithInputArray, 0, m_monolithInputArray.Length);
                m_monolithInputArray = null;

                for (int i = 0; i < m_selectionList.Count; i++)
                {
                    m_selectionList[i].Dispose();
                    m_selectionList[i] = null;
                }
                m_selectionList.Clear();
                m_selectionList = null;

                m_metalFrameTop.Dispose();
                m_metalFrameTop = null;

                m_metalFrameBottom.Dispose();
                m_metalFrameBottom = null;

                m_metalFrameLeft.Dispose();
                m_metalFrameLeft = null;

                m_metalFrameRight.Dispose();
                m_metalFrameRight = null;

                m_tvGradient.Dispose();
                m_tvGradient = null;

                m_titleLogo.Dispose();
                m_titleLogo = null;

                m_menuBarBG.Dispose();
                m_menuBarBG = null;

                m_bgGlow.Dispose();
                m_bgGlow = null;

                m_fgGlow.Dispose();
                m_fgGlow = null;

                m_bulletIcon.Dispose();
                m_bulletIcon = null;

                m_fighterPortrait.Dispose();
                m_fighterPortrait = null;

                m_tankPortrait.Dispose();
                m_tankPortrait = null;

                m_sniperPortrait.Dispose();
                m_sniperPortrait = null;

                m_engineerPortrait.Dispose();
                m_engineerPortrait = null;


                m_fighterCrown.Dispose();
                m_fighterCrown = null;

                m_tankCrown.Dispose();
                m_tankCrown = null;

                m_engineerCrown.Dispose();
                m_engineerCrown = null;

                m_sniperCrown.Dispose();
                m_sniperCrown = null;


                m_fighterCrown2.Dispose();
                m_fighterCrown2 = null;

                m_tankCrown2.Dispose();
                m_tankCrown2 = null;

                m_engineerCrown2.Dispose();
                m_engineerCrown2 = null;

                m_sniperCrown2.Dispose();
                m_sniperCrown2 = null;


                m_suboptionButton1.Dispose();
                m_suboptionButton1 = null;

                m_suboptionButton2.Dispose();
                m_suboptionButton2 = null;

                m_suboptionText1.Dispose();
                m_suboptionText1 = null;

                m_suboptionText2.Dispose();
                m_suboptionText2 = null;

                for (int i = 0; i < m_filmDustList.Count; i++)
                {
                    m_filmDustList[i].Dispose();
                    m_filmDustList[i] = null;
                }
                m_filmDustList.Clear();
                m_filmDustList = null;

                m_dustLineSprite.Dispose();
                m_dustLineSprite = null;

                for (int i = 0; i < m_emberListRight.Count; i++)
                {
                    m_emberListRight[i].Dispose();
                    m_emberListRight[i] = null;
                }
                m_emberListRight.Clear();
                m_emberListRight = null;

                for (int i = 0; i < m_emberListLeft.Count; i++)
                {
                    m_emberListLeft[i].Dispose();
                    m_emberListLeft[i] = null;
                }
                m_emberListLeft.Clear();
                m_emberListLeft = null;

                m_gameScreenBackdrop.Dispose();
                m_gameScreenBackdrop = null;

                GameController.soundManager.StopEvent(m_grainLoop, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_grainLoop = null;

                m_versionNumberText.Dispose();
                m_versionNumberText = null;

                m_boilerInfoText.Dispose();
                m_boilerInfoText = null;

                GameController.soundManager.StopEvent(m_menuSwitchSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_menuSwitchSFX = null;

                m_messageText.Dispose();
                m_messageText = null;

                m_messageBG.Dispose();
                m_messageBG = null;

                base.Dispose();
            }
        }

        #endregion
    }
}
