/*
 * Shows a small enemy HUD with a level label, the level number, a health number and a health bar.
 * The constructor builds the three text children. Initialize takes whatever child sits at index 1
 * as the bar. SetEnemy binds the enemy and lays out the level text. Draw calls Update every frame,
 * so the number and bar follow the enemy's health. Update dereferences both the enemy and the bar,
 * so SetEnemy and Initialize must run before the first Draw.
 */
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class EnemySmallHUDObj : BrawlerContainerObj
    {
        private SpriteObj m_hpBar;

        private BrawlerTextObj m_levelText;

        private BrawlerTextObj m_levelAmountText;

        private BrawlerTextObj m_hpText;

        private EnemyObj m_enemy;

        /// <summary>
        /// The last health value shown; the health text is rebuilt only when this changes. It
        /// starts at 0.
        /// </summary>
        private float m_storedHP;

        public EnemySmallHUDObj()
            : base("EnemySmallHUD_Container")
        {
            m_levelText = new BrawlerTextObj("Banger35");
            m_levelText.FontSize = 5f;
            m_levelText.outlineColour = new Color(50, 50, 50);
            m_levelText.outlineWidth = 1;
            m_levelText.Text = "10";
            m_levelText.HeightAnchorAlign = HeightAlign.Bottom;
            m_levelText.Position = new Vector2(-27f, -5f);
            AddChild(m_levelText);
            // num is an extra horizontal gap between the label and the amount. It is 0 in every
            // branch; Simplified Chinese only gets a larger font, 6 instead of 5.
            int num = 0;
            switch (LocaleBuilder.languageType)
            {
                case LanguageType.Chinese_Simp:
                    m_levelText.FontSize = 6f;
                    num = 0;
                    break;
                default:
                    m_levelText.FontSize = 5f;
                    break;
            }
            m_levelAmountText = new BrawlerTextObj("Banger35");
            m_levelAmountText.FontSize = 5f;
            m_levelAmountText.outlineColour = new Color(50, 50, 50);
            m_levelAmountText.outlineWidth = 1;
            m_levelAmountText.Text = "10";
            m_levelAmountText.HeightAnchorAlign = HeightAlign.Bottom;
            // The amount starts where the label's measured width ends, on the same baseline.
            m_levelAmountText.Position = new Vector2(m_levelText.X + m_levelText.Bounds.Width + (float)num, m_levelText.Y);
            AddChild(m_levelAmountText);
            m_hpText = new BrawlerTextObj("Banger35");
            m_hpText.FontSize = 5f;
            m_hpText.outlineColour = new Color(50, 50, 50);
            m_hpText.outlineWidth = 1;
            m_hpText.WidthAnchorAlign = WidthAlign.Right;
            m_hpText.TextAlign = TextAlign.Right;
            m_hpText.Text = "500";
            m_hpText.HeightAnchorAlign = HeightAlign.Center;
            m_hpText.Position = new Vector2(24f, -4f);
            AddChild(m_hpText);
        }

        public void Initialize()
        {
            // The cast uses as, so m_hpBar is null when that child is not a SpriteObj.
            m_hpBar = GetChildAt(1) as SpriteObj;
            m_hpBar.TextureColor = Microsoft.Xna.Framework.Color.MediumPurple;
        }

        public void SetEnemy(EnemyObj enemy)
        {
            m_enemy = enemy;
            int level = m_enemy.level;
            int forcedNumActivePlayers = m_enemy.Game.PlayerManager.forcedNumActivePlayers;
            // With more than one forced active player, the displayed level is scaled by 1.25 and
            // truncated: level 10 shows 12, and level 7 shows 8.
            if (forcedNumActivePlayers > 1)
            {
                level = (int)((float)level * 1.25f);
            }
            // The container's horizontal scale is set to 1 during layout, so the label width used
            // for positioning is measured unscaled. The caller's scale is then restored.
            float scaleX = ScaleX;
            ScaleX = 1f;
            m_levelText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_LEVEL2", m_levelText);
            m_levelAmountText.Text = level.ToString();
            int num = 0;
            switch (LocaleBuilder.languageType)
            {
                case LanguageType.Chinese_Simp:
                    num = 0;
                    break;
            }
            m_levelAmountText.Position = new Vector2(m_levelText.X + m_levelText.Bounds.Width + (float)num, m_levelText.Y);
            ScaleX = scaleX;
        }

        public void Update(float elapsedSeconds)
        {
            float maxHealth = m_enemy.MaxHealth;
            float currentHealth = m_enemy.CurrentHealth;
            // Health is clamped to the maximum, and any value between 0 and 1 is raised to 1, so a
            // living enemy never reads 0. With max 500 and current 0.4, the text shows 1 and the
            // bar scale is 0.002.
            if (currentHealth > maxHealth)
            {
                currentHealth = maxHealth;
            }
            if (currentHealth > 0f && currentHealth < 1f)
            {
                currentHealth = 1f;
            }
            float num = currentHealth / maxHealth;
            if (m_storedHP != currentHealth)
            {
                m_hpText.Text = ((int)currentHealth).ToString();
            }
            m_storedHP = currentHealth;
            // The bar's horizontal scale is the health fraction. Its colour is reset to purple
            // every frame and turns gray only while ArmorShred is active.
            m_hpBar.ScaleX = num;
            m_hpBar.TextureColor = Microsoft.Xna.Framework.Color.MediumPurple;
            if (m_enemy.hasStatusEffect(StatusEffect.ArmorShred))
            {
                m_hpBar.TextureColor = Microsoft.Xna.Framework.Color.Gray;
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Update runs before drawing, so each drawn frame reflects current health.
            Update(elapsedSeconds);
            base.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// Reapplies the language-dependent font size and moves the amount to match the label's new
        /// width.
        /// </summary>
        public void RefreshTextObjs()
        {
            int num = 0;
            switch (LocaleBuilder.languageType)
            {
                case LanguageType.Chinese_Simp:
                    m_levelText.FontSize = 6f;
                    num = 0;
                    break;
                default:
                    m_levelText.FontSize = 5f;
                    break;
            }
            m_levelAmountText.Position = new Vector2(m_levelText.X + m_levelText.Bounds.Width + (float)num, m_levelText.Y);
        }

        public override void Dispose()
        {
            // The IsDisposed check makes repeated Dispose calls do nothing.
            if (!base.IsDisposed)
            {
                m_hpBar.Dispose();
                m_hpBar = null;
                m_levelText.Dispose();
                m_levelText = null;
                m_hpText.Dispose();
                m_hpText = null;
                m_enemy = null;
                base.Dispose();
            }
        }
    }
}
