/*
 * Turns a character to face another character or a fixed angle as one step in an action chain,
 * then continues the chain. Each constructor sets up one mode: a direct target, a target type
 * resolved at run time, or an angle. Execute turns toward the target's shadow position if a target
 * is set or found, otherwise toward the angle. Clone rebuilds an action in the same mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using JalmeVik;

namespace Brawler2D
{
    public class FaceDirectionAction : LogicAction
    {
        private CharacterObj m_source;
        private CharacterObj m_target;
        private float m_angle;
        private TargetType m_targetType;

        public FaceDirectionAction(CharacterObj source, CharacterObj target)
            : base("Face Direction Action")
        {
            m_source = source;
            m_target = target;
        }

        public FaceDirectionAction(CharacterObj source, float angle)
            : base("Face Direction Action")
        {
            m_source = source;
            m_angle = angle;
        }

        public FaceDirectionAction(CharacterObj source, TargetType targetType)
            : base("Face Direction Action")
        {
            m_source = source;
            m_targetType = targetType;
        }


        protected override void Execute()
        {
            if (m_targetType != TargetType.None)
            {
                // The target is looked up again on every Execute and overwrites any earlier
                // m_target, so the action follows whoever getTarget returns at that moment.
                m_target = m_source.getTarget(m_targetType);
            }

            if (m_target != null)
            {
                Vector2 TargetPos = m_target.shadowPosition;

                // The turn speed is saved and put back around the call, so the temporary 9999
                // value does not stay on the character.
                float turnSpeedBackup = m_source.TurnSpeed;

                m_source.TurnSpeed = 9999;

                CDGMath.TurnToFace(m_source, TargetPos, 1);

                m_source.TurnSpeed = turnSpeedBackup;
            }
            else
            {
                float turnSpeedBackup = m_source.TurnSpeed;

                m_source.TurnSpeed = 9999;

                CDGMath.TurnToFace(m_source, m_angle, 1);

                m_source.TurnSpeed = turnSpeedBackup;
            }


            // Flip only changes when there is a target; the angle branch leaves it as it is. Equal
            // positions, such as both AbsX at 100, count as left and flip horizontally.
            if (!m_source.LockFlip && m_target != null)
            {
                if (m_target.AbsX > m_source.AbsX)//face right
                {
                    m_source.Flip = SpriteEffects.None;
                }
                else//face left
                {
                    m_source.Flip = SpriteEffects.FlipHorizontally;
                }
            }

            ExecuteNext();
        }

        public override object Clone()
        {
            // The checks run in the same order as Execute. A TargetType action clones as
            // TargetType even after Execute has filled m_target, so the copy still looks up its
            // target.
            if (m_targetType != TargetType.None)
            {
                return new FaceDirectionAction(m_source, m_targetType);
            }
            if (m_target != null)
            {
                return new FaceDirectionAction(m_source, m_target);
            }

            return new FaceDirectionAction(m_source, m_angle);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_source = null;
                m_target = null;

                //base
                base.Dispose();
            }
        }

    }
}
