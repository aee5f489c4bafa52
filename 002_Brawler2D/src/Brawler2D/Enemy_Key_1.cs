/*
 * Implements a boss enemy that can rise out of the ground before it fights, then attacks with
 * ground stomps, a spinning ring of bullets, minion summons and a shield, and plays a long
 * scripted death. LoadContent loads sprite sheets and reserves the minion pools and stores their
 * indices; InitializeData sets size and tuning values; InitializeLogic then builds every LogicSet.
 * Those sets capture field values such as cooldowns, pool indices and shield type at the moment
 * they are built, so these fields must be final before InitializeLogic runs. While spawning,
 * OnSpawn, UpdatePhysics and Draw all branch on isSpawning, and OnSpawn2 ends that phase.
 * ChooseLogic runs only on the lobby master and grants timed invincibility as health passes
 * fractions of MaxHealth.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using cs.Blit;
using FMOD.Studio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// Subclasses can change behaviour through the virtual SetSummonListData and
    /// InitializeDeathAnimationLogic hooks and through the protected tuning fields, as long as
    /// those fields are set before InitializeLogic builds the sets that read them.
    /// </summary>
    public class Enemy_Key_1 : Occlusion_EnemyObj, IGoldDropEnemyObj
    {
        //===============================================
        //    PRE-SPAWN STUFF
        //===============================================

        private RenderTarget2D m_spawnRT;

        /// <summary>
        /// World-space rectangle that Draw paints magenta into m_spawnRT during the rise, before
        /// the target is drawn back through the MagentaMask shader; OnSpawn derives it from
        /// AbsBounds and moves it down.
        /// </summary>
        private Rectangle m_spawnBounds;

        /// <summary>
        /// Position in m_healthLBMod of the next health threshold to check. ChooseLogic moves it
        /// forward by one for each threshold crossed, so each threshold fires once. It is private,
        /// and Reset here does not rewind it.
        /// </summary>
        private int m_healthModIndex;
        /// <summary>
        /// Rumble sound instance for the rise. OnSpawn stops any earlier one before starting a new
        /// one, OnSpawn2 lets it fade out, and Dispose stops it at once.
        /// </summary>
        private EventInstance m_rumbleSFX;
        /// <summary>
        /// Progress of the rise from 0 to 1. Always write it through rumbleSFXCounter so that the
        /// "emerge" parameter of the rumble sound follows it.
        /// </summary>
        private float m_rumbleSFXCounter;
        //===============================================
        //    SUMMON RELATED STUFF!
        //===============================================

        protected int ENEMY_MAX_SUMMON_AMOUNT = 5;
        protected LogicSet m_summonSupport;
        protected LogicSet m_summonSupport2;

        /// <summary>
        /// Passed to SpawnRPEnemies for every summon. No code in this class assigns it, so it stays
        /// 0 unless a subclass sets it.
        /// </summary>
        protected int m_summonedEnemyLevelDifference;

        protected float m_summonAnimationSpeed = .05f;
        protected float m_summonTellDelay = 1.25f;
        protected float m_summonTellLoopDelay = .05f;
        protected float m_summonExitDelay = 2f;
        /// <summary>
        /// InitializeData passes this through ApplySummonCDMod. Both summon sets read the value
        /// when they are built, so they get the modified value only if InitializeData has already
        /// run.
        /// </summary>
        protected float m_summonMoveCD = 26f;

        /// <summary>
        /// The minimum and maximum are packed into one Vector2 (250, 550) and passed as the
        /// distance range for summoned minions.
        /// </summary>
        protected float MIN_SUMMON_DISTANCE = 250f;
        protected float MAX_SUMMON_DISTANCE = 550f;

        /// <summary>
        /// Number of minions per cast for m_summonSupport; SQUAD_SUMMONAMT2 does the same for
        /// m_summonSupport2. Both are floats because SpawnRPEnemies takes the amount as a float.
        /// </summary>
        protected float SQUAD_SUMMONAMT = 2f;
        protected float SQUAD_SUMMONAMT2 = 2f;

        /// <summary>
        /// Copied into the inherited maxRPEnemySummonValue by InitializeData.
        /// </summary>
        protected float m_maxEnemySummonValue = 3f;

        protected ShieldRotationType summonShieldType = ShieldRotationType.Switch;

        /// <summary>
        /// Enemy types for the first summon pool. A subclass may refill it in SetSummonListData,
        /// because LoadContent loads sprite sheets and builds the pool from it only after that hook
        /// returns. Dispose clears and nulls it.
        /// </summary>
        protected List<EnemyType> SUMMON_LIST = new List<EnemyType>()
        {
            EnemyType.Enemy_Grenadier_Basic,
            EnemyType.Enemy_Spinner_Basic,
            EnemyType.Enemy_Hoplite_Advanced,
            EnemyType.Enemy_Artillerist_Basic,
            EnemyType.Enemy_Sparker_Basic,
        };


        protected List<EnemyType> SUMMON_LIST2 = new List<EnemyType>()
        {
            EnemyType.Enemy_Hoplite_Basic,
        };
        /// <summary>
        /// Indices returned by GenerateRPEnemies for the two pools. The summon sets and the death
        /// sequence receive copies of these ints when they are built, so a later change to these
        /// fields does not reach those sets.
        /// </summary>
        protected int m_summonListIndex;
        protected int m_summonListIndex2;


        //===============================================
        //    LOGIC STUFF
        //===============================================
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;

        protected LogicSet m_breatheLogic;
        protected LogicSet m_invulnLogic;
        protected LogicSet m_fireRandLogic;
        protected LogicSet m_patternLogic;
        protected LogicSet m_fireSpreadLogic;

        /// <summary>
        /// Starts as Switch, but InitializeData replaces it with Rainbow. m_summonShield captures
        /// whichever value the field holds when InitializeLogic builds it.
        /// </summary>
        protected ShieldRotationType shieldType = ShieldRotationType.Switch;

        protected float m_breatheDelay = 1.0f;
        protected float m_invulnDuration = 10.0f;
        protected float m_invulnCD = 20.0f;

        //Stomp
        protected int m_stompTellLoopAmount = 3;
        protected float m_stompAnimationSpeed = 1 / 23f;
        /// <summary>
        /// Never assigned here, so it is 0 and the stomp tell loop adds zero-length delays unless a
        /// subclass sets it first. m_patternTellLoopDelay, m_patternExitDelay and
        /// m_patternBulletDelay behave the same way.
        /// </summary>
        protected float m_stompTellLoopDelay;
        protected float m_stompStartDelay = .75f;
        protected float m_stompExitDelay = .75f;
        protected LogicSet m_stompAttack;
        protected float m_stompScale = 4f;
        protected float m_stompCD = 5f;
        protected LogicSet m_stompPatternAttack;
        /// <summary>
        /// The pattern stomp i (0 to 9) has scale 1.25 + 0.3 * i, so the shockwaves grow 1.25,
        /// 1.55, … up to 3.95, with 0.25 s between them, about 2.5 s in total.
        /// </summary>
        protected int m_stompPatternLoopAmount = 10;
        protected float m_stompPatternStartScale = 1.25f;
        protected float m_stompPatternGrowScale = .3f;
        protected float m_stompPatternLoopDelay = .25f;
        protected float m_stompPatternCD = 15.5f;

        //Projectile
        protected float m_projectileScale = 3f;
        protected float m_projectileTurnSpeed;
        protected float m_fireAnimSpeed = 1 / 23f;
        /// <summary>
        /// FireRandBullet fires at the absolute value of this angle, so -45 and 45 give the same
        /// shot. It defaults to 0.
        /// </summary>
        protected int m_fireAngle;
        /// <summary>
        /// Y part of each bullet's SourceAnchor. At 0, bullets leave from the anchor itself.
        /// </summary>
        protected float m_fireOffset;

        //Pattern
        protected int m_patternTellLoopAmount = 3;
        /// <summary>
        /// The pattern fires 28 rings. Each ring is rotated 8 more degrees than the one before, so
        /// the last ring (i = 27) is offset by -216 degrees from the first.
        /// </summary>
        protected int m_patternAttackLoopAmount = 28;
        protected float m_patternAttackLoopDelay = .175f;
        protected int m_patternAttackLoopOffset = 8;
        /// <summary>
        /// Base angle from the boss to its current target, set by FindPlayerLocation. FireBullet
        /// adds it to every bullet angle before applying m_flipper.
        /// </summary>
        protected float m_playerPosition;
        protected float m_patternTellLoopDelay;
        protected float m_patternExitDelay;
        protected int m_patternAmount = 4;
        /// <summary>
        /// Used for both X and Y of each pattern bullet's Speed vector.
        /// </summary>
        protected float m_patternBulletSpeed = 250f;
        protected float m_patternBulletDelay;
        protected float m_patternMoveCD = 15.5f;
        /// <summary>
        /// Set by RandomizeFlipper. FireBullet multiplies the whole angle by it, so its sign
        /// decides which way the spiral turns. RandomizeFlipper runs inside m_patternLogic before
        /// any FireBullet, so the initial 0 never reaches a bullet fired by that set.
        /// </summary>
        protected float m_flipper;

        //Shield
        protected LogicSet m_summonShield;
        protected float m_summonShieldCD = 20.0f;
        /// <summary>
        /// Passed to ApplyShield as the shield's health argument together with shieldType.
        /// </summary>
        protected float m_summonShieldHP = .08f;
        protected float m_summonShieldDelay = .15f;

        //LogicBlocks
        protected float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        protected float m_goldDropSummonValue = 10;

        /// <summary>
        /// Each entry is a fraction of MaxHealth, and ChooseLogic checks them in array order. It
        /// starts as the same array object as m_goldDropHealthValues, so writing an element through
        /// one field changes what the other sees. Dispose nulls it.
        /// </summary>
        protected float[] m_healthLBMod = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;

        /// <summary>
        /// Length of the invincibility that ChooseLogic applies at the first two health thresholds.
        /// </summary>
        protected float m_invulnShieldDuration = 10f;

        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }
        /// <summary>
        /// OnSpawn tweens this property from 0 to 1. Each write also pushes the value into the
        /// rumble sound's "emerge" parameter when a rumble instance exists; otherwise only the
        /// field changes.
        /// </summary>
        public float rumbleSFXCounter { get { return m_rumbleSFXCounter; }
            set { m_rumbleSFXCounter = value;
                if (m_rumbleSFX != null)
                {
                    m_rumbleSFX.setParameterValue("emerge", m_rumbleSFXCounter);
                }
            }
        }

        /// <summary>
        /// LockFlip starts true. The stomp sets clear it when they finish, and Reset sets it back
        /// to true.
        /// </summary>
        public Enemy_Key_1(GameController game) : base(game, "Enemy_Key_1")
        {
            Name = "Key_1";
            m_objType = (int)EnemyType.Enemy_Key_1;
            showHealthBar = false;
            LockFlip = true;
            isBoss = true;
            displayArrowIndicator = false;
            canDodgeThrough = false;
            spawnAnimType = EnemySpawnAnimType.None;
            armorSFXStrength = 2f;
        }

        /// <summary>
        /// Empty hook that LoadContent calls before it loads sprite sheets or builds pools, so
        /// subclasses can fill SUMMON_LIST and SUMMON_LIST2 here.
        /// </summary>
        public virtual void SetSummonListData()
        {

        }

        /// <summary>
        /// Coroutine-style loader: each yield hands control back to the caller, so the caller can
        /// spread sprite-sheet loading and base loading across several steps. The pools are built
        /// between those two stages.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // Fixed 960x540 target used only while drawing the rise. OnSpawn reads its Height to
            // place m_spawnBounds, so it must exist before OnSpawn runs.
            m_spawnRT = new RenderTarget2D(Game.GraphicsDevice, 960, 540);

            SetSummonListData();

            foreach (var item in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST, SUMMON_LIST2))
            {
                yield return null;
            }

            // Each call reserves a pool of ENEMY_MAX_SUMMON_AMOUNT enemies and returns its start
            // index. The summon sets, the death sequence and KillAllRPEnemies all rely on these
            // indices.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, ENEMY_MAX_SUMMON_AMOUNT);
            m_summonListIndex2 = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST2, ENEMY_MAX_SUMMON_AMOUNT);

            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            // The collision ellipse is made exactly as wide as the shadow, 225 units, which is
            // also the ellipse that pushes other characters away during the rise.
            shadowWidth = 225f;
            collisionEllipseWidth = shadowWidth;

            shadowYOffset = 18f;

            shieldType = ShieldRotationType.Rainbow;										//What type of shield will be applied

            m_idleDuration = new Vector2(.2f, .8f);

            // Applied once here. A later change to m_summonMoveCD does not reach sets that are
            // already built.
            m_summonMoveCD = ApplySummonCDMod(m_summonMoveCD);

            maxRPEnemySummonValue = m_maxEnemySummonValue;

            immuneToStopAndDizzy = true;

        }

        /// <summary>
        /// LogicSet.Begin and End bracket the actions added between them. Each Add appends one
        /// step, and the steps run in order when the set is chosen. Arguments are evaluated now, so
        /// field values are frozen into the actions at build time.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            #region Logic Sets
            //BasicIdle
            m_breatheLogic = new LogicSet(this.GetType().ToString() + ":" + "m_breatheLogic");
            LogicSet.Begin(m_breatheLogic);
            {
                // Restores normal animation speed in case an earlier set left it changed.
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));

                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Keygate/sfx_enemy_keygate_idle", this, false, false));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", false, false, true));
                LogicSet.Add(new DelayAction(m_breatheDelay));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            }
            LogicSet.End();

            //Invuln
            m_invulnLogic = new LogicSet(this.GetType().ToString() + ":" + "m_invulnLogic");
            LogicSet.Begin(m_invulnLogic);
            {
                // Not added to any LogicBlock in this class. It grants Invincible for
                // m_invulnDuration (10 s) and then puts itself on a 20 s cooldown.
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));

                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", false, false, true));
                LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", this, StatusEffect.Invincible, m_invulnDuration, true));
                LogicSet.Add(new DelayAction(m_breatheDelay));
                LogicSet.Add(new AddLSCooldownAction(this, m_invulnCD, m_invulnLogic));
                // Tag is set directly on the set object when this line runs, not as a queued step,
                // so where it sits among the Add calls makes no difference.
                m_invulnLogic.Tag = "Tag_CD_Invuln_UNBREAKABLE";
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new CallCooldownAction(this));
            }
            LogicSet.End();

            //ProjectilePattern
            m_patternLogic = new LogicSet(this.GetType().ToString() + ":" + "m_patternLogic");
            LogicSet.Begin(m_patternLogic);
            {
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_fireAnimSpeed));
                // The tell repeats m_patternTellLoopAmount times. Passing i as the charge
                // parameter (0, 1, 2) gives each repeat a different "keygate_charge" value.
                for (int i = 0; i < m_patternTellLoopAmount; ++i)
                {
                    LogicSet.Add(new RunFunctionAction(this, "PlayChargeEvent", i));
                    LogicSet.Add(new PlayAnimationAction(this, "Attack2ActionStart", "Attack2ActionEnd", false, false, true));
                    LogicSet.Add(new DelayAction(m_patternTellLoopDelay));
                }
                LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd", false, false, false));
                LogicSet.Add(new DelayAction(m_patternExitDelay));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_fireAnimSpeed));

                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
                // Must come before the first FireBullet so that every ring in this run turns the
                // same way.
                LogicSet.Add(new RunFunctionAction(this, "RandomizeFlipper"));
                for (int i = 0; i < m_patternAttackLoopAmount; ++i)
                {
                    // Integer division spreads the bullets evenly only when m_patternAmount
                    // divides 360: 4 gives 90 and 5 gives 72, but 7 gives 51, which leaves a 54
                    // degree gap. A value of 0 would throw during InitializeLogic.
                    int distributedAngle = 360 / m_patternAmount;
                    for (int j = 0; j < m_patternAmount; ++j)
                    {
                        // Angle for ring i and bullet j is 90 * j - 8 * i. For i = 1 that gives
                        // -8, 82, 172 and 262. FireBullet then adds m_playerPosition and
                        // multiplies by m_flipper.
                        LogicSet.Add(new RunFunctionAction(this, "FireBullet", distributedAngle * j - m_patternAttackLoopOffset * i, m_patternBulletSpeed));
                        LogicSet.Add(new DelayAction(m_patternBulletDelay));
                    }
                    // One shot sound per ring rather than per bullet, followed by the 0.175 s gap
                    // between rings, so the 28 rings take about 4.9 s.
                    LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", this, false, false));
                    LogicSet.Add(new DelayAction(m_patternAttackLoopDelay));
                }
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));

                // The cooldown action queues this same set for 15.5 s, and CallCooldownAction then
                // hands control to the cooldown response.
                LogicSet.Add(new AddLSCooldownAction(this, m_patternMoveCD, m_patternLogic));
                m_patternLogic.Tag = "Tag_Fire_Summon";
                LogicSet.Add(new CallCooldownAction(this));
            }
            LogicSet.End();

            //Stomp (Jump)
            m_stompAttack = new LogicSet(this.GetType().ToString() + ":" + "m_stompAttack");
            LogicSet.Begin(m_stompAttack);
            {
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_stompAnimationSpeed));
                for (int i = 0; i < m_stompTellLoopAmount; ++i)
                {
                    LogicSet.Add(new RunFunctionAction(this, "PlayChargeEvent", i));
                    // Passes the end label first and the start label second, the reverse of the
                    // pattern tell.
                    LogicSet.Add(new PlayAnimationAction(this, "Attack2ActionEnd", "Attack2ActionStart", false, false, true));
                    LogicSet.Add(new DelayAction( m_stompTellLoopDelay));
                }
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
                LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd", false, false, false));

                LogicSet.Add(new DelayAction(m_stompStartDelay));

                // Sets knockdown values on the boss itself. StompGround sets the same three values
                // on the shockwave projectile it creates.
                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_stomp", this, false, false));
                // A scale of 4 gives a shockwave of (4, about 1.51), because StompGround divides
                // the Y scale by 2.65.
                LogicSet.Add(new RunFunctionAction(this, "StompGround", m_stompScale));

                LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd", false, false, false));
                LogicSet.Add(new DelayAction(m_stompExitDelay));

                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));


                // Clears the LockFlip set in the constructor. Reset sets it back to true.
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new AddLSCooldownAction(this, m_stompCD, m_stompAttack));
                m_stompAttack.Tag = "Tag_CD_Stomp";
                LogicSet.Add(new CallCooldownAction(this));
            }
            LogicSet.End();

            //Stomp Pattern
            m_stompPatternAttack = new LogicSet(this.GetType().ToString() + ":" + "m_stompPatternAttack");
            // The tell uses the pattern values m_patternTellLoopAmount and m_patternTellLoopDelay,
            // not the stomp ones, so tuning the stomp tell does not change this set.
            LogicSet.Begin(m_stompPatternAttack);
            {
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_fireAnimSpeed));
                for (int i = 0; i < m_patternTellLoopAmount; ++i)
                {
                    LogicSet.Add(new RunFunctionAction(this, "PlayChargeEvent", i));
                    LogicSet.Add(new PlayAnimationAction(this, "Attack2ActionStart", "Attack2ActionEnd", false, false, true));
                    LogicSet.Add(new DelayAction(m_patternTellLoopDelay));
                }
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
                LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd", false, false, false));

                LogicSet.Add(new DelayAction(m_stompStartDelay));

                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
                // The sound and the shockwave repeat together, so each of the 10 stomps has its
                // own sound.
                for (int i = 0; i < m_stompPatternLoopAmount; ++i)
                {
                    LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_stomp", this, false, false));
                    LogicSet.Add(new RunFunctionAction(this, "StompGround", m_stompPatternStartScale + m_stompPatternGrowScale * i));
                    LogicSet.Add(new DelayAction(m_stompPatternLoopDelay));
                }

                LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd", false, false, false));
                LogicSet.Add(new DelayAction(m_stompExitDelay));

                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));

                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new AddLSCooldownAction(this, m_stompPatternCD, m_stompPatternAttack));
                m_stompPatternAttack.Tag = "Tag_StompPatternAttack_Summon";
                LogicSet.Add(new CallCooldownAction(this));
            }
            LogicSet.End();

            //Summon
            m_summonSupport = new LogicSet(this.GetType().ToString() + ":" + "m_summonSupport");
            // Stops movement, waits 1.25 s, summons, then waits 2 s before restoring animation
            // speed and starting the 26 s (modified) cooldown.
            LogicSet.Begin(m_summonSupport);
            {
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new DelayAction(m_summonTellDelay));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_summonAnimationSpeed));

                // Copies m_summonListIndex at build time, so LoadContent must have assigned the
                // index before InitializeLogic runs.
                LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT, m_summonListIndex));
                LogicSet.Add(new DelayAction(m_summonExitDelay));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));

                LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport));
                m_summonSupport.Tag = "Tag_CD_Summon_UNBREAKABLE";
                LogicSet.Add(new CallCooldownAction(this));
            }
            LogicSet.End();

            //Summon2(Hoplite Lite)
            m_summonSupport2 = new LogicSet(this.GetType().ToString() + ":" + "m_summonSupport2");
            LogicSet.Begin(m_summonSupport2);
            {
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new DelayAction(m_summonTellDelay));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_summonAnimationSpeed));

                LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT2, m_summonListIndex2));
                LogicSet.Add(new DelayAction(m_summonExitDelay));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));

                LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport2));
                // Uses the same tag string as m_summonSupport, so anything that looks sets up by
                // tag treats both summon sets alike.
                m_summonSupport2.Tag = "Tag_CD_Summon_UNBREAKABLE";
                LogicSet.Add(new CallCooldownAction(this));
            }
            LogicSet.End();

            //Shield
            m_summonShield = new LogicSet(this.GetType().ToString() + ":" + "m_summonShield");
            LogicSet.Begin(m_summonShield);
            {
                // The 0.15 s delays before and after ApplyShield put a short pause around the
                // shield cast before control goes to the cooldown response.
                LogicSet.Add(new DelayAction(m_summonShieldDelay));
                // Captures shieldType and m_summonShieldHP as they are now, after InitializeData
                // has set Rainbow, if it ran first.
                LogicSet.Add(new RunFunctionAction(this, "ApplyShield", shieldType, m_summonShieldHP, true));
                LogicSet.Add(new AddLSCooldownAction(this, m_summonShieldCD, m_summonShield));
                LogicSet.Add(new DelayAction(m_summonShieldDelay));
                m_summonShield.Tag = "Tag_CD_SummonShield_UNBREAKABLE";
                LogicSet.Add(new CallCooldownAction(this));
            }
            LogicSet.End();
            #endregion

            #region LogicBlocks
            //Cooldown LogicBlock
            m_cooldownLB = new LogicBlock(m_rng);
            // The cooldown response only holds the breathing idle, so each attack set ends with
            // one or more idle breaths.
            m_cooldownLB.AddLogicSet(m_breatheLogic);
            SetCooldownResponseLB(m_cooldownLB, 100);

            //Wander LogicBlock
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(
                m_breatheLogic,
                m_stompAttack,
                m_patternLogic,
                m_summonSupport,
                m_summonSupport2,
                m_summonShield
                );
            // Weights pair by position with the sets added above: breathe 10, stomp 0, pattern 15,
            // summon 40, summon2 20, shield 15, for a total of 100. The melee and projectile
            // blocks below use the same weights.
            SetWanderRangeLogic(m_wanderLB, 10, 0, 15, 40, 20, 15);  // Randomize Rates

            //Projectile LogicBlock
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(
                m_breatheLogic,
                m_stompAttack,
                m_patternLogic,
                m_summonSupport,
                m_summonSupport2,
                m_summonShield
                );
            SetProjectileRangeLogic(m_projectileLB, 10, 0, 15, 40, 20, 15);  // Randomize Rates

            //Melee LogicBlock
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(
                m_breatheLogic,
                m_stompAttack,
                m_patternLogic,
                m_summonSupport,
                m_summonSupport2,
                m_summonShield
                );
            SetMeleeRangeLogic(m_meleeLB, 10, 0, 15, 40, 20, 15);  // Randomize Rates
            #endregion

            // Built last so that it reads the summon indices and summonValue as they stand after
            // the other setup.
            InitializeDeathAnimationLogic();
        }


        /// <summary>
        /// Replaces the inherited death block with a sequence of about 6.5 s of delays: an
        /// explosion sound, 3 s, a fade to white, 2 s, explosions off, 1.5 s, then a fade back and
        /// removal through KillEnemy.
        /// </summary>
        public virtual void InitializeDeathAnimationLogic()
        {
            LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":" + "deathAnimationLS");
            LogicSet.Begin(deathAnimationLS);
            {
                // This if runs while the set is built, not at death, so summonValue is read once
                // here. A later change to summonValue has no effect unless this method runs again.
                if (summonValue >= 10) //Only kill enemies if this is the hardest dropping key. (Could've been any number, but 10 works.)
                {
                    LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllEnemies", false));
                    // Passes each pool index with a count of 5, the default
                    // ENEMY_MAX_SUMMON_AMOUNT.
                    LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex, 5));
                    LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex2, 5));
                }
                LogicSet.Add(new RunFunctionAction(Game.ScreenManager.arenaScreen, "StartCameraZoomEffectByTarget", .15f, 1.5f, this));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying));
                // Stays true from here until just before the fade back from white, covering the
                // whole explosion sequence.
                LogicSet.Add(new ChangePropertyAction(this, "forceCountAlive", true));

                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

                LogicSet.Add(new RunFunctionAction(this, "StopMusic"));

                LogicSet.Add(new RunFunctionAction(this, "ScreamShake", 3.5f, 2f));

                LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", true));

                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Front End/BossFight/sfx_fe_boss_generic_explosion", this, false, false));
                LogicSet.Add(new DelayAction(3f));

                LogicSet.Add(new RunFunctionAction(this, "FadeToWhite"));

                LogicSet.Add(new DelayAction(2f));

                LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", false));		//to turn off white fade
                LogicSet.Add(new DelayAction(1.5f));
                LogicSet.Add(new ChangePropertyAction(this, "forceCountAlive", false));
                LogicSet.Add(new RunFunctionAction(this, "FadeFromWhite"));															//fade IN from white, and we're done!
                LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this));
            }
            LogicSet.End();
            // Disposes the block that already exists before replacing it, so m_deathAnimationLB
            // must already hold a block when this method is called.
            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS);
        }

        /// <summary>
        /// Does not call the base method. While health is above 0 a knockdown does nothing to this
        /// boss; at 0 or below it stops every running action and starts the death sequence.
        /// </summary>
        public override void Knockdown(IDamageObj attacker)
        {
            if (CurrentHealth <= 0)
            {
                StopAllActions();

                NotifyRunDeathAnimation(attacker as GameObj);
            }
        }

        /// <summary>
        /// Plays the charge sound and sets its "keygate_charge" parameter to the tell repeat
        /// number, so repeats 0, 1 and 2 each set a different value.
        /// </summary>
        public void PlayChargeEvent(float eventNumber)
        {
            var chargeEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Keygate/sfx_enemy_keygate_charge", this, false, false);
            chargeEvent.setParameterValue("keygate_charge", eventNumber);
        }

        /// <summary>
        /// The final angle is (m_playerPosition + angle) * m_flipper. For example, a target angle
        /// of 30, a ring angle of 82 and a flipper of -1 give -112. Bullets live 10 units of
        /// Lifespan, can stun and be reflected, and ProjectileManager fires them from the boss.
        /// </summary>
        public void FireBullet(int angle, float speed)
        {
            ProjectileData projectile = new ProjectileData();
            projectile.collidesWithCollHullTerrainBox = true;
            projectile.Damage = damage;
            projectile.DestroyOnCollision = true;
            projectile.Lifespan = 10;
            projectile.Scale = new Vector2(m_projectileScale, m_projectileScale);
            projectile.SourceAnchor = new Vector2(0, m_fireOffset);
            projectile.Speed = new Vector2(speed, speed);
            projectile.AngleOffset = (m_playerPosition + angle) * m_flipper;
            projectile.SpriteName = "Projectile_Minitaur_Bullet";
            projectile.canStun = true;
            projectile.hasShadow = true;
            projectile.shadowOffset = new Vector2(0, shadowYOffset);
            projectile.TurnSpeed = 0;

            ProjectileObj proj = Game.ProjectileManager.FireProjectile(projectile, this);
            proj.FollowOrientation = true;
            proj.canReflect = true;
            proj.destroyedByProjectiles = true;
            // Keeps each bullet's layer just 0.001 above the boss's layer.
            proj.Layer = Layer + 0.001f;
        }

        public void RandomizeFlipper()
        {
            m_flipper = RNG.@get(386).RandomPlusMinus();
        }

        /// <summary>
        /// Not used by any set built in this class. It fires one bullet at the absolute value of
        /// m_fireAngle at the given speed.
        /// </summary>
        public void FireRandBullet(float bulletSpeed)
        {
            int angle = m_fireAngle;
            float speedValue = bulletSpeed;
            angle = Math.Abs(angle);
            FireBullet(angle, speedValue);
        }

        /// <summary>
        /// Stores in m_playerPosition the angle from the boss's AbsPosition to the current target's
        /// AbsPosition. FireBullet reads that value.
        /// </summary>
        public void FindPlayerLocation()
        {
            if (Flip == SpriteEffects.None)
            {
                m_playerPosition = CDGMath.AngleBetweenPts(AbsPosition, getTarget(TargetType.CurrentTarget).AbsPosition);
            }
            else
            {
                m_playerPosition = CDGMath.AngleBetweenPts(AbsPosition, getTarget(TargetType.CurrentTarget).AbsPosition);
            }
        }

        /// <summary>
        /// Forwards one summon cast to SpawnRPEnemies: the pool index chosen by the calling set,
        /// the amount, the level difference, the 250 to 550 distance range, summonShieldType, 0f,
        /// the Summon spawn animation and the cap of ENEMY_MAX_SUMMON_AMOUNT.
        /// </summary>
        public void SummonMinions(float SummonAmount, int summonedenemylist)
        {
            Game.EnemyManager.SpawnRPEnemies(summonedenemylist, this, SummonAmount, m_summonedEnemyLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), summonShieldType, 0f, EnemySpawnAnimType.Summon, ENEMY_MAX_SUMMON_AMOUNT);
        }

        /// <summary>
        /// Creates one shockwave at the boss's shadow position. The Y scale is squashed by 2.65
        /// (scale 2 gives (2, about 0.75)), and the shockwave is removed when its animation ends.
        /// CurrentScreen must be a BrawlerScreen, or the `as` cast yields null and the ShakeScreen
        /// call throws.
        /// </summary>
        public void StompGround(float scale)
        {
            ProjectileData projectile = new ProjectileData();
            projectile.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            projectile.canStun = true;
            projectile.destroyOnAnimationEnd = true;
            projectile.Scale = new Vector2(scale, scale / 2.65f);
            projectile.Damage = damage;
            projectile.checkForSameTypes = true;
            projectile.collidesWithCharacterTerrainBox = true;

            ProjectileObj proj = Game.ProjectileManager.FireProjectile(projectile, this);
            proj.Position = shadowPosition;
            // Layer 0 with lockLayer set keeps the shockwave at the bottom layer instead of
            // letting it be sorted by position.
            proj.Layer = 0f;
            proj.AnimationSpeed = 1 / 15f;
            proj.lockLayer = true;
            proj.applyTransparency = true;
            proj.forceKnockdown = true;
            proj.knockdownSpeedMod = 0.935f;
            proj.knockdownDistanceMod = 1.1f;
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(.4f, new Vector2(8, 8));

            if (Flip == SpriteEffects.None)
            {
                proj.X += 0;
            }
            else
            {
                proj.X -= 0;
            }
        }

        /// <summary>
        /// The custom rise runs only for scripted spawns with no spawn animation; every other spawn
        /// goes straight to the base method. The rise lasts 5 s, and the rumble, ground shake and
        /// debris end at 5.5 s, when OnSpawn2 takes over.
        /// </summary>
        public override void OnSpawn()
        {
            if (isScripted && spawnAnimType == EnemySpawnAnimType.None)
            {
                float delay = 5f;

                // With Active false and isSpawning true, UpdatePhysics and Draw switch to their
                // spawning branches until OnSpawn2 clears both flags.
                Active = false;
                isSpawning = true;

                CDGRect bounds = AbsBounds;
                m_spawnBounds = bounds.ToRectangle();

                // Moves the mask rectangle down by the render target's height minus 30, so with a
                // 540-high target it moves 510 units.
                m_spawnBounds.Y += m_spawnRT.Height;
                m_spawnBounds.Y -= 30;

                // Starts the sprite raised by 250 minus its height and tweens the offset to 0 over
                // 5 s. A bounds height of 400 starts at -150.
                jumpAnchorOffsetY = -bounds.Height + 250;
                Tween.To(this, delay, Quad.EaseOut, "jumpAnchorOffsetY", 0);
                delay = delay + .5f;

                #region SMOKE AND RUMBLESFX

                int numberOfEffects = 50;

                //Set to ground level
                UpdateShadow(0);
                // Grounds the shadow and restores its stored scale so that its bounds mark where
                // smoke and debris appear.
                m_shadowSprite.Scale = m_storedShadowScale;

                var debrisBounds = m_shadowSprite.AbsBounds;
                var arenaScreen = Game.ScreenManager.arenaScreen;

                // Stops a rumble left over from an earlier spawn so that two rumble instances do
                // not play at once.
                GameController.soundManager.StopEvent(m_rumbleSFX, STOP_MODE.ALLOWFADEOUT);
                m_rumbleSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Keygate/sfx_enemy_keygate_spawn_rumble", this, false, false);
                // Set through the property so the "emerge" parameter starts at 0.
                rumbleSFXCounter = 0;

                Tween.To(this, delay, Tween.EaseNone, "rumbleSFXCounter", 1);
                // The emerge sound fires at 5 s, the moment the rise tween ends, half a second
                // before OnSpawn2.
                Tween.RunFunction(delay - .5f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Keygate/sfx_enemy_keygate_spawn_emerge", this, false, false);

                // Without an arena screen the smoke and debris are skipped.
                if (arenaScreen != null)
                {
                    for (int i = 0; i < numberOfEffects; ++i)
                    {
                        var pos = new Vector2(
                            RNG.@get(387).RandomFloat(debrisBounds.Left, debrisBounds.Right),
                            RNG.@get(388).RandomFloat(debrisBounds.Top, debrisBounds.Bottom)
                            );
                        float effectLayer = arenaScreen.getLayerValue(pos.Y);
                        RunSmokeEffect(
                            pos,
                            effectLayer,
                            delay
                            );

                        // Debris bursts are spread out at i * (5.5 / 50) = 0.11 s steps, so the
                        // 50th burst fires at 5.39 s. Each burst launches five pieces, 250 in all.
                        Tween.RunFunction(i * (delay / numberOfEffects), this, "RunDebrisEffect", debrisBounds, effectLayer);
                    }
                }
                #endregion

                Game.ScreenManager.arenaScreen.ShakeScreen(delay, new Vector2(2f));

                // Ends the spawn phase at 5.5 s, after the rumble tween completes.
                Tween.RunFunction(delay, this, "OnSpawn2");
            }
            else
            {
                base.OnSpawn();
            }
        }

        /// <summary>
        /// Stops the rumble with a fade-out, then runs the base spawn before setting Active back to
        /// true and clearing isSpawning.
        /// </summary>
        public void OnSpawn2()
        {
            GameController.soundManager.StopEvent(m_rumbleSFX, STOP_MODE.ALLOWFADEOUT);

            base.OnSpawn();
            Active = true;
            isSpawning = false;
        }

        /// <summary>
        /// One smoke puff: fades in over 0.5 s, then fades out over 0.5 s starting at delay - 0.5.
        /// With spawnDuration 5.5 the delay lies between 5.5 and 5.75, so the puff is gone by then.
        /// Meanwhile it grows by up to 0.1 in scale, drifts up to 20 sideways and up to 20 upward,
        /// and spins.
        /// </summary>
        public void RunSmokeEffect(Vector2 position, float layer, float spawnDuration)
        {
            var animObj = Game.SpriteManager.GetLayeredSprite("Projectile_Smoke_Sprite");
            var smokeDensity = 20;
            var scale = RNG.@get(389).RandomFloat(2f, 2.5f);
            animObj.Scale = new Vector2(scale, scale);
            animObj.Rotation = RNG.@get(390).RandomInt(0, 90);
            animObj.PlayAnimation(true, false);
            animObj.Layer = layer;
            animObj.lockLayer = true;
            animObj.Opacity = 0;
            animObj.Position = position;
            var delay = RNG.@get(391).RandomFloat(spawnDuration, spawnDuration + .25f);
            var rotationAmount = RNG.@get(392).RandomFloat(0, .1f);

            Tween.To(animObj, .5f, Tween.EaseNone, "Opacity", 1);
            // The "delay" entry holds this tween back so it does not overlap the fade-in above.
            Tween.To(animObj, .5f, Quad.EaseOut, "delay", delay - .5f, "Opacity", 0f);

            Tween.By(animObj, delay, Back.EaseIn, "ScaleX", rotationAmount, "ScaleY", rotationAmount);

            Tween.By(animObj, delay, Quad.EaseOut,
                "X", (float)RNG.@get(393).RandomInt(-smokeDensity, smokeDensity),
                "Y", (float)RNG.@get(394).RandomInt(-smokeDensity, 0)
                );

            // Stops the puff's animation when the drift tween ends. The rotation tween below runs
            // 0.5 s longer.
            Tween.AddEndHandlerToLastTween(animObj, "StopAnimation");

            Tween.By(animObj, delay + .5f, Quad.EaseOut, "Rotation", (float)RNG.@get(395).RandomInt(-440, 440));
        }

        /// <summary>
        /// Launches five debris pieces with random sprite, upward acceleration, sideways
        /// acceleration, spin and landing height inside the shadow bounds. Each piece bounces,
        /// fades after a 1 s delay and is then destroyed by the end handler.
        /// </summary>
        public void RunDebrisEffect(CDGRect debrisBounds, float layer)
        {
            for (int i = 1; i <= 5; i++)
            {
                var animObj = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + RNG.@get(396).RandomInt(1, 6));
                animObj.Scale = new Vector2(1f);
                animObj.applyBounce = true;
                animObj.Layer = layer;
                // Auto-kill is off, so the DestroyObj end handler below is what removes each
                // piece.
                animObj.disableAutoKill = true;
                animObj.AccelerationY = RNG.@get(397).RandomInt(-425, -250);
                animObj.AccelerationX = RNG.@get(398).RandomInt(-115, 115);
                animObj.bounciness = 0.35f;
                animObj.Position = new Vector2(
                    RNG.@get(399).RandomFloat(debrisBounds.Left, debrisBounds.Right), 
                    RNG.@get(400).RandomFloat(debrisBounds.Top, debrisBounds.Bottom)
                );
                animObj.rotationSpeed = RNG.@get(401).RandomInt(100, 200);

                // Negates spin and sideways acceleration together for unflipped pieces, so the
                // roll stays consistent with the direction of travel.
                if (animObj.Flip == SpriteEffects.None)
                {
                    animObj.rotationSpeed = -animObj.rotationSpeed;
                    animObj.AccelerationX = -animObj.AccelerationX;
                }

                animObj.groundLevel = RNG.@get(402).RandomFloat(debrisBounds.Top, debrisBounds.Bottom);
                Tween.To(animObj, .25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, animObj);
            }
        }

        /// <summary>
        /// While spawning, the boss skips its own physics and stays where it is. It pushes each
        /// other active enemy, each active player and, in single player, an active doppelganger out
        /// of its collision ellipse by the minimum translation distance.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            if (!isSpawning)
            {
                base.UpdatePhysics(elapsedSeconds);
            }
            else
            {
                //======================================
                //Collision with other enemies
                var arenaScreen = Game.ScreenManager.arenaScreen;
                int currentEnemyArrayCount = arenaScreen.currentAndGlobalEnemyArray_count;
                for (int i = 0; i < currentEnemyArrayCount; i++)
                {
                    var enemyToCheck = arenaScreen.currentAndGlobalEnemyArray[i];
                    if (enemyToCheck != this && enemyToCheck.Active && !enemyToCheck.isNotEnemy)
                    {
                        // Only the other object is moved by the MTD; the boss's position is never
                        // changed here.
                        enemyToCheck.Position += enemyToCheck.collisionEllipse.MTD(this.collisionEllipse);
                    }
                }
                //======================================
                //Collision with player
                var playerManager = Game.PlayerManager;
                int activePlayerArrayCount = playerManager.activePlayerArray_count;
                for (int i = 0; i < activePlayerArrayCount; ++i)
                {
                    var player = playerManager.activePlayerArray[i];
                    var playerClass = player.currentPlayerClass;
                    playerClass.Position += playerClass.collisionEllipse.MTD(this.collisionEllipse);
                    if (Game.PlayerManager.isSinglePlayer)
                    {
                        var playerDoppleGanger = player.doppleGanger;
                        if (playerDoppleGanger.Active)
                        {
                            playerDoppleGanger.Position += playerDoppleGanger.collisionEllipse.MTD(this.collisionEllipse);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// While spawning, the method ends the caller's sprite batch and draws the jittered sprite
        /// with the magenta rectangle into m_spawnRT. It composites that target back through the
        /// MagentaMask shader without the camera transform, then reopens a FrontToBack batch with
        /// the transform so the caller can keep drawing.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (isSpawning && spawnAnimType == EnemySpawnAnimType.None)
            {
                var originalPosition = Position;

                if (!IsAnimationPaused)
                {
                    Position += new Vector2(RNG.@get(403).RandomInt(-2, 2), RNG.@get(404).RandomInt(-2, 2)); //Just make Sprite jitter
                }

                // Saves the caller's render target so that the composite goes back onto it.
                var destRT = camera.currentRenderTarget;
                camera.End();

                camera.GraphicsDevice.SetRenderTarget(m_spawnRT);
                // Clearing to transparent each frame keeps the previous frame's sprite out of the
                // mask.
                camera.GraphicsDevice.Clear(Color.Transparent);
                camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);
                base.Draw(camera, elapsedSeconds);
                // Drawn after the sprite, so the rectangle covers any part of the sprite that
                // falls inside m_spawnBounds.
                camera.Draw(GameController.GenericTexture, m_spawnBounds, Color.Magenta);
                camera.End();

                Game.shaderManager.Begin(ShaderType.MagentaMask);
                camera.GraphicsDevice.SetRenderTarget(destRT);
                camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetShader(ShaderType.MagentaMask));
                camera.Draw(m_spawnRT, Vector2.Zero, Color.White);
                camera.End();
                Game.shaderManager.End();

                // The jitter is only for drawing; restoring Position keeps it out of physics and
                // out of the next frame's offset.
                Position = originalPosition;
                camera.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);
            }
            else
            {
                var originalPosition = Position;

                // The same 2-unit jitter shakes the sprite while the death sequence runs, unless
                // the animation is paused.
                if (State == CharacterState.Dying && !IsAnimationPaused)
                {
                    Position += new Vector2(RNG.@get(405).RandomInt(-2, 2), RNG.@get(406).RandomInt(-2, 2));
                }

                base.Draw(camera, elapsedSeconds);

                Position = originalPosition;
            }
        }

        /// <summary>
        /// Marks five consecutive enemyArray slots starting at m_summonListIndex with killOnSpawn.
        /// It covers only the first pool and assumes that pool fills exactly those slots.
        /// </summary>
        public void KillAllRPEnemies()
        {
            for (int i = m_summonListIndex; i < m_summonListIndex + 5; ++i)
            {
                Game.EnemyManager.enemyArray[i].killOnSpawn = true;
            }
        }

        /// <summary>
        /// On a non-master peer the method returns before any threshold check or logic choice. On
        /// the master it handles at most one threshold per call: if an entry were 0.5 and MaxHealth
        /// 2000, dropping below 1000 would grant 10 s of Invincible and move to the next entry. A
        /// deeper drop that passes two thresholds triggers the second on the next call.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (!BlitNet.Lobby.IsMaster)
            {
                return;
            }
            // The type check skips thresholds for Enemy_Key_4 and any class derived from it.
            if (!(this is Enemy_Key_4) && m_healthModIndex < m_healthLBMod.Length)
            {
                float lbMod = m_healthLBMod[m_healthModIndex] * MaxHealth;
                if (CurrentHealth < lbMod)
                {
                    if (m_healthModIndex == 0)
                    {
                        ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    }
                    else if(m_healthModIndex == 1)
                    {
                        ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    }
                    // Thresholds after the second grant nothing, but the index still moves past
                    // them.
                    m_healthModIndex++;	//Increment to next LB value
                }
            }
            base.ChooseLogic(elapsedSeconds);
        }

        /// <summary>
        /// Puts LockFlip back to true, because the stomp sets leave it false.
        /// </summary>
        public override void Reset(bool resetDeathState = true, bool stopAllTweens = true)
        {
            base.Reset(resetDeathState, stopAllTweens);
            LockFlip = true;
        }

        /// <summary>
        /// Runs once, guarded by IsDisposed. It releases the render target, every logic set and
        /// block, the summon lists and the rumble sound, and calls base.Dispose last so the base
        /// class is cleaned up after this class's own resources.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {

                if (m_spawnRT != null)
                {
                    m_spawnRT.Dispose();
                }

                m_spawnRT = null;
                //===============================================
                //    SUMMON RELATED STUFF!
                //===============================================
                DisposeHelper(m_summonSupport);
                m_summonSupport = null;
                DisposeHelper(m_summonSupport2);
                m_summonSupport2 = null;
                // Clearing before nulling empties the list object itself, which matters to
                // anything else that still holds a reference to it.
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;
                SUMMON_LIST2.Clear();
                SUMMON_LIST2 = null;

                //===============================================
                //    LOGICBLOCK
                //===============================================
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;

                //===============================================
                //    LOGIC STUFF
                //===============================================

                DisposeHelper(m_breatheLogic);
                m_breatheLogic = null;
                DisposeHelper(m_invulnLogic);
                m_invulnLogic = null;
                DisposeHelper(m_fireRandLogic);
                m_fireRandLogic = null;
                DisposeHelper(m_patternLogic);
                m_patternLogic = null;
                DisposeHelper(m_fireSpreadLogic);
                m_fireSpreadLogic = null;
                DisposeHelper(m_stompAttack);
                m_stompAttack = null;
                DisposeHelper(m_stompPatternAttack);
                m_stompPatternAttack = null;

                //Shield
                DisposeHelper(m_summonShield);
                m_summonShield = null;
                m_healthLBMod = null;

                // Stops the rumble at once, unlike the fade-out used in OnSpawn and OnSpawn2.
                GameController.soundManager.StopEvent(m_rumbleSFX, STOP_MODE.IMMEDIATE);
                m_rumbleSFX = null;

                base.Dispose();
            }
        }
    }
}
