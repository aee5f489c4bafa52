/*
 * Configures a stronger Buffer enemy on top of Enemy_Buffer_Basic. The constructor sets its name,
 * type id and sprite, and InitializeData keeps the base data but lengthens the horn blow.
 * InitializeLogic rebuilds the wander, projectile and melee logic blocks with new weightings over
 * the same six logic sets.
 */
using System; // Necessary for math stuff
using System.Collections.Generic; // Needs to be called in order to use Lists
using System.Linq; // Lets me use .ToArray
using Microsoft.Xna.Framework; // Contains Vector2
using JalmeVik; // For all of our engine's things

namespace Brawler2D
{
    public class Enemy_Buffer_Advanced : Enemy_Buffer_Basic
    {
        public Enemy_Buffer_Advanced(GameController game)
            : base(game)
        {
            Name = "Buffer_Advanced";
            m_objType = (int)EnemyType.Enemy_Buffer_Advanced;
            ChangeSprite("Enemy_Buffer_Advanced");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Assigned after base.InitializeData, so it replaces any value the base sets for this
            // field.
            m_hornBlowDuration = 60;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_invulnClosestLogic, m_dodgeLogic);
            // There is one entry per logic set added just above, in the same order, and each of
            // the three arrays sums to 100.
            SetWanderRangeLogic(m_wanderLB, new int[] { 5, 0, 40, 10, 20, 25 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_invulnClosestLogic, m_dodgeLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 2, 0, 3, 35, 42, 18 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_invulnClosestLogic, m_dodgeLogic);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 2, 0, 8, 30, 35, 25 });
        }
    }
}
