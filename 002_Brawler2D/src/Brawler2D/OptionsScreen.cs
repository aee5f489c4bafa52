/*
 * Builds and runs the in-game pause and options menu as a screen pushed on top of whatever is
 * playing. OnEnter looks at the screen underneath to pick which option objects to list, or to show
 * only a yes/no dialog that skips the current dialogue or cutscene. Offline, it pauses the screens
 * beneath, tweens and sound effects, then restores them in OnExit. HandleInput passes the frame's
 * input to whichever layer is active: the skip dialog, the option that has been entered, or the
 * top-level list. Draw uses the same three-way split. Most visual changes are driven by Tween
 * calls, and the isAnimating flag blocks input until the last tween of an animation ends.
 */
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using FMOD.Studio;
using InputSystem2;

namespace Brawler2D
{
    /// <summary>
    /// Screen that holds the option objects, the skip dialogs, the paper backdrop and a temporary
    /// system message. It also tracks a hidden ten-step menu input sequence.
    /// </summary>
    public class OptionsScreen : BrawlerScreen
    {
        /// <summary>
        /// Public so option objects can share these colours. The menu list uses only TextColour and
        /// TextSelectedColour.
        /// </summary>
        public static readonly Color TextColour = new Color(255, 240, 204);
        public static readonly Color TextSelectedColour = new Color(255, 105, 52);
        public static readonly Color SuboptionTextColour = new Color(51, 51, 51);
        public static readonly Color SuboptionTextColour2 = new Color(177, 159, 134);
        /// <summary>
        /// Screen type used in place of the real screen underneath when Net.isRPC is set during
        /// OnEnter.
        /// </summary>
        public static ScreenType n_type = ScreenType.None;

        /// <summary>
        /// Ten actions that must be entered in order to complete the hidden sequence checked in
        /// SecretInputHandler.
        /// </summary>
        private PlayerAction[] m_sameClassInputArray;
        /// <summary>
        /// How many steps of m_sameClassInputArray have been matched so far. A wrong press resets
        /// it to 0, and so does a finished sequence or OnEnter.
        /// </summary>
        private int m_secretInputIndex;

        private ResumeOptionsObj m_resumeObj;
        private GameTweaksOptionsObj m_gameTweaksOptionsObj;
        private GraphicsOptionsObj m_graphicsOptionsObj;
        private AudioOptionsObj m_audioOptionsObj;
        private KeyBindingsOptionsObj m_keybindingsObj;
        private QuitGameOptionsObj m_quitGameObj;
        private QuitMissionOptionsObj m_quitMissionObj;
        private LeaveGameOptionsObj m_leaveGameObj;
        private ShowCrownOptionsObj m_showCrownObj;
        private OptionsDialogObj m_skipDialogueDialog;
        private OptionsDialogObj m_skipCutsceneDialog;
        private QuitTutorialOptionsObj m_quitTutorialObj;
        private SkipPlayerTutorialOptionsObj m_skipEngineerTutorialObj;
        private SkipPlayerTutorialOptionsObj m_skipFighterTutorialObj;
        private SkipPlayerTutorialOptionsObj m_skipSniperTutorialObj;
        private SkipPlayerTutorialOptionsObj m_skipTankTutorialObj;

        /// <summary>
        /// The options shown right now. LoadContent fills it with all nine objects so each one
        /// loads. SetOptionObjsToLoad then clears and rebuilds it on every OnEnter, and for
        /// dialogue or cutscene screens it stays empty.
        /// </summary>
        private List<OptionsObj> m_optionsObjList;
        /// <summary>
        /// The option the player has entered with Confirm. While it is non-null it gets all input
        /// and Update calls, and its suboptions are drawn.
        /// </summary>
        private OptionsObj m_selectedOption;

        public bool isExiting
        {
            get { return m_isExiting; }
        }

        public bool isAnimating
        {
            get { return m_isAnimating; }
        }

        /// <summary>
        /// Index into m_optionsObjList of the highlighted row. HandleInput wraps it at both ends.
        /// </summary>
        private int m_selectionIndex;

        private BrawlerSpriteObj m_pausedTitleBG;
        private BrawlerTextObj m_pausedTitleText;

        private BrawlerSpriteObj m_paperBG1;
        private BrawlerSpriteObj m_paperBG2;
        private BrawlerSpriteObj m_paper;
        private BrawlerSpriteObj m_bulletIcon;
        /// <summary>
        /// True while the paper backdrop is tweened on screen. OnExitAnimation reads it to decide
        /// whether to slide the paper back out.
        /// </summary>
        private bool m_paperSwipedIn;
        /// <summary>
        /// Set for the length of the enter animation and the paper swipe-out. HandleInput ignores
        /// all input while it is true.
        /// </summary>
        private bool m_isAnimating;
        private bool m_isExiting;

        private EventInstance m_pauseEvent;
        private EventInstance m_lowerVolSnapshot;
        /// <summary>
        /// Recorded in OnEnter. It makes pausing, pitch restore and unpausing touch only the
        /// dialogue screen.
        /// </summary>
        private bool m_dialogueScreenBehind;
        private bool m_displaySkipDialogue;
        private bool m_displaySkipCutscene;
        /// <summary>
        /// Set whenever the option set is rebuilt. The skip dialog then ignores input on the first
        /// HandleInput call after it is shown, and the flag is cleared on that call.
        /// </summary>
        private bool m_dialogJustDisplayed;

        private bool m_displayMessageText;
        private PlayerActionTextObj m_messageText;
        private BrawlerSpriteObj m_messageBG;
        /// <summary>
        /// Global sound pitch captured on entry. Cancel, the skip actions, CloseOptions or OnExit
        /// write it back, depending on how the screen closes.
        /// </summary>
        private float m_storedPitch = 1f;
        /// <summary>
        /// Seconds left before the system message slides away. Update counts it down and calls
        /// HideMessageText once it reaches zero.
        /// </summary>
        private float m_messageTextDisplayCounter;

        public OptionsObj highlightedOption
        {
            // Indexes the list directly, so it throws when the list is empty. Only the dialogue
            // and cutscene cases leave the list empty, and they take branches that never read this
            // property.
            get { return m_optionsObjList[m_selectionIndex]; }
        }

        public OptionsScreen(GameController game)
            : base(game)
        {
            // Directions for the hidden sequence. Each one is also accepted as its Alt variant
            // (see GetDPadEquivalent).
            m_sameClassInputArray = new PlayerAction[]
                {
                    PlayerAction.Menu_Left, 
                    PlayerAction.Menu_Left, 
                    PlayerAction.Menu_Right, 
                    PlayerAction.Menu_Right, 
                    PlayerAction.Menu_Up, 
                    PlayerAction.Menu_Down, 
                    PlayerAction.Menu_Up, 
                    PlayerAction.Menu_Down, 
                    PlayerAction.Menu_Right, 
                    PlayerAction.Menu_Left
                };

            m_screenType = ScreenType.Options;
            m_optionsObjList = new List<OptionsObj>();
            m_displayControllingPlayer = true;
            m_hideContinueText = true;
        }

        /// <summary>
        /// Iterator loader. Each yield null hands control back to the caller, which can resume
        /// loading in a later step. It loads sprites and text first, then every listed option, then
        /// the two dialogs, then the base screen.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            m_pausedTitleText = new BrawlerTextObj("AllertaStencil35");
            // Starts with the PAUSED2 title string. SetOptionObjsToLoad replaces it with PAUSED
            // for every case that builds a menu list.
            m_pausedTitleText.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_PAUSED2", m_pausedTitleText);
            m_pausedTitleText.FontSize = 15;
            m_pausedTitleText.forceDraw = true;
            m_pausedTitleText.TextAlign = TextAlign.Left;
            m_pausedTitleText.WidthAnchorAlign = WidthAlign.Left;
            m_pausedTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_pausedTitleText.TextureColor = Color.White;
            m_pausedTitleText.dropShadowOffset = new Vector2(0f, 1f);

            m_pausedTitleBG = new BrawlerSpriteObj("PauseBanner_Sprite");
            m_pausedTitleBG.forceDraw = true;
            m_pausedTitleBG.Position = new Vector2(0f, 75);

            m_paper = new BrawlerSpriteObj("MenuBG_Sprite");
            m_paper.forceDraw = true;
            m_paper.Position = new Vector2(630, 260);

            m_paperBG1 = new BrawlerSpriteObj("MenuBG_Sprite");
            m_paperBG1.forceDraw = true;
            // Backing sheets share the main paper's position but are rotated 3 and -7 degrees. The
            // first is also shifted 40 px right. ResetPaperSwipeAnimation later uses a 30 px shift
            // and puts the paper at X 620.
            m_paperBG1.Position = new Vector2(m_paper.X + 40, m_paper.Y);
            m_paperBG1.Rotation = 3;

            m_paperBG2 = new BrawlerSpriteObj("MenuBG_Sprite");
            m_paperBG2.forceDraw = true;
            m_paperBG2.Position = new Vector2(m_paper.X, m_paper.Y);
            m_paperBG2.Rotation = -7;

            m_bulletIcon = new BrawlerSpriteObj("BulletIcon_Sprite");
            m_bulletIcon.forceDraw = true;

            m_resumeObj = new ResumeOptionsObj(this);
            m_gameTweaksOptionsObj = new GameTweaksOptionsObj(this);
            m_graphicsOptionsObj = new GraphicsOptionsObj(this);
            m_audioOptionsObj = new AudioOptionsObj(this);
            m_keybindingsObj = new KeyBindingsOptionsObj(this);
            m_quitGameObj = new QuitGameOptionsObj(this);
            m_quitMissionObj = new QuitMissionOptionsObj(this);
            m_leaveGameObj = new LeaveGameOptionsObj(this);
            m_showCrownObj = new ShowCrownOptionsObj(this);
            m_quitTutorialObj = new QuitTutorialOptionsObj(this);
            m_skipEngineerTutorialObj = new SkipPlayerTutorialOptionsObj(this, ClassType.Engineer);
            m_skipFighterTutorialObj = new SkipPlayerTutorialOptionsObj(this, ClassType.Fighter);
            m_skipSniperTutorialObj = new SkipPlayerTutorialOptionsObj(this, ClassType.Sniper);
            m_skipTankTutorialObj = new SkipPlayerTutorialOptionsObj(this, ClassType.Tank);

            // Every menu option is added here so the foreach below loads its content. This order
            // is not what the player sees, because SetOptionObjsToLoad rebuilds the list.
            m_optionsObjList.Add(m_resumeObj);
            m_optionsObjList.Add(m_graphicsOptionsObj);
            m_optionsObjList.Add(m_audioOptionsObj);
            m_optionsObjList.Add(m_keybindingsObj);
            m_optionsObjList.Add(m_gameTweaksOptionsObj);
            m_optionsObjList.Add(m_leaveGameObj);
            m_optionsObjList.Add(m_quitGameObj);
            m_optionsObjList.Add(m_showCrownObj);
            m_optionsObjList.Add(m_quitMissionObj);

            foreach (OptionsObj obj in m_optionsObjList)
            {
                foreach (object item in obj.LoadContent())
                    yield return null;
            }

            #region Options Dialogs
            // The two dialogs are built the same way. LoadContent must finish before their text
            // and callbacks are set. Confirm runs SkipDialogue or SkipCutscene, and cancel runs
            // Cancel, which just closes the screen.
            m_skipDialogueDialog = new OptionsDialogObj(Game);
            m_skipDialogueDialog.n_replicable = true;
            foreach (object item in m_skipDialogueDialog.LoadContent())
                yield return null;
            m_skipDialogueDialog.SetDialogText("LOC_ID_OPTIONS_SKIP_DIALOGUE");
            m_skipDialogueDialog.SetConfirm("LOC_ID_GENERAL_YES", SkipDialogue);
            m_skipDialogueDialog.SetCancel("LOC_ID_GENERAL_NO", Cancel);
            m_skipDialogueDialog.Position = new Vector2(480, 240);
            m_skipDialogueDialog.forceDraw = true;

            m_skipCutsceneDialog = new OptionsDialogObj(Game);
            m_skipCutsceneDialog.n_replicable = true;
            foreach (object item in m_skipCutsceneDialog.LoadContent())
                yield return null;
            m_skipCutsceneDialog.SetDialogText("LOC_ID_OPTIONS_SKIP_CUTSCENE");
            m_skipCutsceneDialog.SetConfirm("LOC_ID_GENERAL_YES", SkipCutscene);
            m_skipCutsceneDialog.SetCancel("LOC_ID_GENERAL_NO", Cancel);
            m_skipCutsceneDialog.Position = new Vector2(480, 240);
            m_skipCutsceneDialog.forceDraw = true;

            m_messageBG = new BrawlerSpriteObj("UI_SystemMessageBG_Sprite");
            m_messageBG.forceDraw = true;
            m_messageBG.Position = new Vector2(480, 120);
            // The system message text is centred on its background and placed at its position.
            // DisplayMessageText later moves both together along X.
            m_messageText = new PlayerActionTextObj("LoveYa35");
            m_messageText.forceDraw = true;
            m_messageText.FontSize = 15;
            m_messageText.TextureColor = new Color(191, 179, 153);
            m_messageText.WidthAnchorAlign = WidthAlign.Center;
            m_messageText.HeightAnchorAlign = HeightAlign.Center;
            m_messageText.TextAlign = TextAlign.Center;
            m_messageText.Position = m_messageBG.Position;

            #endregion

            foreach (object item in base.LoadContent())
                yield return null;
        }

        public override void Initialize()
        {
            // Lays out the full nine-entry list built in LoadContent before base initialisation
            // runs.
            PositionAllOptions();
            base.Initialize();
        }

        /// <summary>
        /// Calls Initialize on each listed option and stacks them 40 px apart at X 80. With the
        /// title banner at Y 75, the rows land at 145, 185, 225, and so on. The Y values depend on
        /// m_pausedTitleBG, so the banner must already be placed.
        /// </summary>
        public void PositionAllOptions()
        {
            int optionOffset = 40;

            for (int j = 0; j < m_optionsObjList.Count; j++)
            {
                OptionsObj obj = m_optionsObjList[j];
                obj.Initialize();
                obj.X = 80;
                obj.Y = (m_pausedTitleBG.Y + 70) + optionOffset * j;
            }
        }

        /// <summary>
        /// Picks which options appear for the screen type underneath. Dialogue and Cutscene leave
        /// the list empty and only set the flag that shows the matching skip dialog; when a player
        /// is found they also send a network call. Every other case lists Resume, Graphics and
        /// Audio first, and the rest depends on screen type and whether the player is host. It
        /// finishes by laying the list out again.
        /// </summary>
        private void SetOptionObjsToLoad(ScreenType screenType)
        {
            m_optionsObjList.Clear();
            m_displaySkipCutscene = false;
            m_displaySkipDialogue = false;
            // Rearmed on every rebuild so the first HandleInput call after a skip dialog appears
            // does not pass input to it.
            m_dialogJustDisplayed = true;
            PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);

            switch (screenType)
            {
                case ScreenType.Dialogue:
                    if (player != null)
                        Net.Master.OptionsScreen(ScreenType.Dialogue, (sbyte)(-(player.playerIndex + 1)));
                    m_displaySkipDialogue = true;
                    break;
                case ScreenType.Arena:
                case ScreenType.WrapUp:
                    m_optionsObjList.Add(m_resumeObj);
                    m_optionsObjList.Add(m_graphicsOptionsObj);
                    m_optionsObjList.Add(m_audioOptionsObj);
                    m_optionsObjList.Add(m_keybindingsObj);
                    if (player != null)
                    {
                        m_optionsObjList.Add(m_gameTweaksOptionsObj);
                        // Disabled is reset each time because the same object is reused across
                        // openings. Offline, a non-host still sees Game Tweaks but greyed out, and
                        // confirming it plays an error sound.
                        m_gameTweaksOptionsObj.disabled = false;
                        if (!BlitNet.Online && !player.isHost)
                            m_gameTweaksOptionsObj.disabled = true;
                    }
                    // Quit Mission appears whenever a player was found and the arena is not a
                    // Camp_Base, but only the host can use it.
                    if (player != null && !(Game.ScreenManager.arenaScreen is Camp_Base))
                    {
                        m_optionsObjList.Add(m_quitMissionObj);
                        m_quitMissionObj.disabled = !player.isHost;
                    }
                    // Non-host players get Leave Game. The host, or the case where no player maps
                    // to the host controller, gets Quit Game.
                    if (player != null && !player.isHost)
                    {
                        m_optionsObjList.Add(m_leaveGameObj);
                    }
                    else
                    {
                        m_optionsObjList.Add(m_quitGameObj);
                    }
                    m_pausedTitleText.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_PAUSED", m_pausedTitleText);
                    m_resumeObj.ChangeTitleText("LOC_ID_OPTIONS_RESUME");
                    break;
                case ScreenType.Cutscene:
                    if (player != null)
                        Net.Master.OptionsScreen(ScreenType.Cutscene, (sbyte)(-(player.playerIndex + 1)));
                    m_displaySkipCutscene = true;
                    break;
                case ScreenType.Map:
                    m_optionsObjList.Add(m_resumeObj);
                    m_optionsObjList.Add(m_graphicsOptionsObj);
                    m_optionsObjList.Add(m_audioOptionsObj);
                    m_optionsObjList.Add(m_keybindingsObj);
                    if (player != null)
                    {
                        m_optionsObjList.Add(m_gameTweaksOptionsObj);
                        m_gameTweaksOptionsObj.disabled = false;
                        if (!BlitNet.Online && !player.isHost)
                            m_gameTweaksOptionsObj.disabled = true;
                    }
                    if (player != null && !player.isHost)
                    {
                        m_optionsObjList.Add(m_leaveGameObj);
                    }
                    else
                    {
                        m_optionsObjList.Add(m_quitGameObj);
                    }
                    m_pausedTitleText.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_PAUSED", m_pausedTitleText);
                    m_resumeObj.ChangeTitleText("LOC_ID_OPTIONS_RESUME");
                    break;
                // Covers Title and every other type not named above. Crown appears when the
                // config's showCrown is not Hidden. Title screens leave out Key Bindings, Game
                // Tweaks and Quit Game. For example, Title with no player gives Resume, Graphics,
                // Audio, plus Crown if it is shown.
                default:
                    m_optionsObjList.Add(m_resumeObj);
                    m_optionsObjList.Add(m_graphicsOptionsObj);
                    m_optionsObjList.Add(m_audioOptionsObj);

                    if (SaveManager.configFile.showCrown != CrownType.Hidden)
                    {
                        m_optionsObjList.Add(m_showCrownObj);
                        m_showCrownObj.RefreshState();
                    }

                    if (screenType != ScreenType.Title)
                    {
                        m_optionsObjList.Add(m_keybindingsObj);
                        m_optionsObjList.Add(m_gameTweaksOptionsObj);
                    }
                    // On Title a non-host still gets Leave Game, but a host gets no quit entry.
                    if (player != null && !player.isHost)
                    {
                        m_optionsObjList.Add(m_leaveGameObj);
                    }
                    else if (screenType != ScreenType.Title)
                        m_optionsObjList.Add(m_quitGameObj);
                    m_pausedTitleText.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_PAUSED", m_pausedTitleText);
                    m_resumeObj.ChangeTitleText("LOC_ID_OPTIONS_RESUME");
                    break;
            }

            PositionAllOptions();
        }

        /// <summary>
        /// Clears the selected flag on every listed option and calls OnExit on the entered option
        /// before forgetting it. That returns input and drawing to the top-level list.
        /// </summary>
        public void DeselectAllOptionsObjs()
        {
            foreach (OptionsObj option in m_optionsObjList)
                option.isSelected = false;
            if (m_selectedOption != null)
            {
                m_selectedOption.OnExit();
                m_selectedOption = null;
            }
        }

        private void Cancel()
        {
            // Restores the pitch captured on entry before the screen is removed.
            GameController.soundManager.globalPitch = m_storedPitch;
            Game.ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Confirm action of the skip-dialogue dialog. It closes this screen, removes every
        /// Dialogue screen, and unpauses the arena screen if there is one.
        /// </summary>
        private void SkipDialogue()
        {
            GameController.soundManager.globalPitch = m_storedPitch;
            Game.ScreenManager.RemoveScreen(this);
            Game.ScreenManager.RemoveScreenType(ScreenType.Dialogue);
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
                arenaScreen.UnpauseScreen();
        }

        private void SkipCutscene()
        {
            GameController.soundManager.globalPitch = m_storedPitch;
            // Resets the time-scale modifier to 1 before ending the cutscene. Unlike the other
            // exits, it does not remove this screen itself.
            GameController.timeScaleMod = 1;
            (Game.ScreenManager.GetScreenFromType(ScreenType.Cutscene, false) as CutsceneScreen).EndCutscene();
        }

        /// <summary>
        /// Runs each time the menu opens. It decides whether to show the cursor, reads the screen
        /// beneath to choose the option set, pauses the game when offline, resets the selection and
        /// animation state, and then shows a skip dialog or plays the enter animation.
        /// </summary>
        public override void OnEnter()
        {
            displayCursor = false;
            PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
            // The cursor is shown for keyboard users, and also when no player is bound to the host
            // controller.
            if (player == null || player.useKeyboard)
                displayCursor = true;

            Tween.StopAllContaining(m_messageBG, false);
            Tween.StopAllContaining(m_messageText, false);
            m_secretInputIndex = 0;
            m_displayMessageText = false;
            Screen[] screens = Game.ScreenManager.GetScreens();
            // Assumes this screen is already at the top of the stack, with at least one screen
            // under it that is a BrawlerScreen.
            BrawlerScreen prevScreen = screens[screens.Length - 2] as BrawlerScreen;
            ScreenType screenType = prevScreen.screenType;

            if (screenType == ScreenType.Dialogue)
            {
                // If the current screen behind is the dialogue, but it doesn't belong
                // to the player then open their arenascreen options
                if (prevScreen.hostControllerIndex != hostControllerIndex && !Net.isRPC)
                {
                    Cancel();
                    return;
                }
                // A dialogue running over a cutscene is treated as a cutscene, so the
                // skip-cutscene dialog is offered instead.
                if (screens[screens.Length - 3] is CutsceneScreen)
                    screenType = ScreenType.Cutscene;
            }

            // During an RPC the static n_type decides the option set instead of the local screen
            // stack.
            SetOptionObjsToLoad(Net.isRPC ? n_type : screenType);

            m_dialogueScreenBehind = prevScreen.screenType == ScreenType.Dialogue;
            if (!BlitNet.Online)
            {
                if (m_dialogueScreenBehind)
                {
                    // Pause the dialogue screen
                    prevScreen.PauseScreen();
                    // The dialogue screen provides the pitch to restore. Only the dialogue screen
                    // is paused here; other screens keep running.
                    this.m_storedPitch = (prevScreen as DialogueScreen).storedPitch;
                }
                else
                {
                    // Every screen except this one is paused, along with all running tweens. The
                    // enter animation's tweens are created after this call. A cutscene snapshot
                    // event is also started and its handle kept so it can be stopped later.
                    this.m_storedPitch = GameController.soundManager.globalPitch;
                    // Pause all screens but the options, don't remove them.
                    foreach (Screen s in screens)
                        if (s != this)
                            s.PauseScreen();

                    // Pause all tweens except this class' tweens
                    Tweener.Tween.PauseAll();
                    // Play slightly reverby snapshot
                    m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene");
                }
                // Pause any instances of voxes/sound effects
                GameController.soundManager.PauseAllSFX();
                // Sound effects are paused and the global pitch is set to 1, so menu sounds play
                // at normal pitch while the game is paused.
                GameController.soundManager.globalPitch = 1f;
            }

            // Always opens with the first entry highlighted and nothing entered. Suboptions are
            // cleared with false passed to each object.
            m_selectionIndex = 0;
            foreach (OptionsObj obj in m_optionsObjList)
                obj.DeselectAllSuboptions(false);

            DeselectAllOptionsObjs();
            SetIsAnimating(false);
            m_isExiting = false;
            m_paperSwipedIn = false;

            // Only one of the two skip flags can be set. When neither is set, the normal menu
            // animates in.
            if (m_displaySkipDialogue)
                m_skipDialogueDialog.Display();
            else if (m_displaySkipCutscene)
                m_skipCutsceneDialog.Display();
            else
                OnEnterAnimation();

            // Center mouse if using a menu with a cursor
            if (screenType != ScreenType.Title)
            {
                // The mouse is centred only for a keyboard player who is local or offline, or when
                // there is no player, and only while the game window is active. The target is
                // scaled from virtual coordinates (480, 320) to physical pixels.
                if (player == null || (player.useKeyboard && (player.IsLocal() || !BlitNet.Online)))
                {
                    float scaleX = Game.ScreenManager.virtualScreen.physicalScaleX;
                    float scaleY = Game.ScreenManager.virtualScreen.physicalScaleY;
                    if (Game.IsActive)
                        Game.InputMap.SetMousePos(new Vector2(480 * scaleX, 320 * scaleY));
                }
            }
            base.OnEnter();
        }

        /// <summary>
        /// Public setter so the tween end handler can call it by name through the string
        /// "SetIsAnimating".
        /// </summary>
        public void SetIsAnimating(bool value)
        {
            m_isAnimating = value;
        }

        //Animations
        private void OnEnterAnimation()
        {
            // Slides the title banner in from 250 px left and fades the backdrop to 0.75. Each
            // option rises 50 px and fades in, starting 0.05 s after the one above it. With six
            // options the last one starts at 0.25 s and stops at 0.45 s.
            ResetControllingPlayerAnimPositions();
            RunControllingPlayerAnimationIn();

            SetIsAnimating(true);
            GameController.soundManager.StopEvent(m_pauseEvent);
            // Any pause sound still playing from an earlier opening is stopped before a new one
            // starts.
            m_pauseEvent = GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_open");

            fadeOpacity = 0;
            Tween.By(this, 0.2F, Ease.Quad.EaseOut, "fadeOpacity", 0.75f);

            m_pausedTitleBG.Position = new Vector2(100, 75);
            m_pausedTitleText.Position = new Vector2(m_pausedTitleBG.X + 70, 74);
            // Applies a locale-specific offset to the title text for Simplified Chinese.
            m_pausedTitleText.AddLocaleOffset(new Vector2(0f, 2f), -2f, LanguageType.Chinese_Simp);
            m_pausedTitleBG.X -= 250;
            m_pausedTitleText.X -= 250;
            Tween.By(m_pausedTitleBG, 0.4F, Ease.Quint.EaseOut, "X", 250);
            Tween.By(m_pausedTitleText, 0.4F, Ease.Quint.EaseOut, "X", 250);

            PositionAllOptions();
            // Colours the first row and moves the bullet to its Y before the rows are shifted
            // down, so the bullet sits at the rows' final height.
            HighlightSelectedOption(false);

            int i = 0;
            foreach (OptionsObj obj in m_optionsObjList)
            {
                obj.Y += 50;
                obj.Opacity = 0;
                Tween.To(obj, 0.2F, Ease.Quad.EaseOut, "delay", 0.05f * i, "Opacity", 1);
                Tween.By(obj, 0.2F, Ease.Quad.EaseOut, "delay", 0.05f * i, "Y", -50);
                i++;
            }

            // Hooks onto the most recent tween, which is the last option's Y tween. Input stays
            // blocked until the whole list has settled.
            Tween.AddEndHandlerToLastTween(this, "SetIsAnimating", false);

            // The bullet finishes at X 52. It starts 400 px to the left and slides in after a 0.15
            // s delay.
            m_bulletIcon.X = 52;
            m_bulletIcon.X -= 400;
            Tween.By(m_bulletIcon, 0.15F, Ease.Quad.EaseOut, "delay", 0.15f, "X", 400);

            RunControllingPlayerAnimationIn();
            ResetPaperSwipeAnimation();
        }

        /// <summary>
        /// Puts all three paper sheets 1000 px right of their resting spots, at X 1620 and 1650
        /// instead of 620 and 650. It also clears the swiped-in flag, so the paper is off screen
        /// until PaperSwipeAnimation runs.
        /// </summary>
        public void ResetPaperSwipeAnimation()
        {
            m_paper.Position = new Vector2(620, 260);
            m_paperBG1.Position = new Vector2(m_paper.X + 30, m_paper.Y);
            m_paperBG2.Position = new Vector2(m_paper.X, m_paper.Y);

            m_paper.X += 1000;
            m_paperBG1.X += 1000;
            m_paperBG2.X += 1000;

            m_paperSwipedIn = false;
        }

        /// <summary>
        /// Resets, then slides the three sheets 1000 px left. Their durations differ (0.4 s, 0.45
        /// s, 0.55 s), so the back sheets arrive before the front paper.
        /// </summary>
        public void PaperSwipeAnimation()
        {
            ResetPaperSwipeAnimation();
            m_paperSwipedIn = true;
            Tween.By(m_paperBG1, 0.4F, Ease.Expo.EaseOut, "X", -1000);
            Tween.By(m_paperBG2, 0.45F, Ease.Expo.EaseOut, "X", -1000);
            Tween.By(m_paper, 0.55F, Ease.Expo.EaseOut, "X", -1000);
        }

        /// <summary>
        /// Slides all sheets back out over 0.15 s and blocks input until the front paper's tween
        /// ends.
        /// </summary>
        public void PaperSwipeAnimationOut()
        {
            SetIsAnimating(true);
            m_paperSwipedIn = false;
            Tween.By(m_paperBG1, 0.15F, Ease.Quad.EaseIn, "X", 1000);
            Tween.By(m_paperBG2, 0.15F, Ease.Quad.EaseIn, "X", 1000);
            Tween.By(m_paper, 0.15F, Ease.Quad.EaseIn, "X", 1000);
            Tween.AddEndHandlerToLastTween(this, "SetIsAnimating", false);
        }

        /// <summary>
        /// Sets every row to the normal colour and then recolours the highlighted row. It therefore
        /// needs a non-empty list with m_selectionIndex in range.
        /// </summary>
        private void HighlightSelectedOption(bool playSound)
        {
            if (playSound)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch");
            foreach (OptionsObj obj in m_optionsObjList)
                obj.TextureColor = TextColour;
            highlightedOption.TextureColor = TextSelectedColour;
            m_bulletIcon.Y = highlightedOption.Y;
        }

        /// <summary>
        /// Does nothing while animating or exiting. Input goes to the first layer that applies: the
        /// skip dialog, the entered option, or the top-level list. The top-level list handles mouse
        /// hover, up and down with wrap-around, confirm, cancel, and the hidden sequence check.
        /// </summary>
        public override void HandleInput()
        {
            if (isAnimating || isExiting)
                return;

            PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
            BrawlerMap map = null;

            // Uses the bound player's map, or the game's shared map when no player is on the host
            // controller.
            if (player != null)
                map = player.inputMap;
            else
                map = Game.InputMap;

            // A controller's Pause closes the whole menu from any layer, including inside an
            // entered option or a skip dialog. Keyboard Pause is checked only at the top level.
            if (!map.useKeyboard && map.JustPressed(PlayerAction.Pause))
            {
                if (m_displaySkipDialogue)
                    m_skipDialogueDialog.OnExit();
                else if (m_displaySkipCutscene)
                    m_skipCutsceneDialog.OnExit();
                CloseOptions();
                return;
            }

            if (m_displaySkipDialogue)
            {
                if (!m_dialogJustDisplayed)
                    m_skipDialogueDialog.HandleInput(map);
                m_dialogJustDisplayed = false;
            }
            else if (m_displaySkipCutscene)
            {
                if (!m_dialogJustDisplayed)
                    m_skipCutsceneDialog.HandleInput(map);
                m_dialogJustDisplayed = false;
            }
            else if (m_selectedOption != null)
                m_selectedOption.HandleInput(map);
            else
            {
                if (map.useKeyboard && map.JustPressed(PlayerAction.Pause))
                {
                    CloseOptions();
                    return;
                }

                int prevSelectedIndex = m_selectionIndex;

                // Mouse hover runs first and can move the index. A key press in the same frame
                // then moves it again from there.
                if (map.useKeyboard)
                    HandleMouseInput();

                if (map.JustPressed(PlayerAction.Menu_Up) || map.JustPressed(PlayerAction.Menu_AltUp))
                    m_selectionIndex--;
                else if (map.JustPressed(PlayerAction.Menu_Down) || map.JustPressed(PlayerAction.Menu_AltDown))
                    m_selectionIndex++;

                // Wraps the selection. With six rows, moving up from 0 gives -1, which becomes 5,
                // and moving down from 5 gives 6, which becomes 0.
                if (m_selectionIndex < 0)
                    m_selectionIndex = m_optionsObjList.Count - 1;
                if (m_selectionIndex > m_optionsObjList.Count - 1)
                    m_selectionIndex = 0;

                if (prevSelectedIndex != m_selectionIndex)
                    HighlightSelectedOption(true);

                OptionsObj hoverOption = m_optionsObjList[m_selectionIndex];
                // A mouse click confirms only when the row at the current index is under the
                // cursor. Keyboard or controller Confirm always uses the highlighted row.
                if (map.JustPressed(PlayerAction.Menu_Confirm) ||
                    (map.useKeyboard && Game.InputManager.MouseLeftJustPressed() && hoverOption != null && hoverOption.mouseHighlighted))
                {
                    if (highlightedOption != null &&
                        highlightedOption.disabled)
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd");
                    }
                    else
                    {
                        m_selectedOption = highlightedOption;
                        if (m_selectedOption != null)
                        {
                            m_selectedOption.isSelected = true;
                            m_selectedOption.OnEnter();
                            // Options with suboptions slide in the paper backdrop along with their
                            // own swipe animation.
                            if (m_selectedOption.hasSuboptions)
                            {
                                PaperSwipeAnimation();
                                m_selectedOption.SwipeAnimation();
                            }
                        }
                    }
                }
                else if (map.JustPressed(PlayerAction.Menu_Cancel))
                {
                    CloseOptions();
                    return;
                }

                // Check input for earning "SAME CLASS" cheat
                SecretInputHandler();
            }

            base.HandleInput();
        }

        /// <summary>
        /// Lets each option update its hover state in list order, and selects the first one the
        /// mouse is over. Options after that one are not updated this frame.
        /// </summary>
        private void HandleMouseInput()
        {
            int j = 0;
            foreach (OptionsObj obj2 in m_optionsObjList)
            {
                obj2.HandleMouseInput();
                if (obj2.mouseHighlighted)
                {
                    m_selectionIndex = j;
                    break;
                }
                j++;
            }
        }

        /// <summary>
        /// Advances the hidden sequence only on frames where some button or key was just pressed,
        /// so idle frames never reset it. After all ten inputs match, it triggers the achievement,
        /// plays a stinger, shows a message for 3 seconds, sets the player's flag, saves the
        /// profile and restarts the count.
        /// </summary>
        private void SecretInputHandler()
        {
            PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
            if (player != null)
            {
                float totalInputNum = m_sameClassInputArray.Length;
                if (m_secretInputIndex < totalInputNum)
                {
                    // Turns the host controller number into an XNA PlayerIndex clamped to 0–3. For
                    // example, 1 maps to PlayerIndex.One, and 0 or less also maps to One.
                    PlayerIndex controllerIndex = (PlayerIndex)(int)MathHelper.Clamp(hostControllerIndex - 1, 0, 3);
                    if (Game.InputManager.AnyButtonJustPressed(controllerIndex) ||
                        Game.InputManager.AnyKeyJustPressed())
                    {
                        PlayerAction action = m_sameClassInputArray[m_secretInputIndex];
                        PlayerAction? dPadEq = GetDPadEquivalent(action);
                        bool correctInput = false;
                        // The expected action or its Alt equivalent counts as correct. Any other
                        // new press sends the count back to 0.
                        correctInput = player.inputMap.JustPressed(action);
                        if (!correctInput && dPadEq.HasValue)
                            correctInput = player.inputMap.JustPressed(dPadEq.Value);
                        if (correctInput)
                            m_secretInputIndex++;
                        else
                            m_secretInputIndex = 0;
                        if (m_secretInputIndex >= totalInputNum)
                        {
                            // Trigger Achievement
                            AchievementHelper.TriggerAchievement(AchievementType.SECRET_MULTICLASS);
                            // Play secret stinger
                            BrawlerScreen.PlaySecretStinger();
                            // Display text
                            DisplayMessageText("LOC_ID_OPTIONS_SAME_CLASS_UNLOCKED", 3);
                            // Activate cheat
                            player.sameClassVisible = true;
                            SaveManager.SaveGame(player.profileIndex, true);
                            m_secretInputIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the four menu directions to their Alt actions. Any other action returns null, so it
        /// has no second chance to match.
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
        /// With a skip dialog showing, the screen is removed right away. Otherwise it marks itself
        /// exiting and plays the exit animation, which removes the screen when it finishes. Pitch
        /// is restored here unless a dialogue screen is behind.
        /// </summary>
        public void CloseOptions()
        {
            if (m_displaySkipCutscene || m_displaySkipDialogue)
            {
                GameController.soundManager.globalPitch = m_storedPitch;
                Game.ScreenManager.RemoveScreen(this);
                return;
            }
            m_isExiting = true;
            if (!m_dialogueScreenBehind)
                GameController.soundManager.globalPitch = m_storedPitch;
            OnExitAnimation();
        }

        /// <summary>
        /// When offline and no dialogue was behind, it unpauses every other screen, all sound
        /// effects and all tweens. With a dialogue behind, only that screen is unpaused. In both
        /// cases it stops the snapshot and pause sound and clears any entered option.
        /// </summary>
        public override void OnExit()
        {
            Screen[] screens = Game.ScreenManager.GetScreens();
            if (!BlitNet.Online)
            {
                if (!m_dialogueScreenBehind)
                {
                    // Unpause all the screens. If the dialogue screen was open, it will stay paused
                    foreach (Screen s in screens)
                        if (s != this)
                            s.UnpauseScreen();
                    GameController.soundManager.ResumeAllSFX();
                    Tweener.Tween.ResumeAll();
                }
                else
                {
                    DialogueScreen dialogScreen = Game.ScreenManager.GetScreenFromType(ScreenType.Dialogue, false) as DialogueScreen;
                    if (dialogScreen != null)
                        dialogScreen.UnpauseScreen();
                }

                // Restores the dialogue's pitch only when the screen is leaving without
                // CloseOptions, for example through Cancel or the skip actions.
                if (!m_isExiting && m_dialogueScreenBehind)
                    GameController.soundManager.globalPitch = m_storedPitch;

                // Stop snapshot
                GameController.soundManager.StopEvent(m_lowerVolSnapshot);
                GameController.soundManager.StopEvent(m_pauseEvent);
            }

            DeselectAllOptionsObjs();

            base.OnExit();
        }

        /// <summary>
        /// Public pair that stops and restarts the cutscene snapshot while offline. Restarting
        /// replaces the stored handle, so OnExit stops the new instance.
        /// </summary>
        public void PauseLowerVolSnapshot()
        {
            if (!BlitNet.Online)
            {
                // Stop snapshot
                GameController.soundManager.StopEvent(m_lowerVolSnapshot);
            }
        }

        public void UnpauseLowerVolSnapshot()
        {
            if (!BlitNet.Online)
            {
                m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene");
            }
        }

        //Animations
        private void OnExitAnimation()
        {
            // Reverses the enter animation. The backdrop fades after a 0.1 s delay. The delays
            // count down from Count-1, so the bottom row leaves first. The screen is removed
            // through a timed call at 0.3 s instead of a tween end handler.
            RunControllingPlayerAnimationOut();
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_close");
            Tween.To(this, 0.2F, Ease.Quad.EaseIn, "delay", 0.1f, "fadeOpacity", 0);
            Tween.By(m_pausedTitleBG, 0.4F, Ease.Cubic.EaseIn, "X", -250);
            Tween.By(m_pausedTitleText, 0.4F, Ease.Cubic.EaseIn, "X", -250);

            int i = m_optionsObjList.Count - 1;
            foreach (OptionsObj obj in m_optionsObjList)
            {
                Tween.To(obj, 0.2F, Ease.Quad.EaseOut, "delay", 0.05f * i, "Opacity", 0);
                Tween.By(obj, 0.2F, Ease.Quad.EaseOut, "delay", 0.05f * i, "Y", 50);
                i--;
            }

            Tween.By(m_bulletIcon, 0.15F, Ease.Quad.EaseIn, "X", -400);
            // The paper and the entered option's suboptions slide out only if the paper is
            // currently swiped in.
            if (m_paperSwipedIn)
            {
                PaperSwipeAnimationOut();
                if (m_selectedOption != null && m_selectedOption.hasSuboptions)
                    m_selectedOption.SwipeAnimationOut();
            }
            Tween.RunFunction(0.3f, Game.ScreenManager, "RemoveScreen", this, false);
        }

        public override void Update(float elapsedSeconds)
        {
            // Counts the message timer down. Once it crosses zero, the hide slide starts, and that
            // slide sets the timer to 0 so it does not fire again.
            if (m_messageTextDisplayCounter > 0)
            {
                m_messageTextDisplayCounter -= elapsedSeconds;
                if (m_messageTextDisplayCounter <= 0)
                    HideMessageText();
            }

            if (m_selectedOption != null)
                m_selectedOption.Update(elapsedSeconds);

            base.Update(elapsedSeconds);
        }

        public void DisplayMessageText(string locID, float duration)
        {
            // Slides the message in from X -520 to X 480 over 0.5 s and shows it for the given
            // number of seconds.
            m_messageBG.X = -520f;
            m_messageText.X = m_messageBG.X;
            Tween.By(m_messageBG, 0.5f, Ease.Cubic.EaseOut, "X", 1000);
            Tween.By(m_messageText, 0.5f, Ease.Cubic.EaseOut, "X", 1000);

            m_displayMessageText = true;
            m_messageText.Text = LocaleBuilder.getString(locID, m_messageText);
            m_messageTextDisplayCounter = duration;
        }

        public void HideMessageText()
        {
            // Snaps the message to X 480 and slides it 1000 px right, off the 960 px wide view.
            // HideMessageText2 runs when the slide ends and stops the message being drawn.
            m_messageBG.X = 480f;
            m_messageText.X = m_messageBG.X;
            Tween.By(m_messageBG, 0.5f, Ease.Cubic.EaseIn, "X", 1000);
            Tween.By(m_messageText, 0.5f, Ease.Cubic.EaseIn, "X", 1000);
            Tween.AddEndHandlerToLastTween(this, "HideMessageText2");
            m_messageTextDisplayCounter = 0;
        }

        public void HideMessageText2()
        {
            m_displayMessageText = false;
        }

        //Draw
        public override void Draw(float elapsedSeconds)
        {
            // Each branch dims the whole 960×540 view with black scaled by fadeOpacity. The skip
            // branches draw only their dialog.
            if (m_displaySkipDialogue)
            {
                Camera.Begin(SpriteSortMode.Deferred,
                    BlendState.AlphaBlend,
                    SamplerState.LinearClamp,
                    null, null);
                Camera.Draw(GameController.GenericTexture,
                    new Rectangle(0, 0, 960, 540),
                    Color.Black * fadeOpacity);
                m_skipDialogueDialog.Draw(Camera, elapsedSeconds);
                Camera.End();
            }
            else if (m_displaySkipCutscene)
            {
                Camera.Begin(SpriteSortMode.Deferred,
                    BlendState.AlphaBlend,
                    SamplerState.LinearClamp,
                    null, null);
                Camera.Draw(GameController.GenericTexture,
                    new Rectangle(0, 0, 960, 540),
                    Color.Black * fadeOpacity);
                m_skipCutsceneDialog.Draw(Camera, elapsedSeconds);
                Camera.End();
            }
            else
            {
                Camera.Begin(SpriteSortMode.Deferred,
                    BlendState.AlphaBlend,
                    SamplerState.LinearClamp,
                    null, null);
                Camera.Draw(GameController.GenericTexture,
                    new Rectangle(0, 0, 960, 540),
                    Color.Black * fadeOpacity);
                m_bulletIcon.Draw(Camera, elapsedSeconds);
                foreach (OptionsObj obj in m_optionsObjList)
                {
                    // Disabled rows are drawn grey at 75 % of their opacity. The original colour
                    // and opacity are put back afterwards, so the highlight colour set by
                    // HighlightSelectedOption is kept.
                    if (obj.disabled)
                    {
                        Color prevColor = obj.TextureColor;
                        float prevOpacity = obj.Opacity;
                        obj.TextureColor = Color.Gray;
                        obj.Opacity *= 0.75f;
                        obj.Draw(Camera, elapsedSeconds);
                        obj.Opacity = prevOpacity;
                        obj.TextureColor = prevColor;
                    }
                    else
                        obj.Draw(Camera, elapsedSeconds);
                }
                m_pausedTitleBG.Draw(Camera, elapsedSeconds);
                m_pausedTitleText.Draw(Camera, elapsedSeconds);
                // Each backing sheet is drawn twice: first solid black, then white at 0.4 or 0.7
                // opacity over it. The front paper is drawn last, after the rows and title, so it
                // covers them where they overlap.
                m_paperBG1.TextureColor = Color.Black;
                m_paperBG1.Opacity = 1;
                m_paperBG1.Draw(Camera, elapsedSeconds);
                m_paperBG1.TextureColor = Color.White;
                m_paperBG1.Opacity = 0.4f;
                m_paperBG1.Draw(Camera, elapsedSeconds);
                m_paperBG2.TextureColor = Color.Black;
                m_paperBG2.Opacity = 1;
                m_paperBG2.Draw(Camera, elapsedSeconds);
                m_paperBG2.TextureColor = Color.White;
                m_paperBG2.Opacity = 0.7f;
                m_paperBG2.Draw(Camera, elapsedSeconds);
                m_paper.Draw(Camera, elapsedSeconds);
                if (m_selectedOption != null)
                    m_selectedOption.DrawSuboptions(Camera, elapsedSeconds);
                if (m_displayMessageText == true)
                {
                    m_messageBG.Draw(Camera, elapsedSeconds);
                    m_messageText.Draw(Camera, elapsedSeconds);
                }
                
                DrawControllingPlayerAnimation(elapsedSeconds);
                DrawCursor(elapsedSeconds);
                Camera.End();
            }
            base.Draw(elapsedSeconds);
        }

        /// <summary>
        /// Refreshes text only for the options in the current list.
        /// </summary>
        public override void RefreshTextObjs()
        {
            foreach (OptionsObj obj in m_optionsObjList)
                obj.RefreshTextObjs();
            base.RefreshTextObjs();
        }
    }
}
