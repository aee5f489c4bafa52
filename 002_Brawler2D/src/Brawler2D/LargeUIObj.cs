/*
 * Base for the large per-player HUD panels. It loads the container named "LargeUI_" plus the class
 * name plus "_Container", for example "LargeUI_Engineer_Container". On top of the shared bars it
 * adds a health number and a user-name label. Both labels follow the panel's color, scale and
 * opacity and are repositioned from the panel every time it draws.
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
    public class LargeUIObj : UIObj
    {
        private BrawlerTextObj m_userName;
        private BrawlerTextObj m_hpText;

        /// <summary>
        /// These setters write to the labels created at the end of LoadContent, so they are usable
        /// only once loading has run to completion.
        /// </summary>
        public override Color TextureColor
        {
            get { return base.TextureColor; }
            set
            {
                m_hpText.TextureColor = value;
                m_userName.TextureColor = value;
                base.TextureColor = value;
            }
        }

        public override Vector2 Scale
        {
            get { return base.Scale; }
            set
            {
                m_hpText.Scale = value;
                m_userName.Scale = value;
                base.Scale = value;
            }
        }

        public override float Opacity
        {
            get { return base.Opacity; }
            set
            {
                m_hpText.Opacity = value;
                m_userName.Opacity = value;
                base.Opacity = value;
            }
        }

        public LargeUIObj(PlayerClassObj playerClass, string className)
            : base("LargeUI_" + className + "_Container", playerClass, className)
        {
            // Unscaled energy-bar placement; the Scale setter in UIObj snapshots these on its
            // first call and rescales from them afterwards.
            m_energyBarOffset = new Vector2(-33, 25);
            m_energyBarWidth = 16;
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (Object obj in base.LoadContent())
            {
                yield return null;
            }

            m_userName = new BrawlerTextObj("RobotoBold20Squeezed");
            m_userName.FontSize = 7f;
            m_userName.Text = "USERNAME";
            m_userName.forceDraw     = true;
            m_userName.forceWholeMovements = true;
            m_userName.HeightAnchorAlign = HeightAlign.Bottom;

            // The health label is anchored at its bottom and right, so its position marks that
            // corner rather than the top-left.
            m_hpText = new BrawlerTextObj("Banger10");
            m_hpText.forceDraw = true;
            m_hpText.HeightAnchorAlign = HeightAlign.Bottom;
            m_hpText.WidthAnchorAlign = JalmeVik.WidthAlign.Right;
        }

        public void UpdateText()
        {
            m_hpText.Text = ((int)m_playerClassObj.CurrentHealth).ToString();
            // At scale 1 with the panel at (100,50), the health number sits at (145,75.5) and the
            // name at (45,76.5), 100 units to its left and 1 lower.
            m_hpText.Position = new Vector2(this.X + (45 * this.ScaleX), this.Y + (25.5f * this.ScaleY));
            m_userName.Position = new Vector2(m_hpText.X - (100 * this.ScaleX), m_hpText.Y + (1 * this.ScaleY));
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Text is refreshed before drawing so it shows this frame's health and position. Both
            // labels are drawn after the base so they appear over the bars.
            UpdateText();
            base.Draw(camera, elapsedSeconds);
            m_hpText.Draw(camera, elapsedSeconds);
            m_userName.Draw(camera, elapsedSeconds);
        }
    }
}
