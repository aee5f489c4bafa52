/*
 * Shows a player class's revive progress as a percentage label and a yellow bar scaled by the
 * share of revive reached. Initialize must run before the first Draw so the bar sprite is fetched,
 * and SetPlayerClass must be called too. Draw calls Update every frame, so both the label and the
 * bar track the class's current revive value.
 */
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class PlayerReviveHUDObj : BrawlerContainerObj
    {
        SpriteObj m_hpBar;
        BrawlerTextObj m_hpText;
        PlayerClassObj m_playerClass;

        public PlayerReviveHUDObj()
            :base("EnemySmallHUD_Container")
        {
            m_hpText = new BrawlerTextObj("Banger35");
            m_hpText.FontSize = 5;
            m_hpText.outlineColour = new Color(50, 50, 50);
            m_hpText.outlineWidth = 1;
            m_hpText.WidthAnchorAlign = WidthAlign.Right;
            m_hpText.TextAlign = TextAlign.Right;
            // The starting text is replaced by a percentage on the first Update.
            m_hpText.Text = "500";
            m_hpText.HeightAnchorAlign = HeightAlign.Bottom;
            m_hpText.Position = new Vector2(24, -5);
            AddChild(m_hpText);
        }

        public void Initialize()
        {
            // The bar is child index 1 of the "EnemySmallHUD_Container" layout.
            m_hpBar = GetChildAt(1) as SpriteObj;

            m_hpBar.TextureColor = Color.Yellow;
        }

        public void SetPlayerClass(PlayerClassObj playerClass)
        {
            m_playerClass = playerClass;
        }

        public void Update(float elapsedSeconds)
        {
            // The int cast truncates, e.g. 42.7 is shown as "42%".
            m_hpText.Text = ((int)m_playerClass.currentRevive).ToString() + "%";

            // The bar's horizontal scale is current revive divided by max revive.
            float newScaleX = m_playerClass.currentRevive / m_playerClass.maxRevive;
            m_hpBar.ScaleX = newScaleX;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Update runs before drawing, so the bar and label reflect this frame's values.
            Update(elapsedSeconds);
            base.Draw(camera, elapsedSeconds);
        }

    }
}
