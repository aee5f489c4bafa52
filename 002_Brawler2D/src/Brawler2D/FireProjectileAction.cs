/*
 * Fires one projectile from a source character through the projectile manager, optionally aiming
 * it at a target first, then moves on to the next action at once. The target is the enemy's
 * current target when the source is an enemy, or the nearest enemy when it is a player class. Any
 * other source type gets no target. Clone builds a new action with the same manager, data, source
 * and flags.
 */
using System;
using JalmeVik;

namespace Brawler2D
{
    public class FireProjectileAction : LogicAction
    {
        private ProjectileManager m_projectileManager;
        private ProjectileData m_data;
        private CharacterObj m_source;
        private bool m_fireAtTarget;
        private bool m_chaseTarget;

        public FireProjectileAction(ProjectileManager projectileManager, ProjectileData data, CharacterObj source, bool fireAtTarget, bool chaseTarget) : base("Fire Projectile Action")
        {
            m_projectileManager = projectileManager;
            m_data = data;
            m_source = source;
            m_fireAtTarget = fireAtTarget;
            m_chaseTarget = chaseTarget;
        }

        protected override void Execute()
        {
            CharacterObj target = null;
            // Without fireAtTarget, target stays null, so no aiming happens and no chase target is
            // passed on.
            if (m_fireAtTarget)
            {
                EnemyObj enemy = m_source as EnemyObj;
                PlayerClassObj playerClass = m_source as PlayerClassObj;
                if (enemy != null)
                {
                    target = enemy.currentTarget;
                }
                else if (playerClass != null)
                {
                    target = playerClass.closestEnemyObj;
                }
                // When no target is found, m_data.Angle keeps whatever value it already had.
                if (target != null)
                {
                    float angle = CDGMath.AngleBetweenPts(m_source.AbsPosition, target.AbsPosition);
                    // Both components of the Angle vector are set to the same angle computed from
                    // the source's position to the target's position.
                    m_data.Angle = new Microsoft.Xna.Framework.Vector2(angle, angle);
                }
            }
            if (m_chaseTarget)
            {
                // With chaseTarget set, the chosen target is passed on, and it can still be null
                // if none was found.
                m_projectileManager.FireProjectile(m_data, m_source, true, target);
            }
            else
            {
                m_projectileManager.FireProjectile(m_data, m_source, true, null);
            }
            // The next action runs straight after firing; this action does not wait for the
            // projectile.
            ExecuteNext();
        }

        public override object Clone()
        {
            return new FireProjectileAction(m_projectileManager, m_data, m_source, m_fireAtTarget, m_chaseTarget);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Only the manager and source references are cleared, and only on the first
                // Dispose call.
                m_projectileManager = null;
                m_source = null;
                base.Dispose();
            }
        }
    }
}
