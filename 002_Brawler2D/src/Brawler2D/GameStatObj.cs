/*
 * Draws one player's stat panel: a class-specific backing sprite with label and number rows for
 * gold, strength, intelligence and class level. LoadContent must be enumerated to the end before
 * anything else runs, because it creates the text objects that the position setters, Update and
 * Draw all use. Each frame, Update compares the player's live values with cached copies and
 * rewrites only the rows that changed. Numbers are replaced by question marks while the shown
 * class is None. EnterEffect and LeaveEffect slide the panel along X, and the X setter carries
 * every text object with it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;
using Tweener;

namespace Brawler2D
{
    public class GameStatObj : SpriteObj
    {
        /// <summary>
        /// Layout offsets in pixels from the panel origin. Labels start 60 to the right and 4 down,
        /// and each following row sits 16 lower.
        /// </summary>
        private const float TEXT_Y_DIFF = 16;
        private const float TEXT_STARTING_X = 60;
        private const float TEXT_STARTING_Y = 4;

        private BrawlerTextObj m_tecText;
        private BrawlerTextObj m_strText;
        private BrawlerTextObj m_goldText;
        private BrawlerTextObj m_lvlText;
        private BrawlerTextObj m_tecAmountText;
        private BrawlerTextObj m_strAmountText;
        private BrawlerTextObj m_goldAmountText;
        private BrawlerTextObj m_lvlAmountText;

        /// <summary>
        /// Cached copies of the last displayed values; Update rewrites a row only when the live
        /// value differs from its cache. The level cache starts at -1, so the first Update always
        /// writes the level row, even for level 0.
        /// </summary>
        private int m_storedGold = 0;
        private float m_storedTec = 0;
        private float m_storedStr = 0;
        private int m_storedLvl = -1;

        /// <summary>
        /// This starts as Engineer to match the sprite passed to the base constructor, so Update
        /// swaps the sprite only when the shown class differs.
        /// </summary>
        private ClassType m_classType = ClassType.Engineer;
        private PlayerObj m_player;

        /// <summary>
        /// Moves the panel and lays out every text object from the new origin. With the panel at
        /// (0, 0), the gold, strength and intelligence labels land at (60, 4), (60, 20) and (60,
        /// 36), and the level label at (7, 4). The amount texts are placed last because each sits 5
        /// pixels past its label's absolute right edge, which is only correct once the label has
        /// moved.
        /// </summary>
        public override Vector2 Position
        {
            get { return base.Position; }
            set
            {
                base.Position = value;
                this.m_goldText.Position = new Vector2(X + TEXT_STARTING_X, Y + TEXT_STARTING_Y);
                this.m_strText.Position = new Vector2(this.m_goldText.X, this.m_goldText.Y + TEXT_Y_DIFF);
                this.m_tecText.Position = new Vector2(this.m_strText.X, this.m_strText.Y + TEXT_Y_DIFF);

                this.m_lvlText.Position = new Vector2(this.X + 7, this.Y + TEXT_STARTING_Y);

                this.m_goldAmountText.Position = new Vector2(m_goldText.AbsBounds.Right + 5, m_goldText.Y);
                this.m_strAmountText.Position = new Vector2(m_strText.AbsBounds.Right + 5, m_strText.Y);
                this.m_tecAmountText.Position = new Vector2(m_tecText.AbsBounds.Right + 5, m_tecText.Y);

                this.m_lvlAmountText.Position = new Vector2(m_lvlText.AbsBounds.Right + 5, m_lvlText.Y);
            }
        }

        /// <summary>
        /// Horizontal-only form of the Position layout. The tweens in EnterEffect and LeaveEffect
        /// animate this property, so every frame of the slide moves the texts with the panel.
        /// Amounts are again set after their labels for the same right-edge reason.
        /// </summary>
        public override float X 
        { 
            get { return base.X; } 
            set 
            { 
                base.X = value;
                this.m_goldText.X = X + TEXT_STARTING_X;
                this.m_strText.X = this.m_goldText.X;
                this.m_tecText.X = this.m_goldText.X;

                this.m_tecAmountText.X = this.m_tecText.AbsBounds.Right + 5;
                this.m_goldAmountText.X = this.m_goldText.AbsBounds.Right + 5;
                this.m_strAmountText.X = this.m_strText.AbsBounds.Right + 5;

                this.m_lvlText.X = this.X + 7;
                this.m_lvlAmountText.X = this.m_lvlText.AbsBounds.Right + 5;
            }
        }
        /// <summary>
        /// Vertical-only form of the Position layout; each amount text copies its label's Y, so the
        /// labels must be set first.
        /// </summary>
        public override float Y 
        { 
            get { return base.Y; } 
            set 
            { 
                base.Y = value;
                this.m_goldText.Y = Y + TEXT_STARTING_Y;
                this.m_strText.Y = this.m_goldText.Y + TEXT_Y_DIFF;
                this.m_tecText.Y = this.m_strText.Y + TEXT_Y_DIFF;

                this.m_lvlText.Y = this.Y + TEXT_STARTING_Y;

                this.m_tecAmountText.Y = this.m_tecText.Y;
                this.m_goldAmountText.Y = this.m_goldText.Y;
                this.m_strAmountText.Y = this.m_strText.Y;

                this.m_lvlAmountText.Y = this.m_lvlText.Y;
            }
        }

        public GameStatObj(PlayerObj player) : base("GameStats_Engineer")
        {
            m_player = player;
        }

        /// <summary>
        /// Builds the eight text objects one step at a time, yielding null between steps so the
        /// caller can spread loading across frames. The level texts are created one point larger (6
        /// + 1 = 7). The final language check then sets every label, including the level label, to
        /// 7 for Simplified Chinese and 6 otherwise, while the amount texts keep their creation
        /// sizes.
        /// </summary>
        public System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            this.m_goldText = new BrawlerTextObj("Banger35");
            this.m_goldText.FontSize = 6;
            this.m_goldText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_GOLD", this.m_goldText);
            yield return null;
            this.m_goldText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_goldText.forceDraw = true;
            this.m_goldText.outlineWidth = 1;
            yield return null;

            this.m_goldAmountText = new BrawlerTextObj("Banger35");
            this.m_goldAmountText.FontSize = 6;
            this.m_goldAmountText.Text = "0";
            this.m_goldAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_goldAmountText.forceDraw = true;
            this.m_goldAmountText.outlineWidth = 1;
            yield return null;

            this.m_strText = new BrawlerTextObj("Banger35");
            this.m_strText.FontSize = this.m_goldText.FontSize;
            this.m_strText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_STR2", this.m_strText);
            this.m_strText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_strText.forceDraw = true;
            this.m_strText.outlineWidth = 1;
            yield return null;

            this.m_strAmountText = new BrawlerTextObj("Banger35");
            this.m_strAmountText.FontSize = this.m_goldText.FontSize;
            this.m_strAmountText.Text = "0";
            this.m_strAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_strAmountText.forceDraw = true;
            this.m_strAmountText.outlineWidth = 1;
            yield return null;

            this.m_tecText = new BrawlerTextObj("Banger35");
            this.m_tecText.FontSize = this.m_goldText.FontSize;
            this.m_tecText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_INT2", this.m_tecText);
            this.m_tecText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_tecText.forceDraw = true;
            this.m_tecText.outlineWidth = 1;
            yield return null;

            this.m_tecAmountText = new BrawlerTextObj("Banger35");
            this.m_tecAmountText.FontSize = this.m_goldText.FontSize;
            this.m_tecAmountText.Text = "0";
            this.m_tecAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_tecAmountText.forceDraw = true;
            this.m_tecAmountText.outlineWidth = 1;
            yield return null;

            this.m_lvlText = new BrawlerTextObj("Banger35");
            this.m_lvlText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_LEVEL2", this.m_lvlText);
            this.m_lvlText.forceDraw = true;
            this.m_lvlText.FontSize = this.m_goldText.FontSize + 1;
            this.m_lvlText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_lvlText.outlineWidth = 1;
            yield return null;

            this.m_lvlAmountText = new BrawlerTextObj("Banger35");
            this.m_lvlAmountText.Text = "0";
            this.m_lvlAmountText.forceDraw = true;
            this.m_lvlAmountText.FontSize = this.m_goldText.FontSize + 1;
            this.m_lvlAmountText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            this.m_lvlAmountText.outlineWidth = 1;
            yield return null;

            LanguageType langType = LocaleBuilder.languageType;
            if (langType == LanguageType.Chinese_Simp)
            {
                this.m_goldText.FontSize = 7; this.m_strText.FontSize = 7; this.m_tecText.FontSize = 7; this.m_lvlText.FontSize = 7;
            }
            else
            {
                this.m_goldText.FontSize = 6; this.m_strText.FontSize = 6; this.m_tecText.FontSize = 6; this.m_lvlText.FontSize = 6;
            }
        }

        /// <summary>
        /// Stores the class and swaps the backing sprite; a class not listed below is still stored
        /// but leaves the current sprite in place.
        /// </summary>
        public void SetClass(ClassType classType)
        {
            m_classType = classType;
            switch (classType)
            {
                case ClassType.Fighter:
                    this.ChangeSprite("GameStats_Fighter");
                    break;
                case ClassType.Tank:
                    this.ChangeSprite("GameStats_Tank");
                    break;
                case ClassType.Engineer:
                    this.ChangeSprite("GameStats_Engineer");
                    break;
                case ClassType.Sniper:
                    this.ChangeSprite("GameStats_Sniper");
                    break;
                case ClassType.None:
                    this.ChangeSprite("GameStats_None");
                    break;
            }
        }

        /// <summary>
        /// Reset runs first so that stale numbers and running tweens are cleared. The panel then
        /// jumps to X = -300 and slides to 0 over the given seconds.
        /// </summary>
        public void EnterEffect(float time)
        {
            this.Reset();
            this.X = -300;
            Tween.To(this, time, Tween.EaseNone, "X", 0);
        }
        /// <summary>
        /// Slides the panel to X = -300 and calls Reset 0.1 seconds after the slide ends, which
        /// snaps X back to 0 and zeroes the texts. With a time of 0.5, the reset fires at 0.6
        /// seconds.
        /// </summary>
        public void LeaveEffect(float time)
        {
            Tween.To(this, time, Tween.EaseNone, "X", -300);
            Tween.RunFunction(time + 0.1f, this, "Reset");
        }

        /// <summary>
        /// Call once per frame after LoadContent. Each amount is moved after its label text is
        /// reloaded, because the label's right edge sets where the amount starts.
        /// </summary>
        public void Update(float elapsedSeconds)
        {
            // The shown class is None while a LoadoutScreen exists and this player's subscreen
            // there is not ready; otherwise it is the player's current class.
            ClassType player1ClassType = Net.HasScreen<LoadoutScreen>() && Net.GetScreen<LoadoutScreen>().GetMenuSubscreen(m_player.playerIndex).ready == false ? ClassType.None : m_player.currentClassType;
            if (player1ClassType != m_classType)
            {
                this.SetClass(player1ClassType);
            }

            // Gold is cached and shown after truncation to int, so only a change in the
            // whole-number part rewrites the row.
            if ((int)m_player.goldCollected != m_storedGold)
            {
                m_storedGold = (int)m_player.goldCollected;
                this.m_goldText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_GOLD", this.m_goldText);
                this.m_goldAmountText.Text = m_classType == ClassType.None ? "????" : m_storedGold.ToString();
                this.m_goldAmountText.Position = new Vector2(m_goldText.AbsBounds.Right + 5, m_goldText.Y);
            }

            if (m_player.currentPlayerClass.Strength != m_storedStr)
            {
                m_storedStr = m_player.currentPlayerClass.Strength;
                this.m_strText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_STR2", this.m_strText);
                // Strength is cached as a float but shown truncated, so 12.7 displays as "12".
                // Three question marks replace the number while the class is None.
                this.m_strAmountText.Text = m_classType == ClassType.None ? "???" : ((int)m_storedStr).ToString();

                this.m_strAmountText.Position = new Vector2(m_strText.AbsBounds.Right + 5, m_strText.Y);
            }

            if (m_player.currentPlayerClass.Intelligence != m_storedTec)
            {
                m_storedTec = m_player.currentPlayerClass.Intelligence;
                this.m_tecText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_INT2", this.m_tecText);
                this.m_tecAmountText.Text = m_classType == ClassType.None ? "???" : ((int)m_storedTec).ToString();

                m_tecAmountText.Position = new Vector2(m_tecText.AbsBounds.Right + 5, m_tecText.Y);
            }

            // The level is read for the player's real current class, not the masked one, so the
            // cache keeps tracking it while the panel shows None.
            if (m_player.GetClassLevel(m_player.currentClassType) != m_storedLvl)
            {
                m_storedLvl = m_player.GetClassLevel(m_player.currentClassType);
                this.m_lvlText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_LEVEL2", this.m_lvlText);
                this.m_lvlAmountText.Text = m_classType == ClassType.None ? "??" : m_storedLvl.ToString();

                this.m_lvlAmountText.Position = new Vector2(m_lvlText.AbsBounds.Right + 5, m_lvlText.Y);
            }
        }

        /// <summary>
        /// The base call draws the backing sprite. The texts are drawn only while Visible is true,
        /// labels before amounts.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            if (Visible == true)
            {
                this.m_goldText.Draw(camera, elapsedSeconds);
                this.m_strText.Draw(camera, elapsedSeconds);
                this.m_tecText.Draw(camera, elapsedSeconds);
                this.m_lvlText.Draw(camera, elapsedSeconds);

                this.m_goldAmountText.Draw(camera, elapsedSeconds);
                this.m_strAmountText.Draw(camera, elapsedSeconds);
                this.m_tecAmountText.Draw(camera, elapsedSeconds);
                this.m_lvlAmountText.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Restores the labels, sets every amount to "0" and clears the caches. The level cache
        /// becomes 0 here rather than -1, so a level of 0 does not trigger a rewrite, which matches
        /// the "0" already shown. Setting X = 0 runs the X setter to re-lay the texts before the
        /// tweens on this panel are stopped.
        /// </summary>
        public void Reset()
        {
            this.m_goldText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_GOLD", this.m_goldText);
            this.m_strText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_STR2", this.m_strText);
            this.m_tecText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_INT2", this.m_tecText);
            this.m_lvlText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_LEVEL2", this.m_lvlText);

            this.m_goldAmountText.Text = "0";
            this.m_strAmountText.Text = "0";
            this.m_tecAmountText.Text = "0";
            this.m_lvlAmountText.Text = "0";

            m_storedGold = 0;
            m_storedLvl = 0;
            m_storedStr = 0;
            m_storedTec = 0;

            this.X = 0;
            Tween.StopAllContaining(this, false);
        }

        /// <summary>
        /// Unlike Update's changed-only path, this reads every live value at once, so the caches
        /// match the player and the next Update rewrites nothing until a value changes. Numbers
        /// here are written without the question-mark mask, and the label font sizes are reapplied
        /// by language as at the end of LoadContent.
        /// </summary>
        public void RefreshTextObjs()
        {
            m_storedGold = (int)m_player.goldCollected;
            this.m_goldText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_GOLD", this.m_goldText);

            m_storedStr = m_player.currentPlayerClass.Strength;
            this.m_strText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_STR2", this.m_strText);

            m_storedTec = m_player.currentPlayerClass.Intelligence;
            this.m_tecText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_INT2", this.m_tecText);

            m_storedLvl = m_player.GetClassLevel(m_player.currentClassType);
            this.m_lvlText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_LEVEL2", this.m_lvlText);

            this.m_goldAmountText.Text = m_storedGold.ToString();
            this.m_strAmountText.Text = ((int)m_storedStr).ToString();
            this.m_tecAmountText.Text = ((int)m_storedTec).ToString();

            this.m_lvlAmountText.Text = m_storedLvl.ToString();
            // These are repositioned after every label text is reloaded, since each amount starts
            // 5 pixels past its label's right edge.
            this.m_goldAmountText.Position = new Vector2(m_goldText.AbsBounds.Right + 5, m_goldText.Y);
            this.m_strAmountText.Position = new Vector2(m_strText.AbsBounds.Right + 5, m_strText.Y);
            this.m_tecAmountText.Position = new Vector2(m_tecText.AbsBounds.Right + 5, m_tecText.Y);
            this.m_lvlAmountText.Position = new Vector2(m_lvlText.AbsBounds.Right + 5, m_lvlText.Y);

            LanguageType langType = LocaleBuilder.languageType;
            if (langType == LanguageType.Chinese_Simp)
            {
                this.m_goldText.FontSize = 7; this.m_strText.FontSize = 7; this.m_tecText.FontSize = 7; this.m_lvlText.FontSize = 7;
            }
            else
            {
                this.m_goldText.FontSize = 6; this.m_strText.FontSize = 6; this.m_tecText.FontSize = 6; this.m_lvlText.FontSize = 6;
            }
        }
    }
}
