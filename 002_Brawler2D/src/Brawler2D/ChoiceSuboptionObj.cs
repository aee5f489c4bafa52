/*
 * Menu option base that shows a pair of clickable left and right arrows beside its value text and
 * gives derived options helpers for reading mouse input on them. The arrows are built in
 * LoadContent and are visible only while the option is highlighted and selected. Draw places the
 * right arrow against the text each frame. In mouse mode, HandleInput recomputes each arrow's
 * extra click area from the arrows' absolute bounds. A derived class, such as the colour-blind
 * toggle, polls the Check helpers to step its value and then calls this HandleInput.
 */
using System;
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    // Base suboption class for objects like Slider, ChoiceList, etc.
    public class ChoiceSuboptionObj : SuboptionObj
    {
        /// <summary>
        /// Both arrows stay null until LoadContent has run past the base content, so the visibility
        /// setters, HandleInput and Draw need loading to have finished.
        /// </summary>
        private ClickableSpriteObj m_leftArrow;
        private ClickableSpriteObj m_rightArrow;


        // Whether all of the area between left and right should be within the "right" arrow bounds and increment the choice upon left mouse up. 
        protected bool m_cycleMouseUpOnly = true;
        public ChoiceSuboptionObj(OptionsObj parent, string locString) : base(parent, locString) { }

        /// <summary>
        /// Each step of the base load is passed on as a null yield, and the arrows are built only
        /// when the caller enumerates past the base steps to the end.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            foreach(Object o in base.LoadContent())
                yield return null;

            // The left arrow gets a fixed offset, while the right arrow gets only its Y here
            // because Draw sets its X from the text width.
            m_leftArrow = new ClickableSpriteObj(m_parentOptionObj.optionsScreen.Game, "Pause_LeftArrow_Sprite");
            m_leftArrow.Position = new Vector2(35, -1);
            m_leftArrow.forceDraw = true;
            AddChild(m_leftArrow);

            m_rightArrow = new ClickableSpriteObj(m_parentOptionObj.optionsScreen.Game, "Pause_RightArrow_Sprite");
            m_rightArrow.forceDraw = true;
            m_rightArrow.Y = -1;
            AddChild(m_rightArrow);
        }
        public override void SetHighlightedButNotSelected()
        {
            m_leftArrow.Visible = false;
            m_rightArrow.Visible = false;

            base.SetHighlightedButNotSelected();
        }
        public override void SetHighlightedAndSelected()
        {
            m_leftArrow.Visible = true;
            m_rightArrow.Visible = true;

            base.SetHighlightedAndSelected();
        }
        public override void SetNotHighlightedOrSelected()
        {
            m_leftArrow.Visible = false;
            m_rightArrow.Visible = false;

            base.SetNotHighlightedOrSelected();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            // Check mouse position before checking MouseLeftReleased event to prevent multiple calls per frame.
            if (inputMap.useKeyboard)
                UpdateMouseCheckBounds();

            // This is press feedback only: the arrow pops to 1.25 scale and tweens back to 1 over
            // 0.05 seconds, and the value change itself is left to derived classes.
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_leftArrow.Scale = new Vector2(1.25f, 1.25f);
                Tween.To(m_leftArrow, 0.05f, Tween.EaseNone, "ScaleX", 1f, "ScaleY", 1f);
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_rightArrow.Scale = new Vector2(1.25f, 1.25f);
                Tween.To(m_rightArrow, 0.05f, Tween.EaseNone, "ScaleX", 1f, "ScaleY", 1f);
            }

            base.HandleInput(inputMap);
        }

        void UpdateMouseCheckBounds()
        {
            // In cycle mode the right arrow's click area is moved left by width and widened by
            // width, so it reaches the left arrow's left edge and a click anywhere across the
            // control counts as a right-arrow click.
            if (m_cycleMouseUpOnly)
            {
                // Set right to the width of the arrows
                float left = m_leftArrow.AbsBounds.Left;
                float right = m_rightArrow.AbsBounds.Left;
                float width = right - left;
                m_rightArrow.clickBoundsMod = new CDGRect(-width, 0, width, 0);
            }
            else
            {
                float left = m_leftArrow.AbsBounds.Right;
                float right = m_rightArrow.AbsBounds.Left;

                // Otherwise the gap is split in half. For example, a left arrow right edge at 100
                // and a right arrow left edge at 200 give width 50, so clicks up to 150 go left
                // and clicks from 150 go right.
                float width = (right - left) / 2;

                m_leftArrow.clickBoundsMod = new CDGRect(0, 0, width, 0);
                m_rightArrow.clickBoundsMod = new CDGRect(-width, 0, width, 0);
            }
        }

        // Checks if right arrow is just clicked.
        protected bool CheckMouseRightIncrement(BrawlerMap inputMap)
        {
            // Each Check helper runs the arrow's own click test and then reads its state, and when
            // useKeyboard is false they all report false.
            if (inputMap.useKeyboard)
            {
                m_rightArrow.HandleInputClickCheck();
                return m_rightArrow.clicked;
            }
            return false;
        }

        // Checks if left arrow is just clicked.
        protected bool CheckMouseLeftIncrement(BrawlerMap inputMap)
        {
            if (inputMap.useKeyboard)
            {
                m_leftArrow.HandleInputClickCheck();
                return m_leftArrow.clicked;
            }
            return false;
        }

        // Checks if right arrow is held.
        protected bool CheckMouseRightHeldIncrement(BrawlerMap inputMap)
        {
            // Held means the cursor is over the arrow's extended area while the left button is
            // down, so it stays true on every frame of the hold, unlike the clicked checks.
            if (inputMap.useKeyboard)
            {
                m_rightArrow.HandleInputClickCheck();
                return m_rightArrow.highlighted && m_parentOptionObj.optionsScreen.Game.InputManager.MouseLeftPressed();
            }
            return false;
        }

        // Checks if left arrow is held.
        protected bool CheckMouseLeftHeldIncrement(BrawlerMap inputMap)
        {
            if (inputMap.useKeyboard)
            {
                m_leftArrow.HandleInputClickCheck();
                return m_leftArrow.highlighted && m_parentOptionObj.optionsScreen.Game.InputManager.MouseLeftPressed();
            }
            return false;
        }

        // Checks if area between is just clicked. (Uses preset clickBoundsMod particular to ChoiceSuboption object)
        protected bool CheckMouseIncrement(BrawlerMap inputMap)
        {
            // This runs the same test as CheckMouseRightIncrement and covers the whole span only
            // because UpdateMouseCheckBounds stretched the right arrow when m_cycleMouseUpOnly is
            // set.
            if (inputMap.useKeyboard)
            {
                m_rightArrow.HandleInputClickCheck();
                return m_rightArrow.clicked;
            }
            return false;
        }

        // Checks if area between is held.
        protected bool CheckMouseHeldIncrement(BrawlerMap inputMap)
        {
            if (inputMap.useKeyboard)
            {
                m_rightArrow.HandleInputClickCheck();
                return m_rightArrow.highlighted && m_parentOptionObj.optionsScreen.Game.InputManager.MouseLeftPressed();
            }
            return false;
        }

        // Checks if left, right or both arrows are clicked together. 
        protected void CheckLeftRightJustClicked(BrawlerMap inputMap, out bool leftClicked, out bool rightClicked)
        {
            leftClicked = false;
            rightClicked = false;

            if (inputMap.useKeyboard)
            {
                // The state before the click test is kept so that only a false-to-true change of
                // clicked counts, which reports a click once rather than on every frame it stays
                // set.
                bool preClickStateLeft = m_leftArrow.clicked;
                m_leftArrow.HandleInputClickCheck();
                if (m_leftArrow.clicked != preClickStateLeft)
                {
                    if (!preClickStateLeft)
                        leftClicked = true;
                }
                bool preClickStateRight = m_rightArrow.clicked;
                m_rightArrow.HandleInputClickCheck();
                if (m_rightArrow.clicked != preClickStateRight)
                {
                    if (!preClickStateRight)
                        rightClicked= true;
                }
            }
        }

        // Checks if left, right or both arrows are clicked together. 
        protected bool CheckLeftRightJustClicked(BrawlerMap inputMap)
        {

            bool left = false;
            bool right = false;

            CheckLeftRightJustClicked(inputMap, out left, out right);

            return left  || right;

        }

        // Overload in inheritors.
        public override void Reset() { }

        /// <summary>
        /// The position is recomputed every frame so the right arrow follows the value text when
        /// its width changes, and the next UpdateMouseCheckBounds reads this position.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Account for new wider arrow
            m_rightArrow.X = m_optionTextObj.Bounds.Right + 67;

            base.Draw(camera, elapsedSeconds);
        }
    }
}
