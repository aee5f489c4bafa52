/*
 * Points a character's current target at whatever its own target lookup returns for the configured
 * target type. It then continues straight to the next action in the same frame.
 */
using System;
using JalmeVik;

namespace Brawler2D
{
    public class SetTargetAction : LogicAction
    {
        TargetType m_targetType;
        CharacterObj m_source;

        public SetTargetAction(CharacterObj source, TargetType targetType) : base("Set Target Action")
        {
            m_source = source;
            m_targetType = targetType;
        }

        protected override void Execute()
        {
            // The lookup result is assigned as-is, so whatever getTarget returns, including
            // nothing, becomes the current target.
            m_source.currentTarget = m_source.getTarget(m_targetType);
            ExecuteNext();
        }

        public override Object Clone()
        {
            return new SetTargetAction(m_source, m_targetType);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_source = null;

                base.Dispose();
            }
        }
    }
}
