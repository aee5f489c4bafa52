/*
 * A key enemy that summons Hoplite enemies, shields itself and dies through a scripted explosion
 * sequence. The constructor sets identity, sprite and drop values. LoadContent sets the summon and
 * shield tuning, then runs the base loader. InitializeLogic builds weighted choices between idling
 * and summoning. InitializeDeathAnimationLogic rebuilds the death block, and OnSpawn adds a shield
 * sized by the number of players.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using cs.Blit;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Enemy_Key_Small_Hoplite : Enemy_Key_1
    {
        public Enemy_Key_Small_Hoplite(GameController game)
            : base(game)
        {
            Name = "Key_Small_Hoplite";
            m_objType = (int)EnemyType.Enemy_Key_Small_Hoplite;
            showHealthBar = true;
            ChangeSprite("Enemy_KeySmall_Character");
            isBoss = false;
            spawnAnimType = EnemySpawnAnimType.Teleport;
            m_goldDropHealthValues = new float[] { -1 };
            m_healthLBMod = new float[] { -1 };
            m_goldDropSummonValue = 4;
            m_killEvent = "event:/SFX/Enemies/Mobs/Keygate/sfx_enemy_keygate_death";
        }

        public override void SetSummonListData()
        {
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Hoplite_Basic, EnemyType.Enemy_Hoplite_Advanced };
        }

        public override IEnumerable<object> LoadContent()
        {
            // These fields are set before base.LoadContent is iterated, so they are already in
            // place while the base loader runs.
            m_summonedEnemyLevelDifference = 3;
            MIN_SUMMON_DISTANCE = 100;
            MAX_SUMMON_DISTANCE = 300;
            SQUAD_SUMMONAMT = 1;
            m_maxEnemySummonValue = 3;
            m_summonMoveCD = 16.5f;
            shieldType = ShieldRotationType.Switch;
            summonShieldType = ShieldRotationType.None;
            m_invulnShieldDuration = 8;

            // Each base loading step is driven here and a null is yielded for it, so the caller
            // sees the same steps the base produces.
            foreach (object result in base.LoadContent())
                yield return null;

        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 85;
            // The collision ellipse uses the shadow width, so both are 85 wide.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 12;
            immuneToStopAndDizzy = true;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_invulnLogic);
            // The weights pair with the sets in the order they were added: 100 for idle and 0 for
            // the invulnerability set.
            SetCooldownResponseLB(m_cooldownLB, new int[] { 100, 0 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_summonSupport);
            // Roughly 30 of every 100 picks idle and 70 summon support; the projectile and melee
            // blocks below use the same split.
            SetWanderRangeLogic(m_wanderLB, new int[] { 30, 70 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_summonSupport);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 30, 70 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_summonSupport);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 30, 70 });
        }

        public override void InitializeDeathAnimationLogic()
        {
            DelayAction delayAct11;
            LogicSet deathLogic = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(deathLogic);

            // When summonValue is 10 or more, all enemies and both summon lists are killed before
            // this enemy's own death plays out.
            if (summonValue >= 10)
            {
                LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllEnemies", false));
                LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex, 5));
                LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex2, 5));
            }

            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", true));
            // Parallel sequencing lets the HUD shrink to zero width in 0.15 seconds while the
            // steps around it continue.
            LogicSet.Add(new TweenPropertyAction(m_enemyHUD, 0.15f, Back.EaseIn, true, "ScaleX", 0), SequenceType.Parallel);
            // The explosions stay switched on for these 2 seconds before being turned off and the
            // items dropped.
            delayAct11 = new DelayAction(2);
            LogicSet.Add(delayAct11);

            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", false));
            LogicSet.Add(new RunFunctionAction(this, "DropItems", true));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this));
            LogicSet.End();

            // The existing death block is disposed before it is replaced, so only the new sequence
            // remains.
            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathLogic);
        }

        public override void RunExplosion()
        {
            //get a random point within the bounds of our object
            CDGRect bounds = this.AbsBounds;

            BrawlerSpriteObj orb = Game.SpriteManager.GetLayeredSprite("Projectile_SniperShot_Explosion");
            orb.Layer = Layer + 0.0001f;
            orb.Scale = new Vector2(2);
            orb.lockLayer = true;
            orb.AnimationSpeed = .1f;
            orb.PlayAnimation(false);
            // The explosion lands at a random point inside the enemy's bounds; for example, with
            // bounds Left 0 and Right 100, X falls between 0 and 100.
            orb.Position = new Vector2(RNG.@get(1121).RandomFloat(bounds.Left, bounds.Right), RNG.@get(1122).RandomFloat(bounds.Top, bounds.Bottom));

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_strike", orb);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            int numActivePlayers = Game.PlayerManager.numActivePlayers;
            if (numActivePlayers > 0)
            {
                // The shield table is indexed by player count minus one, so 2 active players read
                // element 1. The check above keeps the index from becoming -1 when no players are
                // active.
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numActivePlayers - 1], true);
            }
        }
    }
}
