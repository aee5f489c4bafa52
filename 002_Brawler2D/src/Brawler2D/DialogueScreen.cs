/*
 * Plays a sequence of queued dialogue lines over the paused game. Each line has up to three
 * portraits (left, right, centre), name tags, an optional looping portrait video and a typewriter
 * text box. Callers set defaults with SetPortraits, SetVideoPortrait and DarkenPortraits, then
 * queue lines with the Add*Dialogue methods, which copy those defaults into a DialogueObj list
 * kept index-aligned with a video list. OnEnter pauses other screens, tweens and sound, and
 * OnEnterTransition slides everything in. Update notices when typing ends, HandleInput moves
 * m_dialogueIndex forward, and passing the last line runs OnExitTransition; OnExit restores what
 * OnEnter changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using JalmeVik;
using SpriteSystem2;
using InputSystem2;
using cs.Blit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Brawler2D;

namespace Brawler2D
{
    /// <summary>
    /// Most visuals come in left/right/centre triples. For each slot a portrait can be either a
    /// plain sprite or a container, and SetDialogueSection uses whichever one the sprite library
    /// knows for the requested name.
    /// </summary>
    public class DialogueScreen : BrawlerScreen
    {
        private List<VideoPlayer> m_videoPlayerList; //matches the order of the DialogueObj list.
        private VideoPlayer m_currentVideoPlayer; //we have a current and a previous so that we can transition between them.
        /// <summary>
        /// Vertical offset added to the current video's draw position. At 0 the video is centred at
        /// y 195, and at 700 (the reset value) it sits far below the 540-pixel view. It is public
        /// so the tween engine can drive it by name.
        /// </summary>
        public float videoYOffset { get; set; }
        private VideoPlayer m_previousVideoPlayer;
        /// <summary>
        /// Same kind of offset for the outgoing video. SetVideoTransition tweens it from 0 to 500
        /// so the old video drops out while the new one rises.
        /// </summary>
        public float videoYOffsetAway { get; set; }
        private SpriteObj m_leftPortraitSprite;
        private SpriteObj m_rightPortraitSprite;
        private SpriteObj m_centrePortraitSprite;
        private ContainerObj m_leftPortraitContainer;
        private ContainerObj m_rightPortraitContainer;
        private ContainerObj m_centrePortraitContainer;
        /// <summary>
        /// Lines in play order. m_dialogueIndex indexes both this list and m_videoPlayerList.
        /// AddDialogue keeps the video list at least as long as this one, because
        /// SetVideoTransition and OnEnterTransition read it with the same index.
        /// </summary>
        private List<DialogueObj> m_dialogueList;
        private SpriteObj m_leftNameBox;
        private SpriteObj m_rightNameBox;
        private SpriteObj m_centreNameBox;
        private SpriteObj m_dialogueBox;
        private SpriteObj m_dialogueArrow;
        private RollingCloud_SpriteObj m_cloud;
        private List<RollingCloud_SpriteObj> m_cloudList;
        private DialogueObj m_currentDialogue;
        /// <summary>
        /// Index of the line on screen. A value equal to or above the list count means the sequence
        /// is over, and DisplayDialogue starts the exit transition instead of showing a line.
        /// </summary>
        private int m_dialogueIndex;
        private PlayerActionTextObj m_textObj;
        private BrawlerTextObj m_leftTitleText;
        private BrawlerTextObj m_rightTitleText;
        private BrawlerTextObj m_centreTitleText;
        /// <summary>
        /// Defaults copied into every line added by the Add*Dialogue helpers. They persist across
        /// calls until SetPortraits, SetVideoPortrait or ClearAllDialogue replaces them.
        /// </summary>
        private string m_defaultLeftPortraitName;
        private string m_defaultRightPortraitName;
        private string m_defaultCentrePortraitName;
        private string m_defaultLeftTitle;
        private string m_defaultRightTitle;
        private string m_defaultCentreTitle;
        /// <summary>
        /// DarkenPortraits stores into these flags, and AddDialogue copies them into the blacken
        /// fields of later lines, which paint a portrait solid black.
        /// </summary>
        private bool m_defaultBlackLeft;
        private bool m_defaultBlackRight;
        private bool m_defaultBlackCentre;
        /// <summary>
        /// Seconds left before a delayed line is revealed. While it is above zero the text stays
        /// hidden and HandleInput returns early.
        /// </summary>
        private float m_delayCounter;
        /// <summary>
        /// One-shot delay set by AddDelay and consumed by the next AddDialogue.
        /// </summary>
        private float m_defaultDelayValue;
        /// <summary>
        /// Set at the start of each transition, but only the entrance schedules TransitionComplete
        /// to clear it. While it is true, HandleInput ignores input and DisplayDialogue leaves
        /// name-tag sizing to the entrance tweens.
        /// </summary>
        private bool m_isTransitioning;
        /// <summary>
        /// Copies used for the character swap animation. The outgoing pose is cloned into the
        /// matching copy and dropped off screen while the real portrait rises with the new
        /// character.
        /// </summary>
        private SpriteObj m_leftPortraitCopySprite;
        private SpriteObj m_rightPortraitCopySprite;
        private SpriteObj m_centrePortraitCopySprite;
        private ContainerObj m_leftPortraitCopyContainer;
        private ContainerObj m_rightPortraitCopyContainer;
        private ContainerObj m_centrePortraitCopyContainer;
        /// <summary>
        /// Drives the top and bottom black bars in Draw. At 0 both bars are off screen; at 70 the
        /// top bar covers y 0 to 60 and the bottom bar starts at y 480.
        /// </summary>
        private float m_borderYTween;
        private float m_borderOpacityTween;
        /// <summary>
        /// Looping typing sound for the current line. It is stopped on punctuation, when typing
        /// ends, on a skip and in OnExit.
        /// </summary>
        private FMOD.Studio.EventInstance m_typeWriterSFXEvent;
        private bool m_soundsAlreadyPaused;
        /// <summary>
        /// Opt-in flag for the rolling cloud backdrop. OnExit resets it to false, so callers have
        /// to set it again before each entry.
        /// </summary>
        private bool m_addClouds;
        /// <summary>
        /// Global pitch saved in OnEnter, which then forces the pitch to 1 for the dialogue.
        /// OnExitTransition puts this value back.
        /// </summary>
        private float m_storedPitch = 1.0f;
        /// <summary>
        /// Input lockout in seconds. DisplayDialogue sets it to 0.1 when a line appears and Update
        /// sets it to 0.25 when typing ends. HandleInput ignores presses until it drops to zero or
        /// below.
        /// </summary>
        private float m_inputDelayCounter;
        /// <summary>
        /// Four "P1" to "P4" markers indexed by player index. They are shown when a player not on
        /// the host controller presses confirm.
        /// </summary>
        private BrawlerTextObj[] m_readIconArray;
        private FMOD.Studio.EventInstance m_lowerVolSnapshot;
        /// <summary>
        /// Whether the looping typing event is running. PlaySingleTypewriterSFX uses it to start
        /// the loop only once per stretch of non-punctuation characters.
        /// </summary>
        private bool m_typewriterSFXPlaying;
        /// <summary>
        /// Event paths for the current speaker. The single-hit path is the start path with "_start"
        /// replaced by "_single".
        /// </summary>
        private string m_currentTypewriterSFXName;
        private string m_currentTypewriterSingleSFXName;
        private string m_leftCharacterName = "";
        private string m_rightCharacterName = "";
        private string m_centreCharacterName = "";
        /// <summary>
        /// Set by Update once typing ends. The host's confirm press advances the line only when
        /// this is true; otherwise the press just stops the typing.
        /// </summary>
        private bool m_dialogueSequenceComplete;

        public bool addClouds
        {
            get { return m_addClouds; }
            set { m_addClouds = value; }
        }
        /// <summary>
        /// Pitch captured in OnEnter, read-only from outside.
        /// </summary>
        public float storedPitch
        {
            get { return m_storedPitch; }
        }
        public float borderOpacityTween
        {
            get { return m_borderOpacityTween; }
            set { m_borderOpacityTween = value; }
        }
        public float borderYTween
        {
            get { return m_borderYTween; }
            set { m_borderYTween = value; }
        }
        /// <summary>
        /// Player on the host controller. The lookup can find nobody, which is why OnExit and
        /// HandleInput check their own lookups for null before using them.
        /// </summary>
        public PlayerObj controllingPlayer
        {
            get { return Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex); }
        }

        /// <summary>
        /// Picks a name-tag tint from the first upper-cased substring match in the order shown. For
        /// example, a title ID containing "_sniper" in any case gets SNIPER_COLOUR, and an ID
        /// matching nothing gets gray.
        /// </summary>
        private Color GetNameBoxColour(string titleLocID)
        {
            if (titleLocID.ToUpper().Contains("_ENGINEER")) { return PlayerEV.ENGINEER_COLOUR; }
            if (titleLocID.ToUpper().Contains("_FIGHTER")) { return PlayerEV.FIGHTER_COLOUR; }
            if (titleLocID.ToUpper().Contains("_SNIPER")) { return PlayerEV.SNIPER_COLOUR; }
            if (titleLocID.ToUpper().Contains("_TANK")) { return PlayerEV.TANK_COLOUR; }
            if (titleLocID.ToUpper().Contains("_MINOTAUR")) { return Color.Blue; }
            if (titleLocID.ToUpper().Contains("_TURTLE")) { return Color.Green; }
            if (titleLocID.ToUpper().Contains("_SCORPION")) { return Color.SandyBrown; }
            if (titleLocID.ToUpper().Contains("_CRONUS")) { return Color.Black; }
            if (titleLocID.ToUpper().Contains("_PROMETHEUS")) { return Color.GreenYellow; }
            return Color.Gray;
        }
        /// <summary>
        /// Case-sensitive substring checks where the first match wins; "" means no class was found.
        /// </summary>
        public string GetClassName(string portraitName)
        {
            if (portraitName.Contains("Tank")) { return "tank"; }
            if (portraitName.Contains("Sniper")) { return "sniper"; }
            if (portraitName.Contains("Fighter")) { return "fighter"; }
            return "";
        }
        /// <summary>
        /// Same scheme for reaction names. It returns "" both when nothing matches and for names
        /// containing "Stern".
        /// </summary>
        public string GetReactionName(string portraitName)
        {
            if (portraitName.Contains("Umm")) { return "impatient"; }
            if (portraitName.Contains("Stern")) { return ""; }
            if (portraitName.Contains("Irritated")) { return "angry"; }
            return "";
        }
        /// <summary>
        /// One queued line plus the full portrait setup for that moment. The darken fields make
        /// SetDialogueSection subtract a fixed shade from the portrait colour. The blacken fields
        /// replace the colour with black and take precedence over darken.
        /// </summary>
        private struct DialogueObj
        {
            public string dialogueStringName;
            public string leftPortraitName;
            public string rightPortraitName;
            public string centrePortraitName;
            public string leftTitle;
            public string rightTitle;
            public string centreTitle;
            public float delay;
            /// <summary>
            /// Only matters when delay is positive. During the delay, the box, name tags, titles
            /// and all portraits are hidden as well as the text.
            /// </summary>
            public bool disableDialogueBox;
            public bool darkenLeftPortrait;
            public bool darkenRightPortrait;
            public bool darkenCentrePortrait;
            public bool blackenLeftPortrait;
            public bool blackenRightPortrait;
            public bool blackenCentrePortrait;
            public DialogueObj(string dialogueStringName, string leftPortraitName, string rightPortraitName, string centrePortraitName, string leftTitle, string rightTitle, string centreTitle, bool darkenLeft, bool darkenRight, bool darkenCentre, float delay, bool disableDialogueBox, bool blackenLeftPortrait, bool blackenRightPortrait, bool blackenCentrePortrait)
            {
                this.dialogueStringName = dialogueStringName;
                this.leftPortraitName = leftPortraitName;
                this.rightPortraitName = rightPortraitName;
                this.centrePortraitName = centrePortraitName;
                this.leftTitle = leftTitle;
                this.rightTitle = rightTitle;
                this.centreTitle = centreTitle;
                this.delay = delay;
                this.disableDialogueBox = disableDialogueBox;
                this.darkenLeftPortrait = darkenLeft;
                this.darkenRightPortrait = darkenRight;
                this.darkenCentrePortrait = darkenCentre;
                this.blackenLeftPortrait = blackenLeftPortrait;
                this.blackenRightPortrait = blackenRightPortrait;
                this.blackenCentrePortrait = blackenCentrePortrait;
            }
            /// <summary>
            /// Equality relies on ValueType.Equals, which compares field by field, so two lines
            /// with identical fields are equal. SetDialogueSection uses this to recognise the first
            /// line.
            /// </summary>
            public static bool operator ==(DialogueObj obj1, DialogueObj obj2) { return obj1.Equals(obj2); }
            public static bool operator !=(DialogueObj obj1, DialogueObj obj2) { return !obj1.Equals(obj2); }
            public override bool Equals(Object obj) { return base.Equals(obj); }
            public override int GetHashCode() { return base.GetHashCode(); }
        }

        /// <summary>
        /// Only the host controller can pause this screen. The base class is told to show the
        /// controlling player and the skip text.
        /// </summary>
        public DialogueScreen(GameController game) : base(game)
        {
            m_dialogueList = new List<DialogueObj>();
            m_videoPlayerList = new List<VideoPlayer>();
            m_screenType = ScreenType.Dialogue;
            pauseType = PauseType.HostControllerOnly;
            m_displayControllingPlayer = true;
            m_useSkipText = true;
        }
        /// <summary>
        /// Builds every visual once; later entries only move them back into place through
        /// ResetSpritePositions. The right portrait sits at 960 minus the left X (740) and is
        /// flipped horizontally; the centre portrait sits at 480.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_leftPortraitSprite = new SpriteObj(""); //LEFT
            m_leftPortraitSprite.forceDraw = true;
            m_leftPortraitSprite.Position = new Vector2(220, 350f);
            m_leftPortraitSprite.Scale = new Vector2(1.0f, 1.0f);
            m_leftPortraitSprite.Active = false;

            m_leftPortraitContainer = new ContainerObj(""); //LEFT
            m_leftPortraitContainer.forceDraw = true;
            m_leftPortraitContainer.Position = new Vector2(220, 350f);
            m_leftPortraitContainer.Scale = new Vector2(1.0f, 1.0f);
            m_leftPortraitContainer.Active = false;

            m_rightPortraitSprite = new SpriteObj(""); //RIGHT
            m_rightPortraitSprite.Position = new Vector2(960 - m_leftPortraitSprite.X, m_leftPortraitSprite.Y);
            m_rightPortraitSprite.Flip = SpriteEffects.FlipHorizontally;
            m_rightPortraitSprite.forceDraw = true;
            m_rightPortraitSprite.Scale = new Vector2(1.0f, 1.0f);
            m_rightPortraitSprite.Active = false;

            m_rightPortraitContainer = new ContainerObj(""); //RIGHT
            m_rightPortraitContainer.Position = new Vector2(960 - m_leftPortraitSprite.X, m_leftPortraitSprite.Y);
            m_rightPortraitContainer.Flip = SpriteEffects.FlipHorizontally;
            m_rightPortraitContainer.forceDraw = true;
            m_rightPortraitContainer.Scale = new Vector2(1.0f, 1.0f);
            m_rightPortraitContainer.Active = false;

            m_centrePortraitSprite = new SpriteObj(""); //CENTRE
            m_centrePortraitSprite.Position = new Vector2(960 / 2, m_leftPortraitSprite.Y);
            m_centrePortraitSprite.forceDraw = true;
            m_centrePortraitSprite.Scale = new Vector2(1.0f, 1.0f);
            m_centrePortraitSprite.Active = false;

            m_centrePortraitContainer = new ContainerObj(""); //CENTRE
            m_centrePortraitContainer.Position = new Vector2(960 / 2, m_leftPortraitSprite.Y);
            m_centrePortraitContainer.forceDraw = true;
            m_centrePortraitContainer.Scale = new Vector2(1.0f, 1.0f);
            m_centrePortraitContainer.Active = false;

            // BUILD PORTRAIT COPIES TO DO FUN TRANSITION WHEN CHANGING PORTRAIT ANIMATIONS

            m_leftPortraitCopySprite = new SpriteObj(""); //LEFT
            m_leftPortraitCopySprite.forceDraw = true;
            m_leftPortraitCopySprite.Visible = false;
            m_rightPortraitCopySprite = new SpriteObj(""); //RIGHT
            m_rightPortraitCopySprite.forceDraw = true;
            m_rightPortraitCopySprite.Visible = false;
            m_centrePortraitCopySprite = new SpriteObj(""); //CENTRE
            m_centrePortraitCopySprite.forceDraw = true;
            m_centrePortraitCopySprite.Visible = false;

            m_leftPortraitCopyContainer = new ContainerObj(""); //LEFT
            m_leftPortraitCopyContainer.forceDraw = true;
            m_leftPortraitCopyContainer.Visible = false;
            m_rightPortraitCopyContainer = new ContainerObj(""); //RIGHT
            m_rightPortraitCopyContainer.forceDraw = true;
            m_rightPortraitCopyContainer.Visible = false;
            m_centrePortraitCopyContainer = new ContainerObj(""); //CENTRE
            m_centrePortraitCopyContainer.forceDraw = true;
            m_centrePortraitCopyContainer.Visible = false;

            m_textObj = new PlayerActionTextObj("LoveYa35");
            m_textObj.TextAlign = TextAlign.Center;
            m_textObj.HeightAnchorAlign = HeightAlign.Top;
            m_textObj.Position = new Vector2(100, 368f);
            m_textObj.forceDraw = true;
            m_textObj.TextureColor = Color.Black;
            m_textObj.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE");
            m_textObj.WordWrap = 750;
            // The text object calls this back as it types, which drives the per-character typing
            // sounds.
            m_textObj.typewriterEventHandler += new TextObj.TypeWriterDelegate(PlaySingleTypewriterSFX);

            m_leftNameBox = new SpriteObj("Dialogue_NameTag_Sprite");
            m_leftNameBox.forceDraw = true;
            m_leftNameBox.Position = new Vector2(180, 345f);

            m_centreNameBox = new SpriteObj("Dialogue_NameTag_Sprite");
            m_centreNameBox.forceDraw = true;
            m_centreNameBox.Position = new Vector2(m_leftNameBox.X + 300, m_leftNameBox.Y);

            m_rightNameBox = new SpriteObj("Dialogue_NameTag_Sprite");
            m_rightNameBox.forceDraw = true;
            m_rightNameBox.Position = new Vector2(m_centreNameBox.X + 300, m_leftNameBox.Y);

            m_leftTitleText = new BrawlerTextObj("LoveYa35");
            m_leftTitleText.TextAlign = TextAlign.Right;
            m_leftTitleText.HeightAnchorAlign = HeightAlign.Bottom;
            m_leftTitleText.WidthAnchorAlign = WidthAlign.Left;
            m_leftTitleText.forceDraw = true;
            m_leftTitleText.TextureColor = Color.White;
            m_leftTitleText.FontSize = 12.0f;
            m_leftTitleText.Position = m_leftNameBox.Position;

            m_rightTitleText = new BrawlerTextObj("LoveYa35");
            m_rightTitleText.TextAlign = TextAlign.Right;
            m_rightTitleText.HeightAnchorAlign = HeightAlign.Bottom;
            m_rightTitleText.WidthAnchorAlign = WidthAlign.Left;
            m_rightTitleText.TextureColor = m_leftTitleText.TextureColor;
            m_rightTitleText.forceDraw = true;
            m_rightTitleText.FontSize = m_leftTitleText.FontSize;
            m_rightTitleText.Position = m_rightNameBox.Position;

            m_centreTitleText = new BrawlerTextObj("LoveYa35");
            m_centreTitleText.TextAlign = TextAlign.Right;
            m_centreTitleText.HeightAnchorAlign = HeightAlign.Bottom;
            m_centreTitleText.WidthAnchorAlign = WidthAlign.Left;
            m_centreTitleText.TextureColor = m_leftTitleText.TextureColor;
            m_centreTitleText.forceDraw = true;
            m_centreTitleText.FontSize = m_leftTitleText.FontSize;
            m_centreTitleText.Position = m_centreNameBox.Position;

            m_dialogueBox = new SpriteObj("Dialogue_TextBox_Sprite");
            m_dialogueBox.forceDraw = true;
            m_dialogueBox.Position = new Vector2(480, 425f);

            m_dialogueArrow = new SpriteObj("UI_DialogueScrollArrow_Sprite");
            m_dialogueArrow.forceDraw = true;
            m_dialogueArrow.Position = new Vector2(860, 480);

            m_cloud = new RollingCloud_SpriteObj("Dialogue_RollingCloud_03");
            m_cloud.forceDraw = true;
            m_cloud.Scale = new Vector2(10.0f, 10.0f);

            // Builds 50 clouds, six per row, 200 pixels apart horizontally and 100 vertically. For
            // example, cloud 49 lands in row 8, column 1, at (200, 800). Each cloud gets a random
            // sprite variant, a random scale between 1 and 2, and a random gray shade between 150
            // and 255.
            m_cloudList = new List<RollingCloud_SpriteObj>();
            int xCounter = 0;
            int yCounter = 0;
            for (int i = 0; i < 50; i++)
            {
                RollingCloud_SpriteObj newCloud = new RollingCloud_SpriteObj("Dialogue_RollingCloud_0" + cs.Blit.RNG.get(622).RandomInt(1, 4));
                newCloud.forceDraw = true;
                newCloud.Scale = new Vector2(cs.Blit.RNG.get(623).RandomFloat(1.0f, 2.0f));
                newCloud.Position = new Vector2(xCounter * 200, yCounter * 100);
                int shadeValue = cs.Blit.RNG.get(624).RandomInt(150, 255);
                newCloud.TextureColor = new Color(shadeValue, shadeValue, shadeValue);
                xCounter++;
                if (xCounter > 5)
                {
                    xCounter = 0;
                    yCounter++;
                }
                m_cloudList.Add(newCloud);
            }

            // The markers sit 30 pixels apart starting at x 725, so P4 is at x 815. All of them
            // start hidden.
            m_readIconArray = new BrawlerTextObj[4];
            Vector2 startingPos = new Vector2(725, 480);
            float xOffset = 30;
            for (int i = 0; i < m_readIconArray.Length; i++)
            {
                BrawlerTextObj iconPlayer = new BrawlerTextObj("LoveYa15");
                iconPlayer.forceDraw = true;
                iconPlayer.AlignText(TextAlign.Right, WidthAlign.Left, HeightAlign.Bottom);
                iconPlayer.FontSize = 9;
                iconPlayer.Position = startingPos + new Vector2(xOffset * i, 0);
                // A char plus a string concatenates to a string, giving "P1" to "P4".
                iconPlayer.Text = 'P'+(i+1).ToString();
                iconPlayer.Visible = false;
                iconPlayer.TextureColor = Color.Black;
                m_readIconArray[i] = iconPlayer;
            }

            // Passes through the base loader's steps, yielding null for each one.
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            m_typewriterSFXPlaying = false;
            m_dialogueSequenceComplete = false;
            m_storedPitch = GameController.soundManager.globalPitch;
            GameController.soundManager.globalPitch = 1.0f;

            m_isTransitioning = false;
            // Pauses tweens before this screen creates its own entrance tweens; OnExit calls
            // ResumeAll.
            Tween.PauseAll();
            // Cutscene mix snapshot, stopped again in OnExit.
            m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene", false, false);
            Screen[] screens = Game.ScreenManager.GetScreens();
            foreach (Screen screen in screens)
            {
                if (screen != this)
                {
                    screen.PauseScreen();
                }
            }
            m_dialogueIndex = 0;
            OnEnterTransition();
            base.OnEnter();
            // Remembers whether SFX were already paused, so OnExit resumes them only if this
            // screen paused them.
            m_soundsAlreadyPaused = GameController.soundManager.sfxPaused;
            if (!m_soundsAlreadyPaused) { GameController.soundManager.PauseAllSFX(); }
        }
        /// <summary>
        /// Expects m_dialogueIndex to be 0. DisplayDialogue must run before the name-tag sizing
        /// below, because that sizing measures the title texts DisplayDialogue fills in.
        /// m_isTransitioning is set first so DisplayDialogue skips its own immediate sizing. The
        /// TransitionComplete call scheduled at 0.5 s clears it again.
        /// </summary>
        public void OnEnterTransition()
        {
            RunControllingPlayerAnimationIn();
            m_isTransitioning = true;
            ResetSpritePositions();
            DisplayDialogue();
            BorderInTween();
            if (addClouds)
            {
                foreach (RollingCloud_SpriteObj cloud in m_cloudList)
                {
                    // Clouds start 100 pixels to the right, then drift 50 left and fade in over a
                    // random half to one second.
                    cloud.X += 100;
                    Tween.To(cloud, cs.Blit.RNG.get(625).RandomFloat(0.5f, 1.0f), Tween.EaseNone, "internalOpacity", 1);
                    Tween.By(cloud, cs.Blit.RNG.get(626).RandomFloat(0.5f, 1.0f), Ease.Quad.EaseOut, "X", -50);
                }
            }
            Easing easing = Ease.Quart.EaseOut;
            float delayValue = 0.1f;
            // ResetSpritePositions parked the portraits 700 below their rest Y of 350. Tweening by
            // -700 brings them back, staggered at 0, 0.1 and 0.2 s for left, centre and right.
            Tween.By(m_leftPortraitSprite, 0.5f, easing, "delay", delayValue * 0, "Y", -700);
            Tween.By(m_leftPortraitContainer, 0.5f, easing, "delay", delayValue * 0, "Y", -700);
            Tween.By(m_centrePortraitSprite, 0.5f, easing, "delay", delayValue * 1, "Y", -700);
            Tween.By(m_centrePortraitContainer, 0.5f, easing, "delay", delayValue * 1, "Y", -700);
            //right portrait handled below due to video
            // PORTRAIT VIDEO TRANSITION
            m_previousVideoPlayer = m_currentVideoPlayer;
            if (m_videoPlayerList.Count > 0)
            {
                VideoPlayer vidPlayer = m_videoPlayerList[m_dialogueIndex];
                if (vidPlayer != null)
                {
                    Tween.To(this, 0.5f, easing, "delay", delayValue * 1, "videoYOffset", 0).ID = "videoTween";
                    PlayVideo(vidPlayer);
                }
            }
            Tween.By(m_rightPortraitSprite, 0.5f, easing, "delay", delayValue * 2, "Y", -700);
            Tween.By(m_rightPortraitContainer, 0.5f, easing, "delay", delayValue * 2, "Y", -700);
            // Titles fade in after 0.5 s, once the portraits are mostly up.
            Tween.To(m_leftTitleText, 0.25f, Tween.EaseNone, "delay", 0.5f, "Opacity", 1);
            Tween.To(m_rightTitleText, 0.25f, Tween.EaseNone, "delay", 0.5f, "Opacity", 1);
            Tween.To(m_centreTitleText, 0.25f, Tween.EaseNone, "delay", 0.5f, "Opacity", 1);

            //Have to manually set up scaling here:
            float bufferWidth = 50.0f;

            // Bounds depend on scale, so each tag is measured at ScaleX 1, collapsed to 0, then
            // tweened to its target. Target = (title width + 50) / tag width at scale 1. For
            // example, a 100-pixel title on a 60-pixel tag gives 150 / 60 = 2.5.
            m_leftNameBox.ScaleX = 1.0f;
            float leftTitleBoxWidth = m_leftTitleText.Bounds.Width + bufferWidth;
            float leftScaleDest = leftTitleBoxWidth / m_leftNameBox.Bounds.Width;
            m_leftNameBox.ScaleX = 0.0f;
            Tween.To(m_leftNameBox, 0.25f, Tween.EaseNone, "delay", 0.25f, "ScaleX", leftScaleDest);

            m_centreNameBox.ScaleX = 1.0f;
            float centreTitleBoxWidth = m_centreTitleText.Bounds.Width + bufferWidth;
            float centreScaleDest = centreTitleBoxWidth / m_centreNameBox.Bounds.Width;
            m_centreNameBox.ScaleX = 0.0f;
            Tween.To(m_centreNameBox, 0.25f, Tween.EaseNone, "delay", 0.25f, "ScaleX", centreScaleDest);

            m_rightNameBox.ScaleX = 1.0f;
            float rightTitleBoxWidth = m_rightTitleText.Bounds.Width + bufferWidth;
            float rightScaleDest = rightTitleBoxWidth / m_rightNameBox.Bounds.Width;
            m_rightNameBox.ScaleX = 0.0f;
            Tween.To(m_rightNameBox, 0.25f, Tween.EaseNone, "delay", 0.25f, "ScaleX", rightScaleDest);

            // The box starts at y 925 and scale 1.5 from ResetSpritePositions, so this lands it at
            // y 425 and scale 1 in 0.4 s.
            Tween.By(m_dialogueBox, 0.4f, easing, "Y", -500);
            Tween.To(m_dialogueBox, 0.4f, easing, "ScaleX", 1, "ScaleY", 1);

            // Typing is held here and resumes after 0.25 s. Input stays locked until
            // TransitionComplete runs at 0.5 s.
            m_textObj.PauseTypewriting();
            Tween.RunFunction(0.25f, m_textObj, "ResumeTypewriting");
            Tween.RunFunction(0.5f, this, "TransitionComplete");
        }
        /// <summary>
        /// Reached from DisplayDialogue once the index passes the last line. It sets
        /// m_isTransitioning and nothing here clears it, so input stays blocked until the screen is
        /// removed 0.7 s later. By then the name-tag and box tweens (0.25 s delay plus 0.4 s) have
        /// finished.
        /// </summary>
        public void OnExitTransition()
        {
            RunControllingPlayerAnimationOut();
            GameController.soundManager.globalPitch = m_storedPitch;
            if (addClouds)
            {
                foreach (RollingCloud_SpriteObj cloud in m_cloudList)
                {
                    cloud.internalOpacity = 1.0f;
                    Tween.To(cloud, cs.Blit.RNG.get(627).RandomFloat(0.5f, 0.75f), Tween.EaseNone, "internalOpacity", 0);
                    Tween.By(cloud, cs.Blit.RNG.get(628).RandomFloat(0.5f, 1.0f), Ease.Quad.EaseIn, "X", -50);
                }
            }
            m_isTransitioning = true;
            Tween.StopAllContaining(m_cloud, false);
            m_cloud.internalOpacity = 1.0f;
            Tween.To(m_cloud, 0.5f, Tween.EaseNone, "internalOpacity", 0);
            BorderOutTween();

            foreach (TextObj readIcon in m_readIconArray)
            {
                Tween.To(readIcon, 0.25f, Tween.EaseNone, "Opacity", 0);
            }

            // The portrait drop reverses the entrance stagger: right leaves first, left last.
            Easing easing = Ease.Quart.EaseIn;
            float delayValue = 0.1f;
            Tween.By(m_leftPortraitSprite, 0.4f, easing, "delay", delayValue * 2, "Y", 700);
            Tween.By(m_leftPortraitContainer, 0.4f, easing, "delay", delayValue * 2, "Y", 700);
            Tween.By(m_centrePortraitSprite, 0.4f, easing, "delay", delayValue * 1, "Y", 700);
            Tween.By(m_centrePortraitContainer, 0.4f, easing, "delay", delayValue * 1, "Y", 700);
            // Running video tweens are stopped and the offset is snapped to 0 before the 700-pixel
            // drop, so the current video always falls from its rest position.
            Tween.StopAllContaining(this, "videoTween", false);
            videoYOffset = 0;
            Tween.To(this, 0.4f, easing, "delay", delayValue * 1, "videoYOffset", 700).ID = "videoTween";
            Tween.By(m_rightPortraitSprite, 0.4f, easing, "delay", delayValue * 0, "Y", 700);
            Tween.By(m_rightPortraitContainer, 0.4f, easing, "delay", delayValue * 0, "Y", 700);

            Tween.To(m_leftTitleText, 0.25f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_rightTitleText, 0.25f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_centreTitleText, 0.25f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_textObj, 0.25f, Tween.EaseNone, "Opacity", 0);

            // Name tags and the box fall 500 pixels while growing to scale 1.5. The side tags also
            // spread 100 pixels outward.
            Tween.By(m_leftNameBox, 0.4f, easing, "delay", 0.25f, "Y", 500, "X", -100);
            Tween.To(m_leftNameBox, 0.4f, easing, "delay", 0.25f, "ScaleX", 1.5f, "ScaleY", 1.5f);
            Tween.By(m_centreNameBox, 0.4f, easing, "delay", 0.25f, "Y", 500);
            Tween.To(m_centreNameBox, 0.4f, easing, "delay", 0.25f, "ScaleX", 1.5f, "ScaleY", 1.5f);
            Tween.By(m_rightNameBox, 0.4f, easing, "delay", 0.25f, "Y", 500, "X", 100);
            Tween.To(m_rightNameBox, 0.4f, easing, "delay", 0.25f, "ScaleX", 1.5f, "ScaleY", 1.5f);

            Tween.By(m_dialogueBox, 0.4f, easing, "delay", 0.25f, "Y", 500);
            Tween.To(m_dialogueBox, 0.4f, easing, "delay", 0.25f, "ScaleX", 1.5f, "ScaleY", 1.5f);
            Tween.RunFunction(0.7f, this.Game.ScreenManager, "RemoveScreen", this, false);

            // The arrow hops up and shrinks to nothing.
            Tween.By(m_dialogueArrow, 0.25f, Ease.Back.EaseInLarge, "Y", -10);
            Tween.To(m_dialogueArrow, 0.15f, Tween.EaseNone, "delay", 0.1f, "ScaleX", 0, "ScaleY", 0);
        }
        /// <summary>
        /// Scheduled by OnEnterTransition; clearing the flag re-enables input.
        /// </summary>
        public void TransitionComplete()
        {
            m_isTransitioning = false;
        }
        /// <summary>
        /// Puts every visual back into its off-screen starting state for OnEnterTransition. The box
        /// goes 500 below rest at scale 1.5, titles become transparent, tags collapse to zero
        /// width, copies are hidden, every portrait shows the blank sprite, and clouds become
        /// transparent.
        /// </summary>
        public void ResetSpritePositions()
        {
            ResetPortraitPositions();
            m_dialogueBox.Position = new Vector2(480, 425f);
            m_dialogueBox.Y += 500;
            m_dialogueBox.Scale = new Vector2(1.5f);
            m_leftTitleText.Opacity = 0;
            m_rightTitleText.Opacity = 0;
            m_centreTitleText.Opacity = 0;
            m_textObj.Opacity = 1;
            m_leftNameBox.Scale = new Vector2(0, 1.0f);
            m_centreNameBox.Scale = new Vector2(0, 1.0f);
            m_rightNameBox.Scale = new Vector2(0, 1.0f);
            m_leftNameBox.Position = new Vector2(180, 345f);
            m_centreNameBox.Position = new Vector2(m_leftNameBox.X + 300, m_leftNameBox.Y);
            m_rightNameBox.Position = new Vector2(m_centreNameBox.X + 300, m_leftNameBox.Y);

            //portraits
            m_leftPortraitCopySprite.Visible = false; m_rightPortraitCopySprite.Visible = false; m_centrePortraitCopySprite.Visible = false;
            m_leftPortraitCopyContainer.Visible = false; m_rightPortraitCopyContainer.Visible = false; m_centrePortraitCopyContainer.Visible = false;
            m_leftCharacterName = "";
            m_rightCharacterName = "";
            m_centreCharacterName = "";
            m_leftPortraitSprite.ChangeSprite("BlankPortrait_Sprite");
            m_leftPortraitContainer.ChangeSprite("BlankPortrait_Container");
            m_rightPortraitSprite.ChangeSprite("BlankPortrait_Sprite");
            m_rightPortraitContainer.ChangeSprite("BlankPortrait_Container");
            m_centrePortraitSprite.ChangeSprite("BlankPortrait_Sprite");
            m_centrePortraitContainer.ChangeSprite("BlankPortrait_Container");
            m_leftPortraitCopySprite.ChangeSprite("BlankPortrait_Sprite");
            m_leftPortraitCopyContainer.ChangeSprite("BlankPortrait_Container");
            m_rightPortraitCopySprite.ChangeSprite("BlankPortrait_Sprite");
            m_rightPortraitCopyContainer.ChangeSprite("BlankPortrait_Container");
            m_centrePortraitCopySprite.ChangeSprite("BlankPortrait_Sprite");
            m_centrePortraitCopyContainer.ChangeSprite("BlankPortrait_Container");

            foreach (RollingCloud_SpriteObj cloud in m_cloudList)
            {
                cloud.internalOpacity = 0;
            }
        }
        /// <summary>
        /// Parks the portraits and both video offsets 700 below rest; the entrance tweens move them
        /// back by exactly that amount.
        /// </summary>
        private void ResetPortraitPositions()
        {
            videoYOffset = 700;
            videoYOffsetAway = 700;
            //PORTRAIT POSITIONS
            m_leftPortraitSprite.Position = new Vector2(220, 350f);
            // Right and centre positions are derived from the left one, so changing 220 or 350
            // here moves all three.
            m_leftPortraitSprite.Y += 700;
            m_leftPortraitContainer.Position = m_leftPortraitSprite.Position;
            m_rightPortraitSprite.Position = new Vector2(960 - m_leftPortraitSprite.X, m_leftPortraitSprite.Y);
            m_rightPortraitContainer.Position = m_rightPortraitSprite.Position;
            m_centrePortraitSprite.Position = new Vector2(960 / 2, m_leftPortraitSprite.Y);
            m_centrePortraitContainer.Position = m_centrePortraitSprite.Position;
        }
        /// <summary>
        /// Stops both videos, drops the references and clears the video list for the next sequence;
        /// the dialogue list itself is only cleared by ClearAllDialogue. It then stops the typing
        /// sound and the snapshot, resumes SFX only if this screen paused them, unpauses other
        /// screens, resumes tweens and refreshes the host's map screen.
        /// </summary>
        public override void OnExit()
        {
            StopAllVideos();
            m_currentVideoPlayer = null;
            m_previousVideoPlayer = null;
            m_videoPlayerList.Clear();
            addClouds = false;
            GameController.soundManager.StopEvent(m_typeWriterSFXEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_typewriterSFXPlaying = false;
            GameController.soundManager.StopEvent(m_lowerVolSnapshot);
            if (!m_soundsAlreadyPaused) { GameController.soundManager.ResumeAllSFX(); }
            Screen[] screens = Game.ScreenManager.GetScreens();
            foreach (Screen screen in screens)
            {
                if (screen != this)
                {
                    screen.UnpauseScreen();
                }
            }
            Tween.ResumeAll();
            PlayerObj p = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex); if (p != null) { Game.ScreenManager.RefreshMapScreen(p); }
            base.OnExit();
        }
        /// <summary>
        /// Both border values rise over 0.5 s, bringing the bars in; Draw maps them to pixels.
        /// </summary>
        public void BorderInTween()
        {
            borderYTween = 0;
            borderOpacityTween = 0.0f;
            Tween.To(this, .5f, Ease.Quad.EaseOut, "borderYTween", 70f);
            Tween.To(this, .5f, Ease.Quad.EaseOut, "borderOpacityTween", 1.0f);
        }
        public void BorderOutTween()
        {
            borderYTween = 70;
            borderOpacityTween = 1.0f;
            Tween.To(this, .5f, Ease.Quad.EaseIn, "delay", 0.1f, "borderYTween", 0);
            Tween.To(this, .5f, Ease.Quad.EaseIn, "delay", 0.1f, "borderOpacityTween", 9f);
        }
        /// <summary>
        /// Sets portrait and title defaults for the lines added after it and reserves a null video
        /// slot for the next line. For example, SetPortraits then AddLeftDialogue("A") leaves both
        /// lists with one entry, because AddDialogue only pads when the video list is shorter.
        /// </summary>
        public void SetPortraits(string leftPortraitName, string rightPortraitName, string centrePortraitName, string leftTitle, string rightTitle = "", string centreTitle = "")
        {
            m_defaultLeftPortraitName = leftPortraitName;
            m_defaultRightPortraitName = rightPortraitName;
            m_defaultCentrePortraitName = centrePortraitName;
            m_defaultLeftTitle = leftTitle;
            m_defaultRightTitle = rightTitle;
            m_defaultCentreTitle = centreTitle;
            m_videoPlayerList.Add(null);
        }
        /// <summary>
        /// Like SetPortraits, but reserves the slot with this video and sets it to loop. For
        /// example, SetVideoPortrait(v, ...), AddLeftDialogue("A"), AddLeftDialogue("B") gives
        /// videos [v, null]. Line B gets a padded null slot, so SetVideoTransition slides v away
        /// when B appears.
        /// </summary>
        public void SetVideoPortrait(VideoPlayer videoPlayer, string leftPortraitName, string rightPortraitName, string centrePortraitName, string leftTitle, string rightTitle, string centreTitle)
        {
            m_defaultLeftPortraitName = leftPortraitName;
            m_defaultRightPortraitName = rightPortraitName;
            m_defaultCentrePortraitName = centrePortraitName;
            m_defaultLeftTitle = leftTitle;
            m_defaultRightTitle = rightTitle;
            m_defaultCentreTitle = centreTitle;
            if (videoPlayer != null) { videoPlayer.IsLooped = true; }
            m_videoPlayerList.Add(videoPlayer);
        }
        /// <summary>
        /// Stores flags that AddDialogue writes into the blacken fields of later lines.
        /// </summary>
        public void DarkenPortraits(bool darkenLeft, bool darkenRight, bool darkenCentre)
        {
            m_defaultBlackLeft = darkenLeft;
            m_defaultBlackRight = darkenRight;
            m_defaultBlackCentre = darkenCentre;
        }
        /// <summary>
        /// Resets the queue and every default, including any pending AddDelay. The video list is
        /// left alone; OnExit clears it.
        /// </summary>
        public void ClearAllDialogue()
        {
            m_dialogueList.Clear();
            m_defaultDelayValue = 0f;
            m_defaultLeftPortraitName = "";
            m_defaultLeftTitle = "";
            m_defaultRightPortraitName = "";
            m_defaultRightTitle = "";
            m_defaultCentreTitle = "";
            m_defaultCentrePortraitName = "";
            m_defaultBlackLeft = false;
            m_defaultBlackRight = false;
            m_defaultBlackCentre = false;
        }
        /// <summary>
        /// Keeps the left portrait lit and darkens right and centre. The right and centre helpers
        /// below do the same for their own slot.
        /// </summary>
        public void AddLeftDialogue(string dialogueStringName, float delay = 0f, bool disableDialogueBox = true)
        {
            AddDialogue(dialogueStringName, m_defaultLeftPortraitName, m_defaultRightPortraitName, m_defaultCentrePortraitName, m_defaultLeftTitle, m_defaultRightTitle, m_defaultCentreTitle, false, true, true, delay, disableDialogueBox, m_defaultBlackLeft, m_defaultBlackRight, m_defaultBlackCentre);
        }
        public void AddRightDialogue(string dialogueStringName, float delay = 0f, bool disableDialogueBox = true)
        {
            AddDialogue(dialogueStringName, m_defaultLeftPortraitName, m_defaultRightPortraitName, m_defaultCentrePortraitName, m_defaultLeftTitle, m_defaultRightTitle, m_defaultCentreTitle, true, false, true, delay, disableDialogueBox, m_defaultBlackLeft, m_defaultBlackRight, m_defaultBlackCentre);
        }
        public void AddCentreDialogue(string dialogueStringName, float delay = 0f, bool disableDialogueBox = true)
        {
            AddDialogue(dialogueStringName, m_defaultLeftPortraitName, m_defaultRightPortraitName, m_defaultCentrePortraitName, m_defaultLeftTitle, m_defaultRightTitle, m_defaultCentreTitle, true, true, false, delay, disableDialogueBox, m_defaultBlackLeft, m_defaultBlackRight, m_defaultBlackCentre);
        }
        /// <summary>
        /// A pending AddDelay value overrides the delay argument and is then consumed. For example,
        /// AddDelay(1.5f) then AddLeftDialogue("X", 0.3f) stores 1.5, and the next line uses its
        /// own argument again.
        /// </summary>
        public void AddDialogue(string dialogueStringName, string leftPortraitName, string rightPortraitName, string centrePortraitName, string leftDialogueTitle, string rightDialogueTitle, string centreDialogueTitle, bool darkenLeft, bool darkenRight, bool darkenCentre, float delay, bool disableDialogueBox, bool blackLeft, bool blackRight, bool blackCentre)
        {
            DialogueObj dialogue = new DialogueObj();
            dialogue.dialogueStringName = dialogueStringName;
            dialogue.leftPortraitName = leftPortraitName;
            dialogue.rightPortraitName = rightPortraitName;
            dialogue.centrePortraitName = centrePortraitName;
            dialogue.leftTitle = leftDialogueTitle;
            dialogue.rightTitle = rightDialogueTitle;
            dialogue.centreTitle = centreDialogueTitle;
            dialogue.delay = delay;
            dialogue.disableDialogueBox = disableDialogueBox;
            dialogue.darkenLeftPortrait = darkenLeft;
            dialogue.darkenRightPortrait = darkenRight;
            dialogue.darkenCentrePortrait = darkenCentre;
            dialogue.blackenLeftPortrait = blackLeft;
            dialogue.blackenRightPortrait = blackRight;
            dialogue.blackenCentrePortrait = blackCentre;
            if (m_defaultDelayValue != 0f) { dialogue.delay = m_defaultDelayValue; }
            m_defaultDelayValue = 0f;
            m_dialogueList.Add(dialogue);
            // Pads with null so that m_videoPlayerList[i] exists for every line i.
            if (m_videoPlayerList.Count < m_dialogueList.Count) { m_videoPlayerList.Add(null); }
        }
        public void AddDelay(float delay)
        {
            m_defaultDelayValue = delay;
        }
        /// <summary>
        /// The list indexer returns a copy of the struct, so the changed copy has to be written
        /// back for the delay to stick. With an empty list it only writes a console message.
        /// </summary>
        public void AddDelayToLastDialogue(float delay)
        {
            if (m_dialogueList.Count > 0)
            {
                DialogueObj dialogueObj = m_dialogueList[m_dialogueList.Count - 1];
                dialogueObj.delay = delay;
                m_dialogueList[m_dialogueList.Count - 1] = dialogueObj;
            }
            else
            {
                Console.WriteLine("Cannot add delay to dialogue. No dialogues exist.");
            }
        }

        /// <summary>
        /// Typewriter callback with the last typed character. Punctuation stops the looping sound
        /// and plays one single hit; any other character starts the loop again if it is not
        /// running. For example, typing "Hi, you" runs the loop for H and i, plays a single hit at
        /// the comma, and restarts the loop on the next character.
        /// </summary>
        public void PlaySingleTypewriterSFX(char lastChar)
        {
            if (lastChar == '.' || lastChar == '!' || lastChar == '?' || lastChar == ',')
            {
                if (m_typewriterSFXPlaying) { m_typewriterSFXPlaying = false; GameController.soundManager.StopEvent(m_typeWriterSFXEvent); }
                GameController.soundManager.PlayEvent(m_currentTypewriterSingleSFXName);
            }
            else
            {
                if (!m_typewriterSFXPlaying)
                {
                    m_typewriterSFXPlaying = true;
                    m_typeWriterSFXEvent = GameController.soundManager.PlayEvent(m_currentTypewriterSFXName);
                }
            }
        }

        /// <summary>
        /// The speaker for sound is the first non-empty title, checked left, centre, then right.
        /// These substring checks are case-sensitive and run in the order shown, so the first hit
        /// decides; no match falls through to the default path. Callers get the single-hit and
        /// completion events by string replacement on the returned "_start" path.
        /// </summary>
        string GetTypeWriterStartingSFX(DialogueObj dialogueObj)
        {
            string lookupString = "";
            if (dialogueObj.leftTitle != null && dialogueObj.leftTitle != "") { lookupString = dialogueObj.leftTitle; }
            else if (dialogueObj.centreTitle != null && dialogueObj.centreTitle != "") { lookupString = dialogueObj.centreTitle; }
            else if (dialogueObj.rightTitle != null && dialogueObj.rightTitle != "") { lookupString = dialogueObj.rightTitle; }
            //General Rules
            if (lookupString.Contains("ENGINEER")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Engineer/sfx_fe_cs_engineer_text_start"; }
            if (lookupString.Contains("TANK")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Tank/sfx_fe_cs_tank_text_start"; }
            if (lookupString.Contains("FIGHTER")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Fighter/sfx_fe_cs_fighter_text_start"; }
            if (lookupString.Contains("SNIPER")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Sniper/sfx_fe_cs_sniper_text_start"; }
            if (lookupString.Contains("MINOTAUR")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Menoetius/sfx_fe_cs_menoetius_text_start"; }
            if (lookupString.Contains("TURTLE")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Coeus/sfx_fe_cs_coeus_text_start"; }
            if (lookupString.Contains("SCORPION")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Lelantos/sfx_fe_cs_lelantos_text_start"; }
            if (lookupString.Contains("STYX")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Styx/sfx_fe_cs_styx_text_start"; }
            if (lookupString.Contains("PLANET")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Cronus/sfx_fe_cs_cronus_text_start"; }
            if (lookupString.Contains("PROMETHEUS")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Prometheus/sfx_fe_cs_prom_text_start"; }
            if (lookupString.Contains("PROMCOMP")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/PromCom/sfx_fe_cs_pc_text_start"; }
            if (lookupString.Contains("JOURNAL")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/PromCom/sfx_fe_cs_pc_text_start"; }
            if (lookupString.Contains("_NOTE")) { return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Journal/sfx_fe_cs_journal_text_start"; }
            //Default to "enemy" character
            return "event:/SFX/Front End/Cut Scenes/CharacterTyping/Enemy/sfx_fe_cs_enemy_text_start";
        }

        public void DisplayDialogue()
        {
            if (m_dialogueIndex < m_dialogueList.Count)
            {
                m_dialogueSequenceComplete = false;
                foreach (TextObj readIcon in m_readIconArray)
                {
                    readIcon.Visible = false;
                }
                // Ignores input for 0.1 s after a line appears.
                m_inputDelayCounter = .1f;
                m_textObj.player = Game.PlayerManager.hostPlayer; //need the icons. make sure we do this before setting text!
                if (m_dialogueIndex == 0) { GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/sfx_fe_cs_open"); }
                else { GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/sfx_fe_cs_next"); }
                m_currentDialogue = m_dialogueList[m_dialogueIndex];
                // The font is reset to the normal size before measuring, so a long previous line
                // does not leave the next one in the small font.
                m_textObj.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE");
                m_textObj.Text = LocaleBuilder.getString(m_currentDialogue.dialogueStringName, m_textObj);
                if (m_textObj.NumLines > 5) { m_textObj.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE_SMALL"); } //use the smaller font size if the text needs more space
                m_textObj.StartTypewriting(40);
                //Reset SFX and arrow
                m_dialogueArrow.Visible = false;
                m_currentTypewriterSFXName = GetTypeWriterStartingSFX(m_currentDialogue);
                // For example, a path ending "text_start" becomes the path ending "text_single".
                m_currentTypewriterSingleSFXName = m_currentTypewriterSFXName.Replace("_start", "_single");
                // The previous line's loop is stopped before this speaker's loop starts, so only
                // one loop plays.
                GameController.soundManager.StopEvent(m_typeWriterSFXEvent);
                m_typeWriterSFXEvent = GameController.soundManager.PlayEvent(m_currentTypewriterSFXName);
                m_typewriterSFXPlaying = true;
                //all mostly hidden until after text goes in
                m_leftPortraitContainer.Visible = false;
                m_leftPortraitSprite.Visible = false;
                m_leftTitleText.Visible = false;
                m_leftNameBox.Visible = false;
                m_rightPortraitContainer.Visible = false;
                m_rightPortraitSprite.Visible = false;
                m_rightTitleText.Visible = false;
                m_rightNameBox.Visible = false;
                m_centrePortraitContainer.Visible = false;
                m_centrePortraitSprite.Visible = false;
                m_centreTitleText.Visible = false;
                m_centreNameBox.Visible = false;
                // Slots are handled left, right, then centre. Each call can only make its own
                // slot's portrait, title and tag visible again.
                SetDialogueSection("Left", m_currentDialogue);
                SetDialogueSection("Right", m_currentDialogue);
                SetDialogueSection("Centre", m_currentDialogue);
                if (m_dialogueIndex > 0) //the first draw transitions will get handled by the screen start transition tweens.
                {
                    SetVideoTransition(true);
                }
                // With a positive delay the text stays hidden, and with disableDialogueBox
                // everything else does too, until Update counts the delay down.
                m_delayCounter = m_currentDialogue.delay;
                if (m_delayCounter > 0)
                {
                    m_textObj.Visible = false;
                    if (m_currentDialogue.disableDialogueBox)
                    {
                        m_leftPortraitSprite.Visible = false;
                        m_leftPortraitContainer.Visible = false; 
                        m_rightPortraitSprite.Visible = false;
                        m_rightPortraitContainer.Visible = false;
                        m_centrePortraitSprite.Visible = false;
                        m_centrePortraitContainer.Visible = false;
                        m_leftNameBox.Visible = false;
                        m_rightNameBox.Visible = false;
                        m_centreNameBox.Visible = false;
                        m_leftTitleText.Visible = false;
                        m_rightTitleText.Visible = false;
                        m_centreTitleText.Visible = false;
                        m_dialogueBox.Visible = false;
                    }
                }

                // Outside transitions the tags snap to size immediately, using the same formula as
                // OnEnterTransition. For example, a 100-pixel title on a 60-pixel tag gives (100 +
                // 50) / 60 = 2.5.
                if (!m_isTransitioning)
                {
                    float bufferWidth = 50.0f;
                    m_leftNameBox.ScaleX = 1.0f;
                    float leftTitleBoxWidth = m_leftTitleText.Bounds.Width + bufferWidth;
                    float leftScaleDest = leftTitleBoxWidth / m_leftNameBox.Bounds.Width;
                    m_leftNameBox.ScaleX = leftScaleDest;
                    m_centreNameBox.ScaleX = 1.0f;
                    float centreTitleBoxWidth = m_centreTitleText.Bounds.Width + bufferWidth;
                    float centreScaleDest = centreTitleBoxWidth / m_centreNameBox.Bounds.Width;
                    m_centreNameBox.ScaleX = centreScaleDest;
                    m_rightNameBox.ScaleX = 1.0f;
                    float rightTitleBoxWidth = m_rightTitleText.Bounds.Width + bufferWidth;
                    float rightScaleDest = rightTitleBoxWidth / m_rightNameBox.Bounds.Width;
                    m_rightNameBox.ScaleX = rightScaleDest;
                }
            }
            else
            {
                OnExitTransition();
            }
        }
        /// <summary>
        /// Applies one slot of a line. Name lookups prefer a container over a sprite, and a name
        /// found as neither leaves the slot hidden. A new character, on any line but the first,
        /// triggers the swap animation. A different pose of the same character gets a quick squash
        /// and spring back instead.
        /// </summary>
        private void SetDialogueSection(string section, DialogueObj dialogueObj)
        {
            string portraitName = "";
            string titleText = "";
            bool darken = false;
            SpriteObj portrait = null;
            ContainerObj container = null;
            BrawlerTextObj titleTextObj = null;
            SpriteObj nameTextObj = null;
            bool blackenPortrait = false;
            switch (section)
            {
                case ("Left"):
                    portraitName = dialogueObj.leftPortraitName;
                    titleText = dialogueObj.leftTitle;
                    darken = dialogueObj.darkenLeftPortrait;
                    portrait = m_leftPortraitSprite;
                    container = m_leftPortraitContainer;
                    titleTextObj = m_leftTitleText;
                    nameTextObj = m_leftNameBox;
                    blackenPortrait = dialogueObj.blackenLeftPortrait;
                    break;
                case ("Right"):
                    portraitName = dialogueObj.rightPortraitName;
                    titleText = dialogueObj.rightTitle;
                    darken = dialogueObj.darkenRightPortrait;
                    portrait = m_rightPortraitSprite;
                    container = m_rightPortraitContainer;
                    titleTextObj = m_rightTitleText;
                    nameTextObj = m_rightNameBox;
                    blackenPortrait = dialogueObj.blackenRightPortrait;
                    break;
                case ("Centre"):
                    portraitName = dialogueObj.centrePortraitName;
                    titleText = dialogueObj.centreTitle;
                    darken = dialogueObj.darkenCentrePortrait;
                    portrait = m_centrePortraitSprite;
                    container = m_centrePortraitContainer;
                    titleTextObj = m_centreTitleText;
                    nameTextObj = m_centreNameBox;
                    blackenPortrait = dialogueObj.blackenCentrePortrait;
                    break;
            }
            // Null or empty names fall back to the blank portrait, so later steps always have a
            // name.
            if (portraitName == "" || portraitName == null) { portraitName = "BlankPortrait_Sprite"; }
            DisplayObj portraitToUse = null;
            int shadeValue = 180;
            if (SpriteLibrary.HasContainer(portraitName)) { portraitToUse = container; }
            else if (SpriteLibrary.HasSprite(portraitName)) { portraitToUse = portrait; }
            // Captured before ChangeSprite below, so it still holds the outgoing pose for the
            // comparison.
            string existingPortraitName = portraitToUse != null ? portraitToUse.spriteName : null;

            // Runs even when no portrait was found, so the slot's remembered character stays
            // current.
            bool newCharacter = CheckUpdateAnimations(portraitName, section);
            if (newCharacter && dialogueObj != m_dialogueList[0]) //do not do animations on the start of the dialogue, it is ugly
            {
                UpdateSectionAnimation(portraitToUse, portraitName, section);
            }
            if (portraitToUse != null)
            {
                if (existingPortraitName != portraitName && !newCharacter)
                {
                    //stop any tween on the image
                    Tween.StopAllContaining(portraitToUse, false);
                    // Squashes to 0.9 by 1.1, then eases back to 1 in 0.25 s.
                    portraitToUse.Scale = new Vector2(0.9f,1.1f);
                    Tween.To(portraitToUse, 0.25f, Ease.Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
                }
                portraitToUse.Active = true;
                portraitToUse.Visible = true;
                // The colour is reset to white every time, so darkening starts from full
                // brightness. With a shade of 180, each channel goes from 255 to 75, giving a dim
                // gray. Blacken runs afterwards and overrides it.
                portraitToUse.TextureColor = Color.White;
                portraitToUse.ChangeSprite(portraitName);
                if (darken)
                {
                    int r = portraitToUse.TextureColor.R - shadeValue;
                    int g = portraitToUse.TextureColor.G - shadeValue;
                    int b = portraitToUse.TextureColor.B - shadeValue;
                    portraitToUse.TextureColor = new Color(r, g, b);
                }
                if (blackenPortrait) { portraitToUse.TextureColor = Color.Black; }
                // Lines with an empty title leave this slot's title and name tag hidden. Otherwise
                // the tag is shown and tinted from the title ID.
                if (titleText != "")
                {
                    titleTextObj.Text = LocaleBuilder.getString(titleText, titleTextObj);
                    titleTextObj.Visible = true;
                    nameTextObj.Visible = true;
                    nameTextObj.TextureColor = GetNameBoxColour(titleText);
                }

            }
        }

        //Handles the rare case of a single dialogue screen with multiple animations by the same character
        private bool CheckUpdateAnimations(string portraitLOCIDName, string section)
        {
            // The LOC ID is a bit wacky so strip of the racial ID bits and check for characterName strings instead
            string testName = portraitLOCIDName;
            // Reduces a portrait name to a character key using the first upper-cased substring
            // match; a name matching none is used whole. For example, names such as "TankHappy"
            // and "tank_sad" both map to "Tank".
            if (portraitLOCIDName.ToUpper().Contains("ENGINEER")) { testName = "Engineer"; }
            else if (portraitLOCIDName.ToUpper().Contains("FIGHTER")) { testName = "Fighter"; }
            else if (portraitLOCIDName.ToUpper().Contains("SNIPER")) { testName = "Sniper"; }
            else if (portraitLOCIDName.ToUpper().Contains("TANK")) { testName = "Tank"; }
            else if (portraitLOCIDName.ToUpper().Contains("MINOTAUR")) { testName = "Minotaur"; }
            else if (portraitLOCIDName.ToUpper().Contains("TURTLE")) { testName = "Turtle"; }
            else if (portraitLOCIDName.ToUpper().Contains("SCORPION")) { testName = "Scorpion"; }
            else if (portraitLOCIDName.ToUpper().Contains("CRONUS")) { testName = "Cronus"; }
            else if (portraitLOCIDName.ToUpper().Contains("STYX")) { testName = "Styx"; }
            else if (portraitLOCIDName.ToUpper().Contains("CHARON")) { testName = "Charon"; }
            else if (portraitLOCIDName.ToUpper().Contains("PROMETHEUS")) { testName = "Prometheus"; }
            // Compares the key with the slot's stored one and then stores it. Calling this twice
            // with the same name reports a new character only the first time.
            bool newCharacter = false;
            switch (section)
            {
                case ("Left"):
                    if (m_leftCharacterName != testName) { newCharacter = true; }
                    m_leftCharacterName = testName;
                    break;
                case ("Right"):
                    if (m_rightCharacterName != testName) { newCharacter = true; }
                    m_rightCharacterName = testName;
                    break;
                case ("Centre"):
                    if (m_centreCharacterName != testName) { newCharacter = true; }
                    m_centreCharacterName = testName;
                    break;
            }
            return newCharacter;
        }
        /// <summary>
        /// Needs the old pose still on the portrait, so SetDialogueSection calls it before
        /// ChangeSprite. The copy of the matching kind (sprite or container) takes the old pose,
        /// drops 500 pixels in 0.2 s, and is hidden when that tween ends.
        /// </summary>
        private void UpdateSectionAnimation(DisplayObj portrait, string newPortraitName, string section)
        {
            if (portrait == null) { return; }
            DisplayObj portraitCopyToUse = null;
            switch (section)
            {
                case ("Left"):
                    portraitCopyToUse = m_leftPortraitCopyContainer;
                    if (portrait is SpriteObj) { portraitCopyToUse = m_leftPortraitCopySprite; }
                    break;
                case ("Right"):
                    portraitCopyToUse = m_rightPortraitCopyContainer;
                    if (portrait is SpriteObj) { portraitCopyToUse = m_rightPortraitCopySprite; }
                    break;
                case ("Centre"):
                    portraitCopyToUse = m_centrePortraitCopyContainer;
                    if (portrait is SpriteObj) { portraitCopyToUse = m_centrePortraitCopySprite; }
                    break;
            }
            // Snaps the portrait to its rest Y of 350 first, so the copy always drops from rest
            // even if an earlier rise was mid-tween.
            portrait.Y = 350f;
            Tween.StopAllContaining(portraitCopyToUse, false);
            portraitCopyToUse.ChangeSprite(portrait.spriteName);
            portraitCopyToUse.Position = portrait.Position;
            portraitCopyToUse.TextureColor = portrait.TextureColor;
            portraitCopyToUse.Flip = portrait.Flip;
            portraitCopyToUse.Visible = true;
            Tween.By(portraitCopyToUse, .2f, Ease.Quart.EaseIn, "Y", 500);
            // The end handler receives the copy and hides it through
            // PortraitCopyAnimationComplete.
            Tween.AddEndHandlerToLastTween(this, "PortraitCopyAnimationComplete", portraitCopyToUse);
            // SetDialogueSection never passes an empty name, since it substitutes the blank
            // portrait. The real portrait restarts 500 below and rises over 0.4 s.
            if (newPortraitName != "")
            {
                Tween.StopAllContaining(portrait, false);
                portrait.Y += 500;
                Tween.By(portrait, 0.4f, Ease.Quart.EaseOut, "Y", -500);
            }

        }
        /// <summary>
        /// First swaps current and previous, so the video on screen becomes the previous one, then
        /// compares it with this line's slot. If they match, nothing more happens. A video after
        /// none rises from 500. A video replacing another rises over 0.4 s while the old one drops
        /// to 500 in 0.2 s. No video after one clears current and slides the old away. Without
        /// animate it just plays the slot.
        /// </summary>
        public void SetVideoTransition(bool animate)
        {
            VideoPlayer prevVideoPlayer = m_currentVideoPlayer;
            m_currentVideoPlayer = m_previousVideoPlayer;
            m_previousVideoPlayer = prevVideoPlayer;
            VideoPlayer vidPlayer = m_videoPlayerList[m_dialogueIndex];
            // Stops earlier video tweens first, so none of them keep writing the offsets.
            Tween.StopAllContaining(this, "videoTween", false);
            if (m_previousVideoPlayer != vidPlayer)
            {
                if (animate)
                {
                    if (vidPlayer != null)
                    {
                        if (m_previousVideoPlayer == null)
                        {
                            videoYOffset = 500;
                            videoYOffsetAway = 500;
                            Tween.To(this, 0.4f, Ease.Quart.EaseOut, "videoYOffset", 0).ID = "videoTween";
                            PlayVideo(vidPlayer);
                        }
                        else if (m_previousVideoPlayer != null)
                        {
                            videoYOffset = 500;
                            videoYOffsetAway = 0;
                            PlayVideo(vidPlayer);
                            Tween.To(this, 0.4f, Ease.Quart.EaseOut, "videoYOffset", 0).ID = "videoTween";
                            Tween.To(this, 0.2f, Ease.Quart.EaseIn, "videoYOffsetAway", 500).ID = "videoTween";
                        }

                    }
                    else if (m_previousVideoPlayer != null)
                    {
                        videoYOffsetAway = 0;
                        PlayVideo(vidPlayer);
                        Tween.To(this, 0.2f, Ease.Quart.EaseIn, "videoYOffsetAway", 500).ID = "videoTween";
                    }
                }
                else
                {
                    PlayVideo(vidPlayer);
                }
            }
        }
        /// <summary>
        /// Plays the video when it is non-null; passing null just clears the current video.
        /// </summary>
        public void PlayVideo(VideoPlayer videoPlayer)
        {
            m_currentVideoPlayer = videoPlayer;
            if (m_currentVideoPlayer != null)
            {
                m_currentVideoPlayer.Play();
            }
        }
        /// <summary>
        /// Called from OnExit before both references are dropped.
        /// </summary>
        public void StopAllVideos()
        {
            if (m_currentVideoPlayer != null) { m_currentVideoPlayer.Stop(); }
            if (m_previousVideoPlayer != null) { m_previousVideoPlayer.Stop(); }
        }
        public void PortraitCopyAnimationComplete(DisplayObj portraitCopy)
        {
            portraitCopy.Visible = false;
        }
        /// <summary>
        /// Runs once per frame. It counts down the input lockout, detects the end of typing, counts
        /// down a line delay, and advances any playing videos.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_inputDelayCounter > 0)
            {
                m_inputDelayCounter -= elapsedSeconds;
            }
            // The arrow doubles as a once-only flag: DisplayDialogue hides it and this block shows
            // it, so the block runs once per line after isTypewriting turns false. It marks the
            // line complete, locks input for 0.25 s, swaps the loop for the completion sound, and
            // pops the arrow in.
            if (m_textObj.Visible && !m_textObj.isTypewriting && !m_dialogueArrow.Visible)
            {
                m_dialogueSequenceComplete = true;
                m_inputDelayCounter = 0.25f;
                GameController.soundManager.StopEvent(m_typeWriterSFXEvent);
                m_typewriterSFXPlaying = false;
                string typewriterCompleteSFX = GetTypeWriterStartingSFX(m_currentDialogue);
                // Turns the speaker's "_start" path into its "complete" variant.
                typewriterCompleteSFX = typewriterCompleteSFX.Replace("start", "complete");
                GameController.soundManager.PlayEvent(typewriterCompleteSFX);
                Tween.StopAllContaining(m_dialogueArrow, false);
                m_dialogueArrow.Visible = true;
                // The arrow starts at scale 0, 10 pixels above (860, 480), then drops into place
                // and grows.
                m_dialogueArrow.Scale = Vector2.Zero;
                m_dialogueArrow.Position = new Vector2(860, 480);
                m_dialogueArrow.Y -= 10;
                Tween.By(m_dialogueArrow, 0.25f, Ease.Back.EaseOutLarge, "Y", 10);
                Tween.To(m_dialogueArrow, 0.15f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
            }
            // When the delay runs out, the text, titles, tags and box are shown, and portraits
            // only where Active is set.
            if (m_delayCounter > 0)
            {
                m_delayCounter -= elapsedSeconds;
                if (m_delayCounter <= 0f)
                {
                    m_textObj.Visible = true;
                    m_leftTitleText.Visible = true;
                    m_rightTitleText.Visible = true;
                    m_centreTitleText.Visible = true;
                    m_leftNameBox.Visible = true;
                    m_rightNameBox.Visible = true;
                    m_centreNameBox.Visible = true;
                    m_dialogueBox.Visible = true;
                    if (m_leftPortraitSprite.Active) { m_leftPortraitSprite.Visible = true; }
                    if (m_rightPortraitSprite.Active) { m_rightPortraitSprite.Visible = true; }
                    if (m_leftPortraitContainer.Active) { m_leftPortraitContainer.Visible = true; }
                    if (m_rightPortraitContainer.Active) { m_rightPortraitContainer.Visible = true; }
                    if (m_centrePortraitSprite.Active) { m_centrePortraitSprite.Visible = true; }
                    if (m_centrePortraitContainer.Active) { m_centrePortraitContainer.Visible = true; }
                }
            }
            // Both videos advance while playing, so an outgoing video keeps moving as it slides
            // away.
            if (m_previousVideoPlayer != null)
            {
                if (m_previousVideoPlayer.CurrentState == VideoState.Playing)
                {
                    m_previousVideoPlayer.Update();
                }
            }
            if (m_currentVideoPlayer != null)
            {
                if (m_currentVideoPlayer.CurrentState == VideoState.Playing)
                {
                    m_currentVideoPlayer.Update();
                }
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Forwards the new index to Net.Master narrowed to a byte. If typing is still running, the
        /// loop and the typewriter are stopped before the next line is shown.
        /// </summary>
        public void AdvanceDialogue(int dialogueIndex)
        {
            Net.Master.AdvanceDialogue((byte)dialogueIndex);
            if (m_textObj.isTypewriting) //if host player is skipping, stop the typewriter, fix sound
            {
                GameController.soundManager.StopEvent(m_typeWriterSFXEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_textObj.StopTypewriting(true);
            }
            // Stores the index even though HandleInput has already incremented it, then shows that
            // line or starts the exit past the end.
            m_dialogueIndex = dialogueIndex;
            DisplayDialogue();
        }
        /// <summary>
        /// Handles a confirm press that does not advance the line. A press from the host's
        /// controller stops the typing immediately. Any other player gets a read marker: a new
        /// marker rises 20 pixels and fades in, and one already shown bounces 10 pixels.
        /// playerIndex indexes the four markers, so it has to be 0 to 3.
        /// </summary>
        public void RequestDialogue(int playerIndex, int dialogueIndex)
        {
            if (dialogueIndex != m_dialogueIndex) { return; } //failsafe to ignore old calls
            Net.Master.RequestDialogue((byte)playerIndex, (byte)dialogueIndex);
            m_dialogueIndex = dialogueIndex;
            PlayerObj p = GameController.g_game.PlayerManager.GetPlayerAtPlayerIndex(playerIndex);
            if (hostControllerIndex == p.controllerIndex) //local host presses button
            {
                GameController.soundManager.StopEvent(m_typeWriterSFXEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_textObj.StopTypewriting(true);
                return;
            }
            BrawlerTextObj iconText = m_readIconArray[playerIndex];
            if (iconText.Visible)
            {
                Tween.StopAllContaining(iconText, false);
                iconText.Y = 480;
                iconText.Y -= 10;
                Tween.By(iconText, 0.25f, Ease.Back.EaseOut, "Y", 10);
            }
            else
            {
                Tween.StopAllContaining(iconText, false);
                iconText.Y = 480;
                iconText.Visible = true;
                iconText.TextureColor = p.currentPlayerClass.classColour;
                iconText.Y += 20;
                iconText.Opacity = 0;
                Tween.By(iconText, 0.25f, Ease.Back.EaseOut, "Y", -20);
                Tween.To(iconText, 0.1f, Tween.EaseNone, "Opacity", 1);
            }
        }
        /// <summary>
        /// Input is ignored during transitions, line delays and the lockout. If no player is on the
        /// host controller, only base.HandleInput runs. The host's confirm, or a left click from a
        /// local keyboard user, advances a completed line or otherwise stops the typing. Every
        /// other active player's press goes through RequestDialogue as a read marker.
        /// </summary>
        public override void HandleInput()
        {
            if (m_isTransitioning) { return; }
            if (m_delayCounter > 0) { return; }
            if (m_inputDelayCounter <= 0.0f)
            {
                PlayerObj p = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
                if (p != null)
                {
                    bool mouseClick = false;
                    if (p.inputMap.useKeyboard)
                    {
                        if (Game.InputManager.MouseLeftJustPressed()) { if (p.IsLocal()) { mouseClick = true; } }
                    }
                    //ADVANCE DIALOGUE / SKIP TYPEWRITER (All/Host)
                    if (p.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) || mouseClick)
                    {
                        if (m_delayCounter > 0) { m_delayCounter = 0.00001f; } //force update call later to show text by forcing drop through to zero (but positive)
                        else if (m_dialogueSequenceComplete)
                        {
                            // The pre-increment moves to the next index before the call. On the
                            // last line this goes past the end, and DisplayDialogue starts the
                            // exit.
                            AdvanceDialogue(++m_dialogueIndex);
                        }
                        else { RequestDialogue(p.playerIndex, m_dialogueIndex); }
                    }
                    //Skip request (non-host clients)
                    for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                    {
                        // Skips whoever is on the host controller, since that press was handled
                        // above.
                        PlayerObj p2 = Game.PlayerManager.activePlayerArray[i];
                        if (p2.controllerIndex != hostControllerIndex)
                        {
                            if (p2.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) || (p2.inputMap.useKeyboard && Game.InputManager.MouseLeftJustPressed()))
                            {
                                RequestDialogue(p2.playerIndex, m_dialogueIndex);
                            }
                        }
                    }
                }
            }
            base.HandleInput();
        }
        /// <summary>
        /// Draws back to front inside one camera batch: dim backdrop, clouds, top bar, dropping
        /// portrait copies, outgoing video, centre then side portraits, incoming video, bottom bar,
        /// box and text, tags and titles, arrow, read markers, then the controlling-player
        /// animation and the base overlay.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            // Full-screen black at the screen's fade opacity.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * fadeOpacity);
            if (addClouds) { foreach (RollingCloud_SpriteObj cloud in m_cloudList) { cloud.Draw(Camera, elapsedSeconds); } }
            // Top bar, 60 pixels high, at y -70 + borderYTween: fully off screen at 0 and covering
            // y 0 to 60 at 70.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(-70 + borderYTween), 960, 60), Color.Black * borderOpacityTween);
            //portraits from behind
            m_centrePortraitCopySprite.Draw(Camera, elapsedSeconds);
            m_centrePortraitCopyContainer.Draw(Camera, elapsedSeconds);
            m_leftPortraitCopySprite.Draw(Camera, elapsedSeconds);
            m_leftPortraitCopyContainer.Draw(Camera, elapsedSeconds);
            m_rightPortraitCopySprite.Draw(Camera, elapsedSeconds);
            m_rightPortraitCopyContainer.Draw(Camera, elapsedSeconds);

            // Videos are drawn only while the game window is active and the player is playing.
            // They are centred on x 480 and y 195 plus their offset.
            if (Game.IsActive && m_previousVideoPlayer != null)
            {
                if (m_previousVideoPlayer.CurrentState == VideoState.Playing)
                {
                    Texture2D prevVidTexture = m_previousVideoPlayer.OutputFrame;
                    Rectangle prevVidTextureSize = new Rectangle(0, 0, prevVidTexture.Width, prevVidTexture.Height);
                    Camera.Draw(prevVidTexture, new Vector2(480, 270 + videoYOffsetAway - 75), prevVidTextureSize, Color.White, 0f, new Vector2(prevVidTextureSize.Width / 2f, prevVidTextureSize.Height / 2f), Vector2.One, SpriteEffects.None, 1f);
                }
            }
            //CENTRE PORTRAIT BELOW
            m_centrePortraitSprite.Draw(Camera, elapsedSeconds);
            m_centrePortraitContainer.Draw(Camera, elapsedSeconds);
            //NON CENTRE
            m_leftPortraitSprite.Draw(Camera, elapsedSeconds);
            m_leftPortraitContainer.Draw(Camera, elapsedSeconds);
            m_rightPortraitSprite.Draw(Camera, elapsedSeconds);
            m_rightPortraitContainer.Draw(Camera, elapsedSeconds);
            // The incoming video is drawn over the side portraits.
            if (Game.IsActive && m_currentVideoPlayer != null)
            {
                if (m_currentVideoPlayer.CurrentState == VideoState.Playing)
                {
                    Texture2D currVidTexture = m_currentVideoPlayer.OutputFrame;
                    Rectangle currVidTextureSize = new Rectangle(0, 0, currVidTexture.Width, currVidTexture.Height);
                    Camera.Draw(currVidTexture, new Vector2(480, 270 + videoYOffset - 75), currVidTextureSize, Color.White, 0f, new Vector2(currVidTextureSize.Width / 2f, currVidTextureSize.Height / 2f), Vector2.One, SpriteEffects.None, 1f);
                }
            }
            //draw border
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(540 - borderYTween + 10), 960, 70), Color.Black * borderOpacityTween);
            // The bottom bar drawn just above sits at y 540 - borderYTween + 10, so y 480 when
            // fully in and 550, off screen, at 0. The box and everything after it draw over the
            // bar.
            m_dialogueBox.Draw(Camera, elapsedSeconds);
            m_textObj.Draw(Camera, elapsedSeconds);
            m_leftNameBox.Draw(Camera, elapsedSeconds);
            m_rightNameBox.Draw(Camera, elapsedSeconds);
            m_centreNameBox.Draw(Camera, elapsedSeconds);
            m_leftTitleText.Draw(Camera, elapsedSeconds);
            m_rightTitleText.Draw(Camera, elapsedSeconds);
            m_centreTitleText.Draw(Camera, elapsedSeconds);
            m_dialogueArrow.Draw(Camera, elapsedSeconds);
            foreach (TextObj readIcon in m_readIconArray)
            {
                readIcon.Draw(Camera, elapsedSeconds);
            }
            DrawControllingPlayerAnimation(elapsedSeconds);
            base.Draw(elapsedSeconds);
            Camera.End();
        }
        /// <summary>
        /// Pausing also holds the typewriter and its looping sound; UnpauseScreen undoes both.
        /// </summary>
        public override void PauseScreen()
        {
            m_textObj.PauseTypewriting();
            if (m_typeWriterSFXEvent != null) { m_typeWriterSFXEvent.setPaused(true); }
            base.PauseScreen();
        }
        public override void UnpauseScreen()
        {
            m_textObj.ResumeTypewriting();
            if (m_typeWriterSFXEvent != null) { m_typeWriterSFXEvent.setPaused(false); }
            base.UnpauseScreen();
        }
        public override void Dispose()
        {
        }
        /// <summary>
        /// Re-reads the current line's text and applies the same five-line font rule as
        /// DisplayDialogue. It requires m_dialogueIndex to be within the list.
        /// </summary>
        public override void RefreshTextObjs()
        {
            m_currentDialogue = m_dialogueList[m_dialogueIndex];
            m_textObj.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE");
            m_textObj.Text = LocaleBuilder.getResourceString(m_currentDialogue.dialogueStringName);
            if (m_textObj.NumLines > 5) { m_textObj.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE_SMALL"); } //use the smaller font size if the text needs more space
            base.RefreshTextObjs();
        }
    }
}
