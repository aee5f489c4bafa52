/*
 * Builds the Sniper's large HUD panel with two extra shot icons, piercing and explosive, that
 * follow the panel's color, scale and opacity through the property overrides. The icons are
 * created before the shared loading runs. Draw calls only the shared large-panel drawing.
 */
using System;
using System.Collections.Generic;

using JalmeVik;
using CDGCore;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SpriteSystem2;

namespace Brawler2D
{
    class Sniper_LargeUIObj : LargeUIObj
    {
        private SpriteObj m_piercingShotIcon;
        private SpriteObj m_explosiveShotIcon;

        public override Color TextureColor
        {
            get { return base.TextureColor; }
            set
            {
                m_piercingShotIcon.TextureColor = value;
                m_explosiveShotIcon.TextureColor = value;
                base.TextureColor = value;
            }
        }

        public override Vector2 Scale
        {
            get { return base.Scale; }
            set
            {
                m_piercingShotIcon.Scale = value;
                m_explosiveShotIcon.Scale = value;
                base.Scale = value;
            }
        }

        public override float Opacity
        {
            get { return base.Opacity; }
            set
            {
                m_piercingShotIcon.Opacity = value;
                m_explosiveShotIcon.Opacity = value;
                base.Opacity = value;
            }
        }

        public Sniper_LargeUIObj(PlayerClassObj playerClass)
            : base(playerClass, "Sniper")
        {
        }

        public override IEnumerable<object> LoadContent()
        {
            // Created before base loading so the property overrides below have icons to write to
            // once loading has finished.
            m_piercingShotIcon = new SpriteObj("LargeUI_SniperPierceBulletDeselectIcon_Sprite");
            m_piercingShotIcon.Visible = true;
            m_piercingShotIcon.forceDraw = true;

            m_explosiveShotIcon = new SpriteObj("LargeUI_SniperExplosiveBulletDeselectIcon_Sprite");
            m_explosiveShotIcon.Visible = true;
            m_explosiveShotIcon.forceDraw = true;

            foreach (Object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        private void UpdateShotIcons()
        {
            // Both icons are reset to their deselected sprites on each call, then placed from the
            // panel's unscaled position: piercing 5 left and 14 above the origin, explosive 20 to
            // its right. With the panel at (100,50) they land at (95,36) and (115,36).
            m_piercingShotIcon.ChangeSprite("LargeUI_SniperPierceBulletDeselectIcon_Sprite");
            m_explosiveShotIcon.ChangeSprite("LargeUI_SniperExplosiveBulletDeselectIcon_Sprite");

            m_piercingShotIcon.Position = new Vector2(X - 5, Y - 14);
            m_explosiveShotIcon.Position = new Vector2(m_piercingShotIcon.X + 20, m_piercingShotIcon.Y);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
        }
    }
}
