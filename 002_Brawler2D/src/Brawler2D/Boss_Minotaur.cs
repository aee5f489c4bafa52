/*
 * Runs a multi-phase boss enemy made of scripted attack sequences. InitializeLogic builds
 * LogicSets for a melee lunge, a dash, a leap, a ground stomp that launches an artillery barrage,
 * and three shout-and-summon waves, then places the attack sets in four range-based LogicBlocks
 * for the base class to choose from. ChooseLogic compares health with three thresholds and runs
 * each summon wave once before falling back to the base choice. Update ticks frame-synced sounds,
 * the detached barrage set and the airborne jump pose. LoadContent must finish before logic runs,
 * because it fills the summon group indices and the landmine pool that SummonMinions, SummonMines
 * and the death sequence read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalmeVik;
using FMOD.Studio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using cs.Blit;
using SpriteSystem2;
using static BlitNet;
using Tweener;

namespace Brawler2D
{
    /// <summary>
    /// Boss that also implements IGoldDropEnemyObj. When the base gold-drop check succeeds it sets
    /// m_changingStates, and while that flag is set GetTotalDamageDealt returns a quarter of the
    /// base value.
    /// </summary>
    public class Boss_Minotaur : Occlusion_EnemyObj, IGoldDropEnemyObj 
    {
        /// <summary>
        /// Passed to SpawnRPEnemies as the level difference for every summoned minion.
        /// </summary>
        private const int m_summonedEnemyLevelDifference = 3;
        /// <summary>
        /// Health fractions below which each summon wave fires. Example: with MaxHealth 1000, wave
        /// 1 fires below 900, wave 2 below 600 and wave 3 below 300.
        /// </summary>
        private const float SUMMON1_HP_TRIGGER_AMT = 0.9f;
        private const float SUMMON2_HP_TRIGGER_AMT = 0.6f;
        private const float SUMMON3_HP_TRIGGER_AMT = 0.3f;
        /// <summary>
        /// Packed into a Vector2 as the minimum and maximum distance from the boss at which
        /// summoned minions appear.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 100;
        private const float MAX_SUMMON_DISTANCE = 325;

        private const int MINE_POOLSIZE = 20;

        /// <summary>
        /// Jump timing. AnimationSpeed becomes 1 / 10 during the jump, and m_jumpAttackLandTime is
        /// the flight time that turns jump distance into speed. The zero cooldown is what
        /// AddLSCooldownAction receives for the jump set, and m_jumpStompScale is the crater size
        /// passed to CreateCrater.
        /// </summary>
        private const float m_jumpAnimationSpeed = 10;
        private const float m_jumpTellDelay = 0.5f;
        private const float m_jumpExitDelay = 0.5f;
        private const float m_jumpAttackLandTime = 1.25f;
        private const float m_jumpAttackCD = 0f;
        private const float m_jumpStompScale = 2.5f;

        /// <summary>
        /// Melee lunge. AnimationSpeed becomes 1 / 13, the lunge moves at m_AttackMoveSpeed for
        /// 13/90 ≈ 0.144 s, and m_AttackCD is the cooldown attached to m_attackLogic.
        /// m_attackTellDelay is also reused as the stand delay after stomps and as the length of
        /// the post-dash screen shake.
        /// </summary>
        private const float m_attackAnimationSpeed = 13;
        private const float m_attackTellDelay = 0.75f;
        private const float m_attackExitDelay = 0.5f;
        private const float m_AttackMoveSpeed = 9 * App.SCALE_FACTOR;
        private const float m_AttackMoveDistance = 65;
        private const float m_AttackCD = 1.25f;

        /// <summary>
        /// Copied into the base class's attack range and attempt duration fields in InitializeData,
        /// after base.InitializeData has set its own defaults.
        /// </summary>
        protected float m_attemptDurationOverride = 1.51f;
        protected Vector2 m_attackRangeXOverride = new Vector2(3 * App.SCALE_FACTOR, 5.0f * App.SCALE_FACTOR);
        protected Vector2 m_attackRangeYOverride = new Vector2(-0.9f*App.SCALE_FACTOR, 0.9f*App.SCALE_FACTOR);

        /// <summary>
        /// Dash tuning. The dash lasts m_dashAttackMoveDistance / m_dashAttackMoveSpeed seconds.
        /// SCALE_FACTOR cancels out, so the dash is 15/11 ≈ 1.36 s at any scale. The tell lasts
        /// 35/20 = 1.75 s, and its last 0.1 s is the red flash.
        /// </summary>
        protected Vector2 m_dashAttackStartDelay = new Vector2(0.0f, 0.0f);
        protected float m_dashAttackTellDelay = 35 / 20.0f;
        protected float m_dashAttackMoveDistance = 15 * App.SCALE_FACTOR;
        protected float m_dashAttackMoveSpeed = 11 *App.SCALE_FACTOR;
        protected float m_dashAttackExitDelay = 0.5f;

        /// <summary>
        /// Every shell lands m_artilleryStrikeDelay seconds after it spawns. Its impact point is
        /// offset from the current target by up to ±350 in X and ±150 in Y, and the reticle is 150
        /// units wide.
        /// </summary>
        protected float m_artilleryStrikeDelay = 1.25f;
        private float m_artilleryStrikeWidth = 3*50f;
        private Vector2 m_artilleryRandomDelay = new Vector2(0.125f, 0.85f);
        private float m_artilleryRandomX = 350;
        private float m_artilleryRandomY = 150;

        /// <summary>
        /// 14 loops × 2 strikes give 28 reticle and projectile pairs per barrage. Each loop is
        /// preceded by a delay between 0.125 and 0.85 s.
        /// </summary>
        private int m_artilleryLoops = 14;
        private int m_artilleryStrikesPerLoop = 2;

        /// <summary>
        /// Stomp tuning. AnimationSpeed becomes 1 / 12, and m_stompScale is the shockwave size
        /// passed to StompGround.
        /// </summary>
        private const float m_stompAttackAnimationSpeed = 12;
        private const float m_stompAttackTellDelay = 0.5f;
        private const float m_stompAttackExitDelay = 1.0f;
        private const float m_stompScale = 2.0f;

        /// <summary>
        /// Written onto each summoned landmine. triggerTime receives twice m_mineTriggerDelay, so 2
        /// s, and lifeSpan receives 10 s.
        /// </summary>
        private const float m_mineLifespan = 10f;
        private const float m_mineTriggerDelay = 1.0f;
        private const int m_mineTriggerRadiusX = 200;

        /// <summary>
        /// Length of every shout. The summon fires a quarter of the way in (0.75 s), the remaining
        /// 2.25 s finishes the shout, and the screen shake spans the full 3 s.
        /// </summary>
        private const float m_shoutSummonDelay = 3;

        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicBlock m_knockdownLB;
        protected LogicSet m_attackLogic;
        protected LogicSet m_jumpAttackLogic;
        protected LogicSet m_dashAttackLogic;
        protected LogicSet m_stompAttack;

        protected LogicSet m_summonMinions1LS;
        protected LogicSet m_summonMinions2LS;
        protected LogicSet m_summonMinions3LS;

        /// <summary>
        /// Barrage set that RunArtilleryStrike starts. Update advances it separately from the
        /// boss's main logic, so shells keep falling while the boss moves on to other actions.
        /// </summary>
        LogicSet m_artilleryStrikeLS;

        /// <summary>
        /// Shared between SpawnArtilleryReticle and the SpawnArtilleryProjectile call that follows
        /// it. The reticle call chooses the impact spot and the projectile call reads it.
        /// Vector2.Zero in m_artilleryRandPos means no spot was chosen.
        /// </summary>
        private Vector2 m_artilleryRandPos = Vector2.Zero;
        protected Vector2 m_artilleryTargetPos = Vector2.Zero;
        protected float m_artilleryTargetLayer;

        /// <summary>
        /// Enemy-array indices of pooled landmines. LoadContent fills this list and SummonMines
        /// searches it for an inactive entry.
        /// </summary>
        private List<int> m_mineList;

        /// <summary>
        /// Each flag is set when its wave starts, so each health threshold triggers only one summon
        /// for the life of this object.
        /// </summary>
        private bool m_minionList1Summoned = false;
        private bool m_minionList2Summoned = false;
        private bool m_minionList3Summoned = false;
        /// <summary>
        /// Enemy types for each wave. LoadContent loads their sprite sheets and builds an RP enemy
        /// group from each list, storing the group handles in m_summonListIndex1..3.
        /// </summary>
        private List<EnemyType> SUMMON_LIST1 = new List<EnemyType>() { EnemyType.Enemy_Sparker_Basic, EnemyType.Enemy_Hoplite_Basic };
        private List<EnemyType> SUMMON_LIST2 = new List<EnemyType>() { EnemyType.Enemy_Artillerist_Basic, EnemyType.Enemy_Hoplite_Basic };
        private List<EnemyType> SUMMON_LIST3 = new List<EnemyType>() { EnemyType.Enemy_Minitaur_Basic };
        /// <summary>
        /// Summon value handed to SpawnRPEnemies for waves 1, 2 and 3 in turn.
        /// </summary>
        private float LIST1_SQUAD_SUMMONAMT = 3;
        private float LIST2_SQUAD_SUMMONAMT = 4;
        private float LIST3_SQUAD_SUMMONAMT = 3.5f;
        /// <summary>
        /// Copied into maxRPEnemySummonValue in InitializeData.
        /// </summary>
        private float m_maxEnemySummonValue = 6;
        private int m_summonListIndex1;
        private int m_summonListIndex2;
        private int m_summonListIndex3;
        protected LogicBlock m_summon1LB;
        protected LogicBlock m_summon2LB;
        protected LogicBlock m_summon3LB;
        /// <summary>
        /// Seconds of Invincible applied at the start of each shout. This is longer than the 3 s
        /// shout itself.
        /// </summary>
        private float m_summonInvulnDuration = 12;

        /// <summary>
        /// Animation-frame sound triggers ticked in Update. The two run sounds play the same walk
        /// event with different "charge" parameter values.
        /// </summary>
        private FrameSound m_runFrameSound;
        private FrameSound m_runFrameSound2;
        private FrameSound m_snortFrameSound;
        private FrameSound m_stampFrameSound;

        /// <summary>
        /// Handles kept so the looping sounds can be stopped when a move ends, when the boss is
        /// knocked down at zero health, or when it is disposed.
        /// </summary>
        private FMOD.Studio.EventInstance m_jumpWhooshLoop;
        private FMOD.Studio.EventInstance m_dashLoop;
        private FMOD.Studio.EventInstance m_explosionSFX;
        private FMOD.Studio.EventInstance m_missileWhooshSFX;

        /// <summary>
        /// Set when PerformGoldDropCheck succeeds. While it is true, GetTotalDamageDealt returns a
        /// quarter of the base value. Every path through ChooseLogic clears it.
        /// </summary>
        protected bool m_changingStates = false;
        /// <summary>
        /// Health fractions for gold drops, exposed through the IGoldDropEnemyObj properties below.
        /// The values equal the three summon thresholds.
        /// </summary>
        private float[] m_goldDropHealthValues = new float[3] { 0.9f, 0.6f, 0.3f }; 
        private float m_goldDropSummonValue = 10;

        public float[] goldDropHealthValues
        {
            get { return m_goldDropHealthValues; }
            set { m_goldDropHealthValues = value; }
        }

        public float goldDropSummonValue
        {
            get { return m_goldDropSummonValue; }
            set { m_goldDropSummonValue = value; }
        }

        /// <summary>
        /// The summon blocks and mine list are created here because InitializeLogic adds sets to
        /// the blocks and LoadContent adds pool indices to the list.
        /// </summary>
        public Boss_Minotaur(GameController game)
            : base(game, "Enemy_Minotaur_Character")
        {
            Name = "Minotaur";
            m_objType = (int)EnemyType.Boss_Minotaur;

            isBoss = true;

            m_summon1LB = new LogicBlock(m_rng);
            m_summon2LB = new LogicBlock(m_rng);
            m_summon3LB = new LogicBlock(m_rng);
            m_mineList = new List<int>();

            spawnAnimType = EnemySpawnAnimType.None;
            
            showHealthBar = false;

            // Each FrameSound plays its event when the animation reaches the listed frame numbers.
            m_walkFrameSound = new FrameSound(this, new int[2] { 22, 27 }, SoundManager.Minotaur_Walk);
            m_runFrameSound = new FrameSound(this, 97, SoundManager.Minotaur_Walk);
            m_runFrameSound2 = new FrameSound(this, 99, SoundManager.Minotaur_Walk);
            m_snortFrameSound  = new FrameSound(this,89,SoundManager.Minotaur_AttackPrep_Snort);
            m_stampFrameSound = new FrameSound(this, new int[1]{92},SoundManager.Minotaur_DashPrep_Stamp);
            // Both run sounds play the walk event. The "charge" parameter is 1 for frame 97 and 2
            // for frame 99.
            m_runFrameSound.SetParameter("charge", 1f);
            m_runFrameSound2.SetParameter("charge", 2f);

            m_hitEvent = SoundManager.EnemyMinotaurBossHitBasic;
            m_killEvent = SoundManager.EnemyMinotaurBossDeathBasic;
            
            disableAirKnockdown = true;

            canDodgeThrough = false;

            armorSFXStrength = 2;

            landSize = 2;
        }


        /// <summary>
        /// Coroutine that yields null while sprite sheets load, so callers must iterate it to the
        /// end. The order matters: load the boss sheet, swap the sprite, load the summon sheets
        /// before GenerateRPEnemies builds groups of 5 from each list, fill the mine pool, and
        /// finally run the base content load.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // Every Menoetius is drawn with the Enemy_Minotaur_Character of the Boss_Minotaur spritesheet
            foreach (object o in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Boss_Minotaur))
            {
                yield return null;
            }
            ChangeSprite("Enemy_Minotaur_Character");
            foreach (object o in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST1, SUMMON_LIST2, SUMMON_LIST3))
            {
                yield return null;
            }
            // Each group handle is later passed to SpawnRPEnemies and to KillAllRPEnemies, the
            // latter with the same count of 5.
            m_summonListIndex1 = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST1, 5);
            m_summonListIndex2 = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST2, 5);
            m_summonListIndex3 = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST3, 5);
            // Preloads two landmines. SummonMines searches only these pool entries.
            for (int i=0;i<2;i++)
            {
                foreach (object o in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Enemy_Landmine_Minotaur)) // So we preload it
                {
                    yield return null;
                }
                int enemyIndex = Game.EnemyManager.PreloadEnemy(EnemyType.Enemy_Landmine_Minotaur, Vector2.Zero);
                m_mineList.Add(enemyIndex);
            }
            foreach (object o in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// The base runs first so that these assignments replace its defaults. The collision
        /// ellipse is set to the 260-unit shadow width.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowYOffset = 80;
            shadowXOffset = -20;
            shadowWidth = 260;
            collisionEllipseWidth = shadowWidth;
            m_attackRangeX = m_attackRangeXOverride;
            m_attackRangeY = m_attackRangeYOverride;
            m_attemptDuration = m_attemptDurationOverride;

            maxRPEnemySummonValue = m_maxEnemySummonValue;

            // Stop and dizzy effects do not apply to this boss.
            immuneToStopAndDizzy = true;
        }

        /// <summary>
        /// Each LogicSet is built between LogicSet.Begin and LogicSet.End, and its actions run in
        /// the order added. Actions added with SequenceType.Parallel start without the set waiting
        /// for them to finish. The base sets are built first because m_idleLogic,
        /// m_walkToMeleeLogic, m_walkToProjectileLogic and m_enterAttackRange are used below.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // Melee lunge. It picks a random player, closes distance through the base
            // m_enterAttackRange set, then locks facing before the tell.
            m_attackLogic = new LogicSet(GetType() + ":m_attackLogic");
            LogicSet.Begin(m_attackLogic);

            LogicSet.Add(new SetTargetAction(this, TargetType.RandomPlayerObj));

            LogicSet.Add(new RunLogicSetAction(m_enterAttackRange));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_attackAnimationSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_AttackPrep, this, false,false));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false));

            LogicSet.Add(new DelayAction(m_attackTellDelay));

            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { 0.5f, 3 }));

            // The knockdown settings are applied just before the swing, so hits from the lunge use
            // them.
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
            
            // The animation starts in parallel so the lunge movement and sounds begin on the same
            // step. The boss moves at m_AttackMoveSpeed for 13/90 s, then stops.
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ExitEnd", false), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_EffortSmall, false }));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_Attack,this,false,false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_AttackMoveSpeed));
            LogicSet.Add(new DelayAction(13 / 90.0f));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new DelayAction(0.5f));

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd",true));
            LogicSet.Add(new DelayAction(0f));

            // Restores the speed stored before the attack so later sets do not keep the slowed
            // animation rate.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            // Adds the cooldown to this set, then tags it, before CallCooldownAction hands control
            // to the cooldown logic.
            LogicSet.Add(new AddLSCooldownAction(this, m_AttackCD, m_attackLogic));
            m_attackLogic.Tag = "Tag_CD_Attack";
            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();


            // Charge attack. Its target is not reset, so it uses whatever target is current, and
            // facing is taken just before the charge.
            m_dashAttackLogic = new LogicSet(GetType() + ":m_dashAttackLogic");
            LogicSet.Begin(m_dashAttackLogic);

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // AnimationSpeed scales with the display frame rate: 6/60 × rate gives 6 at 60 fps.
            // The charge loop uses 3/60 × rate, so 3 at 60 fps.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 6/60.0f* GlobalSettings.DisplayFrameRate));
            
            LogicSet.Add(new DelayAction(m_dashAttackStartDelay));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_DashPrep, this,false,false));
            LogicSet.Add(new PlayAnimationAction(this, "ChargeTellStart", "ChargeTellEnd", true), SequenceType.Parallel);
            // Waits 1.75 − 0.1 = 1.65 s, then flashes red for the final 0.1 s, so the total tell
            // still equals m_dashAttackTellDelay.
            LogicSet.Add(new DelayAction(m_dashAttackTellDelay-0.1f));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
            LogicSet.Add(new DelayAction(0.1f));

            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));

            LogicSet.Add(new RunFunctionAction(this, "PlayDashLoop"));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 3/60.0f* GlobalSettings.DisplayFrameRate));
            LogicSet.Add(new PlayAnimationAction(this, "ChargeLoopStart", "ChargeLoopEnd",true), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashAttackMoveSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // The screen shake lasts exactly as long as the charge, ≈1.36 s.
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { m_dashAttackMoveDistance / m_dashAttackMoveSpeed, 3 }));
            LogicSet.Add(new DelayAction(m_dashAttackMoveDistance / m_dashAttackMoveSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 6/60.0f* GlobalSettings.DisplayFrameRate));
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { m_attackTellDelay, 6 }));
            LogicSet.Add(new RunFunctionAction(this, "StopDashLoop", new object[1] { STOP_MODE.ALLOWFADEOUT }));

            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_EffortSmall, false }));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_DashEnd, this,false,false));
            // The attack animation is split two frames before its end, so the exit delay plays on
            // those last frames after AnimationSpeed is restored.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("ChargeAttackStart"), GetFrameFromLabel("ChargeAttackEnd") - 2));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new DelayAction(m_dashAttackExitDelay));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("ChargeAttackEnd") - 2, GetFrameFromLabel("ChargeAttackEnd")));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();

            // Barrage set. It is built as a local and never placed in a LogicBlock; the stomp
            // hands it to RunArtilleryStrike. The random delays are drawn once while the set is
            // built, so every barrage from this instance repeats the same timing.
            LogicSet fireArtilleryLogic = new LogicSet(GetType() + ":fireArtilleryLogic");
            LogicSet.Begin(fireArtilleryLogic);

            for (int i = 0; i < m_artilleryLoops; i++)
            {
                
                float loopDelay = cs.Blit.RNG.get((byte)194).RandomFloat(m_artilleryRandomDelay.X, m_artilleryRandomDelay.Y);
                LogicSet.Add(new DelayAction(loopDelay));
                for (int j = 0; j < m_artilleryStrikesPerLoop; j++)
                {
                    // Jitter of 0 to 0.1 s before each strike, also fixed at build time. The
                    // reticle call must come before the projectile call because it sets the impact
                    // spot the projectile reads.
                    LogicSet.Add(new DelayAction(cs.Blit.RNG.get((byte)195).RandomFloat(0f, 0.1f)));
                    LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", new object[1] { m_artilleryStrikeWidth}));
                    LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryProjectile"));
                }
            }

            LogicSet.End();


            // Stomp that sends a shockwave out in front of the boss and starts the artillery
            // barrage.
            m_stompAttack = new LogicSet(GetType() + ":m_stompAttack");
            LogicSet.Begin(m_stompAttack);

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new SetTargetAction(this, TargetType.RandomPlayerObj));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_stompAttackAnimationSpeed));
            
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_StompPrep,this,false,false));
            LogicSet.Add(new PlayAnimationAction(this, "Stomp2TellStart", "Stomp2TellEnd"));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_StompWhoosh,this,false,false));
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Stomp2ActionStart"), GetFrameFromLabel("Stomp2ActionEnd") - 1));
            LogicSet.Add(new RunFunctionAction(this, "StompGround", new object[1] { m_stompScale }));
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { 0.5f, 6 }));
            // The barrage runs as its own set, so the stomp continues to its exit and cooldown
            // while shells keep falling.
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", new object[1] { fireArtilleryLogic }));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_EffortSmall, false }));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_Stomp,this,false,false));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Stomp2ActionEnd") - 1, GetFrameFromLabel("Stomp2ActionEnd")));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(this, "Stomp2ExitStart", "Stomp2ExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new DelayAction(m_attackTellDelay));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Same stomp motion without the stomp sounds or artillery. It summons 3 landmines
            // through SummonMines.
            LogicSet mineStompAttack = new LogicSet(GetType() + ":mineStompAttack");
            LogicSet.Begin(mineStompAttack);

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new SetTargetAction(this, TargetType.RandomPlayerObj));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_stompAttackAnimationSpeed));
            
            LogicSet.Add(new PlayAnimationAction(this, "Stomp2TellStart", "Stomp2TellEnd"));
            LogicSet.Add(new DelayAction(0.5f));

            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Stomp2ActionStart"), GetFrameFromLabel("Stomp2ActionEnd") - 1));
            LogicSet.Add(new RunFunctionAction(this, "StompGround", new object[1] { m_stompScale }));
            LogicSet.Add(new RunFunctionAction(this, "SummonMines", new object[1] { 3 }));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Stomp2ActionEnd") - 1, GetFrameFromLabel("Stomp2ActionEnd")));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(this, "Stomp2ExitStart", "Stomp2ExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new DelayAction(m_attackTellDelay));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();


            // Leap onto a random player.
            m_jumpAttackLogic = new LogicSet(GetType() + ":m_jumpAttackLogic");
            LogicSet.Begin(m_jumpAttackLogic);

            LogicSet.Add(new SetTargetAction(this, TargetType.RandomPlayerObj));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_jumpAnimationSpeed));

            // Updates facing before the tell, while LockFlip already holds facing fixed during the
            // rest of the jump.
            LogicSet.Add(new RunFunctionAction(this, "UpdateFlip"));
            LogicSet.Add(new PlayAnimationAction(this, "JumpTellStart", "JumpTellEnd"));

            LogicSet.Add(new DelayAction(m_jumpTellDelay));


            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_EffortSmall, false }));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_Leap,this,false,false));
            // JumpAttack sets heading and speed only where Lobby.IsMaster. NetSyncAction sits
            // between it and consumeJumpAttackInfo.
            LogicSet.Add(new RunFunctionAction(this, "JumpAttack"));

            LogicSet.Add(new NetSyncAction());
            LogicSet.Add(new RunFunctionAction(this, "consumeJumpAttackInfo"));

            LogicSet.Add(new DelayAction(m_jumpExitDelay));

            LogicSet.Add(new RunFunctionAction(this, "PlayJumpWhooshLoop"));
            // Waits for inAir to become false; Convert.ToSingle(false) is 0. The landing effects
            // below therefore run on touchdown.
            LogicSet.Add(new PropertyValueReachedAction(this, "inAir", Convert.ToSingle(false)));
            LogicSet.Add(new RunFunctionAction(this, "StopJumpWhooshLoop", new object[1] { STOP_MODE.ALLOWFADEOUT }));

            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_EffortSmall, false }));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.Minotaur_JumpLand,this,false,false));              
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));

            // Shockwave at the landing spot, with scale 2.5 passed to CreateCrater.
            LogicSet.Add(new RunFunctionAction(this, "CreateCrater", new object[1] { m_jumpStompScale }));
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { 0.5f, 6 }));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayAnimationAction(this, "JumpLandStart", "JumpLandExit"));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(this, "JumpExitStart", "JumpExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new DelayAction(0.25f));
            // Cooldown of m_jumpAttackCD (0) attached to the jump set.
            LogicSet.Add(new AddLSCooldownAction(this, m_jumpAttackCD, m_jumpAttackLogic));
            m_jumpAttackLogic.Tag = "Tag_CD_JumpAttack";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Wave 1 shout. It grants temporary invincibility, summons list 1 a quarter of the way
            // through the shout, and finishes the shout animation.
            m_summonMinions1LS = new LogicSet(GetType() + ":m_summonMinions1LS");
            LogicSet.Begin(m_summonMinions1LS);

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // 12 s of Invincible, which outlasts the 3 s shout.
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[4] { this, StatusEffect.Invincible, m_summonInvulnDuration, true }));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutTellStart", "ShoutTellEnd"));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_Shout, false }));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutActionStart", "ShoutActionEnd", true), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { m_shoutSummonDelay, 8 }));
            LogicSet.Add(new DelayAction(m_shoutSummonDelay * 0.25f));
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", new object[2] { 0, LIST1_SQUAD_SUMMONAMT }));
            LogicSet.Add(new DelayAction(m_shoutSummonDelay * 0.75f));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutExitStart", "ShoutExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.End();

            m_summonMinions2LS = new LogicSet(GetType() + ":m_summonMinions2LS");
            LogicSet.Begin(m_summonMinions2LS);

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[4] { this, StatusEffect.Invincible, m_summonInvulnDuration, true }));
            // PowerBoost for 999999 s, so it lasts for the rest of the fight. Wave 3 adds
            // SuperHaste the same way.
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[4] { this, StatusEffect.PowerBoost, 999999, true }));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutTellStart", "ShoutTellEnd"));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_Shout, false }));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutActionStart", "ShoutActionEnd", true), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { m_shoutSummonDelay, 8 }));
            LogicSet.Add(new DelayAction(m_shoutSummonDelay * 0.25f));
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", new object[2] { 1, LIST2_SQUAD_SUMMONAMT }));
            LogicSet.Add(new DelayAction(m_shoutSummonDelay * 0.75f));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutExitStart", "ShoutExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.End();

            m_summonMinions3LS = new LogicSet(GetType() + ":m_summonMinions3LS");
            LogicSet.Begin(m_summonMinions3LS);

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[4] { this, StatusEffect.Invincible, m_summonInvulnDuration, true }));
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[4] { this, StatusEffect.SuperHaste, 999999, true }));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutTellStart", "ShoutTellEnd"));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { SoundManager.Minotaur_Shout, false }));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutActionStart", "ShoutActionEnd", true), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { m_shoutSummonDelay, 8 }));
            LogicSet.Add(new DelayAction(m_shoutSummonDelay * 0.25f));
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", new object[2] { 2, LIST3_SQUAD_SUMMONAMT }));
            LogicSet.Add(new DelayAction(m_shoutSummonDelay * 0.75f));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutExitStart", "ShoutExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.End();

            // Cooldown block. The three weights, 30/20/50, sum to 100 and follow the order of the
            // idle, walk-to-melee and walk-to-projectile sets.
            LogicBlock lb1 = new LogicBlock(m_rng);
            lb1.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetCooldownResponseLB(lb1, 30, 20, 50);

            // Used at wander range. The five weights, 5/28/27/20/20, follow the order of the five
            // sets added.
            LogicBlock lb2 = new LogicBlock(m_rng);
            lb2.AddLogicSet(m_idleLogic, m_walkToProjectileLogic,m_stompAttack,m_dashAttackLogic,m_jumpAttackLogic);
            SetWanderRangeLogic(lb2, 5, 28, 27, 20, 20);

            // Used at projectile range. The melee lunge replaces walk-to-projectile, with weights
            // 5/20/25/23/27.
            LogicBlock lb3 = new LogicBlock(m_rng);
            lb3.AddLogicSet(m_idleLogic, m_attackLogic,m_stompAttack,m_dashAttackLogic,m_jumpAttackLogic);
            SetProjectileRangeLogic(lb3, 5, 20, 25, 23, 27);

            // Used at melee range, with weights 5/28/25/22/20 over the same five sets as the
            // projectile-range block.
            LogicBlock lb4 = new LogicBlock(m_rng);
            lb4.AddLogicSet(m_idleLogic, m_attackLogic,m_stompAttack,m_dashAttackLogic,m_jumpAttackLogic);
            SetMeleeRangeLogic(lb4, 5, 28,25, 22, 20);

            /// Summon LBs
            m_summon1LB.AddLogicSet(m_summonMinions1LS);
            m_summon2LB.AddLogicSet(m_summonMinions2LS);
            m_summon3LB.AddLogicSet(m_summonMinions3LS);

            InitializeDeathAnimationLogic();
        }

        /// <summary>
        /// Replaces the base death block: the old block is disposed and a new one is built around
        /// one set. The set kills all enemies and then each RP group, and plays the death loop with
        /// explosions. It waits 4 s before fading to white, stops the explosions 2 s later, makes
        /// the resume call 1.5 s after that, fades back 1 s later, and then removes the boss. The
        /// delays total 8.5 s.
        /// </summary>
        public void InitializeDeathAnimationLogic()
        {
            LogicSet deathAnimationLogic = new LogicSet(GetType() + ":deathAnimationLS");
            LogicSet.Begin(deathAnimationLogic);
            LogicSet.Add(new TriggerAchievementAction(AchievementType.BOSS_MINOTAUR));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllEnemies", new object[1] { false }));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", new object[2] { m_summonListIndex1, 5 }));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", new object[2] { m_summonListIndex2, 5 }));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", new object[2] { m_summonListIndex3, 5 }));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(this, "StopMusic"));
            LogicSet.Add(new PlayAnimationAction(this, "DeathTellStart", "DeathTellEnd"));
            LogicSet.Add(new PlayAnimationAction(this, "DeathLoopStart", "DeathLoopEnd", true));
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", new object[2] { 5.5f, 2f }));
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", true));
            // Drops gold with the arguments true, 0, true as part of the death sequence.
            LogicSet.Add(new RunFunctionAction(this,"DropGold",new object[3]{true,0,true}));        
            LogicSet.Add(new PlayEventAction(GameController.soundManager, SoundManager.FE_Explosion_BossDeath,this,false,false));

            LogicSet.Add(new DelayAction(4));
            LogicSet.Add(new RunFunctionAction(this, "FadeToWhite"));

            LogicSet.Add(new DelayAction(2));
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", false));

            LogicSet.Add(new DelayAction(1.5f));
            LogicSet.Add(new RunFunctionAction(this, "ExecuteExternalResumeCall"));
            LogicSet.Add(new DelayAction(1));
            LogicSet.Add(new RunFunctionAction(this, "FadeFromWhite"));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", new object[1] { this }));
            LogicSet.End();
            m_deathAnimationLB.Dispose();

            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLogic);
        }

        /// <summary>
        /// Stops any previous loop immediately before starting a new one, so m_jumpWhooshLoop
        /// tracks only one playing instance.
        /// </summary>
        public void PlayJumpWhooshLoop()
        {
            StopJumpWhooshLoop(STOP_MODE.IMMEDIATE);
            m_jumpWhooshLoop = GameController.soundManager.PlayEvent(SoundManager.Minotaur_JumpAttack_WhooshLoop, this, true);
        }

        public void StopJumpWhooshLoop(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_jumpWhooshLoop,stopMode);
        }

        /// <summary>
        /// Same pattern as the jump loop, for the dash sound.
        /// </summary>
        public void PlayDashLoop()
        {
            StopDashLoop(STOP_MODE.IMMEDIATE);
            m_dashLoop = GameController.soundManager.PlayEvent(SoundManager.Minotaur_DashAttack_Loop, this, true);
        }

        public void StopDashLoop(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_dashLoop, stopMode);
        }

        /// <summary>
        /// Stores the barrage set so Update can advance it, then starts it inside the Forced and
        /// IgnoreParent NetScopes.
        /// </summary>
        public void RunArtilleryStrike(LogicSet ls)
        {
            m_artilleryStrikeLS = ls;
            using (new NetScope<Forced>())
            using (new NetScope<IgnoreParent>())
            {
                m_artilleryStrikeLS.Execute();
            }
        }

        /// <summary>
        /// Chooses a random offset around the current target's shadow point and places a red
        /// reticle there. The offset must fall inside the zone's nav mesh (BufferedContains), with
        /// up to 21 random draws. The loop also rejects a zero offset, because Zero is the "not
        /// found" marker that SpawnArtilleryProjectile checks.
        /// </summary>
        public void SpawnArtilleryReticle(float reticleSize)
        {
            
            CharacterObj target = getTarget(TargetType.CurrentTarget);
            // Records a layer just above the target's, and the target's ground point (AbsPosition
            // + shadowOffset), as the base for the strike.
            m_artilleryTargetLayer = target.Layer + 0.001f;
            m_artilleryTargetPos = target.AbsPosition + target.shadowOffset;
            m_artilleryRandPos = Vector2.Zero;
            ArenaScreen screen = Game.ScreenManager.arenaScreen;
            int tryIndex = 0;
            while (m_artilleryRandPos == Vector2.Zero || !screen.currentZone.navMesh.BufferedContains(m_artilleryRandPos + m_artilleryTargetPos))
            {
                float randomX = cs.Blit.RNG.get((byte)196).RandomFloat(m_artilleryRandomX * -1, m_artilleryRandomX);
                float randomY = cs.Blit.RNG.get((byte)197).RandomFloat(m_artilleryRandomY * -1, m_artilleryRandomY);

                m_artilleryRandPos = new Vector2(randomX, randomY);
                tryIndex++;
                if (tryIndex > 20)
                {
                    break;
                }
            }
            if (m_artilleryRandPos == Vector2.Zero)
            {
                return;
            }

            BrawlerSpriteObj targetingReticle = Game.SpriteManager.GetLayeredSprite("Artillery_Target2Red_Sprite");
            targetingReticle.Layer = 0;
            targetingReticle.isPixelSprite = false;
            targetingReticle.lockLayer = true;
            targetingReticle.PlayAnimation(true);
            targetingReticle.Opacity = 0;
            targetingReticle.Position = m_artilleryTargetPos + m_artilleryRandPos;
            float scale = reticleSize;
            // Scales the reticle to reticleSize units wide and reticleSize / 2.65 tall, an ellipse
            // for ground perspective. With 150, it becomes 150 × ≈56.6.
            targetingReticle.Scale = new Vector2(scale / targetingReticle.SpriteBounds.Width, scale / (2.65f) / targetingReticle.SpriteBounds.Height);
            Tween.To(targetingReticle, 0.1f, Tween.EaseNone, "Opacity", 1f);
            // Stops the reticle animation when the shell lands, m_artilleryStrikeDelay seconds
            // later.
            Tween.RunFunction(m_artilleryStrikeDelay, targetingReticle, "StopAnimation");

        }

        /// <summary>
        /// Drops a shell from far away onto the spot the preceding reticle call chose. Three
        /// explosions are scheduled at the impact, and a ground shadow grows under it, all timed to
        /// m_artilleryStrikeDelay.
        /// </summary>
        public void SpawnArtilleryProjectile()
        {
            if(m_artilleryRandPos == Vector2.Zero)//one of the circles couldnt find a value
            {
                return;
            }
            BrawlerSpriteObj artilleryProjectile = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Projectile_ArtilleristLarge_Bullet");
            artilleryProjectile.PlayAnimation(true);
            artilleryProjectile.Scale = new Vector2(2, 2);
            // Layer is derived from the impact Y, so the shell sorts like an object standing at
            // its landing spot.
            artilleryProjectile.Layer = Game.ScreenManager.arenaScreen.getLayerValue(m_artilleryTargetPos.Y + m_artilleryRandPos.Y);
            artilleryProjectile.lockLayer = true;
            artilleryProjectile.isPixelSprite = true;
            artilleryProjectile.AnimationSpeed = 3/60.0f* GlobalSettings.DisplayFrameRate;
            // The start point is 4000 units from the target along the −60° direction from
            // CDGMath.AngleToVector. The shell tweens from there to target + offset.
            Vector2 offSet = CDGMath.AngleToVector(-60) * 4000;
            artilleryProjectile.Position = m_artilleryTargetPos + offSet;

            Tween.To(artilleryProjectile, m_artilleryStrikeDelay, Tween.EaseNone, "X", m_artilleryTargetPos.X + m_artilleryRandPos.X, "Y", m_artilleryTargetPos.Y + m_artilleryRandPos.Y).ID = "DoNotStop";
            Tween.AddEndHandlerToLastTween(artilleryProjectile, "StopAnimation");
            m_missileWhooshSFX = GameController.soundManager.PlayEvent(SoundManager.Minotaur_Artillery_Flight, artilleryProjectile, true);

            // The first explosion, at scale 3.5, fires at impact on the exact spot. Two more at
            // scale 3 follow 0.075 s later, 20 units to either side and 2 units lower.
            Tween.RunFunction(m_artilleryStrikeDelay, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + m_artilleryRandPos.X, m_artilleryTargetPos.Y + m_artilleryRandPos.Y), 3.5f).ID = "DoNotStop";
            Tween.RunFunction(m_artilleryStrikeDelay + 0.075f, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + m_artilleryRandPos.X + 20, m_artilleryTargetPos.Y + m_artilleryRandPos.Y + 2), 3f).ID = "DoNotStop";
            Tween.RunFunction(m_artilleryStrikeDelay + 0.075f, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + m_artilleryRandPos.X - 20, m_artilleryTargetPos.Y + m_artilleryRandPos.Y + 2), 3f).ID = "DoNotStop";

            BrawlerSpriteObj artilleryShadow = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            artilleryShadow.Layer = 0.001f;
            artilleryShadow.lockLayer = true;
            artilleryShadow.TextureColor = Color.Black;
            artilleryShadow.Opacity = 0.4f;
            artilleryShadow.PlayAnimation(true);
            artilleryShadow.Position = m_artilleryTargetPos + m_artilleryRandPos;

            float scale1 = 70;
            // The final shadow size is 70 × 1.75 = 122.5 units wide by 70 / 2.65 × 1.75 ≈ 46.2
            // tall. It starts at 10% of that and grows to full size as the shell lands.
            Vector2 finalScale1 = new Vector2(scale1 / artilleryShadow.SpriteBounds.Width, scale1 / (2.65f) / artilleryShadow.SpriteBounds.Height) * 1.75f;
            artilleryShadow.Scale = finalScale1 * 0.1f;
            Tween.To(artilleryShadow, m_artilleryStrikeDelay, Tween.EaseNone, "ScaleX", finalScale1.X, "ScaleY", finalScale1.Y).ID = "DoNotStop";

            Tween.AddEndHandlerToLastTween(artilleryShadow, "StopAnimation");



        }

        /// <summary>
        /// Fires a damaging explosion projectile owned by the boss at pos, using the boss's damage
        /// and knockdown settings. It also spawns debris, shakes the screen and plays the impact
        /// sound.
        /// </summary>
        public void CreateExplosion(Vector2 pos, float scale)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "PlayerSniper_MineExplosion";
            projData.canStun = true;
            projData.destroyOnAnimationEnd = true;
            projData.Scale = new Vector2(scale, scale);
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.collidesWithCharacterTerrainBox = true;
            ProjectileObj explosionProj = Game.ProjectileManager.FireProjectile(projData, this, false, null);
            // Frame-rate scaled: 0.75 / 16.5 × 60 ≈ 2.73 at 60 fps.
            explosionProj.AnimationSpeed = 0.75f/16.5f* GlobalSettings.DisplayFrameRate;
            ArenaScreen screen = Game.ScreenManager.arenaScreen;
            // Layer is derived from pos.Y plus a small bias, so the blast draws just in front of
            // objects at the same depth.
            explosionProj.Layer = screen.getLayerValue(pos.Y) + 0.0001f;
            explosionProj.lockLayer = true;
            explosionProj.Position = pos;
            explosionProj.PlayAnimation(false);
            RunShatterAnimation(explosionProj);
            explosionProj.forceKnockdown = true;
            explosionProj.knockdownSpeedMod = 0.935f;
            explosionProj.knockdownDistanceMod = 1.1f;
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.25f, new Vector2(2,2));
            m_explosionSFX = GameController.soundManager.PlayEvent(SoundManager.Minotaur_Artillery_Explosion, explosionProj, false);

        }

        /// <summary>
        /// Throws three debris sprites from random points inside the projectile's bounds. Each
        /// falls with bounce to a random ground level within those bounds, fades over 0.25 s after
        /// a delay of 1, and is then destroyed by the SpriteManager.
        /// </summary>
        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect rect = targetObj.AbsSpriteBounds;
            for (int i = 1; i <= 3; i++)
            {
                BrawlerSpriteObj debrisSprite = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + RNG.get((byte)198).RandomInt(1, 6));
                debrisSprite.Scale = new Vector2(1, 1);
                debrisSprite.applyBounce = true;
                // Uses the boss's own layer, not the projectile's.
                debrisSprite.Layer = AbsLayer + 0.0001f;
                debrisSprite.disableAutoKill = true;
                debrisSprite.AccelerationY = RNG.get((byte)199).RandomInt(-625, -450);
                debrisSprite.AccelerationX = RNG.get((byte)200).RandomInt(-115, 115);
                debrisSprite.bounciness = 0.35f;
                debrisSprite.Position = new Vector2(RNG.get((byte)201).RandomFloat(rect.Left, rect.Right), RNG.get((byte)202).RandomFloat(rect.Top, rect.Bottom));
                debrisSprite.rotationSpeed = RNG.get((byte)203).RandomInt(100, 200);
                // Unflipped pieces have their spin and horizontal acceleration reversed.
                if (debrisSprite.Flip == SpriteEffects.None)
                {
                    debrisSprite.rotationSpeed = -debrisSprite.rotationSpeed;
                    debrisSprite.AccelerationX = -debrisSprite.AccelerationX;
                }
                debrisSprite.groundLevel = RNG.get((byte)204).RandomFloat(rect.Top, rect.Bottom);
                Tween.To(debrisSprite, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debrisSprite);
            }
        }

        /// <summary>
        /// Runs only where Lobby.IsMaster. Heading runs from the boss's shadow point (Y +
        /// shadowYOffset) to the target's NetPos and is normalized only when non-zero, since
        /// normalizing a zero vector gives NaN. Facing follows the sign of HeadingX and is left
        /// unchanged at 0. The landing spot is then sent through SendSyncAttackLandingSpot.
        /// </summary>
        public void JumpAttack()
        {
            if (!Lobby.IsMaster)
            {
                return;
            }

            CharacterObj target = getTarget(TargetType.CurrentTarget);

            // The cast requires the current target to be a PlayerClassObj.
            Vector2 normHeading = ((PlayerClassObj)target).NetPos - new Vector2(X, Y + shadowYOffset);
            if(normHeading!=Vector2.Zero)
                normHeading.Normalize();

            HeadingX = normHeading.X;
            HeadingY = normHeading.Y;
            if (HeadingX > 0)
            {
                Flip = 0;
            }
            else if (HeadingX < 0)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }
            // Distance is taken between Position and currentTarget.Position. Speed is distance /
            // 1.25, so 500 units gives 400 units/s and the flight always lasts
            // m_jumpAttackLandTime.
            jumpDistance = CDGMath.DistanceBetweenPts(Position, currentTarget.Position);
            CurrentSpeed = jumpDistance / (m_jumpAttackLandTime);
            CalculateFakeAccelerationY();
            SendSyncAttackLandingSpot();

        }

        /// <summary>
        /// Same speed formula as JumpAttack, for callers that already know the jump distance.
        /// </summary>
        public override float calculateJumpAttackCurrentSpeed(float OriginalJumpDistance)
        {
            return OriginalJumpDistance / (m_jumpAttackLandTime);
        }

        /// <summary>
        /// Shockwave at the boss's shadow position, flattened by 2.65 for ground perspective. With
        /// scale 2.5 the projectile scale is (2.5, ≈0.94).
        /// </summary>
        public void CreateCrater(float scale)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            projData.canStun = true;
            projData.destroyOnAnimationEnd = true;
            projData.Scale = new Vector2(scale, scale / 2.65f);
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.collidesWithCharacterTerrainBox = true;
            ProjectileObj craterProj = Game.ProjectileManager.FireProjectile(projData, this, false, null);
            craterProj.Position = shadowPosition;
            craterProj.Layer = 0f;
            craterProj.lockLayer = true;
            craterProj.AnimationSpeed = 3/60.0f* GlobalSettings.DisplayFrameRate;
            craterProj.applyTransparency = true;
            craterProj.forceKnockdown = true;
            craterProj.knockdownSpeedMod = 0.935f;
            craterProj.knockdownDistanceMod = 1.1f;
        }

        /// <summary>
        /// Same shockwave as CreateCrater, shifted 50 units in X: +50 when unflipped, −50 when
        /// flipped. With scale 2 the projectile scale is (2, ≈0.75).
        /// </summary>
        public void StompGround(float scale)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            projData.canStun = true;
            projData.destroyOnAnimationEnd = true;
            projData.Scale = new Vector2(scale, scale / 2.65f);
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.collidesWithCharacterTerrainBox = true;
            ProjectileObj craterProj = Game.ProjectileManager.FireProjectile(projData, this, false, null);
            craterProj.Position = shadowPosition;
            craterProj.Layer = 0f;
            craterProj.AnimationSpeed = 3/60.0f* GlobalSettings.DisplayFrameRate;
            craterProj.lockLayer = true;
            craterProj.applyTransparency = true;
            craterProj.forceKnockdown = true;
            craterProj.knockdownSpeedMod = 0.935f;
            craterProj.knockdownDistanceMod = 1.1f;
            if (Flip == SpriteEffects.None)
            {
                craterProj.X += 50;
            }
            else
            {
                craterProj.X -= 50;
            }
        }

        /// <summary>
        /// Maps wave numbers 0, 1 and 2 to the RP group handles created in LoadContent. Any other
        /// index passes through unchanged as a raw group handle. Spawns use the summon animation
        /// and the MIN/MAX summon distance range.
        /// </summary>
        public void SummonMinions(int index, float summonValue)
        {
            switch (index)
            {
                case 0:
                    index = m_summonListIndex1;
                    break;
                case 1:
                    index = m_summonListIndex2;
                    break;
                case 2:
                    index = m_summonListIndex3;
                    break;
            }
            Game.EnemyManager.SpawnRPEnemies(index, this, summonValue, m_summonedEnemyLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.Switch, 0, EnemySpawnAnimType.Summon);
        }

        /// <summary>
        /// Places numMines pooled landmines at random points inside the nav mesh bounds, or inside
        /// the zone rectangle when the zone has no nav mesh.
        /// </summary>
        public void SummonMines(int numMines)
        {

            ArenaZone zone = (Game.ScreenManager.CurrentScreen as ArenaScreen).currentZone;
            CDGRect screenRect = zone.zoneRect.ToCDGRect();
            NavMeshObj navMesh = zone.navMesh;

            if (navMesh != null)
            {
                screenRect = navMesh.AbsBounds;
            }
            for (int i = 0; i < numMines; i++)
            {
                // Scans the pool from its first entry for an inactive mine. Once the index reaches
                // the last pool entry, the search logs to the console and returns, so no further
                // mines are placed in that call.
                int tryindex = 0;
                EnemyObj obj = Game.EnemyManager.enemyArray[m_mineList[tryindex]];
                while (obj.Active == true)
                {
                    tryindex++;
                    obj = Game.EnemyManager.enemyArray[m_mineList[tryindex]];
                    if (tryindex >= (m_mineList.Count - 1))
                    {
                        System.Console.WriteLine("Could not find available mine.");
                        return;
                    }
                }

                // Resets and reactivates the pooled mine in the current zone. The casts below
                // require every pool entry to be an Enemy_Landmine_Minotaur.
                obj.reset = true;
                obj.Reset(true, true);
                obj.isScripted = true;
                obj.Position = new Vector2(RNG.get((byte)205).RandomFloat(screenRect.Left, screenRect.Right), RNG.get((byte)206).RandomFloat(screenRect.Top, screenRect.Bottom));
                zone.AddToEnemyList(obj);
                Game.EnemyManager.ActivateEnemy(obj, false);
                obj.PlayAnimation("SummonStart", "SummonEnd");
                ((Enemy_Landmine_Minotaur)obj).triggerTime = m_mineTriggerDelay * 2;
                ((Enemy_Landmine_Minotaur)obj).lifeSpan = m_mineLifespan;
            }
        }

        /// <summary>
        /// Shows the reloading bubble 100 units above the boss at scale 3, and stops its animation
        /// after 1 s.
        /// </summary>
        public void RunReloadingSpeechBubble()
        {
            BrawlerSpriteObj speechBubbleSprite = Game.SpriteManager.GetLayeredSprite("PlayerMedic_SpeechReloading");

            speechBubbleSprite.target = this;
            speechBubbleSprite.Layer = 1f;
            speechBubbleSprite.PlayAnimation(true);
            speechBubbleSprite.targetOffsetY = -100;
            speechBubbleSprite.Scale = new Vector2(3, 3);
            Tween.RunFunction(1, speechBubbleSprite, "StopAnimation");
        }

        /// <summary>
        /// While the cooldown counter is positive, m_changingStates is cleared and selection goes
        /// to the base. Otherwise the summon thresholds are checked first. Each wave also sets a
        /// shorter attackCooldown: 1.35, then 1.2, then 1.05 s.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (m_cooldownDebugCounter > 0 && m_changingStates)
            {
                m_changingStates = false;
                m_cooldownDebugCounter = 0;
            }
            if (m_cooldownDebugCounter > 0)
            {
                base.ChooseLogic(elapsedSeconds);
                return;
            }
            m_changingStates = false;
            // Thresholds are tested from the lowest upward. If one hit drops health from 95% to
            // 25%, wave 3 runs now, wave 2 runs on the next choice, and wave 1 on the one after.
            if (CurrentHealth < MaxHealth * SUMMON3_HP_TRIGGER_AMT && m_minionList3Summoned == false)
            {
                m_minionList3Summoned = true;
                attackCooldown = 1.05f;
                ExecuteLB(m_summon3LB, 100);
            }
            else if (CurrentHealth < MaxHealth * SUMMON2_HP_TRIGGER_AMT && m_minionList2Summoned == false)
            {
                attackCooldown = 1.2f;
                m_minionList2Summoned = true;
                ExecuteLB(m_summon2LB, 100);
            }
            else if (CurrentHealth < MaxHealth * SUMMON1_HP_TRIGGER_AMT && m_minionList1Summoned == false)
            {
                attackCooldown = 1.35f;
                m_minionList1Summoned = true;
                ExecuteLB(m_summon1LB, 100);
            }
            else
            {
                base.ChooseLogic(elapsedSeconds);
            }
        }

        /// <summary>
        /// Frame sounds are ticked before base.Update so they observe the current animation frame.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            m_runFrameSound.Update(elapsedSeconds);
            m_runFrameSound2.Update(elapsedSeconds);
            m_snortFrameSound.Update(elapsedSeconds);
            m_stampFrameSound.Update(elapsedSeconds);
            if(inAir)
            {
                // While airborne, the boss holds a single frame: the rising frame while
                // fakeAccelerationY is positive, otherwise the falling frame.
                if (fakeAccelerationY > 0)
                    PlayAnimation("JumpUpStart", "JumpUpStart");
                else
                    PlayAnimation("JumpDownStart", "JumpDownStart");
            }
            // The barrage stops advancing once the boss is Dying.
            if (m_artilleryStrikeLS != null && (m_artilleryStrikeLS.IsActive == true) && State != CharacterState.Dying)
            {
                m_artilleryStrikeLS.Update(elapsedSeconds);
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Terrain collisions are ignored while airborne, so the leap can pass over terrain.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (inAir == true && otherBox.Type == HitboxType.Terrain)
                return;
            else
                base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }
        #region IGoldDropEnemyObj
        /// <summary>
        /// A successful gold drop marks a state change. ChooseLogic clears the mark on its next
        /// call.
        /// </summary>
        public override bool PerformGoldDropCheck()
        {
            bool output = base.PerformGoldDropCheck();
            if (output)
                m_changingStates = true;
            return output;
        }
        #endregion
        /// <summary>
        /// Returns a quarter of the base value while m_changingStates is set. For example, 40
        /// becomes 10.
        /// </summary>
        public override float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            float dmg = base.GetTotalDamageDealt(damageObj, dmgOverride);
            if (m_changingStates)
                return dmg * 0.25f;

            return dmg;
        }

        /// <summary>
        /// Never calls the base, so a knockdown has no effect while health is above zero. At zero
        /// health it clears the jump distance, stops actions and loop sounds, then starts the death
        /// animation.
        /// </summary>
        public override void Knockdown(IDamageObj attacker)
        {
            if (CurrentHealth <= 0)
            {
                jumpDistance = 0;
                StopAllActions();
                StopDashLoop();
                StopJumpWhooshLoop();
                NotifyRunDeathAnimation(attacker as GameObj);
            }
        }

        /// <summary>
        /// Guarded by IsDisposed so that a second call does nothing. Logic, lists and frame sounds
        /// are released, sound handles are stopped immediately and cleared, and base.Dispose runs
        /// last.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                SUMMON_LIST1.Clear();
                SUMMON_LIST1 = null;
                SUMMON_LIST2.Clear();
                SUMMON_LIST2 = null;
                SUMMON_LIST3.Clear();
                SUMMON_LIST3 = null;
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;
                DisposeHelper(m_knockdownLB);
                m_knockdownLB = null;
                DisposeHelper(m_attackLogic);
                m_attackLogic = null;
                DisposeHelper(m_jumpAttackLogic);
                m_jumpAttackLogic = null;
                DisposeHelper(m_dashAttackLogic);
                m_dashAttackLogic = null;
                DisposeHelper(m_stompAttack);
                m_stompAttack = null;
                DisposeHelper(m_summonMinions1LS);
                m_summonMinions1LS = null;
                DisposeHelper(m_summonMinions2LS);
                m_summonMinions2LS = null;
                DisposeHelper(m_summonMinions3LS);
                m_summonMinions3LS = null;
                DisposeHelper(m_artilleryStrikeLS);
                m_artilleryStrikeLS = null;
                m_mineList.Clear();
                m_mineList = null;
                DisposeHelper(m_summon1LB);
                m_summon1LB = null;
                DisposeHelper(m_summon2LB);
                m_summon2LB = null;
                DisposeHelper(m_summon3LB);
                m_summon3LB = null;
                DisposeHelper(m_walkFrameSound);
                m_walkFrameSound = null;
                DisposeHelper(m_runFrameSound);
                m_runFrameSound = null;
                DisposeHelper(m_runFrameSound2);
                m_runFrameSound2 = null;
                DisposeHelper(m_snortFrameSound);
                m_snortFrameSound = null;
                DisposeHelper(m_stampFrameSound);
                m_stampFrameSound = null;
                GameController.soundManager.StopEvent(m_jumpWhooshLoop, STOP_MODE.IMMEDIATE);
                m_jumpWhooshLoop = null;
                GameController.soundManager.StopEvent(m_dashLoop, STOP_MODE.IMMEDIATE);
                m_dashLoop = null;
                GameController.soundManager.StopEvent(m_explosionSFX, STOP_MODE.IMMEDIATE);
                m_explosionSFX = null;
                GameController.soundManager.StopEvent(m_missileWhooshSFX, STOP_MODE.IMMEDIATE);
                m_missileWhooshSFX = null;

                base.Dispose();
            }
        }
    }
}
