/*
 * Makes a text object react to the mouse. Each call to HandleInputClickCheck builds a hit
 * rectangle from the text's bounds, or from overrideBounds when that is set. It then converts the
 * mouse position from physical to virtual screen space and sets the highlighted and clicked flags
 * for that call. The text bounds are captured whenever ParseText runs, and clickEnabled only masks
 * the public getters.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;
using JalmeVik;
using Steamworks;
using Tweener;
using InputSystem2;

namespace Brawler2D
{
    public class ClickableTextObj : PlayerActionTextObj
    {
        GameController m_game;
        protected bool m_highlighted;
        protected bool m_clicked;

        /// <summary>
        /// Text bounds captured after each ParseText and used as the hit area while overrideBounds
        /// is empty.
        /// </summary>
        CDGRect m_bounds;
        CDGRect m_overrideBounds;//use this bounds for checking if mouse is within the text object

        public byte clickID { get; set; }
        public bool clickEnabled { get; set; } //set if clicking is enabled. Set to true by default
        /// <summary>
        /// Added to the chosen bounds: X and Y shift the hit area and Width and Height enlarge it,
        /// so a mod of (-5, -5, 10, 10) grows a 100 by 20 box to 110 by 30, centred on the same
        /// spot.
        /// </summary>
        public CDGRect clickBoundsMod { get; set; }
        public CDGRect overrideBounds
        {
            get { return m_overrideBounds; }
            set { m_overrideBounds = value; }
        }

        public bool highlighted
        {
            get
            {
                // Reads false whenever clickEnabled is off, even though HandleInputClickCheck
                // still updates the stored flag.
                if (!clickEnabled)
                    return false;
                return m_highlighted;
            }
        }

        public bool clicked
        {
            get
            {
                if (!clickEnabled)
                    return false;
                return m_clicked;
            }
        }

        public ClickableTextObj(GameController game, string fontName)
            : base(fontName)
        {
            m_game = game;
            clickEnabled = true;
        }

        protected override void ParseText(string text)
        {
            base.ParseText(text);
            // Bounds are read again after every text change, so the hit area follows the new text
            // size.
            m_bounds = Bounds;
        }

        //call it to check if the user clicked it
        public void HandleInputClickCheck()
        {
            // Both flags are reset first, so they describe only the most recent call.
            m_clicked = false;
            m_highlighted = false;
            float scaleX = m_game.ScreenManager.virtualScreen.physicalScaleX;
            float scaleY = m_game.ScreenManager.virtualScreen.physicalScaleY;
            
            CDGRect rect;
            if (overrideBounds.IsEmpty)
            {
                rect = new CDGRect(AbsX + m_bounds.X + clickBoundsMod.X, AbsY + m_bounds.Y + clickBoundsMod.Y, m_bounds.Width + clickBoundsMod.Width, m_bounds.Height + clickBoundsMod.Height);
            }
            else
            {
                //otherwise use override bounds 
                rect = new CDGRect(AbsX + overrideBounds.X + clickBoundsMod.X, AbsY + overrideBounds.Y + clickBoundsMod.Y, overrideBounds.Width + clickBoundsMod.Width, overrideBounds.Height + clickBoundsMod.Height);
            }
            Vector2 mousePos = m_game.InputMap.GetMousePos();
            {
                //Convert from physical to virtual
                mousePos.X = (mousePos.X * (1 / scaleX));
                mousePos.Y = (mousePos.Y * (1 / scaleY));
            }
            if (rect.Contains(mousePos))
            {
                m_highlighted = true;
                // A click needs the mouse inside the rectangle and the left button pressed on this
                // frame; holding the button down does not repeat the click.
                if (m_game.InputManager.MouseLeftJustPressed())
                {
                    m_clicked = true;
                }
            }
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_game = null;
                base.Dispose();
            }
        }
    }
}
