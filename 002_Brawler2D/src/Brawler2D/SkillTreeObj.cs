/*
 * Runs one player's camp skill-tree panel, or a treasury panel when m_isTreasury is set. It lays
 * out icons on a 17-row, 14-column grid read from the class's upgrade table, where each cell holds
 * 0 for empty, 1 for a connector, or a skill index. It works out a lock state for every icon,
 * draws the connectors between reachable icons, moves a cursor by keys or mouse, prices and buys
 * levels, and plays the open, close, purchase and class-swap animations. m_spriteArray and
 * m_stateArray are indexed [row, column] in step with the table. SetPlayer, LoadContent and
 * Initialize must all have run before OnEnter, which rebuilds the grid and text; HandleInput then
 * routes selection, purchase, close and swap through Net.Master before acting locally.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using SpriteSystem2;
using static BlitNet;
using System.Linq;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using InputSystem2;

namespace Brawler2D
{
    /// <summary>
    /// The grid icons, selection frame, lock overlays and level text are never added as children.
    /// Draw renders them by hand, so MoveAllObjects and the swap transitions must move them
    /// separately from the container.
    /// </summary>
    public class SkillTreeObj : BrawlerContainerObj
    {
        /// <summary>
        /// Connector bars are LINE_LENGTH long and LINE_THICKNESS thick. LINE_LENGTH is also reused
        /// as a plain 20-pixel offset for the discount title, the avatar level-up text and the
        /// purchase popup texts, so changing it moves those too.
        /// </summary>
        private const float LINE_THICKNESS = 2;
        private const float LINE_LENGTH = 20;
        /// <summary>
        /// Only the starting Y of m_currentLevelText. UpdateSelectionBoxPos moves the text to the
        /// selected icon on each selection change.
        /// </summary>
        private const float TEXTPOINTS_HEIGHT = 254;

        protected SpriteObj m_bgSprite;
        protected SpriteObj m_headerSprite;
        protected SpriteObj m_avatarSprite;
        protected SpriteObj m_footerSprite;
        protected BrawlerTextObj m_playerNameText;
        protected BrawlerTextObj m_goldTitleText;
        protected BrawlerTextObj m_goldText;
        protected BrawlerTextObj m_lvlTitleText;
        protected BrawlerTextObj m_lvlText;
        protected BrawlerTextObj m_skillNameText;
        protected BrawlerTextObj m_skillFlavourText;
        protected PlayerActionTextObj m_skillDescripText;
        protected BrawlerTextObj m_shopTitleText;
        protected BrawlerTextObj m_costText;
        protected BrawlerTextObj m_costAmountText;
        protected BrawlerTextObj m_hpTitleText;
        protected BrawlerTextObj m_hpText;
        protected BrawlerTextObj m_strTitleText;
        protected BrawlerTextObj m_strText;
        protected BrawlerTextObj m_techTitleText;
        protected BrawlerTextObj m_techText;
        protected BrawlerSpriteObj m_rotationHalo;

        /// <summary>
        /// Grey used for every connector rectangle; Draw multiplies it by the panel's fade alpha.
        /// </summary>
        private Color m_lineColor = new Color(153, 153, 153);

        /// <summary>
        /// Set by SetPlayer. Most methods dereference it without a check, so SetPlayer must run
        /// before OnEnter, HandleInput or Draw.
        /// </summary>
        public PlayerObj m_player;
        /// <summary>
        /// Chosen by SetPlayer and by SwapMenu. It selects the class level, stats and icon
        /// background colour used throughout.
        /// </summary>
        protected ClassType m_classType;

        protected float BOX_DISTANCE_X = 18; // 18 based on current icon size and sprite sheet
        protected float BOX_DISTANCE_Y = 18;

        /// <summary>
        /// Holds an icon only where the tree cell is above 1; every other slot is null. Loops over
        /// the whole array null-check, while lookups through m_selectedUpgradeIndex or a Locked
        /// state only ever land on skill cells.
        /// </summary>
        protected ClickableSpriteObj[,] m_spriteArray;
        /// <summary>
        /// Counts the skill cells built by the latest CreateUpgradeTree run.
        /// </summary>
        private int m_availableBoxIndex;
        /// <summary>
        /// X holds the grid row and Y the column, not screen coordinates; every lookup casts them
        /// as [(int)X, (int)Y].
        /// </summary>
        protected Vector2 m_selectedUpgradeIndex;
        protected SpriteObj m_selectedBoxSprite;
        /// <summary>
        /// Parallel to m_spriteArray. Code compares the enum's integer values directly (for example
        /// "&gt; 1" means UnlockedNoPts or better), so the enum order at the bottom of the class
        /// matters.
        /// </summary>
        protected SkillUpgradeState[,] m_stateArray;

        private BrawlerTextObj m_ptsRequiredText;
        private BrawlerTextObj m_currentLevelText;
        private SpriteObj m_iconBG;
        private SpriteObj m_iconBGFill;
        private SpriteObj m_lockIcon;
        private SpriteObj m_lockOverlay;
        private SpriteObj m_selectAnimSprite;
        protected SpriteObj m_levelUpIcon;
        /// <summary>
        /// Accumulates frame time in Draw and drives the sine bob of the affordable-upgrade marker.
        /// </summary>
        protected float m_exclamationElapsedTime;
        /// <summary>
        /// Connector rectangles in the same coordinates as the icons. UpdateLinkerStates rebuilds
        /// them, and MoveAllObjects shifts them whenever the icons shift.
        /// </summary>
        private List<CDGRect> m_linkerList;
        /// <summary>
        /// Sum of all icon shifts since ClearArrays. Icons and connectors both start from (column *
        /// 18, row * 18), so adding this total puts freshly built connectors where the
        /// already-moved icons sit.
        /// </summary>
        private Vector2 m_totalMovement;

        /// <summary>
        /// The same array object as the SkillEV table picked in SetPlayer; nothing in this class
        /// writes to it.
        /// </summary>
        protected int[,] m_selectedUpgradeTree;
        protected SkillType m_startingUpgradeType; // Default type if reloaded, set to HP of class
        protected Vector2 m_startingIconPos;

        /// <summary>
        /// Set true by Initialize; Draw skips the connector pass when false.
        /// </summary>
        protected bool m_drawLinkers;
        /// <summary>
        /// Objects faded in and out on open and close. LoadContent clears the list and adds
        /// m_playerNameText first, and Draw uses entry 0's AbsOpacity as the alpha for the whole
        /// hand-drawn grid, so that ordering must be kept.
        /// </summary>
        protected List<GameObj> m_fadeInObjs;
        /// <summary>
        /// While true, HandleInput ignores navigation, purchase and close. SlideInTransition,
        /// TransitionComplete and CloseSkillTree clear it.
        /// </summary>
        protected bool m_isTransitioning;
        public bool isTransitioning { get { return m_isTransitioning; } }

        private SpriteObj m_levelUpAnimIcon;
        private BrawlerTextObj m_levelUpAnimText;
        /// <summary>
        /// True from the start of a purchase popup until SkillBoughtAnimationComplete; while set,
        /// HandleInput only accepts the dismiss press.
        /// </summary>
        protected bool m_levelUpAnimPlaying;
        /// <summary>
        /// Set by SkillBoughtAnimationInComplete 0.5 s into the popup; until then even the dismiss
        /// press is ignored.
        /// </summary>
        protected bool m_levelUpWaitingInput;

        /// <summary>
        /// Never assigned in this class, so it stays false unless a derived class sets it.
        /// LoadContent already reads it, so it must be set before LoadContent runs.
        /// </summary>
        protected bool m_isTreasury;
        /// <summary>
        /// Objects of the purchase popup, in creation order. Entry 0 is the shadow, which
        /// RunSkillBoughtAnimationOut only fades instead of also dropping it.
        /// </summary>
        protected List<GameObj> m_animationSpriteList;
        private SpriteObj m_discountBG;
        private BrawlerTextObj m_discountTitleText;
        private BrawlerTextObj m_discountAmountText;
        private SpriteObj m_discountTitleBG;
        private SpriteObj m_discountStaple;

        /// <summary>
        /// Builds the "now &gt; next" line for the purchase popup. The left number is (level - 1) *
        /// modPerLvl and the right is the player's current total, both scaled by 100 for
        /// multipliers and truncated to int. Example: level 3, modPerLvl 5, total 25, unit word
        /// "HP": mod = 5 * 2 = 10, the word becomes " HP", and the result is "10 HP &gt; &lt;29,
        /// 206, 63&gt;25 &lt;29, 206, 63&gt;HP".
        /// </summary>
        public string GetSkillAmount(SkillType skillType)
        {
            int skillLevel = m_player.GetSkillLevel(skillType);

            float mod = 0;

            float totalAmt = m_player.GetSkillAmount(skillType);
            SkillData skillData = SkillEV.SkillData[(int)skillType];

            // At level 0 or 1 the left-hand number stays 0, because only levels beyond the first
            // add modPerLvl.
            if (skillLevel - 1 > 0)
            {
                float val = skillData.modPerLvl;
                int num = m_player.GetSkillLevel(skillType) - 1;
                mod = val * num;
            }

            string word = LocaleBuilder.getString(skillData.levelUpLocID, null);

            // Units that start with '%' are written directly after the number, as in "10%"; any
            // other word gets a separating space.
            if (word[0] != '%')
            {
                word = " " + word;
            }

            // Puts the <29, 206, 63> tag after every space so each word of the unit after the
            // arrow carries it, matching the tag placed before the total.
            string colourWord = word.Replace(" ", " <29, 206, 63>");

            // Multipliers are stored as fractions: 0.125 becomes 12.5 and then rounds away from
            // zero to 13.
            if (skillData.isMultiplier)
            {
                mod = (float)Math.Round(mod * 100, MidpointRounding.AwayFromZero);
                totalAmt = (float)Math.Round(totalAmt * 100, MidpointRounding.AwayFromZero);
            }

            // The (int) casts drop any fraction left in a non-multiplier value, so 2.7 is shown as
            // 2.
            return (int)mod + word + " > <29, 206, 63>" + (int)totalAmt + colourWord;
        }

        /// <summary>
        /// Answers whether a skill is still locked for the player, using the same neighbour rule as
        /// UpdateIconStates but without touching the grid. A skill is open when it is its class's
        /// starting HP skill, or when a connector-linked neighbour two cells away has level above 0
        /// and the class level meets minNeededToUnlock.
        /// </summary>
        public bool  IsSkillLocked(SkillType skillType, PlayerObj player)
        {
            SkillData skillData = SkillEV.SkillData[(int)skillType];

            int skillIndex = (int)skillType;
            ClassType classType = skillData.classType;
            int classLevel = player.GetClassLevel(classType);

            // Skills without a class are reported as locked before any table is chosen.
            if (classType == ClassType.None)
            {
                return true;
            }

            int[,] upgradeArray = null;
            SkillType startingSkill = SkillType.None;
            switch (classType)
            {
                case ClassType.Engineer:
                    upgradeArray = SkillEV.EngineerUpgradeTree;
                    startingSkill = SkillType.HP_Eng;
                    break;
                case ClassType.Fighter:
                    upgradeArray = SkillEV.FighterUpgradeTree;
                    startingSkill = SkillType.HP_Fight;
                    break;
                case ClassType.Sniper:
                    upgradeArray = SkillEV.SniperUpgradeTree;
                    startingSkill = SkillType.HP_Snp;
                    break;
                case ClassType.Tank:
                    upgradeArray = SkillEV.TankUpgradeTree;
                    startingSkill = SkillType.HP_Tank;
                    break;
            }

            // The class's starting HP skill is always reported as unlocked, whatever its level and
            // neighbours.
            if (startingSkill == skillType)
            {
                return false;
            }

            int selectedIndexI = -1;
            int selectedIndexJ = -1;

            // The break leaves only the column loop, so later rows are still searched; if a skill
            // index appears in more than one row, the last row found is the one used.
            for (int i = 0; i < upgradeArray.GetLength(0); i++)
            {
                for (int j = 0; j < upgradeArray.GetLength(1); j++)
                {
                    int num = upgradeArray[i, j];
                    if (num == skillIndex)
                    {
                        selectedIndexI = i;
                        selectedIndexJ = j;
                        break;
                    }
                }
            }

            // A skill missing from its class table counts as locked.
            if (selectedIndexI == -1 || selectedIndexJ == -1)
            {
                return true;
            }

            bool hasHorizontal = false;

            // Skill cells sit two apart with the connector cell between them, so a neighbour at j
            // - 2 counts only if cell j - 1 holds 1. The limits j > 1, j < 12, i > 1 and i < 15
            // keep the reads inside the 17-row, 14-column layout.
            if (selectedIndexJ > 1)
            {
                int horizPrev = upgradeArray[selectedIndexI, selectedIndexJ - 2];
                int horizPrevLinker = upgradeArray[selectedIndexI, selectedIndexJ - 1];
                bool prevLinker = (horizPrevLinker == 1);
                int levelPrev = player.GetSkillLevel((SkillType)horizPrev);

                if (levelPrev > 0)
                {
                    if (prevLinker)
                    {
                        hasHorizontal = true;
                    }
                }
            }
            if (selectedIndexJ < 12)
            {
                int horizNext = upgradeArray[selectedIndexI, selectedIndexJ + 2];
                int horizNextLinker = upgradeArray[selectedIndexI, selectedIndexJ + 1];
                bool nextLinker = horizNextLinker == 1;
                int levelNext = player.GetSkillLevel((SkillType)horizNext);

                if (levelNext > 0)
                {
                    if (nextLinker)
                    {
                        hasHorizontal = true;
                    }
                }
            }
            if (selectedIndexI > 1)
            {
                int vertPrev = upgradeArray[selectedIndexI - 2, selectedIndexJ];
                int vertPrevLinker = upgradeArray[selectedIndexI - 1, selectedIndexJ];
                bool prevLinker = vertPrevLinker == 1;
                int levelPrev = player.GetSkillLevel((SkillType)vertPrev);

                if (levelPrev > 0)
                {
                    if (prevLinker)
                    {
                        hasHorizontal = true;
                    }
                }
            }
            if (selectedIndexI < 15)
            {
                int vertNext = upgradeArray[selectedIndexI + 2, selectedIndexJ];
                int vertNextLinker = upgradeArray[selectedIndexI + 1, selectedIndexJ];
                bool nextLinker = vertNextLinker == 1;
                int levelNext = player.GetSkillLevel((SkillType)vertNext);

                if (levelNext > 0)
                {
                    if (nextLinker)
                    {
                        hasHorizontal = true;
                    }
                }
            }

            // A bought, linked neighbour is not enough on its own: the class level must also reach
            // the skill's minNeededToUnlock. Example: minNeededToUnlock 5 with class level 4 stays
            // locked.
            if (hasHorizontal)
            {
                if (classLevel >= skillData.minNeededToUnlock)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates only the two lists; all text and sprites come from LoadContent.
        /// forceWholeMovements is off for the container, and the level title, header, avatar and
        /// footer opt back in through overrideForceWholeMovements.
        /// </summary>
        public SkillTreeObj() : base("SkillTree_Container")
        {
            this.forceDraw = true;
            this.forceWholeMovements = false;
            AnimationSpeed = (1f / 24f);
            m_fadeInObjs = new List<GameObj>();
            m_animationSpriteList = new List<GameObj>();
        }
        /// <summary>
        /// Builds every text and helper sprite as an iterator. Each yield return null hands control
        /// back to whoever enumerates it, so construction can be spread over several steps, and the
        /// panel is only complete once the sequence is run to the end.
        /// </summary>
        public virtual IEnumerable<object> LoadContent()
        {
            // Clearing first keeps a repeated load from duplicating entries and guarantees
            // m_playerNameText is entry 0, the object Draw takes its grid alpha from.
            m_fadeInObjs.Clear();

            m_playerNameText = new BrawlerTextObj("LoveYa15");
            m_playerNameText.TextAlign = TextAlign.Left;
            m_playerNameText.WidthAnchorAlign = WidthAlign.Left;
            m_playerNameText.HeightAnchorAlign = HeightAlign.Center;
            m_playerNameText.dropShadowOffset = new Vector2(1, 2);
            m_playerNameText.dropShadowColour = Color.Black * 0.35f;
            m_playerNameText.Text = "MARSHA-MELLOW";
            m_playerNameText.FontSize = 9;
            this.AddChild(m_playerNameText);
            m_fadeInObjs.Add(m_playerNameText);
            yield return null;

            m_goldTitleText = new BrawlerTextObj("Allerta15");
            m_goldTitleText.TextAlign = TextAlign.Right;
            m_goldTitleText.WidthAnchorAlign = WidthAlign.Right;
            m_goldTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_goldTitleText.FontSize = 8;
            m_goldTitleText.TextureColor = new Color(236, 199, 6);
            m_goldTitleText.dropShadowColour = Color.Black * 0.35f;
            m_goldTitleText.dropShadowOffset = new Vector2(1, 1);
            m_goldTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_GOLD", m_goldTitleText);
            m_goldTitleText.Position = new Vector2(-25, 171);
            // In treasury mode the gold title and value are created and faded but never added as
            // children, so the container does not draw them.
            if (!m_isTreasury) this.AddChild(m_goldTitleText);
            m_fadeInObjs.Add(m_goldTitleText);
            yield return null;

            m_goldText = new BrawlerTextObj("Banger35");
            m_goldText.TextAlign = TextAlign.Left;
            m_goldText.WidthAnchorAlign = WidthAlign.Left;
            m_goldText.HeightAnchorAlign = HeightAlign.Center;
            m_goldText.FontSize = 7;
            m_goldText.dropShadowColour = Color.Black * 0.35f;
            m_goldText.dropShadowOffset = new Vector2(1, 2);
            m_goldText.Text = "0";
            // The gold value sits 5 pixels right of the right-aligned title and 1 pixel higher, so
            // it reads as "title value".
            m_goldText.Position = new Vector2(m_goldTitleText.X + 5, m_goldTitleText.Y - 1);
            if (!m_isTreasury) this.AddChild(m_goldText);
            m_fadeInObjs.Add(m_goldText);
            yield return null;

            m_lvlTitleText = new BrawlerTextObj("Allerta15");
            m_lvlTitleText.TextAlign = TextAlign.Left;
            m_lvlTitleText.WidthAnchorAlign = WidthAlign.Left;
            m_lvlTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_lvlTitleText.FontSize = 6;
            m_lvlTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_lvlTitleText.dropShadowColour = Color.Black * 0.35f;
            m_lvlTitleText.dropShadowOffset = new Vector2(1, 2);
            m_lvlTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_LEVEL", m_lvlTitleText);
            m_lvlTitleText.Position = new Vector2(78, -206);
            // The level title keeps whole-pixel movement even though the container turns it off.
            m_lvlTitleText.overrideForceWholeMovements = true;
            m_lvlTitleText.forceWholeMovements = true;
            // Nudges the level title 1 pixel up for the listed languages.
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1f), 1f, LanguageType.French);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1f), 1f, LanguageType.German);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1f), 1f, LanguageType.Portuguese_Brazil);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1f), 1f, LanguageType.Russian);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1f), 1f, LanguageType.Spanish_Spain);
            this.AddChild(m_lvlTitleText);
            m_fadeInObjs.Add(m_lvlTitleText);
            yield return null;

            m_lvlText = new BrawlerTextObj("Banger35");
            m_lvlText.TextAlign = TextAlign.Center;
            m_lvlText.WidthAnchorAlign = WidthAlign.Center;
            m_lvlText.HeightAnchorAlign = HeightAlign.Center;
            m_lvlText.FontSize = 6;
            m_lvlText.Text = "1";
            m_lvlText.Position = new Vector2(m_lvlTitleText.X + 5, m_lvlTitleText.Y + 12);
            this.AddChild(m_lvlText);
            m_fadeInObjs.Add(m_lvlText);
            yield return null;

            m_skillNameText = new BrawlerTextObj("LoveYa35");
            // RefreshTextObjs finds this text by its Tag and reloads its locale font size.
            m_skillNameText.Tag = "skill name";
            m_skillNameText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_SKILL_NAME_FONT_SIZE");
            m_skillNameText.TextureColor = new Color(255, 105, 38);
            m_skillNameText.Text = "SKILL NAME";
            m_skillNameText.Position = new Vector2(-90, 6);
            this.AddChild(m_skillNameText);
            m_fadeInObjs.Add(m_skillNameText);
            yield return null;

            m_skillFlavourText = new PlayerActionTextObj("LoveYa15");
            m_skillFlavourText.FontSize = 7;
            m_skillFlavourText.WordWrap = 170;
            // Placeholder text only; UpdateSkillDescription replaces it before the panel is shown.
            m_skillFlavourText.Text = "(Insert description)\nLine 2\nLine 3\nLine 4\nLine 5\nLine 6\nLine 7";
            m_skillFlavourText.TextureColor = new Color(248, 233, 216);
            m_skillFlavourText.Position = new Vector2(m_skillNameText.X, m_skillNameText.Y + 24);
            this.AddChild(m_skillFlavourText);
            m_fadeInObjs.Add(m_skillFlavourText);
            yield return null;

            m_skillDescripText = new PlayerActionTextObj("LoveYa15");
            m_skillDescripText.FontSize = 7;
            m_skillDescripText.WordWrap = 170;
            // French descriptions are squeezed horizontally to 90 percent.
            if (LocaleBuilder.languageType == LanguageType.French)
                m_skillDescripText.ScaleX = 0.9f;
            m_skillDescripText.Text = "(Insert description)\nLine 2\nLine 3\nLine 4\nLine 5\nLine 6\nLine 7";
            m_skillDescripText.TextureColor = new Color(248, 233, 216);
            m_skillDescripText.Position = new Vector2(m_skillFlavourText.X, m_skillFlavourText.Y + 18);
            this.AddChild(m_skillDescripText);
            m_fadeInObjs.Add(m_skillDescripText);
            yield return null;

            m_costText = new BrawlerTextObj("LoveYa15");
            m_costText.FontSize = 8;
            m_costText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_COST", m_costText);
            m_costText.Position = new Vector2(m_skillNameText.X + 50, 138);
            m_costText.TextureColor = Color.Yellow;
            m_costText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Top);
            this.AddChild(m_costText);
            m_fadeInObjs.Add(m_costText);
            yield return null;

            m_costAmountText = new BrawlerTextObj("Banger35");
            m_costAmountText.forceDraw = true;
            m_costAmountText.FontSize = 7;
            // Placeholder; UpdateSkillDescription writes the real "<cost> g" text.
            m_costAmountText.Text = "9999 xp";
            m_costAmountText.TextureColor = new Color(248, 233, 216);
            m_costAmountText.Position = new Vector2(m_costText.X + 5, m_costText.Y - 1);
            this.AddChild(m_costAmountText);
            m_fadeInObjs.Add(m_costAmountText);
            yield return null;

            // Not a child. Draw repositions and redraws this one object over every Locked icon,
            // setting its text to that skill's required level each time.
            m_ptsRequiredText = new BrawlerTextObj("Banger35");
            m_ptsRequiredText.forceDraw = true;
            m_ptsRequiredText.WidthAnchorAlign = WidthAlign.Center;
            m_ptsRequiredText.TextAlign = TextAlign.Center;
            m_ptsRequiredText.HeightAnchorAlign = HeightAlign.Center;
            m_ptsRequiredText.FontSize = 7;
            m_ptsRequiredText.Text = "0";
            m_ptsRequiredText.outlineWidth = 2;
            m_fadeInObjs.Add(m_ptsRequiredText);
            yield return null;

            // Not a child either. Draw renders it after the grid, and UpdateSelectionBoxPos places
            // it 12 pixels below the selected icon.
            m_currentLevelText = new BrawlerTextObj("Banger35");
            m_currentLevelText.Text = "1/2";
            m_currentLevelText.FontSize = 6;
            m_currentLevelText.WidthAnchorAlign = WidthAlign.Center;
            m_currentLevelText.HeightAnchorAlign = HeightAlign.Center;
            m_currentLevelText.Position = new Vector2(this.AbsBounds.Center.X, TEXTPOINTS_HEIGHT);
            m_currentLevelText.forceDraw = true;
            m_currentLevelText.outlineWidth = 1;
            m_fadeInObjs.Add(m_currentLevelText);
            yield return null;

            // The HP, STR and INT titles join the fade list but are not added as children here.
            m_hpTitleText = new BrawlerTextObj("Allerta15");
            m_hpTitleText.FontSize = 7;
            m_hpTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_HP", m_hpTitleText);
            m_hpTitleText.TextAlign = TextAlign.Right;
            m_hpTitleText.WidthAnchorAlign = WidthAlign.Right;
            m_hpTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_hpTitleText.dropShadowColour = new Color(51, 51, 51);
            m_hpTitleText.dropShadowOffset = Vector2.One;
            m_hpTitleText.Position = new Vector2(-39, -187);
            m_hpTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_fadeInObjs.Add(m_hpTitleText);
            yield return null;

            m_hpText = new BrawlerTextObj("Banger35");
            m_hpText.FontSize = 5;
            m_hpText.Text = "1234";
            m_hpText.HeightAnchorAlign = HeightAlign.Center;
            m_hpText.dropShadowColour = new Color(51, 51, 51);
            m_hpText.dropShadowOffset = Vector2.One;
            m_hpText.Position = new Vector2(m_hpTitleText.X + 2, m_hpTitleText.Y);
            this.AddChild(m_hpText);
            m_fadeInObjs.Add(m_hpText);
            yield return null;

            m_strTitleText = new BrawlerTextObj("Allerta15");
            m_strTitleText.FontSize = m_hpTitleText.FontSize;
            m_strTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_STR", m_strTitleText);
            m_strTitleText.TextAlign = TextAlign.Right;
            m_strTitleText.WidthAnchorAlign = WidthAlign.Right;
            m_strTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_strTitleText.dropShadowColour = new Color(51, 51, 51);
            m_strTitleText.dropShadowOffset = Vector2.One;
            m_strTitleText.Position = new Vector2(m_hpTitleText.X + 46, m_hpTitleText.Y);
            m_strTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_fadeInObjs.Add(m_strTitleText);
            yield return null;

            m_strText = new BrawlerTextObj("Banger35");
            m_strText.FontSize = m_hpText.FontSize;
            m_strText.Text = "124";
            m_strText.HeightAnchorAlign = HeightAlign.Center;
            m_strText.dropShadowColour = new Color(51, 51, 51);
            m_strText.dropShadowOffset = Vector2.One;
            m_strText.Position = new Vector2(m_strTitleText.X + 1, m_strTitleText.Y);
            this.AddChild(m_strText);
            m_fadeInObjs.Add(m_strText);
            yield return null;

            m_techTitleText = new BrawlerTextObj("Allerta15");
            m_techTitleText.FontSize = m_hpTitleText.FontSize;
            m_techTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_INT", m_techTitleText);
            m_techTitleText.TextAlign = TextAlign.Right;
            m_techTitleText.WidthAnchorAlign = WidthAlign.Right;
            m_techTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_techTitleText.dropShadowColour = new Color(51, 51, 51);
            m_techTitleText.dropShadowOffset = Vector2.One;
            m_techTitleText.Position = new Vector2(m_strTitleText.X + 41, m_hpTitleText.Y);
            m_techTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_fadeInObjs.Add(m_techTitleText);
            yield return null;

            m_techText = new BrawlerTextObj("Banger35");
            m_techText.FontSize = m_hpText.FontSize;
            m_techText.Text = "134";
            m_techText.HeightAnchorAlign = HeightAlign.Center;
            m_techText.dropShadowColour = new Color(51, 51, 51);
            m_techText.dropShadowOffset = Vector2.One;
            m_techText.Position = new Vector2(m_techTitleText.X + 1, m_techTitleText.Y);
            this.AddChild(m_techText);
            m_fadeInObjs.Add(m_techText);
            yield return null;

            m_shopTitleText = new BrawlerTextObj("Allerta15");
            m_shopTitleText.TextAlign = TextAlign.Center;
            m_shopTitleText.WidthAnchorAlign = WidthAlign.Center;
            m_shopTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_shopTitleText.FontSize = 8;
            m_shopTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_shopTitleText.dropShadowColour = Color.Black * 0.35f;
            m_shopTitleText.dropShadowOffset = new Vector2(1, 2);
            m_shopTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_TITLE_SHOP", m_shopTitleText);
            m_shopTitleText.Position = new Vector2(0, -12);
            yield return null; this.AddChild(m_shopTitleText);
            m_fadeInObjs.Add(m_shopTitleText);
            yield return null;

            // The discount coupon group is laid out here. PlayDiscountSlideIn rebuilds the same
            // positions each time it runs, so keep the two in step.
            m_discountBG = new SpriteObj("Coupon_BG");
            m_discountBG.Position = new Vector2(0, 230);
            this.AddChild(m_discountBG);
            yield return null;

            m_discountStaple = new SpriteObj("GetItem_PaperClip");
            m_discountStaple.Scale = new Vector2(0.65f);
            this.AddChild(m_discountStaple);
            yield return null;

            m_discountTitleBG = new SpriteObj("SmallDialogSelectedBox_Sprite");
            m_discountTitleBG.Position = new Vector2(0, m_discountBG.Y - LINE_LENGTH);
            this.AddChild(m_discountTitleBG);
            yield return null;

            m_discountTitleText = new BrawlerTextObj("Banger35");
            m_discountTitleText.FontSize = 8;
            m_discountTitleText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_discountTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_DISCOUNT", m_discountTitleText);
            m_discountTitleText.Position = m_discountTitleBG.Position;
            this.AddChild(m_discountTitleText);
            yield return null;

            // Stretches the title background to the text plus 15 pixels on each side. Example: a
            // 70-pixel text on a 50-pixel background gives ScaleX = 100 / 50 = 2; the height is
            // matched to the text exactly.
            m_discountTitleBG.ScaleX = (m_discountTitleText.Bounds.Width + 30) / m_discountTitleBG.Bounds.Width;
            m_discountTitleBG.ScaleY = m_discountTitleText.Bounds.Height / m_discountTitleBG.Bounds.Height;
            // Puts the staple 12 pixels left of the title background's left edge and 33 pixels
            // above the coupon centre.
            m_discountStaple.Position = new Vector2(0 - m_discountTitleBG.Bounds.Width / 2 - 12, m_discountBG.Y - 33);
            yield return null;

            m_discountAmountText = new BrawlerTextObj("Banger35");
            m_discountAmountText.FontSize = 9;
            m_discountAmountText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_discountAmountText.Text = "0 g";
            m_discountAmountText.TextureColor = new Color(50, 50, 50);
            m_discountAmountText.dropShadowOffset = new Vector2(1);
            m_discountAmountText.dropShadowColour = Color.Black * 0.25f;
            m_discountAmountText.Position = m_discountBG.Position;
            // The amount sits 2 pixels below the coupon centre.
            m_discountAmountText.Y += 2;
            this.AddChild(m_discountAmountText);
            yield return null;

            m_spriteArray = new ClickableSpriteObj[17, 14]; // 17 is number of rows for skill tree art, 14 is number of cols
            // Same shape as the icon array and indexed the same way.
            m_stateArray = new SkillUpgradeState[17, 14];

            // The helpers from here down are single objects that Draw moves to each icon in turn
            // and redraws, rather than one copy per icon.
            m_iconBG = new SpriteObj("SkillTree_IconBG_White");
            m_iconBG.forceDraw = true;
            m_fadeInObjs.Add(m_iconBG);
            yield return null;

            m_iconBGFill = new SpriteObj("SkillTree_IconBG_Fill");
            m_iconBGFill.forceDraw = true;
            m_fadeInObjs.Add(m_iconBGFill);
            yield return null;

            m_selectedBoxSprite = new SpriteObj("SkillTree_IconSelected_Sprite");
            m_selectedBoxSprite.forceDraw = true;
            m_fadeInObjs.Add(m_selectedBoxSprite);
            yield return null;

            m_lockIcon = new SpriteObj("SkillTree_LockIcon_Sprite");
            m_lockIcon.forceDraw = true;
            m_fadeInObjs.Add(m_lockIcon);
            yield return null;

            m_lockOverlay = new SpriteObj("SkillTree_LockedOverlay_Sprite");
            m_lockOverlay.TextureColor = Color.Black;
            m_lockOverlay.forceDraw = true;
            m_fadeInObjs.Add(m_lockOverlay);
            yield return null;

            // Left out of the fade list on purpose: Draw sets this marker's opacity itself for
            // each affordable icon.
            m_levelUpIcon = new SpriteObj("SkillTree_LevelUp_Sprite");
            m_levelUpIcon.forceDraw = true;
            yield return null;

            // Yellow copy of the locked overlay, kept at opacity 0. ConfirmTree flashes it over
            // the bought icon.
            m_selectAnimSprite = new SpriteObj("SkillTree_LockedOverlay_Sprite");
            m_selectAnimSprite.forceDraw = true;
            m_selectAnimSprite.Opacity = 0;
            m_selectAnimSprite.TextureColor = Color.Yellow;
            yield return null;

            m_linkerList = new List<CDGRect>();

            // The avatar level-up badge and its text are drawn by Draw and animated by
            // RunAvatarLevelUpAnim. OnEnter hides them again each time the panel opens.
            m_levelUpAnimIcon = new SpriteObj("SkillTree_LevelUp_Large_Sprite");
            m_levelUpAnimIcon.forceDraw = true;
            yield return null;

            m_levelUpAnimText = new BrawlerTextObj("Banger35");
            m_levelUpAnimText.TextAlign = TextAlign.Center;
            m_levelUpAnimText.WidthAnchorAlign = WidthAlign.Center;
            m_levelUpAnimText.HeightAnchorAlign = HeightAlign.Center;
            m_levelUpAnimText.FontSize = 8;
            m_levelUpAnimText.TextureColor = m_goldTitleText.TextureColor;
            m_levelUpAnimText.outlineWidth = 1;
            m_levelUpAnimText.Text = LocaleBuilder.getString("LOC_ID_CAMP_LEVEL_UP", m_levelUpAnimText);
            yield return null;
        }
        /// <summary>
        /// Reads the container's first four children as background, header, avatar and footer in
        /// that order, so the container layout must keep those children first. It also sets the
        /// grid anchor to SkillEV.SKILL_STARTING_POSITION.
        /// </summary>
        public virtual void Initialize()
        {
            m_drawLinkers = true;
            m_startingIconPos = SkillEV.SKILL_STARTING_POSITION;
            m_bgSprite = this.GetChildAt(0) as SpriteObj;
            m_headerSprite = this.GetChildAt(1) as SpriteObj;
            m_headerSprite.overrideForceWholeMovements = true;
            m_headerSprite.forceWholeMovements = true;
            m_avatarSprite = this.GetChildAt(2) as SpriteObj;
            m_avatarSprite.overrideForceWholeMovements = true;
            m_avatarSprite.forceWholeMovements = true;
            m_footerSprite = this.GetChildAt(3) as SpriteObj;
            m_footerSprite.overrideForceWholeMovements = true;
            m_footerSprite.forceWholeMovements = true;
        }
        /// <summary>
        /// Resets and rebuilds the panel for the current player and class. The order matters:
        /// ClearArrays empties the grid and the movement total, CreateUpgradeTree picks the
        /// starting selection, and only then can the selection frame, description, gold, stats and
        /// level be refreshed.
        /// </summary>
        public virtual void OnEnter()
        {
            // Stays true until SlideInTransition fires 0.1 s later, so input during the opening is
            // ignored.
            m_isTransitioning = true;
            m_exclamationElapsedTime = 0f;
            m_levelUpAnimText.Opacity = 0;
            m_levelUpAnimIcon.Opacity = 0;
            ClearArrays();
            CreateUpgradeTree();
            UpdateSelectionBoxPos();
            UpdateSkillDescription();
            UpdateGoldText();
            UpdateStats();
            UpdateLevelText(false);
            OnEnterTransition();

            // For keyboard-and-mouse players the cursor is warped to the panel's position,
            // converted to physical pixels by the screen scale, but only when the game window is
            // active and the player is local or play is offline.
            if (m_player.useKeyboard)
            {
                float scaleX = m_player.game.ScreenManager.virtualScreen.physicalScaleX;
                float scaleY = m_player.game.ScreenManager.virtualScreen.physicalScaleY;
                if (m_player.game.IsActive && (m_player.IsLocal() || !BlitNet.Online))
                {
                    m_player.inputMap.SetMousePos(new Vector2(this.AbsX * scaleX, this.AbsY * scaleY));
                }
            }
        }
        /// <summary>
        /// Starts the opening: plays the open sound, fades every fade-list object from 0 to 1 over
        /// 0.2 s after 0.1 s, slides the name 20 pixels in and grows the avatar from zero scale.
        /// Header and footer stay hidden until SlideInTransition.
        /// </summary>
        protected virtual void OnEnterTransition()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_skilltree_open", null, false, false);

            float delay = 0.1f;
            foreach (GameObj obj in m_fadeInObjs)
            {
                obj.Opacity = 0;
                Tween.To(obj, 0.2f, Tween.EaseNone, "delay", delay, "Opacity", 1);
            }

            m_playerNameText.Position = new Vector2(-40, -207);
            // Starts the name 20 pixels left of its resting X so the tween below brings it back to
            // -40.
            m_playerNameText.X -= LINE_LENGTH;
            Tween.By(m_playerNameText, 0.2f, Tween.EaseNone, "delay", delay, "X", 20);

            m_avatarSprite.Scale = Vector2.Zero;
            Tween.To(m_avatarSprite, 0.2f, Ease.Cubic.EaseIn, "delay", 0.1f, "ScaleX", 1, "ScaleY", 1);

            m_headerSprite.Visible = false;
            m_footerSprite.Visible = false;

            // SlideInTransition runs 0.1 s later by name through the tween system, so renaming
            // that method would break this call.
            Tween.RunFunction(delay, this, "SlideInTransition");

            m_discountAmountText.Visible = false;
            m_discountBG.Visible = false;
            m_discountStaple.Visible = false;
            m_discountTitleBG.Visible = false;
            m_discountTitleText.Visible = false;
            PlayerObj host = m_player.game.PlayerManager.hostPlayer;
            // The discount coupon only appears when the host player owns Shop_All and this is not
            // the treasury; otherwise it stays hidden from the lines above.
            if (!m_isTreasury && host != null && host.GetSkillLevel(SkillType.Shop_All) > 0)
            {
                PlayDiscountSlideIn();
            }
            // Plays the container's own animation once without looping.
            this.PlayAnimation(false, false);
        }
        /// <summary>
        /// Shows the coupon group and slides it up 300 pixels into place over 0.25 s after a 0.1 s
        /// delay.
        /// </summary>
        public void PlayDiscountSlideIn()
        {
            m_discountAmountText.Visible = true;
            m_discountBG.Visible = true;
            m_discountStaple.Visible = true;
            m_discountTitleBG.Visible = true;
            m_discountTitleText.Visible = true;

            // Stopping existing tweens first keeps a slide-out that is still running from fighting
            // this slide-in.
            Tween.StopAllContaining(m_discountAmountText, false);
            Tween.StopAllContaining(m_discountBG, false);
            Tween.StopAllContaining(m_discountStaple, false);
            Tween.StopAllContaining(m_discountTitleBG, false);
            Tween.StopAllContaining(m_discountTitleText, false);

            // Resets the resting layout from LoadContent, because a previous slide-out may have
            // left the pieces elsewhere.
            m_discountBG.Position = new Vector2(0, 230);
            m_discountTitleBG.Position = new Vector2(0, m_discountBG.Y - LINE_LENGTH);
            m_discountTitleText.Position = m_discountTitleBG.Position;
            m_discountStaple.Position = new Vector2(0 - m_discountTitleBG.Bounds.Width / 2 - 12, m_discountBG.Y - 33);
            m_discountAmountText.Position = m_discountBG.Position;
            m_discountAmountText.Y += 2;

            // Pushes every piece 300 pixels down so the relative -300 tweens end exactly at the
            // resting layout.
            m_discountAmountText.Y += 300;
            m_discountBG.Y += 300;
            m_discountStaple.Y += 300;
            m_discountTitleBG.Y += 300;
            m_discountTitleText.Y += 300;

            Tween.By(m_discountAmountText, 0.25f, Ease.Back.EaseOutSmall, "delay", 0.1f, "Y", -300);
            Tween.By(m_discountBG, 0.25f, Ease.Back.EaseOutSmall, "delay", 0.1f, "Y", -300);
            Tween.By(m_discountStaple, 0.25f, Ease.Back.EaseOutSmall, "delay", 0.1f, "Y", -300);
            Tween.By(m_discountTitleBG, 0.25f, Ease.Back.EaseOutSmall, "delay", 0.1f, "Y", -300);
            Tween.By(m_discountTitleText, 0.25f, Ease.Back.EaseOutSmall, "delay", 0.1f, "Y", -300);
        }
        /// <summary>
        /// Sends each coupon piece to a fixed, larger Y over 0.25 s. It uses absolute targets, not
        /// the relative +300 that the slide-in undoes.
        /// </summary>
        public void PlayDiscountSlideOut()
        {
            Tween.StopAllContaining(m_discountAmountText, false);
            Tween.StopAllContaining(m_discountBG, false);
            Tween.StopAllContaining(m_discountStaple, false);
            Tween.StopAllContaining(m_discountTitleBG, false);
            Tween.StopAllContaining(m_discountTitleText, false);

            Tween.To(m_discountAmountText, 0.25f, Ease.Back.EaseInSmall, "delay", 0f, "Y", 530);
            Tween.To(m_discountBG, 0.25f, Ease.Back.EaseInSmall, "delay", 0f, "Y", 510);
            Tween.To(m_discountStaple, 0.25f, Ease.Back.EaseInSmall, "delay", 0f, "Y", 510);
            Tween.To(m_discountTitleBG, 0.25f, Ease.Back.EaseInSmall, "delay", 0f, "Y", 497);
            Tween.To(m_discountTitleText, 0.25f, Ease.Back.EaseInSmall, "delay", 0f, "Y", 532);
        }
        /// <summary>
        /// Called by name from OnEnterTransition. It widens header and footer from a quarter width
        /// to full over 0.125 s and re-enables input right away, while the fades may still be
        /// running.
        /// </summary>
        public void SlideInTransition()
        {
            m_headerSprite.Visible = true;
            m_headerSprite.Scale = new Vector2(0.25f, 1);
            Tween.To(m_headerSprite, 0.125f, Tween.EaseNone, "ScaleX", 1);
            m_footerSprite.Visible = true;
            m_footerSprite.Scale = new Vector2(0.25f, 1);
            Tween.To(m_footerSprite, 0.125f, Tween.EaseNone, "ScaleX", 1);
            m_isTransitioning = false;
        }
        /// <summary>
        /// Starts closing. Any purchase popup is dismissed first, input is blocked, the fade list
        /// fades to 0, the name slides back 20 pixels, the avatar shrinks, header and footer
        /// narrow, and SlideOutTransition follows 0.1 s later.
        /// </summary>
        public virtual void OnExitTransition()
        {
            if (m_levelUpAnimPlaying)
            {
                RunSkillBoughtAnimationOut();
            }
            m_isTransitioning = true;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_skilltree_close", null, false, false);

            float delay = 0.1f;
            foreach (GameObj obj in m_fadeInObjs)
            {
                obj.Opacity = 1;
                Tween.To(obj, 0.2f, Tween.EaseNone, "Opacity", 0);
            }

            Tween.By(m_playerNameText, 0.2f, Tween.EaseNone, "X", -20);

            m_avatarSprite.Scale = Vector2.One;
            Tween.To(m_avatarSprite, 0.2f, Ease.Cubic.EaseIn, "ScaleX", 0, "ScaleY", 0);

            m_headerSprite.Visible = true;
            Tween.To(m_headerSprite, 0.125f, Tween.EaseNone, "ScaleX", 0.25f);
            m_footerSprite.Visible = true;
            Tween.To(m_footerSprite, 0.125f, Tween.EaseNone, "ScaleX", 0.25f);

            Tween.RunFunction(delay, this, "SlideOutTransition");

            PlayerObj host = m_player.game.PlayerManager.hostPlayer;
            // Mirrors the condition in OnEnterTransition, so the coupon only slides out when it
            // was shown.
            if (!m_isTreasury && host != null && host.GetSkillLevel(SkillType.Shop_All) > 0)
            {
                PlayDiscountSlideOut();
            }
        }
        /// <summary>
        /// Dismisses the purchase popup. It reports to Net.Master first, then fades each popup
        /// object over 0.15 s and hands it back to the camp's sprite or text manager when its tween
        /// ends. m_levelUpAnimPlaying stays true until SkillBoughtAnimationComplete fires, which
        /// blocks HandleInput for those 0.15 s.
        /// </summary>
        public virtual void RunSkillBoughtAnimationOut()
        {
            Net.Master.RunSkillBoughtAnimationOut((byte)m_player.playerIndex);

            m_levelUpAnimPlaying = true;
            m_levelUpWaitingInput = false;
            Camp_Base campTemp = m_player.game.ScreenManager.arenaScreen as Camp_Base;
            SpriteObjManager spriteManager = campTemp.spriteManager;
            TextObjManager textManager = campTemp.textManager;

            for (int i = 0; i < m_animationSpriteList.Count; i++)
            {
                GameObj gameObj = m_animationSpriteList[i];
                // Entry 0 is the shadow, which only fades; every other popup piece also drops 20
                // pixels as it fades.
                if (i == 0)
                {
                    Tween.By(gameObj, 0.15f, Tween.EaseNone, "Opacity", -1);
                }
                else
                {
                    Tween.By(gameObj, 0.15f, Tween.EaseNone, "Y", 20, "Opacity", -1);
                }

                // Each object must go back to the manager that created it: sprites to the sprite
                // manager's foreground set, everything else to the text manager.
                if (gameObj is BrawlerSpriteObj)
                {
                    Tween.AddEndHandlerToLastTween(spriteManager, "DestroyObj", SpriteEnum.SpriteFG, gameObj);
                }
                else
                {
                    Tween.AddEndHandlerToLastTween(textManager, "DestroyObj", TextEnum.Text, gameObj);
                }
            }
            Tween.RunFunction(0.15f, this, "SkillBoughtAnimationComplete");
            // The list is emptied at once; the tweens still hold the objects and destroy them when
            // they end.
            m_animationSpriteList.Clear();
        }

        /// <summary>
        /// Returns every popup object to its manager immediately, with no tween, and clears the
        /// playing flag. RunSkillBoughtAnimationIn calls it so a second purchase never stacks
        /// popups.
        /// </summary>
        protected void DestroyAllAnimationSprites()
        {
            m_levelUpAnimPlaying = false;
            Camp_Base campTemp = m_player.game.ScreenManager.arenaScreen as Camp_Base;
            SpriteObjManager spriteManager = campTemp.spriteManager;
            TextObjManager textManager = campTemp.textManager;

            foreach (GameObj gameObj in m_animationSpriteList)
            {
                if (gameObj is BrawlerSpriteObj)
                {
                    spriteManager.DestroyObj(SpriteEnum.SpriteFG, gameObj);
                }
                else
                {
                    textManager.DestroyObj(TextEnum.Text, gameObj);
                }
            }
            m_animationSpriteList.Clear();
        }

        /// <summary>
        /// Builds the purchase popup around the panel position. It draws a light beam, shadow,
        /// banner, halo, enlarged icon with sheen, skill name, description, amount line and 20 coin
        /// sprites, and 0.5 s later starts accepting the dismiss press. Everything except the beam
        /// and coins goes into m_animationSpriteList so RunSkillBoughtAnimationOut can remove it.
        /// </summary>
        public virtual void RunSkillBoughtAnimationIn()
        {
            // Reads the skill under the cursor, so m_selectedUpgradeIndex must still point at the
            // item just bought.
            int parentIndex = m_selectedUpgradeTree[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
            SkillData skillData = SkillEV.SkillData[parentIndex];
            DestroyAllAnimationSprites();
            m_levelUpAnimPlaying = true;
            m_levelUpWaitingInput = false;
            Camp_Base campTemp = m_player.game.ScreenManager.arenaScreen as Camp_Base;
            SpriteObjManager spriteManager = campTemp.spriteManager;
            TextObjManager textManager = campTemp.textManager;
            Vector2 animPosition = this.Position;

            // The beam is not added to the list: it rises 300 pixels, fades out from 0.15 s to 0.2
            // s, and destroys itself when its last tween ends.
            BrawlerSpriteObj lightObj = spriteManager.GetFGSprite("LevelUp_Beam");
            lightObj.Position = animPosition + new Vector2(0, 120);
            lightObj.disableAutoKill = true;
            lightObj.Opacity = 1;
            lightObj.forceDraw = true;
            Tween.By(lightObj, 0.2f, Tween.EaseNone, "Y", -300);
            Tween.To(lightObj, 0.05f, Tween.EaseNone, "delay", 0.15f, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(spriteManager, "DestroyObj", SpriteEnum.SpriteFG, lightObj);

            // Added first so it becomes entry 0, the piece RunSkillBoughtAnimationOut fades
            // without moving.
            BrawlerSpriteObj shadowObj = spriteManager.GetFGSprite("SkillTree_Shadow");
            shadowObj.Position = animPosition + new Vector2(0, -5);
            shadowObj.disableAutoKill = true;
            shadowObj.Opacity = 0;
            shadowObj.forceDraw = true;
            Tween.To(shadowObj, 0.15f, Tween.EaseNone, "Opacity", 0.9f);
            m_animationSpriteList.Add(shadowObj);

            BrawlerSpriteObj bulbObj = spriteManager.GetFGSprite("SkillTree_LevelUp_BG");
            bulbObj.Position = animPosition + new Vector2(0, -120);
            bulbObj.disableAutoKill = true;
            bulbObj.ScaleX = 0;
            bulbObj.forceDraw = true;
            m_animationSpriteList.Add(bulbObj);
            Tween.To(bulbObj, 0.25f, Ease.Back.EaseOut, "ScaleX", 1);

            // Tagged so RefreshTextObjs can reload its locale font size while the popup is open.
            BrawlerTextObj levelUpText = textManager.DrawText(bulbObj.Position, "LOC_ID_CAMP_LEVEL_UP2", 0, 1);
            levelUpText.Tag = "level up";
            levelUpText.ChangeFont("LoveYa35");
            levelUpText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_LEVEL_UP2_FONT_SIZE");
            levelUpText.forceDraw = true;
            levelUpText.TextureColor = new Color(84, 79, 66);
            levelUpText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            levelUpText.ScaleX = 0;
            m_animationSpriteList.Add(levelUpText);
            Tween.To(levelUpText, 0.25f, Ease.Back.EaseOut, "ScaleX", 1);

            // Kept in a field so Draw can spin it every frame; Draw drops the reference once the
            // manager deactivates it.
            m_rotationHalo = spriteManager.GetFGSprite("SkillTree_LevelUp_Halo");
            m_rotationHalo.disableAutoKill = true;
            m_rotationHalo.forceDraw = true;
            m_rotationHalo.Opacity = 0;
            m_rotationHalo.Position = animPosition + new Vector2(0, -45);
            Tween.To(m_rotationHalo, 0.25f, Tween.EaseNone, "Opacity", 0.3f);
            m_animationSpriteList.Add(m_rotationHalo);

            BrawlerSpriteObj iconBG = spriteManager.GetFGSprite("SkillTree_IconBG_Sprite");
            iconBG.Position = animPosition + new Vector2(0, -45);
            iconBG.Scale = new Vector2(2);
            iconBG.disableAutoKill = true;
            iconBG.Opacity = 0;
            iconBG.forceDraw = true;
            Tween.To(iconBG, 0.15f, Tween.EaseNone, "Opacity", 1);
            m_animationSpriteList.Add(iconBG);

            BrawlerSpriteObj upgradeIcon = spriteManager.GetFGSprite(skillData.iconName);
            upgradeIcon.Position = iconBG.Position;
            upgradeIcon.Scale = new Vector2(3.5f);
            upgradeIcon.disableAutoKill = true;
            upgradeIcon.forceDraw = true;
            upgradeIcon.Opacity = 0;
            Tween.To(upgradeIcon, 0.15f, Tween.EaseNone, "Opacity", 1);
            m_animationSpriteList.Add(upgradeIcon);

            BrawlerSpriteObj sheenObj = spriteManager.GetFGSprite("Icon_Sheen");
            sheenObj.AnimationSpeed = 0.0222222231f;
            sheenObj.Position = upgradeIcon.Position;
            sheenObj.Scale = new Vector2(3);
            sheenObj.forceDraw = true;
            sheenObj.PlayAnimation(true, false);
            m_animationSpriteList.Add(sheenObj);

            // Starts 20 pixels low and transparent, then rises and fades in over 0.25 s after 0.1
            // s.
            BrawlerTextObj skillNameText = textManager.DrawText(upgradeIcon.Position + new Vector2(0, 40), skillData.titleLocID, 0, 1);
            skillNameText.ChangeFont("LoveYa35");
            skillNameText.FontSize = 12;
            skillNameText.TextureColor = new Color(208, 87, 32);
            skillNameText.WordWrap = 170;
            skillNameText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            skillNameText.Opacity = 0;
            skillNameText.forceDraw = true;
            skillNameText.Y += LINE_LENGTH;
            Tween.By(skillNameText, 0.25f, Ease.Quad.EaseInOut, "delay", 0.1f, "Y", -20);
            Tween.To(skillNameText, 0.25f, Ease.Quad.EaseInOut, "delay", 0.1f, "Opacity", 1);
            m_animationSpriteList.Add(skillNameText);

            // The description is placed 85 pixels left of the centred name and 10 pixels above the
            // name's bottom edge. It follows 0.1 s after the name.
            PlayerActionTextObj skillDescripText = textManager.DrawPlayerText(new Vector2(skillNameText.X - 85, skillNameText.AbsBounds.Bottom - 10), skillData.descripLocID, 0, m_player, 1);
            skillDescripText.Tag = "skill description";
            skillDescripText.ChangeFont("LoveYa15");
            skillDescripText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_SKILLDETAILS_FONT_SIZE");
            skillDescripText.WordWrap = 170;
            skillDescripText.TextureColor = new Color(200, 187, 167);
            skillDescripText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
            skillDescripText.Opacity = 0;
            skillDescripText.forceDraw = true;
            skillDescripText.Y += LINE_LENGTH;
            Tween.By(skillDescripText, 0.25f, Ease.Quad.EaseInOut, "delay", 0.2f, "Y", -20);
            Tween.To(skillDescripText, 0.25f, Ease.Quad.EaseInOut, "delay", 0.2f, "Opacity", 1);
            m_animationSpriteList.Add(skillDescripText);

            // Shows the GetSkillAmount line for the bought skill, stacked just under the
            // description.
            BrawlerTextObj skillAmountText = textManager.DrawNonLocText(new Vector2(skillNameText.X, skillDescripText.AbsBounds.Bottom - 10), GetSkillAmount((SkillType)parentIndex), 0, 1);
            skillAmountText.ChangeFont("Banger35");
            skillAmountText.FontSize = 8;
            skillAmountText.WordWrap = 170;
            skillAmountText.TextureColor = new Color(200, 187, 167);
            skillAmountText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            skillAmountText.Opacity = 0;
            skillAmountText.forceDraw = true;
            skillAmountText.Y += LINE_LENGTH;
            Tween.By(skillAmountText, 0.25f, Ease.Quad.EaseInOut, "delay", 0.2f, "Y", -20);
            Tween.To(skillAmountText, 0.25f, Ease.Quad.EaseInOut, "delay", 0.2f, "Opacity", 1);
            m_animationSpriteList.Add(skillAmountText);

            // Coins are not listed either. Each one arcs out and fades between 0.35 s and 0.75 s,
            // and its fade tween's end handler destroys it.
            for (int i = 0; i < 20; i++)
            {
                BrawlerSpriteObj coinObj = spriteManager.GetFGSprite("Prop_Coin_Anim_Sprite");
                coinObj.isPixelSprite = true;
                coinObj.Scale = new Vector2(1.5f);
                coinObj.PlayAnimation(true, false);
                coinObj.forceDraw = true;
                // Horizontal reach is 10 to 80 pixels with a random sign; the vertical end point
                // is 30 to 80 pixels up. The separate RNG.get streams are only used for these
                // values.
                float posX = (cs.Blit.RNG.get(522).RandomPlusMinus() * cs.Blit.RNG.get(523).RandomFloat(10, 80));
                float posY = cs.Blit.RNG.get(524).RandomFloat(-30, -80);
                coinObj.Position = this.Position + new Vector2(0, -90);
                // Bezier with control point (x / 2, 2y) and end (x, y). Example: x = 40, y = -50
                // gives control (20, -100) and end (40, -50), a hop that peaks above where it
                // lands.
                Tween.BezierBy(coinObj, 0.75f, false, "delay", cs.Blit.RNG.get(525).RandomFloat(0.0f, 0.15f), new Vector2(posX / 2, posY * 2), new Vector2(posX, posY));
                Tween.To(coinObj, 0.2f, Tween.EaseNone, "delay", cs.Blit.RNG.get(526).RandomFloat(0.35f, 0.55f), "Opacity", 0);
                Tween.AddEndHandlerToLastTween(spriteManager, "DestroyObj", SpriteEnum.SpriteFG, coinObj);
            }

            // Input is ignored for the first 0.5 s so the popup cannot be dismissed before it has
            // finished appearing.
            Tween.RunFunction(0.5f, this, "SkillBoughtAnimationInComplete");
        }
        /// <summary>
        /// Tween callback; from now on HandleInput treats Confirm, Cancel or a local left click as
        /// dismissing the popup.
        /// </summary>
        public void SkillBoughtAnimationInComplete()
        {
            m_levelUpWaitingInput = true;
        }
        /// <summary>
        /// Tween callback ending the dismiss; HandleInput resumes normal handling on the next call.
        /// </summary>
        public void SkillBoughtAnimationComplete()
        {
            m_levelUpAnimPlaying = false;
        }
        /// <summary>
        /// Called by name 0.1 s into the closing. It hides header and footer, then plays the
        /// container animation and runs CloseSkillTree when it ends.
        /// </summary>
        public void SlideOutTransition()
        {
            m_headerSprite.Visible = false;
            m_footerSprite.Visible = false;
            PlayAnimationThenFunction(this.TotalFrames, 1, this, "CloseSkillTree");
        }
        /// <summary>
        /// Binds the panel to a player and class by picking the class's upgrade table, starting HP
        /// skill and the avatar and nameplate sprite names. It only sets data; OnEnter or SwapMenu
        /// must follow to rebuild the grid.
        /// </summary>
        public virtual void SetPlayer(PlayerObj player, ClassType classType)
        {
            m_player = player;
            string title = "Engineer";
            m_classType = classType;
            // An unmatched class keeps "Engineer" art but leaves the previous tree and starting
            // skill in place.
            switch (classType)
            {
                case ClassType.Engineer:
                    title = "Engineer";
                    m_selectedUpgradeTree = SkillEV.EngineerUpgradeTree;
                    m_startingUpgradeType = SkillType.HP_Eng;
                    break;
                case ClassType.Fighter:
                    title = "Fighter";
                    m_selectedUpgradeTree = SkillEV.FighterUpgradeTree;
                    m_startingUpgradeType = SkillType.HP_Fight;
                    break;
                case ClassType.Sniper:
                    title = "Sniper";
                    m_selectedUpgradeTree = SkillEV.SniperUpgradeTree;
                    m_startingUpgradeType = SkillType.HP_Snp;
                    break;
                case ClassType.Tank:
                    title = "Tank";
                    m_selectedUpgradeTree = SkillEV.TankUpgradeTree;
                    m_startingUpgradeType = SkillType.HP_Tank;
                    break;
            }
            // Sprite names are assembled from the title, for example "SkillTree_Tank_Avatar" and
            // "SkillTree_Tank_NamePlate".
            m_avatarSprite.ChangeSprite("SkillTree_" + title + "_Avatar");
            m_headerSprite.ChangeSprite("SkillTree_" + title + "_NamePlate");

            m_playerNameText.Text = player.playerName;
            m_lvlText.Text = player.GetClassLevel(m_classType).ToString();
        }
        /// <summary>
        /// Creates one icon per skill cell at (column * 18, row * 18). It records the starting
        /// skill's cell as the selection, then shifts everything so the starting icon lands on the
        /// panel position plus m_startingIconPos. Icons are created hidden at opacity 0;
        /// UpdateIconStates decides what shows.
        /// </summary>
        public virtual void CreateUpgradeTree()
        {
            m_availableBoxIndex = 0;
            Vector2 startingIconPos = this.Position + m_startingIconPos;
            Vector2 startingIconOffset = Vector2.Zero;
            float boxDisX = BOX_DISTANCE_X;
            float boxDisY = BOX_DISTANCE_Y;

            int[,] upgradeTreeRef = m_selectedUpgradeTree;
            for (int i = 0; i < upgradeTreeRef.GetLength(0); i++)
            {
                for (int j = 0; j < upgradeTreeRef.GetLength(1); j++)
                {
                    int num = upgradeTreeRef[i, j];
                    if (num > 1) // not == 0 and != 1 so no empty spaces or linkers
                    {
                        SkillData skillData = SkillEV.SkillData[num];
                        // Example: row 3, column 6 sits at (108, 54) before the shift.
                        Vector2 position = new Vector2(j * boxDisX, i * boxDisY);
                        ClickableSpriteObj spriteObj = m_spriteArray[i, j];
                        // After ClearArrays every slot is null, so a fresh icon is built on each
                        // rebuild.
                        if (spriteObj == null) spriteObj = new ClickableSpriteObj(m_player.game, "");
                        spriteObj.forceDraw = true;
                        string iconName = skillData.iconName;
                        spriteObj.ChangeSprite(iconName);
                        // Outside the treasury, icons start on their "Empty" frame;
                        // SetUpgradeSprite switches frames later.
                        if (!m_isTreasury) spriteObj.GoToFrame(spriteObj.GetFrameFromLabel("Empty"));
                        spriteObj.Scale = new Vector2(2, 2);
                        // Special skills lose rigidBody; Draw paints their icon background in the
                        // class colour instead of grey.
                        if (SkillEV.SpecialSkillTypes.Contains((SkillType)num))
                        {
                            spriteObj.rigidBody = false;
                        }
                        spriteObj.Opacity = 0;
                        spriteObj.Visible = false;
                        spriteObj.Position = position;
                        m_spriteArray[i, j] = spriteObj;
                        m_availableBoxIndex++;
                        // Icons join the fade list so the open and close fades reach them.
                        m_fadeInObjs.Add(spriteObj);

                        // The starting skill becomes both the initial selection and the anchor for
                        // the shift below.
                        if (num == (int)m_startingUpgradeType)
                        {
                            m_selectedUpgradeIndex = new Vector2(i, j);
                            startingIconOffset = position;
                        }
                    }
                }
            }

            // Example: the starting skill at row 8, column 6 has offset (108, 144); every icon
            // moves by panel position + m_startingIconPos - (108, 144), which puts the starting
            // icon exactly on the anchor.
            MoveAllObjects(startingIconPos - startingIconOffset, true);
            // No fade-in on a rebuild; only ConfirmTree passes true.
            UpdateIconStates(false);
        }
        /// <summary>
        /// Assigns a state to every skill cell and updates its icon, then rebuilds the connectors.
        /// With animate true, icons whose visibility changed fade to full opacity over 0.35 s,
        /// which is how newly reachable skills appear after a purchase.
        /// </summary>
        protected virtual void UpdateIconStates(bool animate)
        {
            // Read without a null check below, so a host player must exist whenever this runs.
            PlayerObj host = m_player.game.PlayerManager.hostPlayer;

            int[,] upgradeTreeRef = m_selectedUpgradeTree;
            int classLevel = m_player.GetClassLevel(m_classType);
            for (int i = 0; i < upgradeTreeRef.GetLength(0); i++)
            {
                for (int j = 0; j < upgradeTreeRef.GetLength(1); j++)
                {
                    int num = upgradeTreeRef[i, j];
                    if (num > 1) // not == 0 and != 1 so no empty spaces or linkers
                    {
                        SkillData skillData = SkillEV.SkillData[num];
                        SpriteObj spriteObj = m_spriteArray[i, j];

                        int skillLevel = m_player.GetSkillLevel((SkillType)num);
                        int maxLvl = skillData.maxLevel;

                        // Once the host owns Base_Skills_All, caps rise: a max of 14 becomes 20
                        // and a max of 3 becomes 6; other caps are unchanged.
                        // UpdateSkillDescription, ConfirmTree and RefreshTextObjs repeat this
                        // rule.
                        if (host.GetSkillLevel(SkillType.Base_Skills_All) > 0)
                        {
                            if (maxLvl == 14)
                            {
                                maxLvl += 6;
                            }
                            else if (maxLvl == 3)
                            {
                                maxLvl += 3;
                            }
                        }

                        // States are chosen in order: level at or above the cap is Maxxed, any
                        // positive level is Unlocked, and only untouched skills go through the
                        // neighbour test below.
                        if (skillLevel >= maxLvl)
                        {
                            m_stateArray[i, j] = SkillUpgradeState.Maxxed;
                        }
                        else if (skillLevel > 0)
                        {
                            m_stateArray[i, j] = SkillUpgradeState.Unlocked;
                        }
                        else
                        {
                            bool hasHorizontal = false;

                            // The treasury skips the neighbour test, so an unbought treasury item
                            // ends up Invisible, or TrophyNotFound when its level is negative.
                            if (!m_isTreasury)
                            {
                                if (j > 1)
                                {
                                    int horizPrev = upgradeTreeRef[i, j - 2];
                                    int horizPrevLinker = upgradeTreeRef[i, j - 1];
                                    bool prevLinker = (horizPrevLinker == 1);
                                    int levelPrev = m_player.GetSkillLevel((SkillType)horizPrev);

                                    if (levelPrev > 0)
                                    {
                                        if (prevLinker)
                                        {
                                            hasHorizontal = true;
                                        }
                                    }
                                }
                                // Same neighbour rule as IsSkillLocked: a bought skill two cells
                                // away with a 1 in the cell between. The bounds keep the reads
                                // inside the 17 by 14 table.
                                if (j < 12)
                                {
                                    int horizNext = upgradeTreeRef[i, j + 2];
                                    int horizNextLinker = upgradeTreeRef[i, j + 1];
                                    bool nextLinker = horizNextLinker == 1;
                                    int levelNext = m_player.GetSkillLevel((SkillType)horizNext);

                                    if (levelNext > 0)
                                    {
                                        if (nextLinker)
                                        {
                                            hasHorizontal = true;
                                        }
                                    }
                                }
                                if (i > 1)
                                {
                                    int vertPrev = upgradeTreeRef[i - 2, j];
                                    int vertPrevLinker = upgradeTreeRef[i - 1, j];
                                    bool prevLinker = vertPrevLinker == 1;
                                    int levelPrev = m_player.GetSkillLevel((SkillType)vertPrev);

                                    if (levelPrev > 0)
                                    {
                                        if (prevLinker)
                                        {
                                            hasHorizontal = true;
                                        }
                                    }
                                }
                                if (i < 15)
                                {
                                    int vertNext = upgradeTreeRef[i + 2, j];
                                    int vertNextLinker = upgradeTreeRef[i + 1, j];
                                    bool nextLinker = vertNextLinker == 1;
                                    int levelNext = m_player.GetSkillLevel((SkillType)vertNext);

                                    if (levelNext > 0)
                                    {
                                        if (nextLinker)
                                        {
                                            hasHorizontal = true;
                                        }
                                    }
                                }
                            }

                            // A linked neighbour makes the skill show, as UnlockedNoPts when the
                            // class level is high enough and as Locked with its required level
                            // drawn over it otherwise.
                            if (hasHorizontal)
                            {
                                if (classLevel >= skillData.minNeededToUnlock)
                                {
                                    m_stateArray[i, j] = SkillUpgradeState.UnlockedNoPts;
                                }
                                else
                                {
                                    m_stateArray[i, j] = SkillUpgradeState.Locked;
                                }
                            }
                            else
                            {
                                // A negative level marks an item that has not been found; it stays
                                // hidden, and the description shows the missing-treasure text.
                                if (skillLevel < 0)
                                {
                                    m_stateArray[i, j] = SkillUpgradeState.TrophyNotFound;
                                }
                                else
                                {
                                    m_stateArray[i, j] = SkillUpgradeState.Invisible;
                                }
                            }

                            // Outside the treasury the starting HP skill is shown filled even at
                            // level 0, so the tree always has an entry point.
                            if ((SkillType)num == m_startingUpgradeType && !m_isTreasury)
                            {
                                m_stateArray[i, j] = SkillUpgradeState.Unlocked;
                            }
                        }

                        SkillUpgradeState state = m_stateArray[i, j];
                        // Visibility is sampled before and after so only icons that actually
                        // changed get the fade.
                        bool isVis = spriteObj.Visible;
                        SetUpgradeSprite(spriteObj, state, (SkillType)num);

                        if (isVis != spriteObj.Visible)
                        {
                            if (animate)
                            {
                                spriteObj.Opacity = 0;
                                Tween.To(spriteObj, 0.35f, Ease.Quad.EaseOut, "Opacity", 1);
                            }
                        }
                    }
                }
            }
            // Connectors depend on the states just written, so they have to be rebuilt after the
            // loop.
            UpdateLinkerStates();
        }
        /// <summary>
        /// Maps a state to an icon frame by label: Locked, Empty, Filled or Maxed. The frame labels
        /// must exist on every skill icon sprite.
        /// </summary>
        protected virtual void SetUpgradeSprite(SpriteObj upgradeSprite, SkillUpgradeState upgradeState, SkillType skillType)
        {
            switch (upgradeState)
            {
                case SkillUpgradeState.Locked:
                    upgradeSprite.Opacity = 1;
                    upgradeSprite.Visible = true;
                    upgradeSprite.GoToFrame(upgradeSprite.GetFrameFromLabel("Locked"));
                    break;
                case SkillUpgradeState.UnlockedNoPts:
                    upgradeSprite.Opacity = 1;
                    upgradeSprite.Visible = true;
                    upgradeSprite.GoToFrame(upgradeSprite.GetFrameFromLabel("Empty"));
                    break;
                case SkillUpgradeState.Unlocked:
                    upgradeSprite.Opacity = 1;
                    upgradeSprite.Visible = true;
                    upgradeSprite.GoToFrame(upgradeSprite.GetFrameFromLabel("Filled"));
                    break;
                case SkillUpgradeState.Maxxed:
                    upgradeSprite.Opacity = 1;
                    upgradeSprite.Visible = true;
                    upgradeSprite.GoToFrame(upgradeSprite.GetFrameFromLabel("Maxed"));
                    break;
                // Invisible and TrophyNotFound both hide the icon completely.
                default:
                    upgradeSprite.Opacity = 0;
                    upgradeSprite.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the connector rectangles. A connector cell gets a horizontal bar only when the
        /// skill cells directly left and right are both shown (state Locked or higher), and a
        /// vertical bar when the cells above and below both are. One cell can produce both bars.
        /// </summary>
        private void UpdateLinkerStates()
        {
            m_linkerList.Clear();

            int[,] upgradeTreeRef = m_selectedUpgradeTree;
            m_player.GetClassLevel(m_classType);
            float boxDisX = BOX_DISTANCE_X;
            float boxDisY = BOX_DISTANCE_Y;
            float width = LINE_LENGTH;
            float height = LINE_THICKNESS;
            for (int i = 0; i < upgradeTreeRef.GetLength(0); i++)
            {
                for (int j = 0; j < upgradeTreeRef.GetLength(1); j++)
                {
                    int num = upgradeTreeRef[i, j];
                    if (num == 1)
                    {
                        byte horizontal = 0;
                        byte vertical = 0;
                        if (j > 0)
                        {
                            int horizPrevL = upgradeTreeRef[i, j - 1];
                            SkillUpgradeState prevLinkerState = m_stateArray[i, j - 1];
                            // Counts a side only when it is a skill cell whose state is above
                            // Invisible, which excludes hidden and not-found items.
                            if (horizPrevL > 1 && (int)prevLinkerState > 0)
                            {
                                horizontal++;
                            }
                        }
                        if (j < 13)
                        {
                            int horizNextL = upgradeTreeRef[i, j + 1];
                            SkillUpgradeState nextLinkerState = m_stateArray[i, j + 1];
                            if (horizNextL > 1 && (int)nextLinkerState > 0)
                            {
                                horizontal++;
                            }
                        }
                        if (i > 0)
                        {
                            int vertPrevL = upgradeTreeRef[i - 1, j];
                            SkillUpgradeState prevLinkerState = m_stateArray[i - 1, j];
                            if (vertPrevL > 1 && (int)prevLinkerState > 0)
                            {
                                vertical++;
                            }
                        }
                        if (i < 16)
                        {
                            int vertNextL = upgradeTreeRef[i + 1, j];
                            SkillUpgradeState nextLinkerState = m_stateArray[i + 1, j];
                            if (vertNextL > 1 && (int)nextLinkerState > 0)
                            {
                                vertical++;
                            }
                        }

                        // Horizontal bar centred on the connector cell. Example: row 4, column 5
                        // gives x = 90 - 10 = 80 and y = 72 - 1 = 71, a 20 by 2 rectangle, before
                        // the movement offset.
                        if (horizontal == 2)
                        {
                            CDGRect linkerBounds = new CDGRect((j * boxDisX) - (width / 2), (i * boxDisY) - (height / 2), width, height);
                            // Adds the accumulated icon shift so the bar lines up with icons that
                            // MoveAllObjects has already moved.
                            linkerBounds.X += m_totalMovement.X;
                            linkerBounds.Y += m_totalMovement.Y;
                            m_linkerList.Add(linkerBounds);
                        }
                        if (vertical == 2)
                        {
                            // Vertical bars swap width and height: 2 wide and 20 tall, centred the
                            // same way.
                            CDGRect linkerBounds = new CDGRect((j * boxDisX) - (height / 2), (i * boxDisY) - (width / 2), height, width);
                            linkerBounds.X += m_totalMovement.X;
                            linkerBounds.Y += m_totalMovement.Y;
                            m_linkerList.Add(linkerBounds);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shifts every icon and connector by movementAmt and adds it to m_totalMovement. With
        /// moveHorizontal false only the selection frame takes the X part; the icons, connectors
        /// and total move vertically only.
        /// </summary>
        public void MoveAllObjects(Vector2 movementAmt, bool moveHorizontal)
        {
            if (!moveHorizontal)
            {
                float movementX = movementAmt.X;
                m_selectedBoxSprite.X += movementX;
                movementAmt.X = 0;
            }

            // Accumulated after any X is dropped, so the total always matches what the icons
            // actually moved.
            m_totalMovement += movementAmt;
            ClickableSpriteObj[,] tempArray = m_spriteArray;
            int upperBound = tempArray.GetUpperBound(0) + 1;
            int upperBound2 = tempArray.GetUpperBound(1) + 1;
            for (int x = tempArray.GetLowerBound(0); x < upperBound; x++)
            {
                for (int y = tempArray.GetLowerBound(1); y < upperBound2; y++)
                {
                    SpriteObj spObj = tempArray[x, y];
                    if (spObj != null)
                    {
                        spObj.Position += movementAmt;
                    }
                }
            }

            // CDGRect is reassigned after editing, since the code treats each list entry as a
            // value copied out of the list.
            for (int a = 0; a < m_linkerList.Count; a++)
            {
                CDGRect rect = m_linkerList[a];
                rect.X += movementAmt.X;
                rect.Y += movementAmt.Y;
                m_linkerList[a] = rect;
            }
        }

        /// <summary>
        /// Points the cursor at the cell holding upgradeType, then plays the change sound and
        /// refreshes the frame and description. If the type appears more than once the last cell
        /// scanned wins; if it is absent the cursor stays put.
        /// </summary>
        protected void UpdateUpgradeTree(CursorDirection cursorDirection, SkillType upgradeType)
        {
            for (int i = 0; i < m_selectedUpgradeTree.GetLength(0); i++)
            {
                for (int j = 0; j < m_selectedUpgradeTree.GetLength(1); j++)
                {
                    int num = m_selectedUpgradeTree[i, j];
                    if (upgradeType == (SkillType)num)
                    {
                        m_selectedUpgradeIndex = new Vector2(i, j);
                    }
                }
            }

            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_change_select", null, false, false);
            UpdateSelectionBoxPos();
            UpdateSelectionBoxPos();
            UpdateSkillDescription();
        }
        /// <summary>
        /// Moves the selection frame onto the selected icon and puts the level text 12 pixels below
        /// it. The selected cell must hold an icon, since its position is read without a null
        /// check.
        /// </summary>
        public void UpdateSelectionBoxPos()
        {
            SpriteObj spriteObj = m_spriteArray[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
            m_selectedBoxSprite.Position = spriteObj.Position;

            // In the treasury the frame copies the icon's scale and switches to an
            // "_Select_Sprite" variant when one exists. For example "Foo_Sprite" becomes
            // "Foo_Select_Sprite"; otherwise it falls back to the generic frame.
            if (m_isTreasury)
            {
                m_selectedBoxSprite.Scale = spriteObj.Scale;
                string spriteName = spriteObj.spriteName;
                spriteName = spriteName.Replace("_Sprite", "_Select_Sprite");
                if (SpriteLibrary.HasSprite(spriteName))
                {
                    m_selectedBoxSprite.ChangeSprite(spriteName);
                }
                else
                {
                    m_selectedBoxSprite.ChangeSprite("SkillTree_IconSelected_Sprite");
                }
            }

            m_currentLevelText.Position = m_selectedBoxSprite.Position;
            m_currentLevelText.Y += 12;
        }
        /// <summary>
        /// Shows the player's gold as "&lt;amount&gt; G"; does nothing before SetPlayer.
        /// </summary>
        public void UpdateGoldText()
        {
            if (m_player != null)
            {
                m_goldText.Text = m_player.goldCollected.ToString() + " G";
            }
        }
        /// <summary>
        /// Shows the current class's intelligence, strength and max health, each truncated to an
        /// int.
        /// </summary>
        public void UpdateStats()
        {
            if (m_player != null)
            {
                PlayerClassObj playerClass = m_player.GetClass(m_classType);

                m_techText.Text = ((int)playerClass.Intelligence).ToString();
                m_strText.Text = ((int)playerClass.Strength).ToString();
                m_hpText.Text = ((int)playerClass.MaxHealth).ToString();
            }
        }
        /// <summary>
        /// Writes the class level; with animate set, the text pops to 1.5 scale and shrinks back
        /// over 0.1 s.
        /// </summary>
        public void UpdateLevelText(bool animate)
        {
            if (m_player != null)
            {
                int lvl = m_player.GetClassLevel(m_classType);
                m_lvlText.Text = lvl.ToString();

                if (animate)
                {
                    Tween.StopAllContaining(m_lvlText, false);
                    m_lvlText.Scale = new Vector2(1.5f);
                    Tween.To(m_lvlText, 0.1f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
                }
            }
        }
        /// <summary>
        /// Fills the right-hand panel for the selected cell: name, flavour, description, level
        /// "x/y", cost and coupon amount. Visible-enough states get the full text; Locked and
        /// hidden cells get the lock or missing text. Cost and coupon use the shared price formula,
        /// which ConfirmTree uses to charge.
        /// </summary>
        public void UpdateSkillDescription()
        {
            m_costAmountText.Visible = false;
            m_costText.Visible = false;

            int num = m_selectedUpgradeTree[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
            SkillData skillData = SkillEV.SkillData[num];

            int skillLevel = m_player.GetSkillLevel((SkillType)num);
            int maxLvl = skillData.maxLevel;
            // Dereferenced without a check just below, so a host player must exist.
            PlayerObj host = m_player.game.PlayerManager.hostPlayer;

            if (host.GetSkillLevel(SkillType.Base_Skills_All) > 0)
            {
                if (maxLvl == 14)
                {
                    maxLvl += 6;
                }
                else if (maxLvl == 3)
                {
                    maxLvl += 3;
                }
            }

            SkillUpgradeState state = m_stateArray[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
            // The treasury shows details for every state except TrophyNotFound; the shop shows
            // them only for UnlockedNoPts, Unlocked and Maxxed.
            if ((m_isTreasury && (int)state > -1) || (!m_isTreasury && (int)state > 1))
            {
                // Price labels are hidden for treasury items and for maxed skills.
                if (!m_isTreasury && state != SkillUpgradeState.Maxxed)
                {
                    m_costAmountText.Visible = true;
                    m_costText.Visible = true;
                }

                m_currentLevelText.Visible = true;
                m_currentLevelText.Text = skillLevel + "/" + maxLvl;
                m_skillDescripText.player = m_player;

                float amt = m_player.GetSkillAmount((SkillType)num);
                float mod = skillData.modPerLvl;
                int level = m_player.GetSkillLevel((SkillType)num);

                // Price = base cost + 115 * class level + discount + costAppreciation * level +
                // scalingAppreciation * level squared. Example: base 500, class level 3, 10 total
                // skill levels, costAppreciation 20, scalingAppreciation 5, level 2: 500 + 345 -
                // 270 + 40 + 20 = 635.
                int totalSkillLvl = m_player.GetTotalSkillLevel();
                int maxAppreciation = -120;
                // A negative total skill level turns the discount off completely, since both terms
                // become 0.
                if (totalSkillLvl < 0)
                {
                    maxAppreciation = 0;
                    totalSkillLvl = 0;
                }

                // The discount grows 15 per owned skill level on top of a flat -120. Example: 10
                // levels gives -270.
                int appreciationAmt = -15 * totalSkillLvl + maxAppreciation;
                // This factor uses the player's current class level, which can differ from
                // m_classType's level while browsing another class.
                int playerLevelFactor = (int)(115 * m_player.GetClassLevel(m_player.currentClassType));
                int costAppreciation = skillData.costAppreciation * level;

                // Caps the discount at -4000, reached from 259 total levels (-15 * 259 - 120 =
                // -4005).
                if (appreciationAmt < -4000)
                {
                    appreciationAmt = -4000;
                }

                // Shopping discount
                if (host != null && host.GetSkillLevel(SkillType.Shop_All) < 1)
                {
                    // Without Shop_All on the host no discount applies, so the example above would
                    // cost 905 instead of 635.
                    appreciationAmt = 0;
                }

                int scalingAmt = skillData.scalingAppreciation * level * level;

                int cost = skillData.cost + playerLevelFactor + appreciationAmt + costAppreciation + scalingAmt;
                // Treasury items ignore the class level, the discount and the scaling term: base
                // cost plus costAppreciation per level.
                if (m_isTreasury)
                {
                    cost = skillData.cost + costAppreciation;
                }
                // A large discount can push the sum below zero, so the price is clamped to 0.
                if (cost < 0)
                {
                    cost = 0;
                }

                // The coupon shows the raw discount, for example "-270 g", even when the price
                // itself was clamped.
                m_discountAmountText.Text = appreciationAmt + " g";
                m_costAmountText.Text = cost + " g";
                // Multipliers are shown as percentages, matching how GetSkillAmount presents them.
                if (skillData.isMultiplier)
                {
                    amt *= 100;
                    mod *= 100;
                }
                // Simplified Chinese swaps these two texts to the Banger35 font, bypassing the
                // language font selection.
                if (LocaleBuilder.languageType == LanguageType.Chinese_Simp)
                {
                    m_currentLevelText.ChangeFontIgnoreLanguage("Banger35");
                    m_costAmountText.ChangeFontIgnoreLanguage("Banger35");
                }
                // At the cap, the level and cost texts switch to the localized max strings, except
                // in Simplified Chinese, which keeps the numeric "x/y" text.
                if (skillLevel == maxLvl && LocaleBuilder.languageType != LanguageType.Chinese_Simp)
                {
                    m_currentLevelText.Text = LocaleBuilder.getString("LOC_ID_UPGRADE_MAX", m_currentLevelText);
                    m_costAmountText.Text = LocaleBuilder.getString("LOC_ID_UPGRADE_MAXED", m_costAmountText);
                }
                m_skillFlavourText.Text = LocaleBuilder.getString(skillData.flavourLocID, m_skillFlavourText);
                // In the treasury, non-host players only get the real description for maxed items;
                // otherwise they get the host-only notice below.
                if (!m_isTreasury || (m_isTreasury && ((int)state > 3 || m_player.isHost)))
                {
                    // The host sees a purchase warning for treasury items that are not yet
                    // Unlocked.
                    if ((int)state < 3 && m_isTreasury)
                    {
                        m_skillDescripText.Text = LocaleBuilder.getString("LOC_ID_CAMP_TREASURE_PURCHASE_WARNING", m_skillDescripText);
                    }
                    else if (num == (int)SkillType.Crystal_All)
                    {
                        // The crystal skill's description takes the host's crystal shard count as
                        // its only format argument.
                        int crystalShards = host.GetNumCrystalShards();
                        m_skillDescripText.Text = string.Format(LocaleBuilder.getString(skillData.descripLocID, m_skillDescripText), crystalShards);
                    }
                    else
                    {
                        // Other descriptions take the current amount and the per-level change as
                        // format arguments {0} and {1}.
                        m_skillDescripText.Text = string.Format(LocaleBuilder.getString(skillData.descripLocID, m_skillDescripText), amt, mod);
                    }
                }
                else
                {
                    m_skillDescripText.Text = LocaleBuilder.getString("LOC_ID_CAMP_ONLY_HOST", m_skillDescripText);
                }
            }
            else
            {
                // Hidden, not-found and Locked cells hide the level text and clear the flavour; a
                // Locked cell's description states its required class level.
                int minNeeded = skillData.minNeededToUnlock;
                m_player.GetClassLevel(m_classType);
                int needed = minNeeded;
                m_currentLevelText.Visible = false;
                if (state == SkillUpgradeState.TrophyNotFound)
                {
                    m_skillDescripText.Text = LocaleBuilder.getString("LOC_ID_CAMP_TREASURE_MISSING", m_skillDescripText);
                }
                else
                {
                    m_skillDescripText.Text = string.Format(LocaleBuilder.getString("LOC_ID_CAMP_LOCKED", m_skillDescripText), needed);
                }
                m_skillFlavourText.Text = "";
            }

            // Not-found treasure hides its name behind "?????".
            if (state == SkillUpgradeState.TrophyNotFound)
            {
                m_skillNameText.Text = "?????";
            }
            else
            {
                m_skillNameText.Text = LocaleBuilder.getString(skillData.titleLocID, m_skillNameText);
            }
            // Lays the description out 8 pixels below the flavour's actual height, which changes
            // with each skill's text.
            m_skillDescripText.Y = m_skillFlavourText.Y + m_skillFlavourText.Bounds.Height + 8;
        }

        /// <summary>
        /// Per-frame input. A waiting purchase popup takes precedence, then the popup and
        /// transitions block everything. After that, mouse hover and directional keys move the
        /// cursor, Confirm or a click on the highlighted icon buys, Cancel closes, and in
        /// single-player shop mode SwapPlayerClass changes class.
        /// </summary>
        public virtual void HandleInput()
        {
            // A dismiss press falls through to the check below: RunSkillBoughtAnimationOut leaves
            // m_levelUpAnimPlaying true, so that same press cannot also buy or close.
            if (m_levelUpAnimPlaying && m_levelUpWaitingInput)
            {
                if (m_player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) ||
                    m_player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) ||
                    (m_player.useKeyboard && m_player.IsLocal() && m_player.game.InputManager.MouseLeftJustPressed()))
                {
                    this.RunSkillBoughtAnimationOut();
                }
                else
                {
                    return;
                }
            }

            if (m_levelUpAnimPlaying)
            {
                return;
            }

            if (m_isTransitioning)
            {
                return;
            }

            Vector2 prevVector = m_selectedUpgradeIndex;
            CursorDirection direction = CursorDirection.None;
            // Mouse handling runs before the keys and can already change the selection through
            // SelectTree.
            if (m_player.useKeyboard)
            {
                HandleMouseInput();
            }
            // Only the first matching direction is used per frame; Up wins over Down, Down over
            // Left, Left over Right.
            if (m_player.inputMap.JustPressed(PlayerAction.Menu_Up, BrawlerMap.Locking.LOCK_IGNORE) || m_player.inputMap.JustPressed(PlayerAction.Menu_AltUp, BrawlerMap.Locking.LOCK_IGNORE))
            {
                direction = CursorDirection.Up;
            }
            else if (m_player.inputMap.JustPressed(PlayerAction.Menu_Down, BrawlerMap.Locking.LOCK_IGNORE) || m_player.inputMap.JustPressed(PlayerAction.Menu_AltDown, BrawlerMap.Locking.LOCK_IGNORE))
            {
                direction = CursorDirection.Down;
            }
            else if (m_player.inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || m_player.inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                direction = CursorDirection.Left;
            }
            else if (m_player.inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || m_player.inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
            {
                direction = CursorDirection.Right;
            }

            if (direction != CursorDirection.None)
            {
                // The walk ends on the first skill cell in that direction, or at the grid edge
                // when there is none.
                Vector2 newVector = KeepCheckingInDirection(direction);
                SkillUpgradeState upgradeState = m_stateArray[(int)newVector.X, (int)newVector.Y];
                SkillType upgradeType = (SkillType)m_selectedUpgradeTree[(int)newVector.X, (int)newVector.Y];

                bool flag = false;
                // A move is accepted only onto a skill cell that is shown as Locked or higher (any
                // state in the treasury) and differs from the current one; otherwise the cursor
                // stays where it was.
                if ((int)upgradeType > 1)
                {
                    if ((int)upgradeState >= 1 || m_isTreasury)
                    {
                        if (newVector != m_selectedUpgradeIndex)
                        {
                            flag = true;
                        }
                    }
                }

                if (flag)
                {
                    m_selectedUpgradeIndex = newVector;
                    // Direction and skill go out as bytes, so SkillType values must fit in a byte
                    // for this call.
                    SelectTree((byte)direction, (byte)upgradeType);
                }
                else
                {
                    m_selectedUpgradeIndex = prevVector;
                }
            }

            ClickableSpriteObj cursorBox = m_spriteArray[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
            // Mouse buying also requires the click to land on the icon HandleMouseInput has
            // highlighted.
            if (m_player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) || (m_player.inputMap.useKeyboard && m_player.IsLocal() && m_player.game.InputManager.MouseLeftJustPressed() && cursorBox != null && cursorBox.highlighted))
            {
                ConfirmTree();
            }
            if (m_player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE))
            {
                CloseTree();
            }

            // swapLeft is always false on this path, so a swap here always slides the panel to the
            // right first.
            if (!m_isTreasury && m_player.game.PlayerManager.isSinglePlayer)
            {
                bool swapLeft = false;
                if (m_player.inputMap.JustPressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    SwapTree(swapLeft);
                }
            }
        }
        /// <summary>
        /// Sends the selection to Net.Master with the player index, then applies it locally.
        /// </summary>
        public void SelectTree(byte cursorDir, byte skill)
        {
            Net.Master.SelectTree((byte)m_player.playerIndex, cursorDir, skill);
            UpdateUpgradeTree((CursorDirection)cursorDir, (SkillType)skill);
        }
        /// <summary>
        /// Tries to buy one level of the selected skill after reporting to Net.Master.
        /// Non-purchasable states play the fail sound; a maxed or unaffordable skill plays
        /// PlayCannotBuyAnimation. A successful buy raises the level, charges gold, refreshes every
        /// display and camp hook, saves and starts the popup.
        /// </summary>
        public void ConfirmTree()
        {
            Net.Master.ConfirmTree((byte)m_player.playerIndex);

            SkillUpgradeState state = m_stateArray[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
            // The treasury needs the host and any state except TrophyNotFound; the shop needs
            // UnlockedNoPts or better, so Locked and hidden skills cannot be bought.
            if ((m_isTreasury && (int)state > -1 && m_player.isHost) || (!m_isTreasury && (int)state > 1))
            {
                SkillType skillType = (SkillType)m_selectedUpgradeTree[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
                SkillData skillData = SkillEV.SkillData[(int)skillType];
                int skillLevel = m_player.GetSkillLevel(skillType);
                int goldCollected = m_player.goldCollected;

                int totalSkillLvl = m_player.GetTotalSkillLevel();
                int maxAppreciation = -120;
                if (totalSkillLvl < 0)
                {
                    maxAppreciation = 0;
                    totalSkillLvl = 0;
                }

                int appreciationAmt = -15 * totalSkillLvl + maxAppreciation;
                int playerLevelFactor = (int)(115 * m_player.GetClassLevel(m_player.currentClassType));
                int costAppreciation = skillData.costAppreciation * skillLevel;

                int scalingAmt = skillData.scalingAppreciation * skillLevel * skillLevel;

                if (appreciationAmt < -4000)
                {
                    appreciationAmt = -4000;
                }

                // Shopping discount
                PlayerObj host = m_player.game.PlayerManager.hostPlayer;
                if (host != null && host.GetSkillLevel(SkillType.Shop_All) < 1)
                {
                    appreciationAmt = 0;
                }

                // Same formula and clamps as UpdateSkillDescription, so the charged price matches
                // the one displayed.
                int cost = skillData.cost + playerLevelFactor + appreciationAmt + costAppreciation + scalingAmt;
                if (m_isTreasury)
                {
                    cost = skillData.cost + costAppreciation;
                }
                if (cost < 0)
                {
                    cost = 0;
                }

                int maxLvl = skillData.maxLevel;
                if (host.GetSkillLevel(SkillType.Base_Skills_All) > 0)
                {
                    if (maxLvl == 14)
                    {
                        maxLvl += 6;
                    }
                    else if (maxLvl == 3)
                    {
                        maxLvl += 3;
                    }
                }

                // Falls through to the cannot-buy feedback when the skill is already at its cap.
                if (skillLevel < maxLvl)
                {
                    // INFINITE_PURCHASE_POWER skips the gold check, but the deduction below still
                    // runs, so gold can go negative under it.
                    if (goldCollected >= cost || GlobalEV.INFINITE_PURCHASE_POWER)
                    {
                        // The new level is stored as an sbyte, so levels must stay within -128 to
                        // 127.
                        m_player.SetSkillLevel(skillType, (sbyte)(skillLevel + 1));
                        if (skillType == SkillType.Dud_All)
                        {
                            AchievementHelper.TriggerAchievement(AchievementType.TROPHY_IOU);
                            GameController.soundManager.PlayEvent("event:/SFX/Props/Other/sfx_prop_chest_dud", false, false);
                        }

                        if (m_isTreasury)
                        {
                            if (AchievementHelper.IsAchievementComplete(host, AchievementType.TROPHY_ALL) && m_player.IsLocal())
                            {
                                AchievementHelper.TriggerAchievement(AchievementType.TROPHY_ALL);
                            }
                        }
                        else
                        {
                            if (AchievementHelper.IsAchievementComplete(host, AchievementType.CLASS_SKILLS_ALL) && m_player.IsLocal())
                            {
                                AchievementHelper.TriggerAchievement(AchievementType.CLASS_SKILLS_ALL);
                            }
                        }

                        // The class level is refreshed after the skill changes, and before the
                        // gold, stats and lock states that depend on it are redrawn.
                        m_player.UpdateClassLevel(m_classType);
                        // The price was computed from the level before this purchase, so the next
                        // level is charged at the next price.
                        m_player.goldCollected -= cost;
                        // Reaching the cap plays the max sound instead of the normal buy sound.
                        if (skillLevel + 1 >= maxLvl)
                        {
                            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Skill Tree/sfx_fe_char_skill_select_max", null, false, false);
                        }
                        else
                        {
                            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Skill Tree/sfx_fe_char_skill_select", null, false, false);
                        }

                        m_player.currentPlayerClass.RefreshAllStats();

                        // Animated, so skills opened up by this purchase fade in, and connectors
                        // are rebuilt for them.
                        UpdateIconStates(true);
                        UpdateSkillDescription();
                        UpdateGoldText();
                        UpdateStats();
                        UpdateLevelText(!m_isTreasury);
                        Camp_Base campTemp = m_player.game.ScreenManager.arenaScreen as Camp_Base;
                        // Camp hooks run only when the arena screen is a Camp_Base: icons and
                        // radio refresh, and some skills switch on camp features, two of them
                        // after 0.5 s.
                        if (campTemp != null)
                        {
                            campTemp.RefreshAllPlayerIcons();
                            campTemp.RefreshRadio();

                            if (skillType == SkillType.Cat_All)
                            {
                                Tween.RunFunction(0.5f, campTemp, "ActivateTHECAT");
                            }
                            if (skillType == SkillType.Dog_All)
                            {
                                Tween.RunFunction(0.5f, campTemp, "ActivateCerby");
                            }
                            if (skillType == SkillType.Equipment_All)
                            {
                                campTemp.ActivateEquipment();
                            }
                            if (skillType == SkillType.Prometheus_All)
                            {
                                campTemp.ActivateWarmonger();
                            }
                            // The portal only activates when the host has not started a new game
                            // plus yet.
                            if (skillType == SkillType.NewGame_All && host.newGamePlusCount < 1)
                            {
                                campTemp.ActivatePortal();
                            }
                            if (skillType == SkillType.MusicKit01_All)
                            {
                                campTemp.ActivateInstruments();
                            }
                        }
                        // Saves the player's profile right after the purchase, before the popup
                        // plays.
                        SaveManager.SaveGame(m_player.profileIndex, true, false, "CORRUPTED FILE", null);

                        // Must follow the state updates, since the popup's amount line reads the
                        // new level.
                        RunSkillBoughtAnimationIn(); // juice!

                        // Shop purchases also pulse the coupon amount, flash the bought icon and
                        // drop the level text back into place.
                        if (!m_isTreasury)
                        {
                            if (host != null && host.GetSkillLevel(SkillType.Shop_All) > 0)
                            {
                                Vector2 origScale = m_discountAmountText.Scale;
                                m_discountAmountText.Scale *= 1.25f;
                                Tween.To(m_discountAmountText, 0.25f, Ease.Quad.EaseOut, "ScaleX", origScale.X, "ScaleY", origScale.Y);
                            }
                            RunAvatarLevelUpAnim();

                            Tween.StopAllContaining(m_selectAnimSprite, false);
                            m_selectAnimSprite.Position = m_selectedBoxSprite.Position;
                            m_selectAnimSprite.Opacity = 0.7f;
                            Tween.To(m_selectAnimSprite, 0.2f, Tween.EaseNone, "Opacity", 0);

                            Tween.StopAllContaining(m_currentLevelText, false);
                            // Resets the level text to its spot under the frame, then starts it 10
                            // pixels higher and transparent so it settles down and fades in over
                            // 0.15 s.
                            m_currentLevelText.Position = m_selectedBoxSprite.Position;
                            m_currentLevelText.Y += 12;
                            m_currentLevelText.Opacity = 0;
                            m_currentLevelText.Y -= 10;
                            Tween.To(m_currentLevelText, 0.15f, Tween.EaseNone, "Opacity", 1);
                            Tween.By(m_currentLevelText, 0.15f, Ease.Cubic.EaseOut, "Y", 10);
                        }
                        // Only the host refreshes the treasury or shopkeeper; other players stop
                        // here.
                        if (!m_player.isHost)
                        {
                            return;
                        }
                        else
                        {
                            if (m_isTreasury)
                            {
                                campTemp.UpdateTreasury();
                            }
                            else
                            {
                                campTemp.UpdateSkillTreeShopkeep(true);
                            }
                            return;
                        }
                    }
                }

                // Reached when the skill is maxed or the player lacks gold.
                PlayCannotBuyAnimation();
                return;
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Skill Tree/sfx_fe_char_skill_fail", null, false, false);
            }
        }
        /// <summary>
        /// Plays the fail sound and pops the gold text to 1.4 scale, shrinking it back to 1 over
        /// 0.1 s. Resetting to scale 1 first keeps repeated failures from compounding.
        /// </summary>
        public void PlayCannotBuyAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Skill Tree/sfx_fe_char_skill_fail", this, false, false);
            Tween.StopAllContaining(m_goldText, false);
            m_goldText.Scale = Vector2.One;
            float value = 0.4f;
            m_goldText.Scale = new Vector2(m_goldText.ScaleX + value);
            Tween.By(m_goldText, 0.1f, Tween.EaseNone, "ScaleX", -value, "ScaleY", -value);
        }
        /// <summary>
        /// Reports the close to Net.Master and starts the closing animation; CloseSkillTree
        /// finishes it.
        /// </summary>
        public void CloseTree()
        {
            Net.Master.CloseTree((byte)m_player.playerIndex);
            OnExitTransition();
        }
        /// <summary>
        /// Reports the swap, then picks the player's other class. If that is the class already
        /// shown, it uses the player's current class instead, and starts the slide-out.
        /// </summary>
        public void SwapTree(bool swapLeft)
        {
            Net.Master.SwapTree((byte)m_player.playerIndex, swapLeft);

            ClassType classType = m_player.GetOtherClassType();
            if (classType == m_classType)
            {
                classType = m_player.currentClassType;
            }
            RunSwapMenuTransitionOut(classType, swapLeft);
        }

        /// <summary>
        /// Mouse hover selection for local players only. It shows the cursor and checks each
        /// selectable icon for a highlight. The first highlighted icon in a row becomes the
        /// selection and is sent through SelectTree unless it is already selected.
        /// </summary>
        private void HandleMouseInput()
        {
            if (!m_player.IsLocal())
            {
                return;
            }
            m_player.game.ScreenManager.arenaScreen.displayCursor = true;
            m_player.inputMap.GetMousePos();

            Vector2 lastVector = m_selectedUpgradeIndex;

            // In the shop only Locked or better icons react; in the treasury the threshold drops
            // to Invisible, so everything except not-found items does.
            SkillUpgradeState stateLock = SkillUpgradeState.Locked;

            if (m_isTreasury)
            {
                stateLock = SkillUpgradeState.Invisible;
            }

            for (int i = 0; i < m_spriteArray.GetLength(0); i++)
            {
                for (int j = 0; j < m_spriteArray.GetLength(1); j++)
                {
                    ClickableSpriteObj iconSprite = m_spriteArray[i, j];
                    bool unlockLock = ((int)m_stateArray[i, j] >= (int)stateLock);
                    if (iconSprite != null && unlockLock)
                    {
                        iconSprite.HandleInputClickCheck();
                        if (iconSprite.highlighted)
                        {
                            m_selectedUpgradeIndex.X = i;
                            m_selectedUpgradeIndex.Y = j;

                            // The break leaves only the column loop; the row loop carries on, so
                            // icons in later rows are still checked this frame.
                            if (m_selectedUpgradeIndex == lastVector)
                            {
                                break;
                            }

                            SkillType upgradeType = (SkillType)m_selectedUpgradeTree[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
                            // Mouse selections report no direction (0, CursorDirection.None).
                            SelectTree(0, (byte)upgradeType);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the level-up badge 100 pixels left of and 200 above the panel and its text 20
        /// right and 30 above that. Both fade in over 0.1 s, drift up 20 pixels over 1.2 s and fade
        /// out from 1 s to 1.1 s; stopping old tweens lets repeated purchases restart it.
        /// </summary>
        private void RunAvatarLevelUpAnim()
        {
            Tween.StopAllContaining(m_levelUpAnimIcon, false);
            Tween.StopAllContaining(m_levelUpAnimText, false);
            m_levelUpAnimIcon.Opacity = 0;
            m_levelUpAnimIcon.Position = new Vector2(this.X - 100, this.Y - 200);
            Tween.To(m_levelUpAnimIcon, 0.1f, Tween.EaseNone, "Opacity", 1);
            Tween.To(m_levelUpAnimIcon, 0.1f, Tween.EaseNone, "delay", 1f, "Opacity", 0);
            Tween.By(m_levelUpAnimIcon, 1.2f, Tween.EaseNone, "Y", -20);

            m_levelUpAnimText.Opacity = 0;
            m_levelUpAnimText.Position = m_levelUpAnimIcon.Position + new Vector2(LINE_LENGTH, -30);
            Tween.To(m_levelUpAnimText, 0.1f, Tween.EaseNone, "Opacity", 1);
            Tween.To(m_levelUpAnimText, 0.1f, Tween.EaseNone, "delay", 1f, "Opacity", 0);
            Tween.By(m_levelUpAnimText, 1.2f, Tween.EaseNone, "Y", -20);
        }
        /// <summary>
        /// First half of a class swap. It slides the panel 40 pixels (left when swapLeft) and fades
        /// it out over 0.1 s, moves the hand-drawn icons, frame and level text with it, and calls
        /// SwapMenu by name 0.1 s later. Input stays blocked until TransitionComplete.
        /// </summary>
        public void RunSwapMenuTransitionOut(ClassType classType, bool swapLeft)
        {
            m_isTransitioning = true;
            float delay = 0.1f;
            int swayX = 40;

            if (swapLeft)
            {
                swayX = -40;
            }

            Tween.By(this, delay, Ease.Quad.EaseIn, "X", swayX);
            Tween.To(this, delay, Tween.EaseNone, "Opacity", 0);

            // Icons are not children, so they have to be tweened alongside the container.
            ClickableSpriteObj[,] tempArray = m_spriteArray;
            int upperBound = tempArray.GetUpperBound(0) + 1;
            int upperBound2 = tempArray.GetUpperBound(1) + 1;
            for (int x = tempArray.GetLowerBound(0); x < upperBound; x++)
            {
                for (int y = tempArray.GetLowerBound(1); y < upperBound2; y++)
                {
                    SpriteObj spObj = tempArray[x, y];
                    if (spObj != null)
                    {
                        Tween.By(spObj, delay, Ease.Quad.EaseIn, "X", swayX);
                    }
                }
            }

            Tween.By(m_selectedBoxSprite, delay, Ease.Quad.EaseIn, "X", swayX);
            Tween.To(m_selectedBoxSprite, delay, Tween.EaseNone, "Opacity", 0);

            Tween.By(m_currentLevelText, delay, Ease.Quad.EaseIn, "X", swayX);
            Tween.To(m_currentLevelText, delay, Tween.EaseNone, "Opacity", 0);

            Tween.RunFunction(0.1f, this, "SwapMenu", classType, swapLeft);
        }
        /// <summary>
        /// Rebuilds the panel for the new class while it is invisible. The container first moves
        /// back 40 pixels to its starting X, so the rebuild lays icons out at the usual place; then
        /// it swaps the player's class instantly and repeats OnEnter's refresh sequence.
        /// </summary>
        public void SwapMenu(ClassType classType, bool swapLeft)
        {
            int swayX = -40;

            if (swapLeft)
            {
                swayX = 40;
            }

            this.X += swayX;
            SetPlayer(m_player, classType);
            // SwapClass runs after SetPlayer but before the stats and level texts are refreshed,
            // so those read the class just chosen.
            m_player.SwapClass(PlayerSpawnAnimType.Instant, ClassType.None);
            ClearArrays();
            CreateUpgradeTree();
            UpdateSelectionBoxPos();
            UpdateSkillDescription();
            UpdateGoldText();
            UpdateStats();
            UpdateLevelText(false);

            RunSwapMenuTransitionIn(swapLeft);
        }

        /// <summary>
        /// Second half of a swap. Example with swapLeft false: the panel left at X + 40, SwapMenu
        /// put it back at X, here it jumps to X - 40 and slides +40 back to X while fading in, so
        /// it leaves to the right and arrives from the left.
        /// </summary>
        public void RunSwapMenuTransitionIn(bool swapLeft)
        {
            float delay = 0.1f;
            int swayX = 40;

            if (swapLeft)
            {
                swayX = -40;
            }

            // Icons, frame and text are offset by the same 40 pixels so everything arrives
            // together.
            this.X -= swayX;

            Tween.By(this, delay, Ease.Quad.EaseOut, "X", swayX);
            Tween.To(this, delay, Tween.EaseNone, "Opacity", 1);

            ClickableSpriteObj[,] tempArray = m_spriteArray;
            int upperBound = tempArray.GetUpperBound(0) + 1;
            int upperBound2 = tempArray.GetUpperBound(1) + 1;
            for (int x = tempArray.GetLowerBound(0); x < upperBound; x++)
            {
                for (int y = tempArray.GetLowerBound(1); y < upperBound2; y++)
                {
                    SpriteObj spObj = tempArray[x, y];
                    if (spObj != null)
                    {
                        spObj.X -= swayX;
                        Tween.By(spObj, delay, Ease.Quad.EaseOut, "X", swayX);
                    }
                }
            }

            m_selectedBoxSprite.X -= swayX;
            Tween.By(m_selectedBoxSprite, delay, Ease.Quad.EaseOut, "X", swayX);
            Tween.To(m_selectedBoxSprite, delay, Tween.EaseNone, "Opacity", 1);

            m_currentLevelText.X -= swayX;
            Tween.By(m_currentLevelText, delay, Ease.Quad.EaseOut, "X", swayX);
            Tween.To(m_currentLevelText, delay, Tween.EaseNone, "Opacity", 1);

            // Attached to the last tween created above, the level text's fade, which ends when all
            // of these 0.1 s tweens do.
            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        /// <summary>
        /// Tween callback that re-enables input once the swap slide-in has ended.
        /// </summary>
        public void TransitionComplete()
        {
            m_isTransitioning = false;
        }

        /// <summary>
        /// Walks from the cursor one cell at a time in the given direction until it reaches a cell
        /// that is neither empty nor a connector. In the shop it stops at the grid edge. When the
        /// current cell is shown, the walk stops on the first skill it meets whatever that skill's
        /// state, and HandleInput then refuses hidden targets, so the cursor does not jump over
        /// them.
        /// </summary>
        protected virtual Vector2 KeepCheckingInDirection(CursorDirection direction)
        {
            Vector2 cursorPos = m_selectedUpgradeIndex;
            SkillUpgradeState upgradeState = m_stateArray[(int)cursorPos.X, (int)cursorPos.Y];
            SkillType skillType = SkillType.None;
            // In the treasury the state test is switched off and the walk wraps around the edges
            // through LoopIndex.
            if (m_isTreasury)
            {
                upgradeState = SkillUpgradeState.Unlocked;
                switch (direction)
                {
                    case CursorDirection.Left:
                        while (skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0)
                        {
                            cursorPos.Y -= 1;
                            cursorPos = LoopIndex(cursorPos);
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                    case CursorDirection.Right:
                        while (skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0)
                        {
                            cursorPos.Y += 1;
                            cursorPos = LoopIndex(cursorPos);
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                    case CursorDirection.Up:
                        while (skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0)
                        {
                            cursorPos.X -= 1;
                            cursorPos = LoopIndex(cursorPos);
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                    case CursorDirection.Down:
                        while (skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0)
                        {
                            cursorPos.X += 1;
                            cursorPos = LoopIndex(cursorPos);
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                }
            }
            else
            {
                switch (direction)
                {
                    case CursorDirection.Left:
                        // The starting type is None, so the loop always takes at least one step;
                        // the bound stops it at column 0, and the other cases stop at column 13,
                        // row 0 and row 16.
                        while ((skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0) && cursorPos.Y > 0)
                        {
                            cursorPos.Y -= 1;
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                    case CursorDirection.Right:
                        while ((skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0) && cursorPos.Y < 13)
                        {
                            cursorPos.Y += 1;
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                    case CursorDirection.Up:
                        while ((skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0) && cursorPos.X > 0)
                        {
                            cursorPos.X -= 1;
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                    case CursorDirection.Down:
                        while ((skillType == SkillType.None || skillType == SkillType.Linker || upgradeState <= 0) && cursorPos.X < 16)
                        {
                            cursorPos.X += 1;
                            skillType = (SkillType)m_selectedUpgradeTree[(int)cursorPos.X, (int)cursorPos.Y];
                        }
                        break;
                }
            }

            return cursorPos;
        }
        /// <summary>
        /// Wraps a treasury cursor into rows and columns 0 to 6. Example: stepping left from column
        /// 0 gives -1, which becomes 6; stepping past 6 returns to 0.
        /// </summary>
        private Vector2 LoopIndex(Vector2 index)
        {
            if (index.X < 0)
            {
                index.X = 6;
            }
            else if (index.X > 6)
            {
                index.X = 0;
            }

            if (index.Y < 0)
            {
                index.Y = 6;
            }
            else if (index.Y > 6)
            {
                index.Y = 0;
            }

            return index;
        }
        /// <summary>
        /// Final step of closing. It re-enables input handling state, deactivates the panel and
        /// releases all of the player's input locks.
        /// </summary>
        public void CloseSkillTree()
        {
            m_isTransitioning = false;
            this.Active = false;
            m_player.inputMap.SetAllLocks(false);
        }
        /// <summary>
        /// Resets per-open grid state: the movement total goes to zero, icon references are dropped
        /// and every cell becomes Invisible. CreateUpgradeTree then builds new icons for every
        /// skill cell.
        /// </summary>
        private void ClearArrays()
        {
            m_totalMovement = Vector2.Zero;
            Array.Clear(m_spriteArray, 0, m_spriteArray.Length);
            for (int i = 0; i < m_stateArray.GetLength(0); i++)
            {
                for (int j = 0; j < m_stateArray.GetLength(1); j++)
                {
                    m_stateArray[i, j] = SkillUpgradeState.Invisible;
                }
            }
        }
        /// <summary>
        /// Draws the container, then, outside the treasury, the hand-drawn layer in order:
        /// connectors, icon backgrounds and icons, select flash, selection frame, level text, lock
        /// overlays with required levels, affordable markers and the avatar level-up badge. All of
        /// it fades with the name text's absolute opacity.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Spins the popup halo at 10 radians per second and drops the reference once the
            // manager has deactivated it.
            if (m_rotationHalo != null)
            {
                if (!m_rotationHalo.Active)
                {
                    m_rotationHalo = null;
                }
                else
                {
                    m_rotationHalo.Rotation += 10 * elapsedSeconds;
                }
            }

            // Linear filtering for the container; the icon pass below switches to point filtering
            // and then switches back.
            camera.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;

            base.Draw(camera, elapsedSeconds);

            if (!m_isTreasury)
            {
                // Entry 0 of the fade list is the name text, so the grid fades in and out with it.
                float totalAlpha = m_fadeInObjs[0].AbsOpacity;
                if (m_drawLinkers)
                    foreach (CDGRect linker in m_linkerList)
                    {
                        camera.Draw(GameController.GenericTexture, linker.ToRectangle(), m_lineColor * totalAlpha);
                    }

                camera.GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
                ClickableSpriteObj[,] tempArray = m_spriteArray;
                int upperBound = tempArray.GetUpperBound(0) + 1;
                int upperBound2 = tempArray.GetUpperBound(1) + 1;
                for (int x = tempArray.GetLowerBound(0); x < upperBound; x++)
                {
                    for (int y = tempArray.GetLowerBound(1); y < upperBound2; y++)
                    {
                        SpriteObj spObj = tempArray[x, y];
                        if (spObj != null)
                        {
                            // During open, close and swap the icons' own opacity is overridden
                            // with the panel alpha.
                            if (m_isTransitioning)
                            {
                                spObj.Opacity = totalAlpha;
                            }

                            if (spObj.Opacity > 0 && spObj.Visible)
                            {
                                // One shared background sprite is recoloured per icon: grey for
                                // normal icons, the class colour for special ones whose rigidBody
                                // was cleared.
                                if (spObj.rigidBody)
                                {
                                    m_iconBG.TextureColor = new Color(111, 104, 96);
                                }
                                else
                                {
                                    m_iconBG.TextureColor = PlayerEV.GetColour(m_classType);
                                }
                                m_iconBG.Opacity = spObj.Opacity;
                                m_iconBG.Position = spObj.Position;
                                m_iconBG.Draw(camera, elapsedSeconds);
                                m_iconBGFill.Opacity = spObj.Opacity;
                                m_iconBGFill.Position = spObj.Position;
                                m_iconBGFill.Draw(camera, elapsedSeconds);
                            }

                            spObj.Draw(camera, elapsedSeconds);
                        }
                    }
                }

                m_selectAnimSprite.Draw(camera, elapsedSeconds);

                camera.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
                m_selectedBoxSprite.Draw(camera, elapsedSeconds);
                m_currentLevelText.Draw(camera, elapsedSeconds);

                m_exclamationElapsedTime += elapsedSeconds;
                // Bob factor between 0.5 and 0.7. The marker's Y offset is -5 - 10 * scale, so it
                // moves between 10 and 12 pixels above the icon's offset point.
                float scale = 0.5f + (0.2f * (float)Math.Abs(Math.Sin((m_exclamationElapsedTime * 5))));

                m_player.GetClassLevel(m_classType);
                int[,] upgradeTreeRef = m_selectedUpgradeTree;
                for (int i = 0; i < m_stateArray.GetLength(0); i++)
                {
                    for (int j = 0; j < m_stateArray.GetLength(1); j++)
                    {
                        SkillUpgradeState state = m_stateArray[i, j];
                        // Locked icons get the dark overlay, their required class level 2 pixels
                        // above the icon position and a lock 12 pixels below it.
                        if (state == SkillUpgradeState.Locked)
                        {
                            int num = upgradeTreeRef[i, j];
                            SkillData skillData = SkillEV.SkillData[num];
                            int needed = skillData.minNeededToUnlock;

                            m_lockOverlay.Position = m_spriteArray[i, j].AbsPosition;
                            m_lockOverlay.Opacity = totalAlpha;
                            m_lockOverlay.Draw(camera, elapsedSeconds);

                            m_ptsRequiredText.Position = m_spriteArray[i, j].AbsPosition;
                            m_ptsRequiredText.Y -= 2;
                            m_ptsRequiredText.Opacity = totalAlpha;
                            m_ptsRequiredText.Text = needed.ToString();
                            m_ptsRequiredText.Draw(camera, elapsedSeconds);

                            m_lockIcon.Position = m_spriteArray[i, j].AbsPosition;
                            m_lockIcon.Y += 12;
                            m_lockIcon.Opacity = totalAlpha;
                            m_lockIcon.Draw(camera, elapsedSeconds);
                        }
                        else if (!m_isTreasury && (int)state > 1 && (int)state < 4)
                        {
                            // UnlockedNoPts and Unlocked icons get the bobbing marker when the
                            // player can afford the next level, priced with the same formula as
                            // the shop.
                            int num = upgradeTreeRef[i, j];
                            SkillData skillData = SkillEV.SkillData[num];
                            int skillLevel = m_player.GetSkillLevel((SkillType)num);
                            int goldCollected = m_player.goldCollected;

                            int totalSkillLvl = m_player.GetTotalSkillLevel();
                            int maxAppreciation = -120;
                            if (totalSkillLvl < 0)
                            {
                                maxAppreciation = 0;
                                totalSkillLvl = 0;
                            }

                            int appreciationAmt = -15 * totalSkillLvl + maxAppreciation;
                            int playerLevelFactor = (int)(115 * m_player.GetClassLevel(m_player.currentClassType));
                            int costAppreciation = skillData.costAppreciation * skillLevel;

                            if (appreciationAmt < -4000)
                            {
                                appreciationAmt = -4000;
                            }

                            // Shopping discount
                            PlayerObj host = m_player.game.PlayerManager.hostPlayer;
                            if (host != null && host.GetSkillLevel(SkillType.Shop_All) < 1)
                            {
                                appreciationAmt = 0;
                            }

                            int scalingAmt = skillData.scalingAppreciation * skillLevel * skillLevel;

                            int cost = skillData.cost + playerLevelFactor + appreciationAmt + costAppreciation + scalingAmt;
                            if (m_isTreasury)
                            {
                                cost = skillData.cost + costAppreciation;
                            }
                            if (goldCollected >= cost || GlobalEV.INFINITE_PURCHASE_POWER)
                            {
                                // The marker sits 14 pixels right of the icon and follows the
                                // panel alpha only while transitioning; otherwise it is fully
                                // opaque.
                                m_levelUpIcon.Position = m_spriteArray[i, j].AbsPosition + new Vector2(14, -5 - (10 * scale));
                                if (this.isTransitioning)
                                {
                                    m_levelUpIcon.Opacity = totalAlpha;
                                }
                                else
                                {
                                    m_levelUpIcon.Opacity = 1;
                                }
                                m_levelUpIcon.Draw(camera, elapsedSeconds);
                            }
                        }
                    }
                }

                // Restores linear filtering before the avatar badge, whatever the icon pass left
                // set.
                camera.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
                m_levelUpAnimIcon.Draw(camera, elapsedSeconds);
                m_levelUpAnimText.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Disposes the owned helper sprites, icons and coupon pieces and drops every reference.
        /// The IsDisposed guard makes a second call do nothing, and base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                m_bgSprite = null;
                m_headerSprite = null;
                m_avatarSprite = null;
                m_footerSprite = null;
                m_playerNameText = null;
                m_goldTitleText = null;
                m_goldText = null;
                m_lvlTitleText = null;
                m_lvlText = null;
                m_skillNameText = null;
                m_skillFlavourText = null;
                m_skillDescripText = null;
                m_shopTitleText = null;
                m_costText = null;
                m_costAmountText = null;
                m_hpTitleText.Dispose();
                m_hpTitleText = null;
                m_hpText = null;
                m_strTitleText.Dispose();
                m_strTitleText = null;
                m_strText = null;
                m_techTitleText.Dispose();
                m_techTitleText = null;
                m_techText = null;
                m_rotationHalo = null;
                m_player = null;

                for (int i = 0; i < m_spriteArray.GetLength(0); i++)
                {
                    for (int j = 0; j < m_spriteArray.GetLength(1); j++)
                    {
                        SpriteObj spObj = m_spriteArray[i, j];
                        if (spObj != null)
                        {
                            spObj.Dispose();
                            spObj = null;
                        }
                    }
                }
                Array.Clear(m_spriteArray, 0, m_spriteArray.Length);
                m_spriteArray = null;
                m_selectedBoxSprite.Dispose();
                m_selectedBoxSprite = null;
                Array.Clear(m_stateArray, 0, m_stateArray.Length);
                m_stateArray = null;
                m_ptsRequiredText.Dispose();
                m_ptsRequiredText = null;
                m_currentLevelText.Dispose();
                m_currentLevelText = null;

                m_iconBG.Dispose();
                m_iconBG = null;
                m_iconBGFill.Dispose();
                m_iconBGFill = null;
                m_lockIcon.Dispose();
                m_lockIcon = null;
                m_lockOverlay.Dispose();
                m_lockOverlay = null;
                m_selectAnimSprite.Dispose();
                m_selectAnimSprite = null;
                m_levelUpIcon.Dispose();
                m_levelUpIcon = null;
                m_linkerList.Clear();
                m_linkerList = null;

                m_selectedUpgradeTree = null;
                m_fadeInObjs.Clear();
                m_fadeInObjs = null;
                m_levelUpAnimIcon.Dispose();
                m_levelUpAnimIcon = null;
                m_levelUpAnimText.Dispose();
                m_levelUpAnimText = null;
                m_animationSpriteList.Clear();
                m_animationSpriteList = null;
                m_discountAmountText.Dispose();
                m_discountAmountText = null;
                m_discountBG.Dispose();
                m_discountBG = null;
                m_discountStaple.Dispose();
                m_discountStaple = null;
                m_discountTitleBG.Dispose();
                m_discountTitleBG = null;
                m_discountTitleText.Dispose();
                m_discountTitleText = null;
                base.Dispose();
            }
        }
        /// <summary>
        /// Reapplies locale-dependent font sizes after a language change. Popup texts are matched
        /// by Tag ("level up", "skill description", "new item") and panel texts by "skill name";
        /// the description is then relaid under the flavour text.
        /// </summary>
        public virtual void RefreshTextObjs()
        {
            foreach (GameObj obj in m_animationSpriteList)
            {
                if (obj is BrawlerTextObj)
                {
                    BrawlerTextObj text = obj as BrawlerTextObj;
                    switch (text.Tag)
                    {
                        case "level up":
                            text.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_LEVEL_UP2_FONT_SIZE");
                            break;
                        case "skill description":
                            text.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_SKILLDETAILS_FONT_SIZE");
                            break;
                        case "new item":
                            text.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_NEW_ITEM_FONT_SIZE");
                            break;
                    }
                }
            }
            foreach (GameObj obj in m_fadeInObjs)
            {
                if (obj is BrawlerTextObj)
                {
                    BrawlerTextObj text = obj as BrawlerTextObj;
                    switch (text.Tag)
                    {
                        case "skill name":
                            text.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_SKILL_NAME_FONT_SIZE");
                            break;
                    }
                }
            }
            // Assigning each text to itself runs the Text setter again now that the font sizes
            // have changed.
            m_skillDescripText.Text = m_skillDescripText.Text;
            m_skillFlavourText.Text = m_skillFlavourText.Text;
            m_skillNameText.Text = m_skillNameText.Text;
            m_skillDescripText.Y = m_skillFlavourText.Y + m_skillFlavourText.Bounds.Height + 8;

            // Simplified Chinese while open also rewrites the cost and "x/y" level for the
            // selection using the shop formula and forces Banger35 on both.
            if (LocaleBuilder.languageType == LanguageType.Chinese_Simp && this.Active)
            {
                int num = m_selectedUpgradeTree[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
                SkillData skillData = SkillEV.SkillData[num];
                int skillLevel = m_player.GetSkillLevel((SkillType)num);
                int maxLvl = skillData.maxLevel;
                PlayerObj host = m_player.game.PlayerManager.hostPlayer;

                if (host.GetSkillLevel(SkillType.Base_Skills_All) > 0)
                {
                    if (maxLvl == 14)
                    {
                        maxLvl += 6;
                    }
                    else if (maxLvl == 3)
                    {
                        maxLvl += 3;
                    }
                }

                m_player.GetSkillAmount((SkillType)num);
                int level = m_player.GetSkillLevel((SkillType)num);

                int totalSkillLvl = m_player.GetTotalSkillLevel();
                int maxAppreciation = -120;
                if (totalSkillLvl < 0)
                {
                    maxAppreciation = 0;
                    totalSkillLvl = 0;
                }

                int appreciationAmt = -15 * totalSkillLvl + maxAppreciation;
                int playerLevelFactor = (int)(115 * m_player.GetClassLevel(m_player.currentClassType));
                int costAppreciation = skillData.costAppreciation * level;

                if (appreciationAmt < -4000)
                {
                    appreciationAmt = -4000;
                }

                // Shopping discount
                if (host != null && host.GetSkillLevel(SkillType.Shop_All) < 1)
                {
                    appreciationAmt = 0;
                }

                int scalingAmt = skillData.scalingAppreciation * level * level;

                int cost = skillData.cost + playerLevelFactor + appreciationAmt + costAppreciation + scalingAmt;
                if (cost < 0)
                {
                    cost = 0;
                }

                m_costAmountText.Text = cost + " g";
                m_currentLevelText.Text = skillLevel + "/" + maxLvl;
                m_currentLevelText.ChangeFontIgnoreLanguage("Banger35");
                m_costAmountText.ChangeFontIgnoreLanguage("Banger35");
            }
        }

        /// <summary>
        /// Values are sent as bytes through SelectTree; 0 means no direction.
        /// </summary>
        protected enum CursorDirection
        {
            None = 0,
            Left = 1,
            Right = 2,
            Up = 3,
            Down = 4,
        }

        /// <summary>
        /// The order matters because code compares the integer values: below 0 not found, 0 hidden,
        /// 1 locked, and 2 and above open, bought or capped.
        /// </summary>
        protected enum SkillUpgradeState
        {
            TrophyNotFound = -1,
            Invisible = 0,
            Locked = 1,
            UnlockedNoPts = 2,
            Unlocked = 3,
            Maxxed = 4,
        }
    }
}
