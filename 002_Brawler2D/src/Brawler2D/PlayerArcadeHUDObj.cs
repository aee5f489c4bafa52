/*
 * Shows one player's large class avatar next to a text label, inside a container built from the
 * "ArcadeHUD_Container" layout. SetPlayer must be called before Update, because Update reads the
 * stored player's class to pick the avatar sprite. Hit plays a short grow-and-fade pulse on the
 * avatar, and Dispose releases both children once.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class PlayerArcadeHUDObj : BrawlerContainerObj
    {
        private SpriteObj m_largeAvatar;
        private BrawlerTextObj m_text;

        private PlayerObj m_player;

        public PlayerArcadeHUDObj()
            : base("ArcadeHUD_Container")
        {
            // The avatar is taken from child index 0 of the container layout, so that layout must
            // put a SpriteObj first.
            m_largeAvatar = GetChildAt(0) as SpriteObj;
            // The anchor is the bounds centre scaled by 0.75, e.g. a centre of (40, 40) gives an
            // anchor of (30, 30).
            m_largeAvatar.Anchor = m_largeAvatar.Bounds.Center * 0.75f;

            m_text = new BrawlerTextObj("Banger35");
            m_text.FontSize = 10;
            m_text.Text = "";
            m_text.outlineWidth = 1;
            m_text.outlineColour = new Color(51, 51, 51);
            m_text.Position = new Vector2(60, 0);
            AddChild(m_text);
        }

        public void Hit()
        {
            // The first pair of tweens grows the avatar to scale 1 and fades it to half opacity
            // over 0.1 s.
            Tweener.Tween.To(m_largeAvatar, 0.1f, Tweener.Ease.Linear.EaseOut, "ScaleX", 1f, "ScaleY", 1f);
            Tweener.Tween.To(m_largeAvatar, 0.1f, Tweener.Ease.Linear.EaseOut, "Opacity", 0.5f);

            // The "delay" of 0.1 s starts this pair when the first pair ends, returning the avatar
            // to scale 0.75 and full opacity, so one hit lasts 0.2 s.
            Tweener.Tween.To(m_largeAvatar, 0.1f, Tweener.Ease.Linear.EaseIn, "delay", 0.1f, "ScaleX", 0.75f, "ScaleY", 0.75f);
            Tweener.Tween.To(m_largeAvatar, 0.1f, Tweener.Ease.Linear.EaseIn, "delay", 0.1f, "Opacity", 1f);
        }

        public void SetPlayer(PlayerObj player)
        {
            m_player = player;
        }

        public void Update()
        {
            m_text.Text = "NAME";

            // There is no default case, so any other class type keeps whatever sprite the avatar
            // already shows.
            switch (m_player.currentClassType)
            {
                case ClassType.Engineer: m_largeAvatar.ChangeSprite("LargeUI_EngineerAvatar_Sprite"); break;
                case ClassType.Fighter: m_largeAvatar.ChangeSprite("LargeUI_FighterAvatar_Sprite"); break;
                case ClassType.Sniper: m_largeAvatar.ChangeSprite("LargeUI_SniperAvatar_Sprite"); break;
                case ClassType.Tank: m_largeAvatar.ChangeSprite("LargeUI_TankAvatar_Sprite"); break;
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
        }

        public override void Dispose()
        {
            // The IsDisposed check keeps a second Dispose call from disposing the children again.
            if (IsDisposed == false)
            {
                m_largeAvatar.Dispose();
                m_largeAvatar = null;
                m_text.Dispose();
                m_text = null;
                m_player = null;

                base.Dispose();
            }
        }
    }
}
