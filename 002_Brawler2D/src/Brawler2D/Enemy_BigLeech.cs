/*
 * Defines a large enemy that picks among three ways to act: chase the closest target, walk to
 * projectile range, or charge after a wind-up. InitializeLogic builds these as logic sets, then
 * groups them into wander, projectile-range and melee-range blocks with different weights. The
 * constructor leaves the blocks null until InitializeLogic runs, and Dispose releases them only
 * once.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Enemy_BigLeech : EnemyObj
    {
        LogicBlock m_meleeLB;
        LogicBlock m_projectileLB;
        LogicBlock m_wanderLB;

        float m_attackTellDuration = 1.0f;
        /// <summary>
        /// Used as CurrentSpeed during the charge that follows the attack wind-up.
        /// </summary>
        float m_attackChaseSpeed = 220.0f;
        float m_attackChaseDuration = 7.0f;
        float m_WalkDuration = 1.15f;
        /// <summary>
        /// Used as TurnSpeed during the wind-up; the attack set restores TurnSpeed to 1 when it
        /// ends.
        /// </summary>
        float m_AttackTurnSpeed = .018f;

        public Enemy_BigLeech(GameController game) : base(game, "Enemy_BigLeech")
        {
            Name = "Big_Leech";
            m_objType = 5;
            // These stay null until InitializeLogic builds them.
            m_meleeLB = null;
            m_projectileLB = null;
            m_wanderLB = null;
            armorSFXStrength = 1.0f;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            ellipseCollidable = true;
        }

        protected override void InitializeLogic()
        {
            // WALK TO LOGIC
            LogicSet walkToLS = new LogicSet(this.GetType().ToString() + ":walkToLS");
            LogicSet.Begin(walkToLS);
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            // Runs for at most m_WalkDuration (1.15 seconds), then the enemy goes idle and stops.
            LogicSet.Add(new ChaseClosestAction(this, true, m_WalkDuration));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.End();

            // WALK TO PROJECTILE LOGIC
            LogicSet walkToProjectileLogic = new LogicSet(this.GetType().ToString() + ":walkToProjectileLogic");
            LogicSet.Begin(walkToProjectileLogic);
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            // Uses the same time limit as walkToLS but heads for projectile range of the current
            // target instead of the closest one.
            LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, RangeState.Projectile, m_WalkDuration, false, m_rng));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();

            // ATTACK LOGIC
            LogicSet attackLogic = new LogicSet(this.GetType().ToString() + ":attackLogic");
            LogicSet.Begin(attackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, .050f, -1));
            // Facing stays locked through the tell, so the slowed TurnSpeed set next is the only
            // way the enemy turns while winding up.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            //New attack
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_AttackTurnSpeed));
            LogicSet.Add(new DelayAction(m_attackTellDuration));
            // Facing is unlocked before the action animation, so the enemy can flip toward the
            // target during the charge.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", true));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_attackChaseSpeed));
            // Charges the current target at m_attackChaseSpeed for up to m_attackChaseDuration (7
            // seconds).
            LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, Vector2.Zero, Vector2.Zero, m_attackChaseDuration, m_rng, false, true, true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // Undoes the slow wind-up TurnSpeed so later walking turns at normal speed.
            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", 1));
            LogicSet.End();

            // Wander Logic Block
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(walkToLS, walkToProjectileLogic);
            // The two numbers line up with the two sets added above and total 100; walkToLS gets
            // the larger share.
            SetWanderRangeLogic(m_wanderLB, 80, 20);

            // Projectile Range Logic Block(walk to NPC, walk to projectile range, attack).
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(walkToLS, walkToProjectileLogic, attackLogic);
            // The three numbers line up with the three sets in the order added (walk, walk to
            // projectile range, attack) and total 100.
            SetProjectileRangeLogic(m_projectileLB, 60, 30, 10);

            // Melee Range logic block (walk to npc, walk to projectile range, attack)
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(walkToLS, walkToProjectileLogic, attackLogic);
            // Same sets as the projectile block, but here attackLogic gets the largest number, 55.
            SetMeleeRangeLogic(m_meleeLB, 35, 10, 55);

            // Called last, after all three blocks exist and are registered.
            base.InitializeLogic();
        }

        public override void Dispose()
        {
            // Guards against a second Dispose; nulling the fields drops the references to the
            // disposed blocks.
            if (IsDisposed == false)
            {
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                base.Dispose();
            }
        }
    }
}
