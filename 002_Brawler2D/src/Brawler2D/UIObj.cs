/*
 * Shared base for the per-player HUD panels, built on a container whose child sprites include the
 * class's health bar, special bar and end cap, found by sprite name during loading. LoadContent
 * also builds four energy-bar containers; Scale, Opacity and Draw all walk that list, so loading
 * must finish before any of them is used. Subclasses set the energy-bar offset and width in their
 * constructors, and the first Scale call snapshots those values. Each Draw resizes the health bar
 * to the current health fraction, then draws the energy bars and then the container.
 */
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
using InputSystem2;
using Steamworks;

namespace Brawler2D
{
    public abstract class UIObj : ContainerObj
    {
        private SpriteObj m_specialBar;
        private SpriteObj m_specialBarEndCap;
        private float m_specialBarWidth;

        private List<ContainerObj> m_energyList;

        private const int MAX_ENERGY_BARS = 4;

        protected SpriteObj m_healthBar;
        protected float m_healthBarWidth;

        protected Vector2 m_energyBarOffset;
        protected Vector2 m_storedEnergyBarOffset;
        protected float m_energyBarWidth;
        protected float m_storedEnergyBarWidth;

        protected PlayerClassObj m_playerClassObj;

        protected string m_className;

        private int m_whiteFillFrames;

        private Color ENERGYCOLOUR_NORMAL = new Color(0, 204, 255);
        private Color ENERGYCOLOUR_DISABLED = Color.Yellow;
        private Color ENERGYCOLOUR_SILENCED = Color.Gray;

        public override Vector2 Scale
        {
            get { return base.Scale; }
            set
            {
                // A stored width of 0 means no snapshot yet, so a class whose base width is 0
                // retakes the snapshot on every call. For LargeUIObj's (-33,25) and 16, Scale
                // (2,2) gives (-66,50) and 32. A later (0.5,0.5) gives (-16.5,12.5) and 8,
                // computed from the snapshot rather than compounded.
                if (m_storedEnergyBarWidth == 0)
                {
                    m_storedEnergyBarOffset = m_energyBarOffset;
                    m_storedEnergyBarWidth = m_energyBarWidth;
                }

                base.Scale = value;
                for (int i = 0; i < MAX_ENERGY_BARS; i++)
                {
                    m_energyList[i].Scale = value;
                }
                m_energyBarOffset = m_storedEnergyBarOffset * value;
                m_energyBarWidth = m_storedEnergyBarWidth * value.X;

                // Widths are re-read from the sprites once the new scale has been applied.
                if (m_healthBar != null)
                    m_healthBarWidth = m_healthBar.SpriteBounds.Width;

                if (m_specialBar != null)
                    m_specialBarWidth = m_specialBar.SpriteBounds.Width;
            }
        }

        public override float Opacity
        {
            get { return base.Opacity; }
            set
            {
                base.Opacity = value;

                // Energy bars take the new opacity only while the panel is visible; if it is set
                // while hidden, they keep their previous opacity.
                if (Visible)
                {
                    foreach (ContainerObj energybar in m_energyList)
                    {
                        energybar.Opacity = value;
                    }
                }
            }
        }

        public UIObj(string containerName, PlayerClassObj playerClassObj, string className)
            : base(containerName)
        {
            m_playerClassObj = playerClassObj;
            m_className = className;
        }

        public virtual IEnumerable<object> LoadContent()
        {
            // Sprite names follow prefix, class name and part, for example
            // "LargeUI_EngineerHPBar_Sprite". Every child must be a SpriteObj, and a part with no
            // matching child leaves its field null.
            string type = "SmallUI";

            if (this is LargeUIObj)
                type = "LargeUI";

            string healthBar = type + "_" + m_className + "HPBar_Sprite";
            string energyBar = type + "_" + m_className + "SpecialBar_Sprite";
            string energyEndCap = type + "_" + m_className + "SpecialBarEndCap_Sprite";

            for (int i = 0; i < this.NumChildren; ++i)
            {
                SpriteObj gameObj = this.GetChildAt(i) as SpriteObj;

                if (gameObj.spriteName == healthBar)
                {
                    m_healthBar = gameObj;
                    m_healthBarWidth = m_healthBar.SpriteBounds.Width;//default
                }
                else if (gameObj.spriteName == energyBar)
                {
                    m_specialBar = gameObj;
                    m_specialBarWidth = m_specialBar.SpriteBounds.Width;
                }
                else if (gameObj.spriteName == energyEndCap)
                {
                    m_specialBarEndCap = gameObj;
                }
            }

            // Six yields in all: one after the scan, one per energy bar and one at the end.
            yield return null;

            m_energyList = new List<ContainerObj>();
            ContainerObj turquoiseEnergyBar;
            for (int j = 0; j < MAX_ENERGY_BARS; j++)
            {
                turquoiseEnergyBar = new ContainerObj(type + "_EnergyBar_Container");
                turquoiseEnergyBar.GoToFrame(turquoiseEnergyBar.GetFrameFromLabel("White"));
                m_energyList.Add(turquoiseEnergyBar);
                yield return null;
            }

            ContainerObj sampleObj = m_energyList[0];
            // Frame count between the two fill labels, positive only when WhiteFillStart sits at a
            // later frame than WhiteFillEnd.
            m_whiteFillFrames = sampleObj.GetFrameFromLabel("WhiteFillStart") - sampleObj.GetFrameFromLabel("WhiteFillEnd");

            yield return null;
        }

        public virtual void Initialize() { }

        public virtual void UpdateHPBar()
        {
            // Needs the health bar found in LoadContent. With health 75 of 100 held as
            // floating-point values, the bar's ScaleX becomes 0.75, shrinking it horizontally in
            // proportion.
            float hpPercent = m_playerClassObj.CurrentHealth / m_playerClassObj.MaxHealth;
            m_healthBar.ScaleX = hpPercent;
        }

        public void UpdateEnergyBars()
        {

        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            UpdateHPBar();
            UpdateEnergyBars();

            // Energy bars are drawn before the container so its own sprites draw over them.
            foreach (ContainerObj energyObj in m_energyList)
            {
                energyObj.Draw(camera, elapsedSeconds);
            }

            base.Draw(camera, elapsedSeconds);
        }
    }
}
