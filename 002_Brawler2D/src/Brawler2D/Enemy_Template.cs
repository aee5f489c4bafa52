/*
 * Defines a template enemy whose constructor sets placeholder names and the object type, whose
 * data setup fixes shadow and collision sizes, and whose logic setup builds four logic blocks
 * (cooldown, wander range, projectile range, melee range) that each weigh the same three
 * behaviours differently.
 */
using JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    public class Enemy_Template : EnemyObj
    {
        /// <summary>
        /// Each block is created in InitializeLogic and stays null until that runs.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;

        public Enemy_Template(GameController game)
            : base(game, "Sprite name goes here")
        {
            this.Name = "Sprite EV Data name goes here.";
            m_objType = (int)EnemyType.None;
        }

        //Loads important enemy EV data and other generalities into the enemy
        protected override void InitializeData()
        {
            base.InitializeData();

            // These are assigned after base.InitializeData, so they replace any values the base
            // sets for the same fields.
            shadowWidth = 30;
            collisionEllipseWidth = 30;
            shadowYOffset = 30;
        }

        //Defines the enemy's Logic Blocks
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            #region LB For Cooldown
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // The three weights pair with the three logic sets added above, and like every array
            // here they total 100, such as 20 + 20 + 60.
            SetCooldownResponseLB(m_cooldownLB, new int[] { 20, 20, 60 });
            #endregion

            #region LB For WanderRange
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { 30, 20, 50 });
            #endregion
            
            #region LB For ProjectileRange
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 10, 30, 60 });
            #endregion
            #region LB For MeleeRange
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // In melee range the first entry, idle, gets weight 0, which leaves the two walk
            // behaviours at 50 each.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 50, 50 });
            #endregion
        }
    }
}
