/*
 * Boss Sparker that adds two cooldown-gated abilities, minion summoning and self-shielding, to the
 * base Sparker behaviour. LoadContent loads the sprite sheets for SUMMON_LIST, then builds a
 * summonable pool whose index is kept in m_summonListIndex; SummonMinions later spawns from that
 * pool, so LoadContent must run before any summon. InitializeData scales the summon cooldown.
 * InitializeLogic then builds the shield and summon logic sets and rebuilds all four logic blocks
 * with weights that include them.
 */
using System.Collections.Generic; //Needed to specify the type of the list
using System.Collections;
using Microsoft.Xna.Framework; //This is needed for the XNA vector class
using Microsoft.Xna.Framework.Graphics; //This is needed to draw the sprites
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// This is a hard-negative.
    /// </summary>
    public class Enemy_Sparker_Miniboss : Enemy_Sparker_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Level offset passed to SpawnRPEnemies for every summoned minion.
        /// </summary>
        protected const int m_summonedEnemyLevelDifference = 12;
        /// <summary>
        /// Packed into a Vector2 as the distance range around this enemy where minions appear.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 300, MAX_SUMMON_DISTANCE = 400;

        //Logic
        protected LogicSet m_summonSupport;
        protected LogicSet m_summonShieldLogic;

        //Data
        protected float m_summonShieldCD = 8f,
            m_summonShieldHP = 0.075f,
            m_summonShieldDelay;
        protected ShieldRotationType shieldType = ShieldRotationType.Random;

        /// <summary>
        /// m_summonMoveCD starts at 6 seconds but is passed through ApplySummonCDMod in
        /// InitializeData before it becomes the summon set's cooldown.
        /// </summary>
        protected float m_summonAnimationSpeed = 0.0625f,
            m_summonTellDelay,
            m_summonExitDelay,
            m_summonMoveCD = 6f;
        /// <summary>
        /// Amount handed to SummonMinions each time the summon set runs.
        /// </summary>
        private float SQUAD_SUMMONAMT = 1.5f;

        //Vars
        private float m_maxEnemySummonValue = 5f;
        private List<EnemyType> SUMMON_LIST = new List<EnemyType>() { EnemyType.Enemy_Sparker_Basic, EnemyType.Enemy_Sparker_Advanced };
        /// <summary>
        /// Pool identifier returned by GenerateRPEnemies and reused by SpawnRPEnemies.
        /// </summary>
        private int m_summonListIndex;

        //GoldDrop Vars
        private float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }
        private float m_goldDropSummonValue = 10f;
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }

        public Enemy_Sparker_Miniboss(GameController game) : base(game)
        {
            Name = "Sparker_Miniboss";
            m_objType = (int)EnemyType.Enemy_Sparker_Miniboss;
            isBoss = true;
            ChangeSprite("Enemy_Sparker_Miniboss");
        }

        public override IEnumerable<object> LoadContent()
        {
            // The second child is taken as the spark sprite; the as cast gives null if that child
            // is not a SpriteObj.
            m_sparks = GetChildAt(1) as SpriteObj;
            DisableSparks();

            // Enumerating the loader drives the loading, and yielding null per step lets the
            // caller spread the work across frames.
            foreach (object obj in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST))
                yield return null;

            //Must generate summonables AFTER you have loaded them.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, 5);
            foreach (object obj in base.LoadContent())
                yield return null;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowYOffset = 40;
            shadowWidth = 40;

            m_projectileLoop = 15;

            //Modify CD by enemy level modifiers if needed.
            m_summonMoveCD = ApplySummonCDMod(m_summonMoveCD);
            // Caps the summon value at 5 for this enemy.
            maxRPEnemySummonValue = m_maxEnemySummonValue;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            //Summon Shield Logic
            m_summonShieldLogic = new LogicSet(this.GetType().ToString() + ":m_summonShieldLogic");
            LogicSet.Begin(m_summonShieldLogic);
            // The delays before and after the shield use m_summonShieldDelay, which is 0 here
            // unless a subclass sets it.
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            // ApplyShield is invoked by name, so its parameters must match shieldType,
            // m_summonShieldHP and true in this order.
            LogicSet.Add(new RunFunctionAction(this, "ApplyShield", new object[] { shieldType, m_summonShieldHP, true }));
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            // Puts this set on an 8-second cooldown so the logic blocks cannot pick it again until
            // it expires.
            LogicSet.Add(new AddLSCooldownAction(this, m_summonShieldCD, m_summonShieldLogic));
            m_summonShieldLogic.Tag = "Tag_CD_SummonShield_UNBREAKABLE";
            LogicSet.End();

            //Summon Projectile Support Logic
            m_summonSupport = new LogicSet(this.GetType().ToString() + ":m_summonSupport");
            LogicSet.Begin(m_summonSupport);
            // SummonMinions is looked up by name, so renaming the method breaks this action.
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", new object[] { SQUAD_SUMMONAMT }));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport));
            m_summonSupport.Tag = "Tag_CD_Summon_UNBREAKABLE";
            // Once the summon is done, the enemy enters its general cooldown.
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            //Setup logic blocks. Cooldown, Wander, Projectile and Melee. Add logic sets and their weightings.
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_summonSupport, m_summonShieldLogic);
            // Weights pair with the sets by position: idle 10, walk-to-melee 0, walk-to-projectile
            // 20, summon 50, shield 20, which adds up to 100.
            SetCooldownResponseLB(m_cooldownLB, 10, 0, 20, 50, 20);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectilePatternLogic, m_summonSupport, m_summonShieldLogic);
            // Weights: idle 5, melee walk 0, projectile walk 5, projectile pattern 45, summon 15,
            // shield 30, which adds up to 100. The projectile and melee blocks use the same split.
            SetWanderRangeLogic(m_wanderLB, 5, 0, 5, 45, 15, 30);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectilePatternLogic, m_summonSupport, m_summonShieldLogic);
            SetProjectileRangeLogic(m_projectileLB, 5, 0, 5, 45, 15, 30);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectilePatternLogic, m_summonSupport, m_summonShieldLogic);
            SetMeleeRangeLogic(m_meleeLB, 5, 0, 5, 45, 15, 30);
        }

        /// <summary>
        /// Summons a set amount of enemies from the summon list around this object.
        /// </summary>
        public void SummonMinions(float SQUAD_SUMMONAMT)
        {
            // Spawns the given amount from the pool with no shields, using the summon spawn
            // animation.
            Game.EnemyManager.SpawnRPEnemies(m_summonListIndex, this, SQUAD_SUMMONAMT,
                m_summonedEnemyLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.None, 0,
                EnemySpawnAnimType.Summon, 5, false, null);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                if (m_summonSupport != null)
                    m_summonSupport.Dispose();
                m_summonSupport = null;
                if (m_summonShieldLogic != null)
                    m_summonShieldLogic.Dispose();
                m_summonShieldLogic = null;
                // The list is emptied before it is released, because each instance owns its own
                // list.
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;

                base.Dispose();
            }
        }
    }
}
