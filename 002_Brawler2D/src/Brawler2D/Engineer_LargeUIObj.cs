/*
 * Draws the Engineer's large HUD panel and overlays one bullet sprite for each round of the
 * class's current ammo. A single bullet sprite is moved and drawn once per round. That sprite is
 * created in LoadContent and kept in step with the panel's color, scale and opacity through the
 * property overrides.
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
    class Engineer_LargeUIObj : LargeUIObj
    {
        private Vector2 m_bulletStartPos;
        private SpriteObj m_bullet;

        /// <summary>
        /// Each setter below writes to m_bullet, which exists only once LoadContent has run past
        /// the base loading, so none of them may be set before then.
        /// </summary>
        public override Color TextureColor
        {
            get { return base.TextureColor; }
            set
            {
                m_bullet.TextureColor = value;
                base.TextureColor = value;
            }
        }

        public override Vector2 Scale
        {
            get { return base.Scale; }
            set
            {
                m_bullet.Scale = value;
                base.Scale = value;
            }
        }

        public override float Opacity
        {
            get { return base.Opacity; }
            set
            {
                m_bullet.Opacity = value;
                base.Opacity = value;
            }
        }

        public Engineer_LargeUIObj(PlayerClassObj playerClass)
            : base(playerClass, "Engineer")
        {
            // Offset of the first bullet from the panel origin, in unscaled units; it is
            // multiplied by Scale when drawn.
            m_bulletStartPos = new Vector2(-12, -5);
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (Object obj in base.LoadContent())
            {
                yield return null;
            }

            m_bullet = new SpriteObj("LargeUI_EngineerBullet_Sprite");
            m_bullet.forceDraw = true;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            DrawBullet(camera, elapsedSeconds);
        }

        public void DrawBullet(Camera2D camera, float elapsedSeconds)
        {
            // Expects the player class to be PlayerClassObj_Engineer; with any other class the
            // as-cast yields null and reading currentAmmo throws. Bullets sit 8 units apart scaled
            // by ScaleX, ten per row, and each new row shifts back 76 units and up one step. At
            // scale 1 with the panel at the origin, bullet 0 lands at (-12,-5), bullet 9 at
            // (60,-5) and bullet 10 at (-8,-13). Zero ammo draws nothing.
            PlayerClassObj_Engineer playerClass = m_playerClassObj as PlayerClassObj_Engineer;
            int numBullets = playerClass.currentAmmo;
            int bulletStep = (int)(8 * this.ScaleX);
            Vector2 bulletRowOffset = Vector2.Zero; ;

            for (int i = 0; i < numBullets; i++)
            {
                if (i % 10 == 0 && i != 0)
                {
                    bulletRowOffset.X -= 10 * 7.6f;
                    bulletRowOffset.Y -= bulletStep;
                }
                m_bullet.Position = (m_bulletStartPos * Scale) + Position + new Vector2(i * bulletStep, 0) + (bulletRowOffset * Scale);

                if (numBullets > i)
                {
                    m_bullet.Draw(camera, elapsedSeconds);
                }
            }
        }
    }
}
