/*
 * Builds and animates an end-of-mission stats panel for one player: a name, gold, four per-run
 * stats with optional best-in-group stars, and four equipment mastery progress bars. LoadContent
 * must be fully enumerated first, because every other method reads the children it creates. After
 * that, SetPlayer fills in values for the chosen class, OnEnter resets the pop-ups and picks bars
 * or a locked banner, and Animate schedules tweens that count numbers up and sweep the bars. Tween
 * end handlers and timed calls reach back into public methods by name, while Update and Draw,
 * called every frame, drive the loop sound and copy tweened values into text.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class WrapUpStatsObj : BrawlerContainerObj
    {
        /// <summary>
        /// Set by SetPlayer. OnEnter, Animate and every mastery helper dereference it, so SetPlayer
        /// must run before any of them.
        /// </summary>
        PlayerObj m_player;

        BrawlerTextObj m_playerNameText;

        BrawlerTextObj m_dmgDealtTitleText;
        BrawlerTextObj m_dmgDealtAmountText;

        BrawlerTextObj m_dmgTakenTitleText;
        BrawlerTextObj m_dmgTakenAmountText;

        BrawlerTextObj m_revivesTitleText;
        BrawlerTextObj m_revivesAmountText;

        BrawlerTextObj m_enemiesDefeatedTitleText;
        BrawlerTextObj m_enemiesDefeatedAmountText;

        SpriteObj m_dmgDealtStar;
        SpriteObj m_dmgTakenStar;
        SpriteObj m_revivesStar;
        SpriteObj m_enemiesDefeatedStar;

        BrawlerTextObj m_masteryTitleText;
        SpriteObj m_masteriesLockedBG;
        BrawlerTextObj m_masteriesLockedText;

        /// <summary>
        /// Four containers, one per equipment slot in EquipmentSlotType order. Their children are
        /// reached by position: 0 and 1 are the two bar sprites whose ScaleX shows progress, 3 the
        /// icon background, 4 the icon, and 5 and 6 the main and alternate texts.
        /// </summary>
        BrawlerContainerObj[] m_progressBarArray;

        /// <summary>
        /// Chooses which of the player's two swappable classes this panel reports, and with it
        /// whether the total* or the otherTotal* figures are read.
        /// </summary>
        bool m_isOtherClass = false;

        /// <summary>
        /// True while Animate's count-up tweens run. Draw copies the tweened properties into the
        /// texts only while it is set, and DisableNumbersIncrementing clears it.
        /// </summary>
        bool m_numbersIncrementing = false;
        public bool numbersIncrementing { get { return m_numbersIncrementing; } }

        bool m_masteriesUnlocked = false;
        /// <summary>
        /// Draw advances it at two units per second and wraps it at 10, so it cycles every five
        /// seconds; OnEnter restarts it at zero.
        /// </summary>
        float m_masteryTextCounter = 0; //Anim makes text blink, use counter to do it

        /// <summary>
        /// Pooled pop-ups for the level-up and mastered animations, indexed by bar number. Five of
        /// each are built, but the bar loops only reach indices 0 to 3.
        /// </summary>
        List<BrawlerSpriteObj> m_levelUpIconList;
        List<BrawlerTextObj> m_levelUpTextList;

        /// <summary>
        /// Tween targets: Animate passes the names of these properties as strings to Tweener, so
        /// the names here and in Animate must stay in step. enemiesDefeated is displayed but never
        /// tweened.
        /// </summary>
        public int dmgTaken { get; set; }
        public int dmgDealt { get; set; }
        public int numRevives { get; set; }
        public int enemiesDefeated { get; set; }
        public int goldCollected { get; set; }

        /// <summary>
        /// Handle of the running xp-gain loop sound. Update drives its Level parameter only while
        /// it is non-null, and StopLoopSFX clears it.
        /// </summary>
        FMOD.Studio.EventInstance m_xpLoop;
        /// <summary>
        /// The loop's planned length in seconds and the seconds elapsed so far. Their ratio rises
        /// from 0 to 1 and is fed to the loop as its Level parameter.
        /// </summary>
        float m_loopDuration = 0;
        float m_loopCounter = 0;

        /// <summary>
        /// Stays true until both phases report done. GameStatsAnimationComplete clears the stats
        /// flag and MasteryAnimationComplete clears the mastery flag, either through a timed call
        /// or directly when there is nothing to animate.
        /// </summary>
        public bool isAnimating
        {
            get
            {
                return m_masteryIsAnimating || m_gameStatsAnimating;
            }
        }

        public bool isOtherClass { get { return m_isOtherClass; } }
        BrawlerTextObj m_goldTitleText;
        BrawlerTextObj m_goldAmountText;

        /// <summary>
        /// The base container supplies the panel background and its own children, including the
        /// portrait at child index 1 that SetPlayer swaps.
        /// </summary>
        public WrapUpStatsObj()
            : base("WrapUp_StatsLarge_Container")
        {
        }

        /// <summary>
        /// Iterator that creates children one at a time and yields null between steps, so a caller
        /// can spread loading across frames. Nothing is created until it is enumerated, and no
        /// other method works until it has run to the end.
        /// </summary>
        public IEnumerable<object> LoadContent()
        {
            m_playerNameText = new BrawlerTextObj("LoveYa35");
            m_playerNameText.TextureColor = new Color(245, 102, 40);
            m_playerNameText.Text = "Player";
            m_playerNameText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            // Positions are relative to the container's origin. The title column shares this X,
            // and each amount is right-aligned at X 75 on its title's row.
            m_playerNameText.Position = new Vector2(200 - 235, 103 - 243);
            m_playerNameText.FontSize = 10;
            this.AddChild(m_playerNameText);
            yield return null;

            m_goldTitleText = new BrawlerTextObj("Allerta15");
            m_goldTitleText.FontSize = 8;
            m_goldTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_GOLD", m_goldTitleText);
            m_goldTitleText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_goldTitleText.Position = new Vector2(m_playerNameText.X, -179 + 65);
            m_goldTitleText.TextureColor = new Color(237, 200, 10);
            this.AddChild(m_goldTitleText);
            yield return null;

            m_goldAmountText = new BrawlerTextObj("Banger35");
            m_goldAmountText.FontSize = 7;
            m_goldAmountText.Text = "0";
            m_goldAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_goldAmountText.Position = new Vector2(75, m_goldTitleText.Y + 1);
            this.AddChild(m_goldAmountText);
            yield return null;

            m_dmgDealtTitleText = new BrawlerTextObj("LoveYa35");
            m_dmgDealtTitleText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_dmgDealtTitleText.TextureColor = new Color(47, 47, 47);
            m_dmgDealtTitleText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_DMG_DEALT", m_dmgDealtTitleText);
            m_dmgDealtTitleText.Position = new Vector2(108 - 195, -88);
            m_dmgDealtTitleText.FontSize = 8;
            this.AddChild(m_dmgDealtTitleText);
            yield return null;

            m_dmgDealtAmountText = new BrawlerTextObj("Banger35");
            m_dmgDealtAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_dmgDealtAmountText.TextureColor = new Color(47, 47, 47);
            // SetPlayer replaces this and the other amount texts with the real counts.
            m_dmgDealtAmountText.Text = "9999";
            m_dmgDealtAmountText.FontSize = m_dmgDealtTitleText.FontSize - 1;
            m_dmgDealtAmountText.Position = new Vector2(75, m_dmgDealtTitleText.Y);
            this.AddChild(m_dmgDealtAmountText);
            yield return null;

            m_dmgTakenTitleText = new BrawlerTextObj("LoveYa35");
            m_dmgTakenTitleText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_dmgTakenTitleText.TextureColor = new Color(47, 47, 47);
            m_dmgTakenTitleText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_DMG_TAKEN", m_dmgTakenTitleText);
            // Each further stat row sits 20 units below the one above, so the rows land at Y -88,
            // -68, -48 and -28.
            m_dmgTakenTitleText.Position = new Vector2(m_dmgDealtTitleText.X, m_dmgDealtTitleText.Y + 20);
            m_dmgTakenTitleText.FontSize = m_dmgDealtTitleText.FontSize;
            this.AddChild(m_dmgTakenTitleText);
            yield return null;

            m_dmgTakenAmountText = new BrawlerTextObj("Banger35");
            m_dmgTakenAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_dmgTakenAmountText.TextureColor = new Color(47, 47, 47);
            m_dmgTakenAmountText.Text = "9999";
            m_dmgTakenAmountText.FontSize = m_dmgDealtAmountText.FontSize;
            m_dmgTakenAmountText.Position = new Vector2(75, m_dmgTakenTitleText.Y);
            this.AddChild(m_dmgTakenAmountText);
            yield return null;

            m_revivesTitleText = new BrawlerTextObj("LoveYa35");
            m_revivesTitleText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_revivesTitleText.TextureColor = new Color(47, 47, 47);
            m_revivesTitleText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_REVIVES", m_revivesTitleText);
            m_revivesTitleText.Position = new Vector2(m_dmgTakenTitleText.X, m_dmgTakenTitleText.Y + 20);
            m_revivesTitleText.FontSize = m_dmgDealtTitleText.FontSize;
            this.AddChild(m_revivesTitleText);
            yield return null;

            m_revivesAmountText = new BrawlerTextObj("Banger35");
            m_revivesAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_revivesAmountText.TextureColor = new Color(47, 47, 47);
            m_revivesAmountText.Text = "9999";
            m_revivesAmountText.FontSize = m_dmgDealtAmountText.FontSize;
            m_revivesAmountText.Position = new Vector2(75, m_revivesTitleText.Y);
            this.AddChild(m_revivesAmountText);
            yield return null;

            m_enemiesDefeatedTitleText = new BrawlerTextObj("LoveYa35");
            m_enemiesDefeatedTitleText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_enemiesDefeatedTitleText.TextureColor = new Color(47, 47, 47);
            m_enemiesDefeatedTitleText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_ENEMIES_DEFEATED", m_enemiesDefeatedTitleText);
            m_enemiesDefeatedTitleText.Position = new Vector2(m_revivesTitleText.X, m_revivesTitleText.Y + 20);
            m_enemiesDefeatedTitleText.FontSize = m_dmgDealtTitleText.FontSize;
            this.AddChild(m_enemiesDefeatedTitleText);
            yield return null;

            m_enemiesDefeatedAmountText = new BrawlerTextObj("Banger35");
            m_enemiesDefeatedAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_enemiesDefeatedAmountText.TextureColor = new Color(47, 47, 47);
            m_enemiesDefeatedAmountText.Text = "9999";
            m_enemiesDefeatedAmountText.FontSize = m_dmgDealtAmountText.FontSize;
            m_enemiesDefeatedAmountText.Position = new Vector2(75, m_enemiesDefeatedTitleText.Y);
            this.AddChild(m_enemiesDefeatedAmountText);
            yield return null;

            // Each star sits 12 units right of its amount. SetPlayer hides all four by zeroing
            // their scale and restores only those whose stat matches the group best.
            m_dmgDealtStar = new SpriteObj("WrapUp_Star");
            m_dmgDealtStar.Position = m_dmgDealtAmountText.Position;
            m_dmgDealtStar.X += 12;
            this.AddChild(m_dmgDealtStar);
            yield return null;

            m_dmgTakenStar = new SpriteObj("WrapUp_Star");
            m_dmgTakenStar.Position = m_dmgTakenAmountText.Position;
            m_dmgTakenStar.X += 12;
            this.AddChild(m_dmgTakenStar);
            yield return null;

            m_revivesStar = new SpriteObj("WrapUp_Star");
            m_revivesStar.Position = m_revivesAmountText.Position;
            m_revivesStar.X += 12;
            this.AddChild(m_revivesStar);
            yield return null;

            m_enemiesDefeatedStar = new SpriteObj("WrapUp_Star");
            m_enemiesDefeatedStar.Position = m_enemiesDefeatedAmountText.Position;
            m_enemiesDefeatedStar.X += 12;
            this.AddChild(m_enemiesDefeatedStar);
            yield return null;

            m_masteryTitleText = new BrawlerTextObj("Allerta15");
            m_masteryTitleText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Bottom);
            m_masteryTitleText.FontSize = 10;
            m_masteryTitleText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_MASTERY_PROGRESS", m_masteryTitleText);
            m_masteryTitleText.Position = new Vector2(0, 95 - 97);
            m_masteryTitleText.TextureColor = new Color(105, 98, 76);
            this.AddChild(m_masteryTitleText);
            yield return null;

            // Banner shown in place of the bars while masteries are locked. OnEnter toggles it
            // against the bars and the mastery title, and RefreshLanguage may swap its sprite.
            m_masteriesLockedBG = new SpriteObj("Masteries_Locked_BG");
            m_masteriesLockedBG.Position = new Vector2(0, 75);
            m_masteriesLockedBG.Opacity = 0.5f;
            this.AddChild(m_masteriesLockedBG);
            yield return null;

            m_masteriesLockedText = new BrawlerTextObj("LoveYa35");
            m_masteriesLockedText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Bottom);
            m_masteriesLockedText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_MASTERIES_LOCKED", m_masteriesLockedText);
            m_masteriesLockedText.Position = m_masteriesLockedBG.Position;
            m_masteriesLockedText.Rotation = -45;
            m_masteriesLockedText.TextureColor = new Color(205, 66, 58);
            m_masteriesLockedText.FontSize = 14;
            m_masteriesLockedText.dropShadowOffset = new Vector2(1, 1);
            this.AddChild(m_masteriesLockedText);
            yield return null;

            int barCount = 4;
            m_progressBarArray = new BrawlerContainerObj[barCount];
            for (int i = 0; i < barCount; i++)
            {
                BrawlerContainerObj progressBar = new BrawlerContainerObj("WrapUp_ProgressBar_Container");
                // Bars are stacked 36 units apart starting at Y 35, giving Y 35, 71, 107 and 143,
                // all at X -100.
                progressBar.Position = new Vector2(200 - 300, 20 + 15 + (i * 36));
                this.AddChild(progressBar);
                yield return null;

                // These AddChild calls must keep their order, because SetPlayer,
                // UpdateMasteryText, UpdateMastery and Draw fetch the results by position: icon
                // background at 3, icon at 4, and the two texts at 5 and 6.
                SpriteObj progressBarIconBG = new SpriteObj("SkillTree_IconBG_Sprite");
                progressBarIconBG.Position = new Vector2(15, 0);
                progressBar.AddChild(progressBarIconBG);
                yield return null;

                SpriteObj progressBarIcon = new SpriteObj("Equipment_SniperRifleEnergy_Sprite");
                progressBarIcon.Position = progressBarIconBG.Position;
                progressBarIcon.Scale = new Vector2(1.5f);
                progressBar.AddChild(progressBarIcon);
                yield return null;

                BrawlerTextObj progressBarText = new BrawlerTextObj("LoveYa35");
                progressBarText.FontSize = 8;
                progressBarText.Text = LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_TEXT", progressBarText);
                progressBarText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
                progressBarText.TextureColor = new Color(47, 47, 47);
                progressBarText.Position = new Vector2(32 + 5, 1);
                progressBar.AddChild(progressBarText);
                yield return null;

                BrawlerTextObj progressBarText2 = new BrawlerTextObj("LoveYa35");
                // Alternate text laid over the main one at the same spot. UpdateMastery may
                // replace its content, but Draw keeps it transparent every frame.
                progressBarText2.Text = "Arigato Arisaka Rifle";
                progressBarText2.FontSize = progressBarText.FontSize;
                progressBarText2.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
                progressBarText2.TextureColor = progressBarText.TextureColor;
                progressBarText2.Position = progressBarText.Position;
                progressBar.AddChild(progressBarText2);
                yield return null;

                // Child 0 comes from the container's own definition. It gets a neutral tint here
                // until SetPlayer recolours it by class.
                SpriteObj bar = progressBar.GetChildAt(0) as SpriteObj;
                bar.TextureColor = new Color(212, 200, 170);

                m_progressBarArray[i] = progressBar;
                yield return null;
            }

            m_levelUpIconList = new List<BrawlerSpriteObj>();
            m_levelUpTextList = new List<BrawlerTextObj>();

            yield return null;
            // Each pop-up starts fully transparent and is only faded in by RunLevelUpAnim or
            // RunMasteredAnim.
            for (int i = 0; i < 5; i++)
            {
                BrawlerSpriteObj levelUpIcon = new BrawlerSpriteObj("SkillTree_LevelUp_Large_Sprite");
                levelUpIcon.forceDraw = true;
                levelUpIcon.Scale = new Vector2(0.5f);
                levelUpIcon.Opacity = 0;
                this.AddChild(levelUpIcon);
                m_levelUpIconList.Add(levelUpIcon);
                yield return null;

                BrawlerTextObj levelUpText = new BrawlerTextObj("Banger35");
                levelUpText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
                levelUpText.FontSize = 8;
                levelUpText.TextureColor = Color.Gold;
                levelUpText.outlineWidth = 1;
                levelUpText.Text = "LEVEL UP!";
                levelUpText.Opacity = 0;
                this.AddChild(levelUpText);
                m_levelUpTextList.Add(levelUpText);
                yield return null;
            }
        }

        /// <summary>
        /// Only the locked banner depends on language here. Brazilian Portuguese gets a two-line
        /// background and a font one size smaller; every other language gets the default pair.
        /// LoadContent must have run first.
        /// </summary>
        public void RefreshLanguage()
        {
            LanguageType languageType = LocaleBuilder.languageType;
            if (languageType == LanguageType.Portuguese_Brazil) //2 lines
            {
                m_masteriesLockedText.FontSize = 13;
                m_masteriesLockedBG.ChangeSprite("Masteries_Locked_2Line_BG");
            }
            else
            {
                m_masteriesLockedText.FontSize = 14;
                m_masteriesLockedBG.ChangeSprite("Masteries_Locked_BG");
            }
        }

        /// <summary>
        /// Fills the panel for one of the player's two swappable classes. It swaps the portrait,
        /// copies the matching totals, decides which stars show, and sets each mastery bar's two
        /// sprites to the starting and current progress so that Animate can sweep between them.
        /// </summary>
        public void SetPlayer(PlayerObj player, bool useOtherClass)
        {
            m_player = player;
            m_isOtherClass = useOtherClass;

            ClassType classType = player.firstSwappableClassType;
            if (useOtherClass == true)
            {
                classType = player.secondSwappableClassType;
            }

            // The portrait is child 1 of the base container. Its sprite name is built from the
            // class enum's name, so each ClassType used needs a matching sprite.
            SpriteObj portrait = GetChildAt(1) as SpriteObj;
            portrait.ChangeSprite("WrapUp_" + classType.ToString() + "_Portrait");
            portrait.Scale = new Vector2(0.5f);

            if (m_isOtherClass == false)
            {
                dmgDealt = m_player.totalDamageDealt;
                dmgTaken = m_player.totalDmgTaken;
                numRevives = m_player.totalRevives;
                enemiesDefeated = m_player.totalEnemiesDefeated;
            }
            else
            {
                dmgDealt = m_player.otherTotalDmgDealt;
                dmgTaken = m_player.otherTotalDmgTaken;
                numRevives = m_player.otherTotalRevives;
                enemiesDefeated = m_player.otherTotalEnemiesDefeated;
            }

            // All stars are hidden first, so none show if the wrap-up screen is not found.
            m_dmgDealtStar.Scale = Vector2.Zero;
            m_dmgTakenStar.Scale = Vector2.Zero;
            m_revivesStar.Scale = Vector2.Zero;
            m_enemiesDefeatedStar.Scale = Vector2.Zero;

            // The gold text starts at the gold held before the mission; Animate counts it up from
            // there to goldCollected.
            m_goldAmountText.Text = m_player.startingGold.ToString();

            WrapUpScreen screen = player.game.ScreenManager.GetScreenFromType(ScreenType.WrapUp, false) as WrapUpScreen;
            if (screen != null)
            {
                // Ties count as best, so two players with equal damage both get a star. For damage
                // taken, the star goes to the lowest value instead of the highest.
                if (dmgDealt >= screen.mostDmgDealt)
                {
                    m_dmgDealtStar.Scale = Vector2.One;
                }

                if (dmgTaken <= screen.leastDmgTaken)
                {
                    m_dmgTakenStar.Scale = Vector2.One;
                }

                if (numRevives >= screen.mostRevives)
                {
                    m_revivesStar.Scale = Vector2.One;
                }

                if (enemiesDefeated >= screen.mostEnemiesDefeated)
                {
                    m_enemiesDefeatedStar.Scale = Vector2.One;
                }
            }
            
            m_playerNameText.Text = m_player.playerName;

            m_dmgDealtAmountText.Text = dmgDealt.ToString();
            m_dmgTakenAmountText.Text = dmgTaken.ToString();
            m_revivesAmountText.Text = numRevives.ToString();
            m_enemiesDefeatedAmountText.Text = enemiesDefeated.ToString();

            // Slot i of the equipped set feeds bar i through the cast (EquipmentSlotType)i, so the
            // first four values of that enum set the bar order.
            for (int i = 0; i < 4; i++)
            {
                BrawlerContainerObj progressbar = m_progressBarArray[i];

                SpriteObj icon = progressbar.GetChildAt(4) as SpriteObj;

                SpriteObj barBG = progressbar.GetChildAt(0) as SpriteObj;
                barBG.TextureColor = PlayerEV.GetColour(classType);
                // Child 0 takes the class colour brightened by 60 per channel, while child 1 takes
                // the plain class colour; for example, 100, 40, 150 becomes 160, 100, 210.
                int r = barBG.TextureColor.R + 60;
                int g = barBG.TextureColor.G + 60;
                int b = barBG.TextureColor.B + 60;
                barBG.TextureColor = new Color(r, g, b);

                SpriteObj barFill = progressbar.GetChildAt(1) as SpriteObj;
                barFill.TextureColor = PlayerEV.GetColour(classType);

                // The main text is shown and the alternate text hidden; Draw enforces the same
                // pair every frame.
                BrawlerTextObj progressBarText = progressbar.GetChildAt(5) as BrawlerTextObj;
                progressBarText.Opacity = 1;
                BrawlerTextObj progressBarText2 = progressbar.GetChildAt(6) as BrawlerTextObj;
                progressBarText2.Opacity = 0;

                EquipmentType equipmentType = m_player.GetEquippedEquipment(classType, (EquipmentSlotType)i);
                // EquipmentData is indexed by the integer value of the equipment enum.
                EquipmentData data = EquipmentEV.EquipmentData[(int)equipmentType];

                icon.ChangeSprite(data.iconSpriteName);
                progressBarText.Text = LocaleBuilder.getString(data.titleLocID, progressBarText);

                // Both ratios measure progress within a level: points above that level's threshold
                // divided by the span to the next threshold. With 100 points needed at the current
                // level, 250 at the next and 175 held, child 0 gets (175 - 100) / (250 - 100) =
                // 0.5.
                if (m_player.IsMastered(equipmentType) == false)
                {
                    int currentLevel = m_player.GetCurrentMasteryLevel(equipmentType);
                    int currentPoints = m_player.GetCurrentMasteryPoints(equipmentType);

                    int currentNeededPoints = m_player.GetMasteryPointsNeededAtLevel(equipmentType, currentLevel);
                    int nextNeededPoints = m_player.GetMasteryPointsNeededAtLevel(equipmentType, currentLevel + 1);

                    float percent = (float)(currentPoints - currentNeededPoints) / (float)(nextNeededPoints - currentNeededPoints);
                    barBG.ScaleX = percent;

                    // Child 1 gets the same ratio computed from the values at the start of the
                    // run, so before Animate runs it shows the old progress alongside the new.
                    int startingLevel = m_player.GetStartingMasteryLevel(equipmentType);
                    int startingPoints = m_player.GetStartingMasteryPoints(equipmentType);

                    int startingNextNeededPoints = m_player.GetMasteryPointsNeededAtLevel(equipmentType, startingLevel + 1);
                    int startingNeededPoints = m_player.GetMasteryPointsNeededAtLevel(equipmentType, startingLevel);
                    float startingPercent = (float)(startingPoints - startingNeededPoints) / (float)(startingNextNeededPoints - startingNeededPoints);
                    barFill.ScaleX = startingPercent;

               }
               else
               {
                    // For mastered equipment, child 0 is full. Child 1 shows starting progress
                    // against the equipment's maximum points, or is full and gold when the
                    // starting level had already reached the cap.
                    barBG.ScaleX = 1;

                    int startingLevel = m_player.GetStartingMasteryLevel(equipmentType);
                    // The level cap is the number of mastery percent levels, lowered to
                    // EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK while the host lacks any Base_Skills_All
                    // level; with no host the full cap applies. Animate,
                    // ResetBarAndUpdateMasteryText, UpdateMasteryText and UpdateMastery repeat
                    // this rule, and all of them must agree.
                    int masteryDifficultyLevel = EquipmentEV.MASTERY_PERCENT_LEVELS.Length;
                    PlayerObj hostPlayer = m_player.game.PlayerManager.hostPlayer;
                    if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Base_Skills_All) <= 0)
                    {
                        masteryDifficultyLevel = EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK;
                    }

                    if (startingLevel < masteryDifficultyLevel)
                    {
                        int startingPoints = m_player.GetStartingMasteryPoints(equipmentType);
                        int maxPoints = m_player.GetMaxMasteryPoints(equipmentType);

                        int startingNeededPoints = m_player.GetMasteryPointsNeededAtLevel(equipmentType, startingLevel);
                        // For example, 300 points held at the start, 200 needed at the starting
                        // level and a maximum of 400 give (300 - 200) / (400 - 200) = 0.5.
                        float startingPercent = (float)(startingPoints - startingNeededPoints) / (float)(maxPoints - startingNeededPoints);
                        barFill.ScaleX = startingPercent;
                    }
                    else
                    {
                        barFill.ScaleX = 1;
                        barFill.TextureColor = Color.Gold;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the pop-ups and chooses between the mastery bars and the locked banner. It must
        /// follow SetPlayer, because it reads the player's game, and precede Animate, which reads
        /// the unlocked flag set here.
        /// </summary>
        public void OnEnter()
        {
            foreach (BrawlerSpriteObj icon in m_levelUpIconList)
            {
                icon.Opacity = 0;
            }

            foreach (BrawlerTextObj text in m_levelUpTextList)
            {
                text.Opacity = 0;
            }

            m_masteryTextCounter = 0;

            m_masteriesUnlocked = false;
            PlayerObj hostPlayer = m_player.game.PlayerManager.hostPlayer;
            // Masteries count as unlocked only when a host exists and has at least one level of
            // Mastery_All.
            if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Mastery_All) > 0)
            {
                m_masteriesUnlocked = true;
            }

            if (m_masteriesUnlocked == false)
            {
                m_masteryTitleText.Visible = false;
                m_masteriesLockedBG.Visible = true;
                m_masteriesLockedText.Visible = true;
                foreach (BrawlerContainerObj container in m_progressBarArray)
                {
                    container.Visible = false;
                }
            }
            else
            {
                m_masteryTitleText.Visible = true;
                m_masteriesLockedBG.Visible = false;
                m_masteriesLockedText.Visible = false;
                foreach (BrawlerContainerObj container in m_progressBarArray)
                {
                    container.Visible = true;
                }
            }
        }

        bool m_masteryIsAnimating = false;
        bool m_gameStatsAnimating = false;
        /// <summary>
        /// Schedules the whole reveal on one running delay: gold first, then each nonzero stat,
        /// then the earned stars, then the mastery bars. The completion flags behind isAnimating
        /// are cleared by timed calls once each phase ends.
        /// </summary>
        public void Animate()
        {
            m_masteryIsAnimating = true;
            m_gameStatsAnimating = true;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/MissionResults/sfx_fe_mission_results_gold", null, false, false);

            // Starts false and is raised by any count-up that gets scheduled. With nothing to
            // count, Draw keeps showing the values SetPlayer wrote.
            m_numbersIncrementing = false;
            ClassType classType = m_player.firstSwappableClassType;
            if (m_isOtherClass == true)
            {
                classType = m_player.secondSwappableClassType;
            }

            float delay = 0;
            float tweenTime = 1f;
            // Gold counts from startingGold to goldCollected over one second. The next item waits
            // 1.25 s, a quarter second after the gold finishes.
            if (m_player.startingGold != m_player.goldCollected)
            {
                m_numbersIncrementing = true;
                goldCollected = m_player.startingGold;
                Tweener.Tween.To(this, tweenTime, Tweener.Tween.EaseNone, "delay", delay, "goldCollected", m_player.goldCollected);
                delay += 1.25f;
            }
            if (dmgDealt > 0)
            {
                m_numbersIncrementing = true;
                // Each stat is zeroed and tweened back up to its real value. With gold scheduled,
                // damage dealt starts at 1.25 s, damage taken at 1.4 s and revives at 1.55 s.
                float realNumber = (float)dmgDealt;
                dmgDealt = 0;
                Tweener.Tween.To(this, tweenTime, Tweener.Tween.EaseNone, "delay", delay, "dmgDealt", realNumber);
                delay += 0.15f;
            }

            if (dmgTaken > 0)
            {
                m_numbersIncrementing = true;
                float realNumber = (float)dmgTaken;
                dmgTaken = 0;
                Tweener.Tween.To(this, tweenTime, Tweener.Tween.EaseNone, "delay", delay, "dmgTaken", realNumber);
                delay += 0.15f;
            }

            if (numRevives > 0)
            {
                m_numbersIncrementing = true;
                float realNumber = (float)numRevives;
                numRevives = 0;
                Tweener.Tween.To(this, tweenTime, Tweener.Tween.EaseNone, "delay", delay, "numRevives", realNumber);
                delay += 0.15f;
            }

            // The end handler attaches to whichever count-up tween was created last.
            // DisableNumbersIncrementing therefore runs when the final count-up ends and snaps
            // every value to the player's exact totals.
            if (numbersIncrementing == true)
            {
                Tweener.Tween.AddEndHandlerToLastTween(this, "DisableNumbersIncrementing");
            }

            // A nonzero ScaleX, set by SetPlayer, is the only record that a star was earned. The
            // star is zeroed and popped back to full size with an overshooting ease, each one 0.15
            // s after the previous.
            if (m_dmgDealtStar.ScaleX > 0)
            {
                m_dmgDealtStar.Scale = Vector2.Zero;
                Tweener.Tween.To(m_dmgDealtStar, 0.15f, Back.EaseOutLarge, "delay", delay, "ScaleX", 1, "ScaleY", 1);
                delay += 0.15f;
            }

            if (m_dmgTakenStar.ScaleX > 0)
            {
                m_dmgTakenStar.Scale = Vector2.Zero;
                Tweener.Tween.To(m_dmgTakenStar, 0.15f, Back.EaseOutLarge, "delay", delay, "ScaleX", 1, "ScaleY", 1);
                delay += 0.15f;
            }

            if (m_revivesStar.ScaleX > 0)
            {
                m_revivesStar.Scale = Vector2.Zero;
                Tweener.Tween.To(m_revivesStar, 0.15f, Back.EaseOutLarge, "delay", delay, "ScaleX", 1, "ScaleY", 1);
                delay += 0.15f;
            }

            if (m_enemiesDefeatedStar.ScaleX > 0)
            {
                m_enemiesDefeatedStar.Scale = Vector2.Zero;
                Tweener.Tween.To(m_enemiesDefeatedStar, 0.15f, Back.EaseOutLarge, "delay", delay, "ScaleX", 1, "ScaleY", 1);
            }

            // By now the delay covers every count-up and star start, so the stats phase is marked
            // done one tween length later; with nothing scheduled, that happens at 1 s.
            Tweener.Tween.RunFunction(delay + tweenTime, this, "GameStatsAnimationComplete");

            if (m_masteriesUnlocked == true)
            {
                int masteryDifficultyLevel = EquipmentEV.MASTERY_PERCENT_LEVELS.Length;
                PlayerObj hostPlayer = m_player.game.PlayerManager.hostPlayer;
                if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Base_Skills_All) <= 0)
                {
                    masteryDifficultyLevel = EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK;
                }

                float maxRunLoopTime = 0;

                for (int i = 0; i < 4; i++)
                {
                    BrawlerContainerObj bar = m_progressBarArray[i];
                    // In this method, child 0 is the bar that moves and child 1 is the reference.
                    // Child 0's current-progress scale from SetPlayer is saved as the target, then
                    // child 0 is rewound to child 1's starting scale so the tween sweeps from old
                    // progress to new.
                    SpriteObj barFill = bar.GetChildAt(0) as SpriteObj;
                    SpriteObj barBG = bar.GetChildAt(1) as SpriteObj;

                    float fillScaleX = barFill.ScaleX;
                    barFill.ScaleX = barBG.ScaleX;

                    EquipmentType equipmentType = m_player.GetEquippedEquipment(classType, (EquipmentSlotType)i);
                    EquipmentData data = EquipmentEV.EquipmentData[(int)equipmentType];

                    int startingLevel = m_player.GetStartingMasteryLevel(equipmentType);
                    int currentLevel = m_player.GetCurrentMasteryLevel(equipmentType);

                    int startingPoints = m_player.GetStartingMasteryPoints(equipmentType);
                    int currentPoints = m_player.GetCurrentMasteryPoints(equipmentType);

                    // Shows the starting level's text first; later calls replace it as levels are
                    // gained.
                    UpdateMasteryText(bar, startingLevel, data.equipmentSlotType, i);

                    // Only bars that gained points animate; the others just show their
                    // current-level text.
                    if (currentPoints > startingPoints)
                    {
                        // diffLevel + 1 steps run: one per level gained, each filling the bar to
                        // full, and a last one filling to the saved target. The largest step count
                        // across all bars sets how many seconds the loop sound plays.
                        int diffLevel = currentLevel - startingLevel;

                        if (diffLevel + 1 > maxRunLoopTime)
                        {
                            maxRunLoopTime = diffLevel + 1;
                        }

                        // Trace for bar index 1 going from level 1 to 3: steps start at delay +
                        // 0.25 + 0.15 plus 0, 1.1 and 2.2 s. The first two fill to 1, and their
                        // end handlers reset the bar for levels 2 and 3. The last fills to the
                        // saved scale and then updates the text for level 3.
                        for (int k = 0; k <= diffLevel; k++)
                        {
                            float nextFillScaleX = fillScaleX;
                            if (k < diffLevel)
                            {
                                nextFillScaleX = 1;
                            }

                            if (diffLevel > 0)
                            {
                                if (k < diffLevel)
                                {
                                    Tweener.Tween.To(barFill, 1, Quad.EaseInOut, "delay", delay + 0.25f + (i * 0.15f) + (k * 1.1f), "ScaleX", nextFillScaleX);

                                    Tweener.Tween.AddEndHandlerToLastTween(this, "ResetBarAndUpdateMasteryText", bar, startingLevel + k + 1, data.equipmentSlotType, i);
                                }
                                else
                                {
                                    // The closing sweep and its text update are scheduled only
                                    // while the step count k is below the cap minus one; otherwise
                                    // the last level step's end handler is the bar's final change.
                                    if (k < masteryDifficultyLevel - 1)  //-1 to remove the gold FillBar when mastered
                                    {
                                        Tweener.Tween.To(barFill, 1, Quad.EaseInOut, "delay", delay + 0.25f + (i * 0.15f) + (k * 1.1f), "ScaleX", nextFillScaleX);

                                        // forceDisableMasteryAnim is passed as true, so this
                                        // closing update never starts the mastered pop-up.
                                        Tweener.Tween.AddEndHandlerToLastTween(this, "UpdateMasteryText", bar, currentLevel, data.equipmentSlotType, i, true);

                                        // A stop cue for the loop event plays as a one-shot one
                                        // second after the closing sweep begins, which is when
                                        // that tween ends.
                                        Tweener.Tween.RunFunction(1 + delay + 0.25f + (i * 0.15f) + (k * 1.1f), GameController.soundManager, "PlayEvent", "event:/SFX/Front End/Character Select/Equiptment/sfx_fe_equip_xp_gain_loop_stop", false, false);
                                    }
                                }
                            }
                            else
                            {
                                // With no level gained, there is one sweep from old to new scale,
                                // and the text is updated at once rather than when the tween ends.
                                Tweener.Tween.To(barFill, 1, Quad.EaseInOut, "delay", delay + 0.25f + (i * 0.15f), "ScaleX", nextFillScaleX);

                                UpdateMasteryText(bar, currentLevel, data.equipmentSlotType, i);

                                Tweener.Tween.RunFunction(1 + delay + 0.25f + (i * 0.15f) + (k * 1.1f), GameController.soundManager, "PlayEvent", "event:/SFX/Front End/Character Select/Equiptment/sfx_fe_equip_xp_gain_loop_stop", false, false);
                            }
                        }
                    }
                    else
                    {
                        UpdateMasteryText(bar, currentLevel, data.equipmentSlotType, i);
                    }
                }
                // The loop sound and the mastery completion share one window, starting 0.25 s
                // after the stats delay and lasting maxRunLoopTime seconds. When no bar animates,
                // the mastery phase ends at once.
                if (maxRunLoopTime > 0)
                {
                    Tweener.Tween.RunFunction(delay + 0.25f, this, "PlayLoopSFX", maxRunLoopTime);
                    Tweener.Tween.RunFunction(delay + 0.25f + maxRunLoopTime, this, "StopLoopSFX", FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                    Tweener.Tween.RunFunction(delay + 0.25f + maxRunLoopTime, this, "MasteryAnimationComplete");
                }
                else
                {
                    MasteryAnimationComplete();
                }
            }
            else
            {
                MasteryAnimationComplete();
            }
        }

        /// <summary>
        /// Starts the xp loop for a given duration, first stopping any loop still held so only one
        /// instance is tracked. Update then ramps its Level parameter from 0 to 1 over that
        /// duration.
        /// </summary>
        public void PlayLoopSFX(float duration)
        {
            m_loopCounter = 0;
            m_loopDuration = duration;
            StopLoopSFX();
            m_xpLoop = GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Equiptment/sfx_fe_equip_xp_gain_loop", null, false, false);
        }

        /// <summary>
        /// Stops the held instance with the given mode, fading out by default, and clears the
        /// handle so Update stops driving it.
        /// </summary>
        public void StopLoopSFX(FMOD.Studio.STOP_MODE stopMode= FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_xpLoop, stopMode);
            m_xpLoop = null;
        }

        /// <summary>
        /// Reached through a timed Tweener call or directly from Animate; clears the mastery half
        /// of isAnimating.
        /// </summary>
        public void MasteryAnimationComplete()
        {
            m_masteryIsAnimating = false;
        }

        /// <summary>
        /// Run by Animate's timed call one tween length after the last stats item starts; clears
        /// the stats half of isAnimating.
        /// </summary>
        public void GameStatsAnimationComplete()
        {
            m_gameStatsAnimating = false;
        }

        /// <summary>
        /// Pops the level-up icon and text for one bar at that bar's position. Each fades in over
        /// 0.1 s, drifts up 20 units over 0.9 s, and fades out over 0.1 s after a 0.9 s delay, so
        /// the pop lasts about a second. The text takes the colour of the bar's child 0.
        /// </summary>
        public void RunLevelUpAnim(int index)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Equiptment/sfx_fe_equip_xp_gain_level_up", null, false, false);

            BrawlerContainerObj progressBar = m_progressBarArray[index];

            BrawlerSpriteObj levelUpIcon = m_levelUpIconList[index];

            levelUpIcon.Position = progressBar.Position + new Vector2(0, 0);
            levelUpIcon.Opacity = 0;
            Tweener.Tween.To(levelUpIcon, 0.10f, Tweener.Tween.EaseNone, "Opacity", 1);
            Tweener.Tween.To(levelUpIcon, 0.10f, Tweener.Tween.EaseNone, "delay", 0.9f, "Opacity", 0);
            Tweener.Tween.By(levelUpIcon, 0.90f, Tweener.Tween.EaseNone, "Y", -20);

            BrawlerTextObj levelUpText = m_levelUpTextList[index];
            levelUpText.TextureColor = progressBar.GetChildAt(0).TextureColor;
            levelUpText.Opacity = 0;
            // The text sits 10 units left of and above the icon.
            levelUpText.Position = levelUpIcon.Position + new Vector2(-10, -10);
            Tweener.Tween.To(levelUpText, 0.10f, Tweener.Tween.EaseNone, "Opacity", 1);
            Tweener.Tween.To(levelUpText, 0.10f, Tweener.Tween.EaseNone, "delay", 0.9f, "Opacity", 0);
            Tweener.Tween.By(levelUpText, 0.90f, Tweener.Tween.EaseNone, "Y", -20);
            levelUpText.Text = LocaleBuilder.getString("LOC_ID_CAMP_LEVEL_UP2", levelUpText);
        }

        /// <summary>
        /// Uses the same motion as RunLevelUpAnim, with the mastered sound, gold text and the
        /// mastered string. It reuses the same pooled icon and text as the level-up pop for that
        /// index, so starting one restarts the other's position and opacity.
        /// </summary>
        public void RunMasteredAnim(int index)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Equiptment/sfx_fe_equip_xp_gain_master", null, false, false);

            BrawlerContainerObj progressBar = m_progressBarArray[index];

            BrawlerSpriteObj levelUpIcon = m_levelUpIconList[index];

            levelUpIcon.Position = progressBar.Position + new Vector2(0, 0);
            levelUpIcon.Opacity = 0;
            Tweener.Tween.To(levelUpIcon, 0.10f, Tweener.Tween.EaseNone, "Opacity", 1);
            Tweener.Tween.To(levelUpIcon, 0.10f, Tweener.Tween.EaseNone, "delay", 0.9f, "Opacity", 0);
            Tweener.Tween.By(levelUpIcon, 0.90f, Tweener.Tween.EaseNone, "Y", -20);

            BrawlerTextObj levelUpText = m_levelUpTextList[index];
            levelUpText.TextureColor = Color.Gold;
            levelUpText.Opacity = 0;
            levelUpText.Position = levelUpIcon.Position + new Vector2(-10, -10);
            Tweener.Tween.To(levelUpText, 0.10f, Tweener.Tween.EaseNone, "Opacity", 1);
            Tweener.Tween.To(levelUpText, 0.10f, Tweener.Tween.EaseNone, "delay", 0.9f, "Opacity", 0);
            Tweener.Tween.By(levelUpText, 0.90f, Tweener.Tween.EaseNone, "Y", -20);
            levelUpText.Text = LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_MASTERED", levelUpText);
        }

        /// <summary>
        /// End handler for each full-bar step in Animate. Below the cap, both bar sprites are
        /// emptied so the next level's sweep starts from zero, and the level-up pop plays. At or
        /// above the cap the bar is left as it is. In both cases the text is refreshed afterwards,
        /// which paints the bar gold at the cap.
        /// </summary>
        public void ResetBarAndUpdateMasteryText(BrawlerContainerObj progressBar, int level, EquipmentSlotType equipSlot, int index)
        {
            int masteryDifficultyLevel = EquipmentEV.MASTERY_PERCENT_LEVELS.Length;
            PlayerObj hostPlayer = m_player.game.PlayerManager.hostPlayer;
            if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Base_Skills_All) <= 0)
            {
                masteryDifficultyLevel = EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK;
            }

            if (level < masteryDifficultyLevel)
            {
                SpriteObj fillBar = progressBar.GetChildAt(0) as SpriteObj;
                SpriteObj bgBar = progressBar.GetChildAt(1) as SpriteObj;

                fillBar.ScaleX = 0;
                bgBar.ScaleX = 0;

                RunLevelUpAnim(index);
            }
            UpdateMasteryText(progressBar, level, equipSlot, index);
        }

        /// <summary>
        /// Writes the bonus text for one bar. At or above the cap it paints both bar sprites gold,
        /// and plays the mastered pop only if child 1 is not yet full and the caller did not
        /// suppress it.
        /// </summary>
        public void UpdateMasteryText(BrawlerContainerObj progressBar, int currentLevel, 
            EquipmentSlotType equipSlot, int index, bool forceDisableMasteryAnim=false)
        {
            BrawlerTextObj progressBarText = progressBar.GetChildAt(5) as BrawlerTextObj;
            progressBarText.Opacity = 0;

            int masteryDifficultyLevel = EquipmentEV.MASTERY_PERCENT_LEVELS.Length;
            PlayerObj hostPlayer = m_player.game.PlayerManager.hostPlayer;
            if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Base_Skills_All) <= 0)
            {
                masteryDifficultyLevel = EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK;
            }

            SpriteObj fillBar = progressBar.GetChildAt(1) as SpriteObj;
            SpriteObj bgBar = progressBar.GetChildAt(0) as SpriteObj;
            if (currentLevel >= masteryDifficultyLevel)
            {
                fillBar.TextureColor = Color.Gold;
                bgBar.TextureColor = Color.Gold;

                if (fillBar.ScaleX < 1 && !forceDisableMasteryAnim)
                {
                    RunMasteredAnim(index);
                }
            }

            // The per-level bonus is 1.75 percent, or 2.5 percent once the host has any new game
            // plus count.
            float guestAddition = 0;
            if (hostPlayer != null && hostPlayer.newGamePlusCount > 0)
            {
                guestAddition = 0.0075f;
            }
            // The currentLevel parameter only drives the gold check above; the bonus shown uses
            // the player's total mastery level for the slot. For example, a total of 4 gives 4 ×
            // 0.0175 × 100, about 7, or about 10 with the new game plus addition.
            switch (equipSlot)
            {
                case EquipmentSlotType.ButtonX:
                    currentLevel = m_player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX);
                    progressBarText.Text = "+" + (currentLevel * (0.0175f + guestAddition)) * 100 +
                         LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_X", progressBarText);
                    break;
                case EquipmentSlotType.ButtonY:
                    currentLevel = m_player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY);
                    progressBarText.Text = "+" + (currentLevel * (0.0175f + guestAddition)) * 100 +
                         LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_Y", progressBarText);
                    break;
                case EquipmentSlotType.ButtonA:
                    currentLevel = m_player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA);
                    progressBarText.Text = "+" + (currentLevel * (0.0175f + guestAddition)) * 100 +
                         LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_A", progressBarText);
                    break;
                case EquipmentSlotType.ButtonB:
                    currentLevel = m_player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB);
                    progressBarText.Text = "+" + (currentLevel * (0.0175f + guestAddition)) * 100 +
                         LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_B", progressBarText);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Variant that shows the level against the cap as well as the bonus; three levels under a
        /// cap of five give 3/5 followed by about 5.25. When either bar sprite is full, it fills
        /// child 1, paints it gold and puts the mastered string into the alternate text.
        /// </summary>
        public void UpdateMastery(BrawlerContainerObj progressBar, ClassType classType, EquipmentSlotType equipSlot)
        {
            SpriteObj fillBar = progressBar.GetChildAt(1) as SpriteObj;
            SpriteObj bgBar = progressBar.GetChildAt(0) as SpriteObj;
            BrawlerTextObj progressBarText = progressBar.GetChildAt(5) as BrawlerTextObj;
            progressBarText.Opacity = 0;
            BrawlerTextObj progressBarText2 = progressBar.GetChildAt(6) as BrawlerTextObj;

            if (fillBar.ScaleX >= 1 || bgBar.ScaleX >= 1)
            {
                fillBar.ScaleX = 1;
                fillBar.TextureColor = Color.Gold;
                progressBarText2.Text = LocaleBuilder.getString("LOC_ID_SKILLSCREEN_MASTERY_TEXT", progressBarText2);
            }

            PlayerObj hostPlayer = m_player.game.PlayerManager.hostPlayer;
            EquipmentType equipmentType = m_player.GetEquippedEquipment(classType, equipSlot);
            int currentLevel = m_player.GetCurrentMasteryLevel(equipmentType);

            int masteryDifficultyLevel = EquipmentEV.MASTERY_PERCENT_LEVELS.Length;
            if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Base_Skills_All) <= 0)
            {
                masteryDifficultyLevel = EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK;
            }


            float guestAddition = 0;
            if (hostPlayer != null && hostPlayer.newGamePlusCount > 0)
            {
                guestAddition = 0.0075f;
            }
            switch (equipSlot)
            {
                case EquipmentSlotType.ButtonX:
                    progressBarText.Text = currentLevel + "/" + masteryDifficultyLevel + "   +" +
                        currentLevel * (0.0175f + guestAddition) * 100 + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_X", progressBarText);
                    break;
                case EquipmentSlotType.ButtonY:
                    progressBarText.Text = currentLevel + "/" + masteryDifficultyLevel + "   +" +
                        currentLevel * (0.0175f + guestAddition) * 100 + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_Y", progressBarText);
                    break;
                case EquipmentSlotType.ButtonA:
                    progressBarText.Text = currentLevel + "/" + masteryDifficultyLevel + "   +" +
                        currentLevel * (0.0175f + guestAddition) * 100 + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_A", progressBarText);
                    break;
                case EquipmentSlotType.ButtonB:
                    progressBarText.Text = currentLevel + "/" + masteryDifficultyLevel + "   +" +
                        currentLevel * (0.0175f + guestAddition) * 100 + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_B", progressBarText);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ends the count-up by reloading the exact totals from the player, so the shown numbers
        /// match them whatever the tweens left in the properties, and writes the four stat texts.
        /// The gold text keeps the last value Draw wrote.
        /// </summary>
        public void DisableNumbersIncrementing()
        {
            m_numbersIncrementing = false;

            if (m_isOtherClass == false)
            {
                dmgDealt = m_player.totalDamageDealt;
                dmgTaken = m_player.totalDmgTaken;
                numRevives = m_player.totalRevives;
                enemiesDefeated = m_player.totalEnemiesDefeated;
            }
            else
            {
                dmgDealt = m_player.otherTotalDmgDealt;
                dmgTaken = m_player.otherTotalDmgTaken;
                numRevives = m_player.otherTotalRevives;
                enemiesDefeated = m_player.otherTotalEnemiesDefeated;
            }

            m_dmgDealtAmountText.Text = dmgDealt.ToString();
            m_dmgTakenAmountText.Text = dmgTaken.ToString();
            m_revivesAmountText.Text = numRevives.ToString();
            m_enemiesDefeatedAmountText.Text = enemiesDefeated.ToString();
        }

        /// <summary>
        /// Sets the loop sound's Level parameter to elapsed time over duration. It must be called
        /// every frame for the ramp to advance, and does nothing once the handle is cleared.
        /// </summary>
        public void Update(float elapsedSeconds)
        {
            if (m_xpLoop != null)
            {
                m_loopCounter += elapsedSeconds;
                float percent = m_loopCounter / m_loopDuration;
                m_xpLoop.setParameterValue("Level", percent);
            }
        }

        /// <summary>
        /// Draws in three passes: first the container and all its children; then, with point
        /// sampling, each visible bar's children 3 and 4 again so they sit on top; then, with
        /// linear sampling, the pop-ups over everything. Ending and restarting the camera batch is
        /// what switches the sampler, and the last Begin leaves the batch open for the caller.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (this.Visible == false)
            {
                return;
            }

            // While numbers are counting up, the tweened properties are turned into text every
            // frame; this is the only place the count-up becomes visible.
            if (numbersIncrementing == true)
            {
                m_dmgDealtAmountText.Text = dmgDealt.ToString();
                m_dmgTakenAmountText.Text = dmgTaken.ToString();
                m_revivesAmountText.Text = numRevives.ToString();
                m_enemiesDefeatedAmountText.Text = enemiesDefeated.ToString();
                m_goldAmountText.Text = goldCollected.ToString();
            }
            else
            {
                m_masteryTextCounter += (elapsedSeconds * 2.0f);
                if (m_masteryTextCounter >= 10.0f)
                {
                    m_masteryTextCounter = 0;
                }
            }

            // Every frame, each bar's main text is forced visible and the alternate text hidden
            // before drawing, overriding any opacity set by UpdateMasteryText or UpdateMastery.
            for (int barIndex = 0; barIndex < m_progressBarArray.Length; barIndex++)
            {
                BrawlerContainerObj container = m_progressBarArray[barIndex];
                SpriteObj fill = container.GetChildAt(1) as SpriteObj;
                SpriteObj bg = container.GetChildAt(0) as SpriteObj;

                BrawlerTextObj masteryBarText1 = container.GetChildAt(5) as BrawlerTextObj;
                BrawlerTextObj masteryBarText2 = container.GetChildAt(6) as BrawlerTextObj;

                masteryBarText1.Opacity = 1;
                masteryBarText2.Opacity = 0;
            }


            //Draw Containers BG's
            base.Draw(camera, elapsedSeconds);

            camera.End();
            camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);

            for (int barIndex = 0; barIndex < m_progressBarArray.Length; barIndex++)
            {
                BrawlerContainerObj container = m_progressBarArray[barIndex];
                if (container.Visible == true)
                {
                    SpriteObj fill = container.GetChildAt(3) as SpriteObj;
                    fill.Draw(camera, elapsedSeconds);

                    SpriteObj bg = container.GetChildAt(4) as SpriteObj;
                    bg.Draw(camera, elapsedSeconds);
                }
            }

            camera.End();
            camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);

            // The pop-ups are drawn last so they appear above the bars and icons.
            foreach (BrawlerSpriteObj icon in m_levelUpIconList)
            {
                icon.Draw(camera, elapsedSeconds);
            }

            foreach (BrawlerTextObj text in m_levelUpTextList)
            {
                text.Draw(camera, elapsedSeconds);
            }
        }
    }
}
