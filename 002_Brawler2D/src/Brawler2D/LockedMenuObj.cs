/*
 * A locked menu entry that draws two gate sprites sliding over it plus a number badge that rides
 * on the bottom gate. LoadContent builds the three sprites across several yields, then parks the
 * gates open and picks the badge from the parent menu's index. The transition overrides tween the
 * gates shut or open over 0.5 s. QuickLock and QuickUnlock snap them instead, and every tweening
 * path first stops running tweens so that two never fight over a gate. HandleInput is overridden
 * empty, so the base input handling does not run for this entry.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using JalmeVik;
using InputSystem2;
using Tweener.Ease;
using Tweener;

namespace Brawler2D
{
    class LockedMenuObj : MenuObj
    {
        private SpriteObj m_bottomGate;
        private SpriteObj m_topGate;
        private SpriteObj m_lockNumber;
        private bool m_locked;
        private Vector2 m_lockNumberPosOffset;

        public bool locked
        {
            get { return m_locked; }
            set { m_locked = value; }
        }

        public LockedMenuObj(MenuSubscreen parentMenu)
            : base(parentMenu)
        {
            menuType = MenuType.Locked;
            // The badge is drawn 35 px right and 45 px down from the bottom gate's position,
            // recomputed every frame in Draw.
            m_lockNumberPosOffset = new Vector2(35, 45);
        }

        /// <summary>
        /// LoadContent yields null between steps, so the caller can spread the loading over several
        /// iterations; ResetPositions and SwapNumber run only after all three sprites exist.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_bottomGate = new SpriteObj("LoadoutUI_LockGateBottom_Sprite");
            m_bottomGate.forceDraw = true;
            m_bottomGate.Position = new Vector2(X, Bounds.Center.Y - 10);
            yield return null;

            m_topGate = new SpriteObj("LoadoutUI_LockGateTop_Sprite");
            m_topGate.forceDraw = true;
            m_topGate.Position = new Vector2(X, Y);
            yield return null;

            m_lockNumber = new SpriteObj("LoadoutUI_LockGate01_Sprite");
            m_lockNumber.forceDraw = true;
            yield return null;

            ResetPositions();
            SwapNumber();

            yield return null;
        }

        /// <summary>
        /// Parks both gates in the open position. The first assignment of each pair sets X, and the
        /// next line overwrites only Y: the bottom gate goes to 550 and the top gate sits its own
        /// height above zero, just out of view.
        /// </summary>
        public void ResetPositions()
        {
            m_bottomGate.Position = new Vector2(X, Bounds.Center.Y - 10);
            m_bottomGate.Y = 550;
            m_topGate.Position = new Vector2(X, Y);
            m_topGate.Y = -m_topGate.SpriteBounds.Height;
        }

        public void SwapNumber()
        {
            // The sprite name comes from the parent's menuIndex plus one after a fixed "0"; for
            // example, index 2 gives "LoadoutUI_LockGate03_Sprite".
            m_lockNumber.ChangeSprite("LoadoutUI_LockGate0" + (parentMenu.menuIndex + 1) + "_Sprite");
        }

        /// <summary>
        /// Snaps the gates to the same closed positions that OnEnterTransition tweens to, with no
        /// animation.
        /// </summary>
        public void QuickLock()
        {
            m_topGate.Y = Y;
            m_bottomGate.Y = Bounds.Center.Y - 10;
        }

        public void QuickUnlock()
        {
            // Running gate tweens are stopped first; otherwise a tween still in progress would
            // keep moving the gates after ResetPositions placed them.
            Tween.StopAllContaining(m_topGate, false);
            Tween.StopAllContaining(m_bottomGate, false);
            ResetPositions();
        }

        public override void OnEnterTransition()
        {
            Tween.StopAllContaining(m_topGate, false);
            Tween.StopAllContaining(m_bottomGate, false);
            // Both gates close in 0.5 s with linear easing: the top gate to the entry's Y and the
            // bottom gate to 10 px above the vertical center of the bounds.
            Tween.To(m_topGate, 0.5f, Tween.EaseNone, "Y", Y);
            Tween.To(m_bottomGate, 0.5f, Tween.EaseNone, "Y", Bounds.Center.Y - 10f);
        }

        public override void OnExitTransition()
        {
            Tween.StopAllContaining(m_topGate, false);
            Tween.StopAllContaining(m_bottomGate, false);
            // These targets match ResetPositions, so a finished exit tween leaves the gates
            // exactly where an unlock would put them.
            Tween.To(m_topGate, 0.5f, Tween.EaseNone, "Y", (float)(-m_topGate.SpriteBounds.Height));
            Tween.To(m_bottomGate, 0.5f, Tween.EaseNone, "Y", 550f);
        }

        public override void HandleInput()
        {
        }

        /// <summary>
        /// Drawing order is base entry, then bottom gate, then top gate, then badge, so each is
        /// drawn over the ones before it.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            m_bottomGate.Draw(camera, elapsedSeconds);
            m_topGate.Draw(camera, elapsedSeconds);

            // Positioning the badge from the bottom gate each frame makes it follow that gate
            // through both tweens and snaps.
            m_lockNumber.Position = m_bottomGate.Position + m_lockNumberPosOffset;
            m_lockNumber.Draw(camera, elapsedSeconds);
        }
    }
}
