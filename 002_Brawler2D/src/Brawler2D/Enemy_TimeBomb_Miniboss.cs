/*
 * A time-bomb variant that survives its own blasts. It drops no gold, uses its own sprite, first
 * explodes after 5.6 seconds with a scale-20 shockwave, then explodes again every second.
 * InitializeLogic swaps the explode block for one holding the non-lethal set, and builds a death
 * animation that fires three explosions, drops items and removes the enemy in parallel. Knockdowns
 * do nothing until health is gone, and death adds a potion to the normal drops.
 */
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_TimeBomb_Miniboss : Enemy_TimeBomb_Basic
    {
        public Enemy_TimeBomb_Miniboss(GameController game) : base(game)
        {
            Name = "TimeBomb_Miniboss";
            m_objType = (int)EnemyType.Enemy_TimeBomb_Miniboss;

            dropsGold = false;
            ChangeSprite("Enemy_TimeBomb_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            m_explosionDuration = 5.6f;
            m_repeatExplodeDuration = 1f;
            m_explodeScale = 20;

            // With no boost, the bomb spawns at speed 0 until Update raises it to Speed, and
            // player hits leave it at Speed.
            m_hitSpeed = 0;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            if (m_explodeLB != null)
            {
                m_explodeLB.Dispose();
            }
            m_explodeLB = new LogicBlock(m_rng);
            m_explodeLB.AddLogicSet(m_explodeAttackNoDeath);

            InitializeDeathAnimationLogic();
        }

        public void InitializeDeathAnimationLogic()
        {
            LogicSet lsDashAnimation = new LogicSet(GetType().ToString() + ":deathAnimationLS");

            LogicSet.Begin(lsDashAnimation);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "DropItems", true), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this), SequenceType.Parallel);
            LogicSet.End();

            // Relies on the base having created m_deathAnimationLB, which is disposed and replaced
            // here.
            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(lsDashAnimation);
        }

        public override void Knockdown(IDamageObj attacker)
        {
            if (CurrentHealth <= 0)
            {
                this.StopAllActions();
                NotifyRunDeathAnimation(attacker as GameObj);
            }
        }

        public override void DropItems(bool displayDeathEffect)
        {
            Game.ItemDropManager.AddItemDropObj(ItemDropType.Potion, this);

            base.DropItems(displayDeathEffect);
        }
    }
}
