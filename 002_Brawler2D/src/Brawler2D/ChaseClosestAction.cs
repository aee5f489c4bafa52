/*
 * Works like a chase step, but aims at whatever the enemy's currentTarget is on each frame. For a
 * set number of seconds it turns the enemy toward that target, or away from its closest player
 * when fleeing, and mirrors its sprite. It then lets the parent logic set move on.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;

using JalmeVik;

namespace Brawler2D
{
    public class ChaseClosestAction : LogicAction, MNetUpdateMaster
    {
        private EnemyObj m_source;

        private float m_duration;
        private float m_durationCounter;
        private bool m_chase;
        private bool m_execute;

        public ChaseClosestAction(EnemyObj source, bool chase, float duration)
            : base("Chase Closest Action")
        {
            m_source = source;
            m_duration = duration;
            m_chase = chase;
            m_execute = false;
        }

        protected override void Execute()
        {
            m_execute = true;
            m_durationCounter = m_duration;
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_execute)
            {
                if (m_durationCounter > 0.0f)
                {
                    GameObj target = m_source.currentTarget;

                    // With no current target the enemy neither turns nor flips, but the countdown
                    // still runs, so the step still ends on time.
                    if (target != null)
                    {
                        Vector2 point = target.AbsPosition;
                        if(!m_chase)
                        {
                            // Fleeing and flipping use closestPlayerClassObj rather than
                            // currentTarget; the factor of 1000 pushes the difference far out so
                            // turning toward it faces away from that player.
                            point = 1000 * (m_source.AbsPosition - m_source.closestPlayerClassObj.AbsPosition);
                        }

                        // turn to face the target
                        CDGMath.TurnToFace((GameObj)m_source, point, elapsedSeconds);

                        if (!m_source.LockFlip)
                        {
                            // flip
                            if (m_source.X > m_source.closestPlayerClassObj.X)
                            {
                                m_source.Flip = SpriteEffects.FlipHorizontally;
                            }
                            else
                            {
                                m_source.Flip = SpriteEffects.None;
                            }
                        }
                    }

                    m_durationCounter -= elapsedSeconds;
                }
                else
                {
                    // Reached once the counter is zero or below: a 1-second duration with
                    // 0.25-second frames hands off on the fifth update.
                    ParentLogicSet.ExecuteNext(this, false);
                }
            }
            base.Update(elapsedSeconds);
        }

        #region Misc Methods
        public override object Clone()
        {
            return new ChaseClosestAction(m_source, m_chase, m_duration);
        }
        #endregion

        #region Disposable Members

        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                m_source = null;
                base.Dispose();
            }
        }

        #endregion
    }
}
