/*
 * Steers a character toward, or away from, another character for a set number of seconds as one
 * step in a logic set. The target is either passed in directly or, when a TargetType is given,
 * looked up from the source at Execute and again every frame, so a changed target is followed.
 * Execute arms the action and loads the countdown. Update then turns and mirrors the source until
 * the countdown runs out, and the parent logic set moves on.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;

using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// chases after the target.
    /// </summary>
    public class ChaseAction : LogicAction, MNetUpdateMaster
    {

        private CharacterObj m_source;
        private CharacterObj m_target;
        private float m_durationCounter;
        private float m_duration;
        private bool m_chase;
        private bool m_execute;
        private TargetType m_targetType;

        public ChaseAction(CharacterObj source, CharacterObj target, bool chaseTowards, float duration)
            : base("Chase Action")
        {
            m_source = source;
            m_target = target;
            m_duration = duration;
            m_chase = chaseTowards;
            m_execute = false;
            m_targetType = TargetType.None;
        }

        public ChaseAction(CharacterObj source, TargetType targetType, bool chaseTowards, float duration)
            : base("Chase Action")
        {
            m_source = source;
            m_target = null;
            m_duration = duration;
            m_chase = chaseTowards;
            m_execute = false;
            m_targetType = targetType;
        }

        protected override void Execute()
        {
            m_execute = true;
            m_durationCounter = m_duration;

            if (m_targetType != TargetType.None)
            {
                m_target = m_source.getTarget(m_targetType);
            }
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_execute)
            {
                // Example: a duration of 0.5 with 0.2-second frames steers at 0.5, 0.3 and 0.1,
                // leaves the counter at -0.1, and hands off on the fourth update; a duration of 0
                // hands off on the first.
                if (m_durationCounter > 0.0f)
                {


                    // make sure we grab the latest target
                    if (m_targetType != TargetType.None)
                    {
                        m_target = m_source.getTarget(m_targetType);
                    }
                    
                    Vector2 point = m_target.AbsPosition;
                    if(!m_chase)
                    {
                        // When fleeing, the scaled difference is used as a far-off point: a source
                        // at (100, 0) and a target at (0, 0) give (100000, 0), so turning toward
                        // it faces away from the target.
                        point = 1000 * (m_source.AbsPosition - m_target.AbsPosition);
                    }

                    // turn to face the target
                    CDGMath.TurnToFace((GameObj)m_source, point, elapsedSeconds);

                    if (!m_source.LockFlip)
                    {
                        // flip
                        if (m_source.X > m_target.X)
                        {
                            m_source.Flip = SpriteEffects.FlipHorizontally;
                        }
                        else
                        {
                            m_source.Flip = SpriteEffects.None;
                        }
                    }

                    m_durationCounter -= elapsedSeconds;
                }
                else
                {
                    ParentLogicSet.ExecuteNext(this, false);
                }
            }
            base.Update(elapsedSeconds);
        }

        #region Misc Methods
        public override object Clone()
        {
            // The clone keeps the same mode, so a TargetType clone resolves its own target when it
            // is executed.
            if (m_targetType == TargetType.None)
            {
                return new ChaseAction(m_source, m_target, m_chase, m_duration);
            }
            else
            {
                return new ChaseAction(m_source, m_targetType, m_chase, m_duration);
            }

        }
        #endregion

        #region Disposable Members

        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                m_source = null;
                m_target = null;
                base.Dispose();
            }
        }

        #endregion
    }
}
