using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using CDGCore;
using SpriteSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using static BlitNet;
using static Brawler2D.CustomTypes;
using cs.Blit;
using System.Collections;
using Steamworks;
using FMOD;

namespace Brawler2D
{
    /// <summary>
    /// Abstract base for concrete enemies; derived types override InitializeData, InitializeLogic
    /// and the virtual hit, drop and draw methods, and register their range logic blocks through
    /// the Set*RangeLogic methods.
    /// </summary>
    public abstract class EnemyObj : CharacterObj
    {
        #region Properties
        /// <summary>
        /// Cleared by consumeTeleportInfo once a queued teleport position has been applied on a
        /// non-master peer.
        /// </summary>
        public bool dontUpdateEnteredArena { get; set; }

        public uint checkpointID { get; set; }

        /// <summary>
        /// When true, Update keeps the enemy inside the camera the same way it does for scripted
        /// enemies, once enteredArena is set and the camera is not locked to a target.
        /// </summary>
        public bool forceCameraBounds { get; set; }
        #region Status Effect Stuff
        /// <summary>
        /// ApplyStatusEffect shows an immune text and ignores Dizzy and Stop while this is set; the
        /// effect has already been broadcast through Net.Master by then.
        /// </summary>
        public bool immuneToStopAndDizzy { get; set; }

        /// <summary>
        /// When left at the enum default, ApplyShield asks EnemyManager to choose a shield state
        /// before applying the shield.
        /// </summary>
        public StatusEffect shieldToApply { get; set; }

        public bool rainbowShieldApplied { get; set; } // Whether or not the rainbow shield was applied ever
        public int rainbowShieldIndex { get; set; } // For multiplayer switch between rainbow shields when sync issue

        /// <summary>
        /// Makes ApplyStatusEffect return after the network broadcast and the immunity check, so no
        /// local duration is recorded and no animation starts.
        /// </summary>
        public bool disableStatusEffects { get; set; }
        #endregion

        #region Gameplay Functionality
        /// <summary>
        /// Should this enemy give a mastery if hit by a character
        /// </summary>
        public bool givesMastery { get; set; }

        /// <summary>
        /// Should this enemy scale against the number of active players
        /// </summary>
        public bool scaleHPOffNumPlayers { get; set; }

        /// <summary>
        /// Can this enemy drop gold on death
        /// </summary>
        public bool dropsGold { get; set; }

        /// <summary>
        /// Vocal event that HitCharacterSlave plays on a non-lethal hit that deals damage or can
        /// stun or knock down; null or empty plays nothing.
        /// </summary>
        public string hitEventName {
            get { return m_hitEvent; }
        }
        #endregion
        #region Animation Stuff
        /// <summary>
        /// The amount used to calculate the size of the impact trigger when landing. Used to calculate size.
        /// </summary>
        public int landSize { get; set; }
        #endregion
        /// <summary>
        /// When false, a tank that hits this enemy has its run forced to cancel; when true the tank
        /// can keep running through.
        /// </summary>
        public bool pierceThrough { get; set; }

        public bool canDodgeThrough {
            get { return m_canDodgeThrough; }
            set { m_canDodgeThrough = value; }
        }

        /// <summary>
        /// Read by OnSpawn, which hands the enemy straight to EnemyManager.KnockdownKillEnemy, and
        /// by ApplyRandomCommanderEffect, which then applies nothing; Reset with resetDeathState
        /// clears it.
        /// </summary>
        public virtual bool killOnSpawn { get; set; }
        /// <summary>
        /// When set, an airborne hit no longer knocks the enemy down again in HitCharacterSlave; a
        /// grounded hit can still knock it down if the knockdown strength beats its defence.
        /// </summary>
        public bool disableAirKnockdown {
            get { return m_disableAirKnockdown; }
            set { m_disableAirKnockdown = value; }
        }

        #region Summon Value
        public float maxRPEnemySummonValue {
            get { return m_maxRPEnemySummonValue; }
            set { m_maxRPEnemySummonValue = value; }
        }
        float m_maxRPEnemySummonValue = 0f;

        public float currentRPEnemySummonValue {
            get { return m_currentRPEnemySummonValue; }
            set { m_currentRPEnemySummonValue = value; }
        }
        float m_currentRPEnemySummonValue = 0f;
        #endregion

        #region Cached Assets
        /// <summary>
        /// Set at the end of LoadContent; it stops a second load and tells Dispose whether the HUD,
        /// text objects and indicators exist to be freed.
        /// </summary>
        bool m_contentLoaded;
        public bool contentLoaded { get { return m_contentLoaded; } }
        #endregion

        #region Compositional Enemy Properties

        /// <summary>
        /// Shield settings read by ApplyShield and by the shatter check at the end of
        /// HitCharacterSlave; None means OnSpawn applies no shield.
        /// </summary>
        ShieldRotationType m_shieldRotationType = ShieldRotationType.None;
        /// <summary>
        /// Fraction of pre-multiplayer max health that must be lost after the shield goes up before
        /// it breaks; 0 makes HitCharacterSlave fall back to its default of 0.45.
        /// </summary>
        float m_shieldShatterPercent = 0f;
        /// <summary>
        /// Pre-multiplayer current health recorded when a shield is applied with resetShatterHP;
        /// the class shields come off once that health drops shatterPercent of max below this
        /// baseline.
        /// </summary>
        float m_shieldShatterHP = 0f;
        /// <summary>
        /// Set by CoinsExpelled, which RunGoldDropAnimation schedules after the last coin spawns;
        /// Reset with resetDeathState clears it.
        /// </summary>
        public bool expelledCoins { get; set; }

        bool m_isTargetable = true; // Whether a target arrow is displayed for the enemy
        bool m_killCountable = true; // Whether this enemy counts for killing a certain number of enemies for the objective

        /// <summary>
        /// Non-enemies get no shield on spawn, give no mastery, add nothing to damage or kill
        /// statistics, are never recorded as the last killed enemy and show no death spark.
        /// </summary>
        bool m_isNotEnemy = false;

        bool m_spawnLimitCountable = true; // can count toward total enemies in level
        
        /// <summary>
        /// Placeholder; InitializeData overwrites it from the enemy data, and InitializeLogic reads
        /// it once when building the stun set.
        /// </summary>
        float m_stunDuration = 2.0f;

        /// <summary>
        /// Set by PredictDeath; when the knocked-down enemy lands, Update runs the death animation
        /// instead of the predicted knockdown response, and NotifyRunDeathAnimation clears it.
        /// </summary>
        bool n_predictDeath = false;

        /// <summary>
        /// Ground push state: Update moves the enemy along m_pushVector with a force that falls
        /// linearly from m_pushAmount to zero as m_pushCounter runs down from m_pushReduc.
        /// </summary>
        float m_pushAmount;
        public float m_pushCounter;

        Vector2 m_pushVector;
        float m_pushReduc;

        /// <summary>
        /// Bosses multiply max health by the BOSS_HP_MOD entry for the player count, and a boss
        /// kill is credited to every active player's per-type kill count.
        /// </summary>
        public bool isBoss {
            get { return m_isBoss; }
            set { m_isBoss = value; }
        }

        //jump knockback count
        byte fall = 0, roll = 0;
        /// <summary>
        /// Knockdowns taken since the enemy last stood on the ground; Update resets it when not in
        /// the air, Knockdown raises it, and from 8 on GetTotalDamageDealt quarters incoming
        /// damage.
        /// </summary>
        private byte m_airComboCount = 0;
        #endregion

        #region Pulse Indicator
        /// <summary>
        /// Turning it on primes the pulse timer at 0.1 s so Update re-pulses both arrows every 0.1
        /// s; turning it off stops their tweens and restores the stored scale. Both paths need the
        /// arrows LoadContent creates.
        /// </summary>
        public bool pulseIndicator {
            get { return m_pulseIndicator; }    
            set {
                m_pulseIndicator = value;
                if (value)
                    m_pulseCounter = 0.1f;
                else {
                    Tween.StopAllContaining(m_arrowIndicator, false);
                    Tween.StopAllContaining(m_arrowTargetIndicator, false);
                    m_arrowIndicator.Scale = new Vector2(m_storedArrowIndicatorScale);
                    m_arrowTargetIndicator.Scale = new Vector2(m_storedArrowIndicatorScale);
                }
            }
        }
        #endregion

        #region Range Indicator
        /// <summary>
        /// Reads false once the enemy is killed or dying, whatever value was stored, so Update
        /// stops positioning the arrows for a dead enemy.
        /// </summary>
        public bool displayArrowIndicator {  
            get { 
                if(IsKilled || State == CharacterState.Dying)
                {
                    return false;
                }
                return m_displayArrowIndicator; 
            }
            set { m_displayArrowIndicator = value; } 
        }

        public BrawlerSpriteObj arrowTargetIndicator { get { return m_arrowTargetIndicator; } }

        public SpriteObj arrowIndicator {  get { return m_arrowIndicator; } }

        public bool displayOrbIndicator { get { return m_displayOrbIndicator; } set { m_displayOrbIndicator = value; } }

        public ArrowheadObj orbIndicator { get { return m_orbIndicator; } }
        #endregion

        public float shieldShatterPercent { get { return m_shieldShatterPercent; } set { m_shieldShatterPercent = value; } }
        public ShieldRotationType shieldRotationType { get { return m_shieldRotationType; } set { m_shieldRotationType = value; } }
        public BrawlerTextObj healthCollectTextObj { get { return m_healthCollectTextObj; } }

        public bool showHealthBar { get { return m_showHealthBar; } set { m_showHealthBar = value; } }

        public bool spawnLimitCountable { get { return m_spawnLimitCountable; } set { m_spawnLimitCountable = value; } }
        #region Range Properties
        public enum RangeState
        {
            Wander,
            Melee,
            Projectile
        }

        /// <summary>
        /// Set on the master by UpdateRangeStates each frame the target is alive; ChooseLogic runs
        /// the block that matches it.
        /// </summary>
        RangeState m_rangeState;

        /// <summary>
        /// Distance limits in world units: farther than m_projectileRange is Wander, farther than
        /// m_meleeRange up to it is Projectile, anything closer is Melee.
        /// </summary>
        protected int m_projectileRange;
        protected int m_meleeRange;
        #endregion

        #region Logic Blocks
        //Range Logic blocks
        LogicBlock m_wanderRangeLB;
        /// <summary>
        /// Blocks run by ChooseLogic for each range state; any of them may be null, and then that
        /// range state runs nothing.
        /// </summary>
        LogicBlock m_projectileRangeLB;
        LogicBlock m_meleeRangeLB;

        /// <summary>
        /// Weights passed with each range block; the Set*RangeLogic methods only accept arrays that
        /// add up to exactly 100.
        /// </summary>
        int[] m_wanderLBParams;
        int[] m_projectileLBParams;
        int[] m_meleeLBParams;

        //Conditional Logic blocks

        LogicBlock m_stunResponseLB; //cached so we dont have to unload
        /// <summary>
        /// Weights for the stun block; InitializeLogic gives its single set a weight of 100.
        /// </summary>
        int[] m_stunResponsePercent;

        /// <summary>
        /// Built from deathAnimationLS in InitializeLogic and run by RunDeathAnimation.
        /// </summary>
        protected LogicBlock m_deathAnimationLB;
        #endregion

        #region Logic Sets
        #region Loaded Logic Block
        /// <summary>
        /// Fallback block: ExecuteLB runs it when no set in the chosen block can be picked, and
        /// ExecuteIdleLB runs it directly.
        /// </summary>
        LogicBlock m_idleLB;
        #endregion
        #region Logic Sets
        /// <summary>
        /// Knockdown response: lie down for a random ENEMY_DOWN_DURATION, play the first two get-up
        /// frames, return to Idle, then play the rest of the get-up and unlock facing.
        /// </summary>
        protected LogicSet m_getUpLogic;

        protected LogicSet m_idleLogic;

        protected LogicSet m_walkToMeleeLogic;
        protected LogicSet m_walkToProjectileLogic;
        protected LogicSet m_enterAttackRange;

        /// <summary>
        /// Built only when the concrete type implements IDodgableObj; otherwise these stay null.
        /// </summary>
        protected LogicSet m_dodgeLogic;
        protected LogicSet m_getUpDodgeLogic;
        #endregion
        #endregion

        /// <summary>
        /// Event paths set by derived types: m_killEvent plays on the killing hit, m_hitEvent on
        /// other qualifying hits; null or empty plays nothing.
        /// </summary>
        protected string m_hitEvent;
        protected string m_killEvent;

        /// <summary>
        /// Remaining cooldown per logic-set tag; CalculateActiveLS receives it when choosing a set,
        /// and UpdateLSCooldownTimers counts the entries down and removes expired ones.
        /// </summary>
        protected Dictionary<string, float> m_lsCooldownTimerDict;

        /// <summary>
        /// Total shown by RunHealthCollectAnimation; heals that arrive within 0.5 s of each other
        /// add up, and the total resets once m_healthCollectCounter runs out.
        /// </summary>
        float m_healthCollectTotal;
        BrawlerTextObj m_healthCollectTextObj;
        float m_healthCollectCounter;

        /// <summary>
        /// On the ground, moving against the facing direction costs 15% speed, so 200 becomes 170;
        /// in the air or when moving the way it faces, the base speed is returned unchanged.
        /// </summary>
        public override float CurrentSpeed
        {
            get
            {
                if (!inAir && ((HeadingX > 0 && Flip != SpriteEffects.None) || (HeadingX < 0 && Flip != SpriteEffects.FlipHorizontally)))
                {
                    return base.CurrentSpeed * .85f;
                }

                else
                {
                    return base.CurrentSpeed;
                }
            }
            set
            {
                base.CurrentSpeed = value;
            }
        }

        public EnemySpawnAnimType spawnAnimType { get { return m_spawnAnimType; } set { m_spawnAnimType = value; } }

        #region Knockdown Logic Blocks

        /// <summary>
        /// Run through prediction: on the master Knockdown calls MakePrediction with the expected
        /// air time, and Update calls Predict when the enemy lands.
        /// </summary>
        LogicBlock m_knockdownResponseLB;
        int[] m_knockdownResponsePercent;

        /// <summary>
        /// Runs in place of range logic while m_cooldownDebugCounter is above zero.
        /// </summary>
        protected LogicBlock m_cooldownResponseLB;
        int[] m_cooldownResponsePercent;
        /// <summary>
        /// Attack cooldown countdown started by StartCooldownCounter; Update counts it down only on
        /// the master, and it is drawn as text when TrailerEV.displayDebug is set.
        /// </summary>
        protected float m_cooldownDebugCounter = 0;
        protected BrawlerTextObj m_debugCDText;

        BrawlerTextObj m_spellCDText;
        /// <summary>
        /// Visible countdown set by Stop, Dizzy or SetCooldownDisplay; Update beeps each time its
        /// whole-second part changes and pushes it to -1 when it expires.
        /// </summary>
        protected float m_cooldownDisplayCounter = 0f;
        float m_previousCooldownDisplayCounter = 0f;
        protected SpriteObj m_spellCDBG;

        #endregion

        /// <summary>
        /// Stops Update from choosing new logic while idle; a block that is already running keeps
        /// updating.
        /// </summary>
        bool m_disableLogic;

        #region Resists
        public bool isNotEnemy { get { return m_isNotEnemy; } set {  m_isNotEnemy = value; } }
        public bool killCountable { get { return m_killCountable; } set { m_killCountable = value; } }
        public bool forceCountAlive { get; set; }
        public bool isTargetable { get { return m_isTargetable; } set { m_isTargetable = value; } }

        /// <summary>
        /// Defences compared with incoming strength in HitCharacterMaster; the strength must be
        /// strictly greater to stun or knock down, so equal values are resisted.
        /// </summary>
        byte m_stunDef = 0;
        byte m_knockdownDef = 0;
        #endregion

        #region Cooldown Mechanism
        /// <summary>
        /// Raw cooldown from EnemyData; callers read it through attackCooldown, which applies the
        /// difficulty modifiers.
        /// </summary>
        float m_attackCooldown = 0;

        /// <summary>
        /// Buffers of the last m_prevFrameCount positions, frames and flips, sampled every 0.1 s by
        /// UpdateHasteShadows and drawn as fading ghosts while hasted.
        /// </summary>
        int[] m_previousStoredFrames;
        Vector2[] m_previousStoredPositions;
        SpriteEffects[] m_previousStoredFlips;
        int m_prevFrameCount = 4;
        /// <summary>
        /// Second container built from the same sprite, drawn through the colour-fill shader for
        /// haste ghosts and boost outlines.
        /// </summary>
        ContainerObj m_hasteSprite;
        protected float m_hasteUpdateCounter = 0f;
        #endregion

        #region Scripted Enemies Mechanism
        bool m_isScripted;//If this is an enemy with a script active, it  cannot recieve a logic and dispose rotation they will only do what they are told
        /// <summary>
        /// Also read by CalculateGoldDropChance as a 1-based index into the multiplayer drop-chance
        /// table; 0 or less skips that modifier.
        /// </summary>
        sbyte m_requiredNumPlayers;

        /// <summary>
        /// While set, AcceptHit rejects hits, weapon collisions are not turned into hits, and
        /// DrawShadow skips the shadow.
        /// </summary>
        bool m_isSpawning; //Applied to spawn in enemies like hopper so theres no issues spawning on a player
        /// <summary>
        /// Gates ConstrainToCamera for scripted or camera-bound enemies; Update clears it when the
        /// camera is locked to a target and health has reached zero.
        /// </summary>
        bool m_enteredArena;

        /// <summary>
        /// Aggro per player index, four slots; when a player who is not the target reaches
        /// m_maxAggro, the enemy queues a switch to them and every slot resets.
        /// </summary>
        int[] m_aggroArray;
        /// <summary>
        /// Rolled between data.minAggro and data.maxAggro each time InitializeData runs.
        /// </summary>
        int m_maxAggro;

        /// <summary>
        /// No bounds check: playerIndex must be 0 to 3, the size of m_aggroArray.
        /// </summary>
        public int getAggro(int playerIndex)
        {
            return m_aggroArray[playerIndex];
        }
        protected PlayerObj m_currentPlayerTarget;
        #endregion

        /// <summary>
        /// Indexed by (int)StatusEffect, one slot per value below ENDOFLINE; a slot above zero
        /// means the effect is active, and UpdateStatusEffects counts it down.
        /// </summary>
        protected List<float> m_statusEffectDurations;
        /// <summary>
        /// Time until the next repeat of an effect's animation, re-rolled between 0.25 and 0.5 s
        /// for Slow, Burn and Dizzy.
        /// </summary>
        protected List<float> m_statusEffectAnimationCounters;

        #region Summon Value
        public float summonValue {
            get { return m_summonValue; }
            set { m_summonValue = value; }
        }
        float m_summonValue = 0f;
        #endregion

        /// <summary>
        /// Small health bar placed and drawn by DrawUIs; its ScaleX tweens to 1 on spawn, to 0 in
        /// the death set, and is set to 0 by Reset with resetDeathState.
        /// </summary>
        protected EnemySmallHUDObj m_enemyHUD;

        int m_level = 0;

        /// <summary>
        /// Negative values are stored as 0. Each level adds 10% to max health and 8.25% to damage
        /// and raises the level-scaled half of the gold roll.
        /// </summary>
        public int level
        {
            get { return m_level; }
            set
            {
                m_level = value;
                if (m_level < 0)
                {
                    m_level = 0;
                }
            }
        }

        #region Lerping Floats
        /// <summary>
        /// Time until the next burn tick; ApplyStatusEffect primes it to 0.5 s and
        /// UpdateStatusEffects calls DealBurn each time it reaches zero.
        /// </summary>
        float m_burnCounter = 0;
        #endregion



        #region Spawn Effect Properties
        EnemySpawnAnimType m_spawnAnimType;
        #endregion

        bool m_showHealthBar;

                #region Phase 1 Logic Blocks
        #region LBS
        protected Vector2 m_idleDuration = EnemyEV.ENEMY_LOGICSET_IDLE_DURATION; // How long enemy stands idle in place in the enemy base class
        
        #endregion
        #endregion

        #region Phase 2 Logic Blocks
        #region LBS
        protected float m_attemptDuration = 2.25f; //How many seconds the enemy will attempt the action for before logicset times out
        #endregion
        #endregion

        #region Phase 3 Logic Blocks
        #region LBS
        /// <summary>
        /// Offsets around the target that the ENTER_ATTACK set walks to: 45 to 70 horizontally and
        /// within 20 vertically.
        /// </summary>
        protected Vector2 m_attackRangeX = new Vector2(45, 70f);
        protected Vector2 m_attackRangeY = new Vector2(-20, 20);
        #endregion
        #endregion

        #region Phase 4 Logic Blocks

        #region LBS
        /// <summary>
        /// The dodge sets set AnimationSpeed to 1/30 during the roll and then restore
        /// m_storedAnimSpeed.
        /// </summary>
        protected float m_dodgeAnimationSpeed = 30f;
        /// <summary>
        /// Delay on the ground before rolling out of a knockdown; m_rollCD below is the cooldown
        /// put on the normal roll set once it ends.
        /// </summary>
        protected float m_getUpRollDelay = 0.25f;

        protected float m_rollCD = 0.1f;
        #endregion
        #endregion
        
        #region Commander Properties
        /// <summary>
        /// Orb count passed to the ArrowheadObj created in LoadContent.
        /// </summary>
        protected int m_numOrbs = 26;

        protected ArrowheadObj m_orbIndicator;
        bool m_displayOrbIndicator;
        #endregion

        #region Indicator
        /// <summary>
        /// Pair of arrows between the enemy and its target, tinted with the target's class colour;
        /// the two widths set how far each arrow sits from its owner.
        /// </summary>
        BrawlerSpriteObj m_arrowIndicator;
        BrawlerSpriteObj m_arrowTargetIndicator;
        bool m_displayArrowIndicator;
        bool m_pulseIndicator;
        float m_pulseCounter = 0;
        float m_arrowIndicatorWidth;
        float m_arrowTargetIndicatorWidth;

        /// <summary>
        /// Base arrow scale computed in LoadContent; each pulse tweens 0.15 above it and turning
        /// pulseIndicator off returns to it.
        /// </summary>
        float m_storedArrowIndicatorScale;
        #endregion

        #region Boss Properties
        bool m_isBoss;

        /// <summary>
        /// Rainbow cycles completed; HitCharacterSlave reapplies the shield each time the pool
        /// empties until this reaches the RAINBOW_SHIELD_ROTATION_CYCLES limit for the party size.
        /// </summary>
        int m_numRainbowRotations = 0;
        /// <summary>
        /// Damage left in the current rainbow cycle: MaxHealthPreMultiplayerMods times
        /// shatterPercent, lowered by every hit's damage.
        /// </summary>
        float m_currentRainbowHP = 0f;

        #endregion

        #region Hard Caps
        bool m_disableAirKnockdown;
        #endregion

        /// <summary>
        /// Window after a reflectable projectile hit; another such hit inside 0.5 s deals only 20%.
        /// </summary>
        float m_glanceDmgReducCounter = 0;

        /// <summary>
        /// Last health fraction at which PerformGoldDropCheck dropped gold; it starts at MaxHealth,
        /// which is above any fraction, so the first threshold can fire.
        /// </summary>
        float m_previousGoldDropPercent = 0;

        #region Stun Properties
        /// <summary>
        /// Weighted stun tally; at 19 or more the next hit is a stun break. Update resets it once
        /// 0.75 s pass without a new stun.
        /// </summary>
        int m_stunCount;
        float m_stunLimitCounter;
        #endregion

        #region Hardcap Threshold
        bool m_canDodgeThrough = true;
        #endregion

        protected DummyCharacterObj m_dummyTarget;

        /// <summary>
        /// Per-enemy random source handed to logic blocks and movement actions and used for the
        /// gold explosion size and the commander roll.
        /// </summary>
        protected global::cs.Blit.RNG m_rng;

        /// <summary>
        /// Aggro switch waiting to be applied; Update makes it the current target on the master
        /// once the enemy is no longer attacking, so an attack in progress keeps its target.
        /// </summary>
        CharacterObj m_queuedAggroTarget = null;
        /// <summary>
        /// Makes a Switch shield ask EnemyManager for a new shield state on every application after
        /// the first.
        /// </summary>
        bool m_shieldAlreadyApplied = false;

        public bool isPrometheusWall = false;

        #region In Air Sync
        /// <summary>
        /// State for easing knockdown arcs: inAirOffset starts at inAirInitialSyncOffset and
        /// shrinks linearly to zero over inAirSmoothingTime, while thisHitOriginalPos and
        /// originaljumpDistance describe the arc that rebounds project back onto.
        /// </summary>
        Vector2 inAirInitialSyncOffset;
        Vector2 thisHitOriginalPos;
        float originaljumpDistance;
        float inAirSmoothingTime;
        float inAirSmoothingAccTime;
        /// <summary>
        /// Cleared at the start of each Update; it allows at most one rebound per frame between
        /// camera edges and terrain.
        /// </summary>
        bool alreadyRebounded;
        /// <summary>
        /// The master copies Position here every frame; when shadows are drawn, its difference from
        /// the local Position is passed to setNetworkOffset.
        /// </summary>
        public Vector2 networkPosition;
        /// <summary>
        /// Reused by consumeJumpAttackInfo when no newer jump info is queued.
        /// </summary>
        jumpAttackInfo lastJumpAttackInfo;
        /// <summary>
        /// True only during the HitCharacter call in DealBurn; HitCharacterMaster then keeps the
        /// damage below current health and marks the hit as burn damage.
        /// </summary>
        bool burnScope;
        #endregion

        /// <summary>
        /// When the target is a player class that is no longer visible, the getter switches to that
        /// player's current class, so the enemy follows class swaps.
        /// </summary>
        public override CharacterObj currentTarget {
            get {
                PlayerClassObj targetClass = base.currentTarget as PlayerClassObj;
                if (targetClass != null && !targetClass.Visible)
                {
                    base.currentTarget = targetClass.player.currentPlayerClass;
                }

                return base.currentTarget;
            }

            set { base.currentTarget = value; }
        }

        /// <summary>
        /// Wrapper over m_currentLBInternal. Assignment is ignored while the active set is
        /// uninterruptible; otherwise it replaces the block and discards queued jump and teleport
        /// sync data.
        /// </summary>
        public LogicBlock m_currentLB
        {
            get
            {
                return m_currentLBInternal == null ? null : m_currentLBInternal.logicBlock;
            }

            set
            {
                if (
                    m_currentLBInternal != null &&
                    m_currentLBInternal.logicBlock != null &&
                    m_currentLBInternal.logicBlock.ActiveLS != null &&
                    m_currentLBInternal.logicBlock.ActiveLS.uninterruptible)
                {
                    return;
                }

                m_currentLBInternal.logicBlock = value;
                jumpSyncInfo.Clear();
                teleportInfo.Clear();
            }
        }
        /// <summary>
        /// The same holder is passed to LogicSet.NetworkedScope in Initialize.
        /// </summary>
        BoxedLB m_currentLBInternal = new BoxedLB();

        #region Damage
        /// <summary>
        /// Strength scaled by level (+8.25% each), PowerBoost (x1.25), new game plus (x0.9) and the
        /// same-class table. Strength 20 at level 4 with PowerBoost gives 20 x 1.33 x 1.25 = 33.25.
        /// </summary>
        public override float damage {
            get { 
                float ctr = 1f;
                float powerBoostMod = 1f;
                float sameClassMod = 1f;
                //if enemy has power boost
                if (hasStatusEffect(StatusEffect.PowerBoost))
                {
                    powerBoostMod = 1.25f;
                }

                //increase strength based on level
                ctr += level * 0.0825f;

                float ngplusMod = 1.0f;

                if (Game.PlayerManager != null)
                {
                    PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

                    if (hostPlayer != null)
                    {
                        if (hostPlayer.newGamePlusCount > 0)
                        {
                            ngplusMod = 0.9f;
                        }

                        // Class counters start at -1, so each class contributes its players beyond
                        // the first. Two fighters and a tank give 1 + 0 = 1 and use table entry 0;
                        // two fighters and two tanks give 2 and use entry 1; three or more
                        // duplicates leave the modifier at 1.
                        if (hostPlayer.allowSameClass == true)
                        {
                            sbyte fighterCount = -1;
                            sbyte sniperCount = -1;
                            sbyte tankCount = -1;
                            sbyte engineerCount = -1;
                            sbyte sameClassNumActivePlayers = 0;

                            PlayerManager pMan = Game.PlayerManager;
                            int pManActivePlayerArrayCount = pMan.activePlayerArray_count;
                            for (int i = 0 ; i < pManActivePlayerArrayCount; ++i)
                            {
                                PlayerObj player = pMan.activePlayerArray[i];
                                switch (player.currentClassType)
                                {
                                    case ClassType.Fighter:
                                        ++fighterCount;
                                        break;
                                    case ClassType.Sniper:
                                        ++sniperCount;
                                        break;
                                    case ClassType.Tank:
                                        ++tankCount;
                                        break;
                                    case ClassType.Engineer:
                                        ++engineerCount;
                                        break;
                                    default:
                                        break;
                                }
                            }

                            if (fighterCount > 0)
                            {
                                sameClassNumActivePlayers += fighterCount;
                            }

                            if (tankCount > 0)
                            {
                                sameClassNumActivePlayers += tankCount;
                            }

                            if (engineerCount > 0)
                            {
                                sameClassNumActivePlayers += engineerCount;
                            }

                            if (sniperCount > 0)
                            {
                                sameClassNumActivePlayers += sniperCount;
                            }

                            if (sameClassNumActivePlayers > 0 && sameClassNumActivePlayers < 3)
                            {
                                sameClassMod = EnemyEV.DMG_GAIN_PER_SAME_PLAYER[sameClassNumActivePlayers - 1];
                            }
                        }
                    }
                }

                float float0 = Strength * ctr * powerBoostMod * ngplusMod * sameClassMod;
                return float0;
            }

            set
            {
                base.damage = value;
            }
        }

        #endregion
        #region Stun and Knockdown
        /// <summary>
        /// As a damage source an enemy carries no stun, knockdown or aggro strength of its own.
        /// </summary>
        public override int stunStr
        {
            get
            {
                return 0;
            }
        }

        public override int knockdownStr
        {
            get
            {
                return 0;
            }
        }

        public override int aggroRaise
        {
            get
            {
                return 0;
            }
        }
        #endregion
        #region Aggro
        public int maxAggro { get { return m_maxAggro; } }
        
        #endregion
        #region Misc Flow Properties
        public bool enteredArena { get { return m_enteredArena; } set { m_enteredArena = value; } }
        public bool isSpawning { get { return m_isSpawning; } set { m_isSpawning = value; } }
        public sbyte requiredNumPlayers { get { return m_requiredNumPlayers; } set { m_requiredNumPlayers = value; } }
        #endregion

        #region Targetting
        /// <summary>
        /// Both opponent kinds resolve to the closest player class and both ally kinds to the
        /// closest enemy; every other type falls through to CharacterObj.
        /// </summary>
        public override CharacterObj getTarget(TargetType targetType)
        {
            switch (targetType)
            {
                case TargetType.ClosestOpponent:
                case TargetType.ClosestPlayerObj:
                    return closestPlayerClassObj;
                case TargetType.ClosestAlly:
                case TargetType.ClosestEnemyObj:
                    return closestEnemyObj;
                case TargetType.DummyTarget:
                    return m_dummyTarget;
                default:
                    return base.getTarget(targetType);
            }
        }
        #endregion
        public bool isScripted { get { return m_isScripted; } set { m_isScripted = value; } }
        #region Resists
        public virtual byte stunDefense { get { return m_stunDef; } set { m_stunDef = value; } }
        public virtual byte knockdownDefense { get { return m_knockdownDef; } set { m_knockdownDef = value; } }
        #endregion
        #region AI Range Set Methods
        public virtual int meleeRange
        {
            get { return m_meleeRange; }
            set { m_meleeRange = value; }
        }

        public int projectileRange
        {
            get { return m_projectileRange; }
            set { m_projectileRange = value; }
        }

        public float stunDuration { get { return m_stunDuration; } set { m_stunDuration = value; } }

        /// <summary>
        /// Band the WALK_TO_MELEE set walks into: from NO_WALK_PLAYER_RADIUS.X out to meleeRange.
        /// </summary>
        public Vector2 minMaxMeleeRangeX
        {
            get
            {

                return new Vector2(EnemyEV.NO_WALK_PLAYER_RADIUS.X, meleeRange);
            }
        }

        /// <summary>
        /// Vertical band is 60% of melee range each way: meleeRange 100 gives -60 to 60.
        /// </summary>
        public Vector2 minMaxMeleeRangeY
        {
            get
            {
                return new Vector2(meleeRange * -1 * 0.6f, meleeRange * 0.6f);
            }
        }

        /// <summary>
        /// Ring just inside projectile range: projectileRange 400 with meleeRange 100 gives 300 to
        /// 400.
        /// </summary>
        public Vector2 minMaxProjectileRangeX
        {
            get
            {
                return new Vector2(projectileRange - meleeRange, projectileRange);
            }
        }

        /// <summary>
        /// Vertical band scaled by 0.6 from the two ends of that ring, so it is not symmetric: 400
        /// and 100 give -180 to 240.
        /// </summary>
        public Vector2 minMaxProjectileRangeY
        {
            get
            {
                return new Vector2((projectileRange - meleeRange) * -1 * 0.6f, projectileRange * 0.6f);
            }
        }
        #endregion

        /// <summary>
        /// Max health with only level and easy mode applied, leaving out player count, boss, new
        /// game plus and same-class modifiers; shield shatter and rainbow pools are measured
        /// against it, so they do not grow with party size.
        /// </summary>
        public float MaxHealthPreMultiplayerMods {
            get {
                //increase max health based on level
                float _preMultiplayerMods = 1f;
                _preMultiplayerMods += level * 0.1f; //10% increase per level

                float easyModeMod = 1f;

                if (Game.PlayerManager != null)
                {
                    PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

                    if (hostPlayer != null)
                    {
                        if (hostPlayer.enableEasyMode)
                        {
                            easyModeMod = 0.725f;
                        }
                    }
                }
                
                return base.MaxHealth * _preMultiplayerMods * easyModeMod;
            }
        }

        /// <summary>
        /// Shifts current health down by the amount the extra modifiers added to max health: max
        /// 150, pre-mod max 100 and current 120 give 70. The result goes negative once current
        /// health falls below that gap.
        /// </summary>
        public float CurrentHealthPreMultiplayerMods {
            get {
                float preHealth = MaxHealth;
                float preMultiMod = MaxHealthPreMultiplayerMods;
                float diff = preHealth - preMultiMod;

                return CurrentHealth - diff;
            }
        }

        #region Health Values
        /// <summary>
        /// Base health times level (+10% each), player-count and boss tables when
        /// scaleHPOffNumPlayers is set, easy mode (x0.725), new game plus (x0.8) and the same-class
        /// table. It is recomputed on every read, so it follows players joining or swapping
        /// classes. 100 base at level 2 in easy mode only: 100 x 1.2 x 0.725 = 87.
        /// </summary>
        public override float MaxHealth {
            
            get {
                
                //increase max health based on level
                float _preMultiplayerMods = 1f;
                _preMultiplayerMods += level * 0.1f; //10% increase per level

                float bossMod = 1f;
                float multiplayerModeMod = 1f;
                float easyModeMod = 1f;
                float ngplusMod = 1f;
                float sameClassMod = 1f;

                //Multiplayer health mod
                if (scaleHPOffNumPlayers && Game.PlayerManager != null)
                {
                    // forcedNumActivePlayers is used as a 1-based index into both tables; 0 or
                    // less leaves both modifiers at 1.
                    int numPlayers = Game.PlayerManager.forcedNumActivePlayers;

                    if (numPlayers > 0)
                    {
                        if (isBoss)
                        {
                            bossMod = EnemyEV.BOSS_HP_MOD[numPlayers - 1];
                        }

                        multiplayerModeMod = EnemyEV.HEALTH_GAIN_PER_PLAYER[numPlayers - 1];
                    }
                }

                if (Game.PlayerManager != null)
                {
                    PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

                    if (hostPlayer != null)
                    {
                        if (hostPlayer.enableEasyMode)
                        {
                            easyModeMod = 0.725f;
                        }

                        if (hostPlayer.newGamePlusCount > 0)
                        {
                            ngplusMod = 0.8f;
                        }

                        // Same duplicate count as in damage, but only for enemies that scale with
                        // player count.
                        if(hostPlayer.allowSameClass == true && scaleHPOffNumPlayers)
                        {
                            sbyte fighterCount = -1;
                            sbyte sniperCount = -1;
                            sbyte tankCount = -1;
                            sbyte engineerCount = -1;
                            sbyte sameClassNumActivePlayers = 0;

                            PlayerManager pMan = Game.PlayerManager;
                            int pManActivePlayerArrayCount = pMan.activePlayerArray_count;
                            for (int i = 0; i < pManActivePlayerArrayCount; ++i)
                            {
                                PlayerObj player = pMan.activePlayerArray[i];
                                switch (player.currentClassType)
                                {
                                    case ClassType.Fighter:
                                        ++fighterCount;
                                        break;
                                    case ClassType.Sniper:
                                        ++sniperCount;
                                        break;
                                    case ClassType.Tank:
                                        ++tankCount;
                                        break;
                                    case ClassType.Engineer:
                                        ++engineerCount;
                                        break;
                                    default:
                                        break;
                                }
                            }

                            if(fighterCount  > 0)
                            {
                                sameClassNumActivePlayers += fighterCount;
                            }

                            if(tankCount > 0)
                            {
                                sameClassNumActivePlayers += tankCount;
                            }

                            if(engineerCount > 0)
                            {
                                sameClassNumActivePlayers += engineerCount;
                            }

                            if(sniperCount > 0)
                            {
                                sameClassNumActivePlayers += sniperCount;
                            }

                            if(sameClassNumActivePlayers > 0 && sameClassNumActivePlayers < 3)
                            {
                                sameClassMod = EnemyEV.HEALTH_GAIN_PER_SAME_PLAYER[sameClassNumActivePlayers - 1];
                            }
                        }
                    }
                }

                return base.MaxHealth * _preMultiplayerMods * multiplayerModeMod * bossMod * easyModeMod * ngplusMod * sameClassMod;
            }
            // Stores the unmodified base value; every read goes back through the modifiers above.
            set
            {
                base.MaxHealth = value;
            }
        }

        /// <summary>
        /// Returns value of attack cooldown affected by difficulty mods.
        /// </summary>
        public virtual float attackCooldown {
            // Easy mode stretches the cooldown by 2.75 and new game plus cuts it to 60%: a 2 s
            // cooldown becomes 5.5 s, 1.2 s, or 3.3 s with both.
            get {
                float easyModeMod = 1f;
                float ngplusMod = 1f;


                if (Game.PlayerManager != null)
                {
                    PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

                    if (hostPlayer != null)
                    {
                        if (hostPlayer.enableEasyMode)
                        {
                            easyModeMod = 2.75f;
                        }
                        if (hostPlayer.newGamePlusCount > 0)
                        {
                            ngplusMod = 0.6f;
                        }
                    }
                }



                return (m_attackCooldown * easyModeMod * ngplusMod);
            }
            // Stores the raw value that the getter scales.
            set {
                m_attackCooldown = value;
            }

        }

        /// <summary>
        /// Scales a summon cooldown by the SUMMON_COOLDOWN_MOD component for 1 to 4 players (X to
        /// W). Without a PlayerManager it returns 0, and any other player count returns the value
        /// unchanged.
        /// </summary>
        protected float ApplySummonCDMod(float value)
        {
            if (Game.PlayerManager == null)
            {
                return 0;
            }

            int numPlayers = Game.PlayerManager.forcedNumActivePlayers;
               
            if (numPlayers == 1)
                value *= EnemyEV.SUMMON_COOLDOWN_MOD.X;
            
            else if(numPlayers == 2)
                value *= EnemyEV.SUMMON_COOLDOWN_MOD.Y;

            else if (numPlayers == 3)
                value *= EnemyEV.SUMMON_COOLDOWN_MOD.Z;

            else if (numPlayers == 4)
                value *= EnemyEV.SUMMON_COOLDOWN_MOD.W;
            
            return value;
        }
        #endregion

        public bool disableLogic { get { return m_disableLogic; } set { m_disableLogic = value; } }

        public global::cs.Blit.RNG rng { get { return m_rng; } }
        #endregion


        #region Methods
        /// <summary>
        /// Sets defaults that InitializeData and Initialize refine later, sizes the per-effect
        /// lists, takes a GUID from the sys_guid cvar when it exists and registers a network id
        /// through NetConstructor.
        /// </summary>
        public EnemyObj(GameController game, string spriteName) : base(game, spriteName)
        {
            networkPosition = new Vector2(0, 0);
            this.Collidable = true;
            ellipseCollidable = true;
            m_stunResponseLB = null;
            m_deathAnimationLB = null;
            m_knockdownResponseLB = null;
            m_knockdownResponsePercent = null;

            m_isScripted = false;
            m_requiredNumPlayers = 1;
            
            m_isSpawning = false;
            m_enteredArena = false;

            // One aggro slot for each of the four possible players.
            m_aggroArray = new int[4];

            canStun = true;
            isTargetable = true;
            killCountable = true;
            spawnLimitCountable = true; //can count towards level count

            spawnAnimType = EnemySpawnAnimType.Jump;
            showHealthBar = true;

            displayArrowIndicator = true;

            dropsGold = true;
            scaleHPOffNumPlayers = true;
            givesMastery = true;

            hudYOffset = 80;

            this.CollisionID = (int)CollisionIDType.NPC;

            m_statusEffectDurations = new List<float>();
            m_statusEffectAnimationCounters = new List<float>();
            // One slot per StatusEffect value, so effects can be read and written by their enum
            // number.
            for (int x = 0; x < (int)StatusEffect.ENDOFLINE; x += 1)
            {
                m_statusEffectDurations.Add(0.0f);
                m_statusEffectAnimationCounters.Add(0.0f);
            }

            // Haste buffers start at frame 1 and the origin until UpdateHasteShadows or
            // ResetHasteShadows fills them.
            m_previousStoredFrames = new int[m_prevFrameCount];
            m_previousStoredFlips = new SpriteEffects[m_prevFrameCount];
            m_previousStoredPositions = new Vector2[m_prevFrameCount];
            for (int x = 0; x < m_prevFrameCount; x++) {
                m_previousStoredFrames[x] = 1;
                m_previousStoredFlips[x] = SpriteEffects.None;
                m_previousStoredPositions[x] = Vector2.Zero;
            }

            m_lsCooldownTimerDict = new Dictionary<string, float>();

            PlayAnimation(true, false);

            // Each enemy increments the shared cvar and takes its new value, so GUIDs rise in
            // construction order.
            CDGCore.CVar guid = CDGCore.CVarSystem.Find("sys_guid");
            if (guid != null)
            {
                guid.IntegerValue += 1;
                this.GUID = (uint)guid.IntegerValue;
            }

            m_rng = global::cs.Blit.RNG.@get(296).New();

            landSize = 1;
            // Registers this instance in the static id table; every construction consumes one id.
            NetConstructor();
        }

        /// <summary>
        /// Iterator that builds the UI and indicator objects, yielding between steps so a caller
        /// can spread the work over several frames. It does nothing once contentLoaded is true, and
        /// Dispose frees these objects only in that case.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            if (!contentLoaded)
            {
                #region Debug
                m_debugCDText = new BrawlerTextObj("Banger35");
                m_debugCDText.HeightAnchorAlign = HeightAlign.Center;
                m_debugCDText.FontSize = 8;
                m_debugCDText.forceDraw = true;

                yield return null;
                #endregion
                m_spellCDText = new BrawlerTextObj("Banger35");
                m_spellCDText.TextAlign = TextAlign.Left;
                m_spellCDText.WidthAnchorAlign = WidthAlign.Left;
                m_spellCDText.HeightAnchorAlign = HeightAlign.Center;
                m_spellCDText.forceDraw = true;

                m_spellCDText.FontSize = 8;
                m_spellCDText.outlineWidth = 1;
                m_spellCDText.outlineColour = new Color(50, 50, 50);

                yield return null;

                m_spellCDBG = new SpriteObj("SmallHUD_CDBG");
                m_spellCDBG.forceDraw = true;

                yield return null;

                m_healthCollectTextObj = new BrawlerTextObj("Banger35");
                m_healthCollectTextObj.target = this;
                m_healthCollectTextObj.FontSize = 10;
                m_healthCollectTextObj.TextureColor = Color.White;
                m_healthCollectTextObj.outlineColour = new Color(59, 57, 50);
                m_healthCollectTextObj.outlineWidth = 1;
                m_healthCollectTextObj.HeightAnchorAlign = HeightAlign.Center;
                m_healthCollectTextObj.Scale = Vector2.Zero;
                // Registered with the text manager outside its pool; Dispose removes it with the
                // matching destroy call before disposing it.
                Game.TextManager.AddNonResourcePooledTextObj(TextEnum.Text, m_healthCollectTextObj);

                yield return null;

                m_enemyHUD = new EnemySmallHUDObj();
                m_enemyHUD.Initialize();
                m_enemyHUD.SetEnemy(this);
                m_enemyHUD.forceDraw = true;
                m_enemyHUD.ScaleX = 0f;

                yield return null;

                m_hasteSprite = new ContainerObj(spriteName);
                // For this type the second child of the haste copy is hidden.
                if (this is Enemy_Sparker_Basic)
                {
                    (m_hasteSprite.GetChildAt(1) as SpriteObj).Visible = false;
                }
                
                yield return null;

                m_orbIndicator = new ArrowheadObj(this, m_numOrbs);

                yield return null;

                m_arrowIndicator = new BrawlerSpriteObj("Arrow_Indicator_Sprite");
                m_arrowIndicator.forceDraw = true;

                // Arrow offset is the larger of bounds width and height plus 30 x ScaleX; the
                // scale is that offset over 300, clamped to 0.25..1. Bounds 60 x 90 at ScaleX 2
                // give an offset of 150 and a scale of 0.5.
                float maxWidth = Bounds.Width;
                float maxHeight = Bounds.Height;
                float buffer = 30 * ScaleX;
                float minScale = 0.25f;

                m_arrowIndicatorWidth = maxWidth + buffer;
                
                if(maxHeight > maxWidth)
                {
                    m_arrowIndicatorWidth = maxHeight + buffer;
                }
                
                float indicatorScale = m_arrowIndicatorWidth / 300;

                if(indicatorScale > 1)
                {
                    indicatorScale = 1;
                }

                if(indicatorScale < minScale)
                {
                    indicatorScale = minScale;
                }

                m_arrowIndicator.Scale = new Vector2(indicatorScale);

                yield return null;

                m_storedArrowIndicatorScale = indicatorScale;
                m_dummyTarget = new DummyCharacterObj(m_game);
                yield return null;

                m_arrowTargetIndicator = new BrawlerSpriteObj("Arrow_Indicator_Sprite");
                m_arrowTargetIndicator.forceDraw = true;

                // The target-side arrow uses a fixed offset of 60 and the minimum scale.
                m_arrowTargetIndicatorWidth = 60;

                m_arrowTargetIndicator.Scale = new Vector2(minScale);

                // Set before the last yield, so the flag is true as soon as the final step has
                // run.
                m_contentLoaded = true;
                yield return null;
            }
        }

        /// <summary>
        /// Loads data, fills health, restores colour and animation speed, builds logic inside a
        /// networked scope and measures the HUD offset; logic is built only when a
        /// ProjectileManager exists.
        /// </summary>
        public virtual void Initialize()
        {
            InitializeData();


            CurrentHealth = MaxHealth;
            this.TextureColor = originalColour;
            m_storedAnimSpeed = AnimationSpeed;
            // Starts above any health fraction so the first gold threshold can fire.
            m_previousGoldDropPercent = MaxHealth;
            if (Game.ProjectileManager != null)
            {
                // InitializeLogic runs inside LogicSet.NetworkedScope, which is given a master
                // test, an always-true test, a test that is true when knocked down or when killed
                // and inactive, the current-block holder and StopAllActions as a stop callback.
                using (LogicSet.NetworkedScope(
                    () => Lobby.IsMaster,
                    () => true,
                    () => State == CharacterState.KnockedDown || IsKilled && !Active,
                    m_currentLBInternal,
                    () => StopAllActions()))
                {
                    InitializeLogic();
                }
            }
            if (this.GetFrameFromLabel("StandStart") != -1)
            {
                PlayAnimation("StandStart", "StandEnd", true, false);
            }

            if (m_hasteSprite != null)
            {
                m_hasteSprite.Scale = this.Scale;    
            }
            // The HUD offset is measured with the scale set to 1 and then multiplied by ScaleX: a
            // sprite top 80 above Y at scale 1 with ScaleX 1.5 gives 120.
            Vector2 previousScale = Scale;
            Scale = Vector2.One;

            hudYOffset = Y - AbsSpriteBounds.Top;
            Scale = previousScale;
            hudYOffset *= ScaleX;
        }

        /// <summary>
        /// Re-reads EnemyData without touching health, logic or animation.
        /// </summary>
        public void ForceInitializeData()
        {
            InitializeData();
        }

        //Overwrite if you need to use other properties to set data
        protected virtual void InitializeData()
        {
            this.TurnSpeed = 1050f;
            collisionEllipseWidth = 50;
            shadowWidth = 50; //Keeps our collision box a lil smaller but allows our shadow to be larger.
            // Every stat below comes from the EnemyData entry keyed by Name.
            EnemyData data = EnemyEV.EnemyData[this.Name];
            // Sets the base value; the MaxHealth getter applies level and difficulty modifiers on
            // every read.
            MaxHealth = data.health;

            this.Strength = data.strength;
            this.Intelligence = data.intelligence;
            this.Speed = data.speed;
            stunDefense = data.stunDef;
            knockdownDefense = data.knockdownDef;
            PushMod = data.pushMod;
            this.Scale = new Vector2(data.scale);
            this.AnimationSpeed = data.animSpeed;

            this.meleeRange = data.meleeRadius;
            this.projectileRange = data.projRadius;

            this.stunDuration = data.stunDuration;

            // Goes through the virtual attackCooldown setter, which stores the raw value.
            this.attackCooldown = data.attackCD;

            this.summonValue = data.summonValue;
            
            // Rolled once from the data's aggro range each time data is loaded.
            m_maxAggro = global::cs.Blit.RNG.@get(297).RandomInt(data.minAggro, data.maxAggro);
        }

        /// <summary>
        /// Builds the base logic sets and wraps them in blocks. Values such as Speed, stunDuration
        /// and the range bands are read now and passed by value, so later changes to those fields
        /// do not alter sets already built.
        /// </summary>
        protected virtual void InitializeLogic()
        {

            //Time until we try and use some skill if were so inclined
            LogicSet cooldownLS = new LogicSet(this.GetType().ToString() + ":cooldownLS");
            // Cooldown response: play the run animation at full speed for 0.5 s, then return to
            // Idle so Update can choose logic again.
            LogicSet.Begin(cooldownLS);
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();

            // Stop moving and lock facing, play the stun frames, hold for stunDuration as read
            // now, play from just after StunStart to StunEnd, then return to Idle and unlock
            // facing.
            LogicSet stunLS = new LogicSet(this.GetType().ToString() + ":stunLS");
            LogicSet.Begin(stunLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Stunned));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "StunEnd", "StunStart", false, false, true));
            LogicSet.Add(new DelayAction(stunDuration));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("StunStart") + 1, GetFrameFromLabel("StunEnd"), false, false, true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();


            // Dying sequence: freeze on the last knocked-down frame, wait 0.75 s, blink while the
            // HUD shrinks in parallel, wait 0.65 s, drop items with the death effect and hand the
            // enemy to EnemyManager.KillEnemy.
            LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(deathAnimationLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayAnimationAction(this, "KODownEnd", "KODownEnd", false, false, false));
            LogicSet.Add(new DelayAction(0.75f));
            LogicSet.Add(new RunFunctionAction(this, "Blink", 0.2f, 1.5f, 0.05f));
            LogicSet.Add(new TweenPropertyAction(m_enemyHUD, 0.15f, Ease.Back.EaseIn, true, "ScaleX", 0), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(0.65f));
            LogicSet.Add(new RunFunctionAction(this, "DropItems", true));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this));
            LogicSet.End();



            m_getUpLogic = new LogicSet(this.GetType().ToString() + ":m_getUpLogic");
            LogicSet.Begin(m_getUpLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", false, false, false));
            LogicSet.Add(new DelayAction(EnemyEV.ENEMY_DOWN_DURATION.X, EnemyEV.ENEMY_DOWN_DURATION.Y));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("KOGetUpStart"), GetFrameFromLabel("KOGetUpStart") + 2, false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("KOGetUpStart") + 2, GetFrameFromLabel("KOGetUpEnd"), false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();


            // Stand still for m_idleDuration with speed zero.
            m_idleLogic = new LogicSet("IDLE");
            LogicSet.Begin(m_idleLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_idleDuration));
            LogicSet.End();



            // Walk into the melee band around the current target, with m_attemptDuration and m_rng
            // passed to GoToLocationAction, then run the idle set.
            m_walkToMeleeLogic = new LogicSet("WALK_TO_MELEE");
            LogicSet.Begin(m_walkToMeleeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Walking));
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, minMaxMeleeRangeX, minMaxMeleeRangeY, m_attemptDuration, m_rng, true, false, true, false));
            LogicSet.Add(new RunLogicSetAction(m_idleLogic));
            LogicSet.End();

            // Same as the melee walk but into the projectile band, setting Idle before the idle
            // set runs.
            m_walkToProjectileLogic = new LogicSet("WALK_TO_PROJECTILE");
            LogicSet.Begin(m_walkToProjectileLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Walking));
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, minMaxProjectileRangeX, minMaxProjectileRangeY, m_attemptDuration, m_rng, true, false, true, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new RunLogicSetAction(m_idleLogic));
            LogicSet.End();

            // Walks to the fixed attack offsets and ends in Idle without running the idle set; its
            // GoToLocationAction flags differ from the two walk sets.
            m_enterAttackRange = new LogicSet("ENTER_ATTACK");
            LogicSet.Begin(m_enterAttackRange);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Walking));
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, m_attackRangeX, m_attackRangeY, m_attemptDuration, m_rng, true, true, true, true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();


            // Each dodge set speeds the animation, locks facing, calls Dodge by name and waits
            // until isDodging reads false before restoring speed and facing and standing.
            if (this is IDodgableObj)
            {
                m_dodgeLogic = new LogicSet("DODGE");
                LogicSet.Begin(m_dodgeLogic);
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1.0f / m_dodgeAnimationSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Roll/sfx_enemy_hoplite_dodge", this));
                LogicSet.Add(new RunFunctionAction(this, "Dodge"));
                LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0.0f));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
                // Adds a cooldown of m_rollCD for the roll set; m_lsCooldownTimerDict keys
                // cooldowns by tag, which is what the tag below supplies.
                LogicSet.Add(new AddLSCooldownAction(this, m_rollCD, m_dodgeLogic));
                m_dodgeLogic.Tag = "Tag_CD_Roll";
                LogicSet.End();

                //Another Dodge logic block for when were knocked down
                m_getUpDodgeLogic = new LogicSet("GET_UP_DODGE");
                // Knockdown variant: lie down for m_getUpRollDelay, roll as above, then pause 0.15
                // s; it adds no cooldown.
                LogicSet.Begin(m_getUpDodgeLogic);
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
                LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", true, false, false));
                LogicSet.Add(new DelayAction(m_getUpRollDelay));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1.0f / m_dodgeAnimationSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Roll/sfx_enemy_hoplite_dodge", this));
                LogicSet.Add(new RunFunctionAction(this, "Dodge"));
                LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0.0f));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
                LogicSet.Add(new DelayAction(0.15f));
                LogicSet.End();
            }


            // Each default block holds a single set with a weight of 100.
            m_stunResponseLB = new LogicBlock(m_rng);
            m_stunResponseLB.AddLogicSet(stunLS);
            m_stunResponsePercent = new int[] { 100 };

            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS);

            m_knockdownResponseLB = new LogicBlock(m_rng);
            m_knockdownResponseLB.AddLogicSet(m_getUpLogic);
            m_knockdownResponsePercent = new int[] { 100 };

            m_cooldownResponseLB = new LogicBlock(m_rng);
            m_cooldownResponseLB.AddLogicSet(cooldownLS);
            m_cooldownResponsePercent = new int[] { 100 };

            m_idleLB = new LogicBlock(m_rng);
            m_idleLB.AddLogicSet(m_idleLogic);

            // The three local sets are disposed here after being added to their blocks; the
            // protected sets are disposed in Dispose.
            cooldownLS.Dispose();
            stunLS.Dispose();
            deathAnimationLS.Dispose();
        }

        /// <summary>
        /// Forces Idle and runs the idle block inside a Forced scope, the scope ExecuteLB also
        /// checks to let non-master peers run logic.
        /// </summary>
        public void ForceExecuteIdle()
        {
            State = CharacterState.Idle;
            using (new NetScope<Forced>())
            {
                ExecuteIdleLB();
            }
        }

        #region LogicBlock
        /// <summary>
        /// Set the walk for wander logicBlock. Must be called after the enemy is initialized, or else it'll throw an exception trying to dispose the nonexistent logicblock.
        /// </summary>
        /// <param name="logicBlock"></param>
        /// <param name="percentParams"></param>
        
        public virtual void SetWanderRangeLogic(LogicBlock logicBlock, params int[] percentParams)
        {
            // Weights must add up to exactly 100 or it throws: {60, 40} is accepted, {60, 30}
            // throws with a total of 90. The previous block is disposed before the new one is
            // stored.
            int totalPercent = 0;

            for (int i = 0; i < percentParams.Length; i++)
            {
                totalPercent += percentParams[i];
            }
            if (totalPercent != 100)
            {
                throw new Exception("Wander Range LogicBlock for " + this.ToString() + " chance parameters do not equal 100%. Total Percent: " + totalPercent);
            }

            if(m_wanderRangeLB != null)
            {
                m_wanderRangeLB.Dispose();
            }

            m_wanderRangeLB = logicBlock;
            m_wanderLBParams = percentParams;
        }

        /// <summary>
        /// Same rules as SetWanderRangeLogic, for the projectile-range block.
        /// </summary>
        public virtual void SetProjectileRangeLogic(LogicBlock logicBlock, params int[] percentParams)
        {
            int totalPercent = 0;

            for (int i = 0; i < percentParams.Length; i++)
            {
                totalPercent += percentParams[i];
            }
            if (totalPercent != 100)
            {
                throw new Exception("Projectile Range LogicBlock for " + this.ToString() + " chance parameters do not equal 100%. Total Percent: " + totalPercent);
            }

            if (m_projectileRangeLB != null)
            {
                m_projectileRangeLB.Dispose();
            }

            m_projectileRangeLB = logicBlock;
            m_projectileLBParams = percentParams;
        }

        /// <summary>
        /// Same rules as SetWanderRangeLogic, for the melee-range block.
        /// </summary>
        public virtual void SetMeleeRangeLogic(LogicBlock logicBlock, params int[] percentParams)
        {
            int totalPercent = 0;

            for (int i = 0; i < percentParams.Length; i++)
            {
                totalPercent += percentParams[i];
            }
            if (totalPercent != 100)
            {
                throw new Exception("Melee Range LogicBlock for " + this.ToString() + " chance parameters do not equal 100%. Total Percent: " + totalPercent);
            }

            if (m_meleeRangeLB != null)
            {
                m_meleeRangeLB.Dispose();
            }

            m_meleeRangeLB = logicBlock;
            m_meleeLBParams = percentParams;
        }

        /// <summary>
        /// No weight check here; the previous knockdown block is disposed. These weights also go to
        /// MakePrediction in Knockdown.
        /// </summary>
        public void SetKnockdownResponseLB(LogicBlock logicBlock, params int[] percentParams)
        {
            if (m_knockdownResponseLB != null)
            {
                m_knockdownResponseLB.Dispose();
            }

            m_knockdownResponseLB = logicBlock;
            m_knockdownResponsePercent = percentParams;
        }

        /// <summary>
        /// Same as SetKnockdownResponseLB, for the block ChooseLogic runs during an attack
        /// cooldown.
        /// </summary>
        public void SetCooldownResponseLB(LogicBlock logicBlock, params int[] percentParams)
        {
            if(m_cooldownResponseLB != null)
            {
                m_cooldownResponseLB.Dispose();
            }

            m_cooldownResponseLB = logicBlock;
            m_cooldownResponsePercent = percentParams;
        }

        /// <summary>
        /// Same as SetKnockdownResponseLB, for the block StunEnemy runs.
        /// </summary>
        public void SetStunResponseLB(LogicBlock logicBlock, params int[] percentParams)
        {
            if(m_stunResponseLB != null)
            {
                m_stunResponseLB.Dispose();
            }

            m_stunResponseLB = logicBlock;
            m_stunResponsePercent = percentParams;
        }

        /// <summary>
        /// Checks weights like SetWanderRangeLogic but leaves the previous block undisposed, so a
        /// block still used elsewhere is not torn down.
        /// </summary>
        public void SetWanderRangeLogicNoDispose(LogicBlock logicBlock, params int[] percentParams)
        {
            int totalPercent = 0;

            for (int i = 0; i < percentParams.Length; i++)
            {
                totalPercent += percentParams[i];
            }
            if (totalPercent != 100)
            {
                throw new Exception("Wander Range LogicBlock for " + this.ToString() + " chance parameters do not equal 100%. Total Percent: " + totalPercent);
            }
            
            m_wanderRangeLB = logicBlock;
            m_wanderLBParams = percentParams;
        }

        /// <summary>
        /// Checked like SetProjectileRangeLogic, without disposing the previous block.
        /// </summary>
        public void SetProjectileRangeLogicNoDispose(LogicBlock logicBlock, params int[] percentParams)
        {
            int totalPercent = 0;

            for (int i = 0; i < percentParams.Length; i++)
            {
                totalPercent += percentParams[i];
            }
            if (totalPercent != 100)
            {
                throw new Exception("Projectile Range LogicBlock for " + this.ToString() + " chance parameters do not equal 100%. Total Percent: " + totalPercent);
            }
            
            m_projectileRangeLB = logicBlock;
            m_projectileLBParams = percentParams;
        }

        /// <summary>
        /// Checked like SetMeleeRangeLogic, without disposing the previous block.
        /// </summary>
        public void SetMeleeRangeLogicNoDispose(LogicBlock logicBlock, params int[] percentParams)
        {
            int totalPercent = 0;

            for (int i = 0; i < percentParams.Length; i++)
            {
                totalPercent += percentParams[i];
            }
            if (totalPercent != 100)
            {
                throw new Exception("Melee Range LogicBlock for " + this.ToString() + " chance parameters do not equal 100%. Total Percent: " + totalPercent);
            }
            
            m_meleeRangeLB = logicBlock;
            m_meleeLBParams = percentParams;
        }

        /// <summary>
        /// Replaces the block without disposing the old one and without a weight check.
        /// </summary>
        public void SetKnockdownResponseLBNoDispose(LogicBlock logicBlock, params int[] percentParams)
        {
            m_knockdownResponseLB = logicBlock;
            m_knockdownResponsePercent = percentParams;
        }

        /// <summary>
        /// Replaces the cooldown block without disposing the old one and without a weight check.
        /// </summary>
        public void SetCooldownResponseLBNoDispose(LogicBlock logicBlock, params int[] percentParams)
        {
            m_cooldownResponseLB = logicBlock;
            m_cooldownResponsePercent = percentParams;
        }

        /// <summary>
        /// Replaces the stun block without disposing the old one and without a weight check.
        /// </summary>
        public void SetStunResponseLBNoDispose(LogicBlock logicBlock, params int[] percentParams)
        {
            m_stunResponseLB = logicBlock;
            m_stunResponsePercent = percentParams;
        }

        /// <summary>
        /// Stops current actions and runs the idle block directly, skipping the master,
        /// uninterruptible and cooldown checks that ExecuteLB makes.
        /// </summary>
        public virtual void ExecuteIdleLB()
        {
            StopAllActions();
            m_currentLB = m_idleLB;
            m_currentLB.Execute(null, 100);
        }

        /// <summary>
        /// Clears the death prediction and runs the death animation inside Uninterruptible and
        /// Forced scopes; the Forced scope lets ExecuteLB proceed on a non-master peer.
        /// </summary>
        public void NotifyRunDeathAnimation(JalmeVik.GameObj attacker)
        {
            n_predictDeath = false;
            using(new NetScope<Uninterruptible>())
            {
                using(new NetScope<Forced>())
                {
                    RunDeathAnimation(attacker);
                }
            }
        }

        /// <summary>
        /// Runs only on the master or inside a Forced scope, and never replaces an uninterruptible
        /// set. Otherwise it stops current actions, picks a set by weight and cooldown, and falls
        /// back to the idle block with a console warning when none can be picked; with no idle
        /// block it throws.
        /// </summary>
        public virtual void ExecuteLB(LogicBlock logicBlock, params int[] percentParams)
        {
            if(!Lobby.IsMaster && !NetScope<Forced>.status)
            {
                return;
            }

            if(m_currentLB != null && m_currentLB.ActiveLS != null && m_currentLB.ActiveLS.uninterruptible)
            {
                return;
            }

            StopAllActions();

            m_currentLB = logicBlock;
            m_currentLB.CalculateActiveLS(m_lsCooldownTimerDict, percentParams);
            if (m_currentLB.ActiveLS == null)
            {
                if (m_idleLB != null)
                {
                    Console.WriteLine("Could not find a valid logic block to execute. Execution cooldown timers are messed up.");

                    ExecuteIdleLB();
                    return;
                }
                else
                {
                    throw new Exception("Could not find a valid logic block to execute. Execution cooldown timers are messed up.");
                }
            }
            m_currentLB.ActiveLS.Execute();
        }



        #endregion

        #region LS Cooldown Timers
        /// <summary>
        /// Adds a cooldown timer to the current active logic set. Executing logic sets with these cooldown timers on them
        /// will not be considered.
        /// </summary>
        /// <param name="duration">How long to hold enemy off for in seconds.</param>
        /// <param name="tag">Desired tag string defining the targetted logic set</param>
        public void AddCooldownTimerToActiveLS(float duration, string tag)
        {
            // Master only, so other peers keep no set cooldowns. An empty tag throws, and a tag
            // already present logs a warning and overwrites the earlier timer.
            if(!Lobby.IsMaster)
            {
                return;
            }

            if(tag == null || tag == "")
            {
                throw new Exception("Tag cannot be blank. Please give the tag an actual string value. It can be anything");
            }

            // Throws when the current block is not running.
            if (!m_currentLB.IsActive)
            {
                throw new Exception("Cannot set cooldown timer to no active LB. Not sure how this happened.");
            }

            if(m_lsCooldownTimerDict.ContainsKey(tag))
            {
                Console.WriteLine("Logicset already added to LSCooldown timer. This means two different logicsets have been given the same tag. Please choose a different tag.");
            }

            m_lsCooldownTimerDict[tag] = duration;
        }

        /// <summary>
        /// Starts the attack cooldown from the difficulty-adjusted attackCooldown; while it runs
        /// ChooseLogic executes the cooldown block, and when it expires Update stops the current
        /// action.
        /// </summary>
        public void StartCooldownCounter()
        {
            m_cooldownDebugCounter = attackCooldown;
        }
        #endregion

        /// <summary>
        /// Refills health for the current party, assigns a random player as target, grows the HUD
        /// in, applies any configured shield to real enemies, and hands killOnSpawn enemies
        /// straight to KnockdownKillEnemy.
        /// </summary>
        public virtual void OnSpawn()
        {
            CurrentHealth = MaxHealth;
            m_enemyHUD.SetEnemy(this);
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            Game.EnemyManager.FindClosestCharacters(this, arenaScreen);
            currentTarget = getTarget(TargetType.RandomPlayerObj);
            
            Tween.To(m_enemyHUD, 0.15f, Ease.Back.EaseOut, "ScaleX", 1);

            if(!isNotEnemy)
            {
                ApplyShield(shieldRotationType, m_shieldShatterPercent, true);
            }

            if(killOnSpawn)
            {
                Game.EnemyManager.KnockdownKillEnemy(this);
            }
        }

        /// <summary>
        /// No-op for ShieldRotationType.None. Records the shatter settings, optionally resets the
        /// shatter baseline to current pre-mod health and refills the rainbow pool. EnemyManager
        /// chooses a new shield state for Rainbow and Random every time, for Switch after the first
        /// application, and when no shieldToApply is set; otherwise that step is skipped before
        /// EnemyManager.ApplyShield.
        /// </summary>
        public void ApplyShield(ShieldRotationType rotationType, float shatterPercent, bool resetShatterHP)
        {
            if(rotationType != ShieldRotationType.None)
            {
                shieldRotationType = rotationType;
                m_shieldShatterPercent = shatterPercent;
                if (resetShatterHP)
                {
                    m_shieldShatterHP = CurrentHealthPreMultiplayerMods;
                }
                // Rainbow pool per cycle: pre-mod max 1000 with a percent of 0.2 gives 200 damage.
                m_currentRainbowHP = MaxHealthPreMultiplayerMods * shatterPercent;

                if ((rotationType == ShieldRotationType.Switch && m_shieldAlreadyApplied)
                    || rotationType == ShieldRotationType.Rainbow
                    || rotationType == ShieldRotationType.Random
                    || shieldToApply == default(StatusEffect))
                {
                    Game.EnemyManager.SetEnemyShieldState(this);
                }
                Game.EnemyManager.ApplyShield(this);

                m_shieldAlreadyApplied = true;
            }
        }

        /// <summary>
        /// Strips the four class shields, and Invincible as well when removeInvuln is set; each
        /// removal goes through the networked RemoveStatusEffect.
        /// </summary>
        public void RemoveAllPlayerShields(bool removeInvuln)
        {
            if (removeInvuln)
            {
                RemoveStatusEffect(StatusEffect.Invincible);
            }

            RemoveStatusEffect(StatusEffect.Shield_Engineer);
            RemoveStatusEffect(StatusEffect.Shield_Fighter);
            RemoveStatusEffect(StatusEffect.Shield_Sniper);
            RemoveStatusEffect(StatusEffect.Shield_Tank);
        }

        /// <summary>
        /// currentTarget must not be null when this is called.
        /// </summary>
        public void UpdateDummyTarget()
        {
            m_dummyTarget.Position = currentTarget.Position;
            m_dummyTarget.shadowOffset = currentTarget.shadowOffset;
            m_dummyTarget.Flip = currentTarget.Flip;
        }

        /// <summary>
        /// Faces right when the target is strictly to the right, otherwise left; with no target the
        /// facing is left as it is.
        /// </summary>
        public virtual void UpdateFlip()
        {
            GameObj target = getTarget(TargetType.CurrentTarget);
            if (target != null)
            {
                if (target.X > this.X)
                {
                    Flip = SpriteEffects.None;
                }
                else
                {
                    Flip = SpriteEffects.FlipHorizontally;
                }

            }
        }

        /// <summary>
        /// Per-frame order matters: in-air easing and network offset first, then timers, an early
        /// exit while stopped or dizzy, AI choice or knockdown landing by state, attack cooldown,
        /// facing and range, pushes, the running block, movement, camera limits, indicators, the
        /// base update, and last status effects, set cooldowns and haste samples.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            // Removes a fixed share of the initial offset each frame and snaps it to zero once
            // inAirSmoothingTime has passed: an offset of 30 over 0.5 s shrinks by 1 per 1/60 s
            // frame.
            if (inAirOffset != Vector2.Zero)
            {
                // lerp offset to zero in inAirSmoothingTime seconds
                inAirOffset -= inAirInitialSyncOffset * (elapsedSeconds / inAirSmoothingTime);
                inAirSmoothingAccTime += elapsedSeconds;
                if (inAirSmoothingAccTime >= inAirSmoothingTime) inAirOffset = Vector2.Zero;
                setInAirOffset(inAirOffset);
            }

            if (Lobby.IsMaster)
            {
                networkPosition = Position;
            }

            if (SpriteObj.drawShadow)
            {
                // Passes the gap between networkPosition and Position to setNetworkOffset; on the
                // master the gap is zero.
                setNetworkOffset(networkPosition - Position);
            }

            alreadyRebounded = false;
            
            if(!inAir)
            {
                m_airComboCount = 0;
            }

            // The stun tally clears once 0.75 s go by without a new stun.
            if (m_stunLimitCounter > 0)
            {
                m_stunLimitCounter -= elapsedSeconds;
                if (m_stunLimitCounter <= 0)
                {
                    m_stunCount = 0;
                }
            }

            // The counter is pushed to -1 on expiry so its whole-second part changes from 0 to -1
            // and the low beep plays once; going from 3.2 to 2.9 plays the high beep.
            if (m_cooldownDisplayCounter > 0)
            {
                m_cooldownDisplayCounter -= elapsedSeconds;
                if (m_cooldownDisplayCounter <= 0)
                {
                    m_cooldownDisplayCounter = -1;
                }
            }

            if ((int)m_cooldownDisplayCounter != (int)m_previousCooldownDisplayCounter)
            {
                if (m_cooldownDisplayCounter <= 0)
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_beep_low", this);
                else
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_beep_high", this);
            }
            
            m_previousCooldownDisplayCounter = m_cooldownDisplayCounter;

            if(m_glanceDmgReducCounter > 0)
            {
                m_glanceDmgReducCounter -= elapsedSeconds;
            }

            // Stop and Dizzy freeze the enemy: only status timers and the base update run, so no
            // AI, pushes, movement or knockdown landing happen this frame.
            if (hasStatusEffect(StatusEffect.Stop) || hasStatusEffect(StatusEffect.Dizzy))
            {
                // Gets immobilized
                UpdateStatusEffects(elapsedSeconds);
                base.Update(elapsedSeconds);
                return;
            }

            // A queued aggro switch waits until the current attack is over.
            if (Lobby.IsMaster && m_queuedAggroTarget != null && State != CharacterState.Attacking)
            {
                currentTarget = m_queuedAggroTarget;
                m_queuedAggroTarget = null;
            }

            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;

            switch(State)
            {
                case CharacterState.Idle:
                    // New logic is chosen only when idle, logic is enabled and no block is
                    // running.
                    if (!disableLogic && (m_currentLB == null || !m_currentLB.IsActive))
                    {
                        ChooseLogic(elapsedSeconds);
                    }
                    break;
                case CharacterState.KnockedDown:


                    FMOD.Studio.EventInstance instance;

                    // While no block runs during a knockdown, the rising or falling frames follow
                    // the sign of fakeAccelerationY.
                    if ((m_currentLB == null || !m_currentLB.IsActive))
                    {
                        if(fakeAccelerationY < 0)
                        {
                            PlayAnimation("KORisingStart", "KORisingEnd", false, false);
                        }
                        else if(fakeAccelerationY > 0)
                        {
                            PlayAnimation("KOFallingStart", "KOFallingEnd", false, false);
                        }

                        // On landing with a predicted outcome, snap to the expected landing spot,
                        // stop, and run either the predicted death or the predicted knockdown
                        // response; then play a water splash or a land sound sized by landSize.
                        if (!inAir && (n_predictDeath || m_knockdownResponseLB.n_predictedLS != null)) //We are falling
                        {

                            this.Position = currentExpectedLandingSpot;
                            fakeAccelerationY = 0;
                            CurrentSpeed = 0;
                            jumpAnchorOffset = Vector2.Zero;
                            if (n_predictDeath)
                            {
                                NotifyRunDeathAnimation(null);
                            }
                            else
                            {
                                m_knockdownResponseLB.Predict();
                            }

                            if(arenaScreen != null && arenaScreen.currentGlobalZone != null && arenaScreen.currentGlobalZone.groundIsWater)
                            {
                                RunWaterSplashEffect();
                            }
                            else
                            {
                                instance = GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_land", this);
                                instance.setParameterValue("Size", landSize);
                            }
                        }
                    }
                    break;
            }


            // Master-only attack cooldown; on expiry the current action is stopped and the current
            // animation range loops again, unless the cooldown block's running set is tagged
            // unbreakable or the enemy is dead or airborne.
            if (Lobby.IsMaster && m_cooldownDebugCounter > 0)
            {
                m_cooldownDebugCounter -= elapsedSeconds;
                
                if (m_cooldownDebugCounter <= 0)
                {
                    bool executeCooldown = true;

                    if(m_currentLB == m_cooldownResponseLB && m_cooldownResponseLB.IsActive && m_cooldownResponseLB.ActiveLS.Tag.Contains(EnemyEV.UNBREAKABLE_LS_TAG))
                    {
                        executeCooldown = false;
                    }

                    if(executeCooldown)
                    {
                        if (this.State == CharacterState.Idle || this.State == CharacterState.Walking || this.State == CharacterState.Attacking)
                        {
                            if (!IsKilled && !inAir)
                            {
                                StopAllActions();
                                PlayAnimation(startingIndex, endingIndex, true, false);
                            }
                        }
                    }
                }
            }


            // With a living target, face it unless facing is locked, and re-classify the range on
            // the master; with no living target the master picks a random player.
            if (currentTarget != null && !currentTarget.IsKilled)
            {
                if (!LockFlip)
                {
                    if (currentTarget.AbsX > AbsX)
                    {
                        Flip = SpriteEffects.None;
                    }
                    else
                    {
                        Flip = SpriteEffects.FlipHorizontally;
                    }
                }

                if(Lobby.IsMaster)
                {
                    UpdateRangeStates();
                }
            }
            else if (Lobby.IsMaster)
            {
                currentTarget = getTarget(TargetType.RandomPlayerObj);
            }


            // Push force fades linearly: amount 200, duration 0.1 s and 0.05 s left give 200 x
            // 0.05 / 0.1 = 100 units per second. Becoming airborne cancels the push.
            if (m_pushCounter > 0)
            {
                float percent = (1f - m_pushCounter / m_pushReduc);
                float upForce = m_pushAmount;
                upForce -= upForce * percent;

                if (!inAir)
                {
                    this.Position += m_pushVector * upForce * elapsedSeconds;
                    m_pushCounter -= elapsedSeconds;
                }
                else
                {
                    m_pushCounter = 0;
                }
            }

            if (m_currentLB != null && m_currentLB.IsActive)
            {
                m_currentLB.Update(elapsedSeconds);
            }

            // Heading is normalised so CurrentSpeed alone sets travel speed.
            if (Heading != Vector2.Zero)
            {
                Heading = Vector2.Normalize(Heading);
            }

            // Air-stunned enemies hang in place while fakeAccelerationY is positive; non-master
            // peers move by heading only while airborne.
            if (!hasStatusEffect(StatusEffect.AirStun) || !inAir || fakeAccelerationY <= 0)
            {
                if (Lobby.IsMaster || inAir)
                {
                    this.Position += Heading * CurrentSpeed * elapsedSeconds;
                }
            }

            // Scripted or camera-bound enemies stay inside the camera once they have entered the
            // arena, unless the camera is locked to a target.
            if(isScripted || forceCameraBounds)
            {
                if(!IsKilled && State != CharacterState.Dying)
                {
                    if (arenaScreen.cameraLockedToTarget && CurrentHealth <= 0 )
                    {
                        enteredArena = false;
                    }
                    
                    if (enteredArena && !arenaScreen.cameraLockedToTarget)
                    {
                        ConstrainToCamera(elapsedSeconds);
                    }
                }
            }

            // The orb indicator follows the current target and adds its back and front sprites to
            // the arena draw list each frame.
            if(arenaScreen != null && displayOrbIndicator && currentTarget != null)
            {
                orbIndicator.Position = currentTarget.Position;
                orbIndicator.UpdateLayers(arenaScreen, elapsedSeconds, true);
                arenaScreen.AddToDrawList(orbIndicator.m_backSprites, orbIndicator.m_backSprites_count);
                arenaScreen.AddToDrawList(orbIndicator.m_frontSprites, orbIndicator.m_frontSprites_count);
            }

            PlayerClassObj targetClass = null;
            if(currentTarget != null)
            {
                targetClass = currentTarget as PlayerClassObj;
            }

            if(targetClass != null && arenaScreen != null && displayArrowIndicator)
            {

                // When enemy and target are closer than the two arrow offsets combined, both
                // arrows pull in by half the shortfall; farther apart they keep full offsets.
                // Offsets 75 and 60 at distance 95 give -20, so each arrow sits 20 units closer.
                float distanceBetween = CDGMath.DistanceBetweenPts(this.Position, targetClass.Position);
                
                if(distanceBetween < m_arrowIndicatorWidth + m_arrowTargetIndicatorWidth)
                {
                    distanceBetween = (distanceBetween - (m_arrowTargetIndicatorWidth + m_arrowIndicatorWidth))/2;
                }
                else
                {
                    distanceBetween = 0;
                }

                float angle = CDGMath.AngleBetweenPts(this.Position, currentTarget.Position);
                Vector2 pos = new Vector2(this.X + m_arrowIndicatorWidth + distanceBetween, this.Y);
                arrowIndicator.Position = CDGMath.RotatedPoint(pos, this.Position, angle);
                arrowIndicator.Rotation = angle;

                angle = CDGMath.AngleBetweenPts(currentTarget.Position, this.Position);
                pos = new Vector2(currentTarget.X + m_arrowTargetIndicatorWidth + distanceBetween, currentTarget.Y);
                arrowTargetIndicator.Position = CDGMath.RotatedPoint(pos, currentTarget.Position, angle);
                arrowTargetIndicator.Rotation = angle;

               

                m_arrowIndicator.TextureColor = targetClass.classColour;
                m_arrowTargetIndicator.TextureColor = m_arrowIndicator.TextureColor;

                // Every 0.1 s both arrows snap back to the stored scale and tween 0.15 larger over
                // 0.05 s.
                if (pulseIndicator)
                {
                    
                    if(m_pulseCounter > 0)
                    {
                        m_pulseCounter -= elapsedSeconds;

                        if(m_pulseCounter <= 0)
                        {
                            m_arrowTargetIndicator.Scale = new Vector2(m_storedArrowIndicatorScale);
                            m_arrowIndicator.Scale = new Vector2(m_storedArrowIndicatorScale);
                            Tween.To(m_arrowTargetIndicator, 0.05f, Tween.EaseNone, "ScaleX", m_storedArrowIndicatorScale + .15f, "ScaleY", m_storedArrowIndicatorScale + .15f);
                            Tween.To(m_arrowIndicator, 0.05f, Tween.EaseNone, "ScaleX", m_storedArrowIndicatorScale + .15f, "ScaleY", m_storedArrowIndicatorScale + .15f);
                            m_pulseCounter = 0.1f; 
                        }
                    }
                }
            }

            base.Update(elapsedSeconds);

            // The heal total resets 0.5 s after the last heal.
            if (m_healthCollectCounter > 0)
            {
                m_healthCollectCounter -= elapsedSeconds;

                if (m_healthCollectCounter <= 0)
                {
                    m_healthCollectTotal = 0;
                }
            }

            UpdateStatusEffects(elapsedSeconds);
            UpdateLSCooldownTimers(elapsedSeconds);

            // Samples are taken every 0.1 s rather than every frame, so four ghosts span about 0.3
            // s of movement.
            m_hasteUpdateCounter -= elapsedSeconds;
            if (m_hasteUpdateCounter <= 0)
            {
                UpdateHasteShadows(elapsedSeconds);
                m_hasteUpdateCounter = 0.1f;
            }
        }
        /// <summary>
        /// Shifts every buffer one slot toward the end, dropping the oldest sample, and stores the
        /// current state in slot 0. With 4 slots, x = 1..3 copies 2 to 3, 1 to 2 and 0 to 1,
        /// working from the end so nothing is overwritten before it is copied.
        /// </summary>
        public override void UpdateHasteShadows(float elapsedSeconds)
        {
            // update stored
            for (int x = 1; x < m_prevFrameCount; x++)
            {
                 m_previousStoredPositions[m_prevFrameCount - x] = m_previousStoredPositions[m_prevFrameCount - (x + 1)];
                 m_previousStoredFrames[m_prevFrameCount - x] = m_previousStoredFrames[m_prevFrameCount - (x + 1)];
                 m_previousStoredFlips[m_prevFrameCount - x] = m_previousStoredFlips[m_prevFrameCount - (x + 1)];
            }
             // Stores the top-left draw position: Position minus the scaled anchor.
             m_previousStoredPositions[0] = this.Position - Anchor * this.Scale;
             m_previousStoredFrames[0] = this.CurrentFrame;
             m_previousStoredFlips[0] = this.Flip;
        }

        /// <summary>
        /// Fills every slot with the current flip, position and frame, so the ghosts start on top
        /// of the enemy.
        /// </summary>
        public override void ResetHasteShadows()
        {
            for (int x = 0; x < m_prevFrameCount; x++)
            {
                m_previousStoredFlips[x] = this.Flip;
                m_previousStoredPositions[x] = this.Position;
                m_previousStoredFrames[x] = this.CurrentFrame;
            }
        }

        #region LS Cooldown Timers
        /// <summary>
        /// Counts down every tag except the one of the running set, so a set's cooldown does not
        /// tick while it is still executing. Expired tags are removed and i is stepped back so the
        /// loop reads that index again after the removal.
        /// </summary>
        public void UpdateLSCooldownTimers(float elapsedSeconds)
        {
            for (int i = 0; i < m_lsCooldownTimerDict.Count; i++)
            {
                KeyValuePair<string, float> pair = m_lsCooldownTimerDict.ElementAt(i);

                string tag = pair.Key;
                if(tag == m_currentLB.ActiveLS.Tag)
                {
                    continue;
                }

                float timer = pair.Value;

                timer -= elapsedSeconds;
                if (timer <= 0)
                {
                    i--;
                    m_lsCooldownTimerDict.Remove(tag);
                }
                else
                {                    
                    m_lsCooldownTimerDict[tag] = timer;
                }
            }
        }
        #endregion

        #region Status Effects
        /// <summary>
        /// Ticks each effect's duration and removes it when it runs out, repeats the animation of
        /// active Slow, Burn and Dizzy effects at random 0.25 to 0.5 s intervals while alive, and
        /// deals a burn tick every 0.5 s.
        /// </summary>
        public void UpdateStatusEffects(float elapsedSeconds)
        {
            #region Duration
            for (int x = 0; x < m_statusEffectDurations.Count; x += 1)
            {
                if (m_statusEffectDurations[x] > 0)
                {
                    m_statusEffectDurations[x] -= elapsedSeconds;
                    if (m_statusEffectDurations[x] <= 0)
                    {
                        RemoveStatusEffect((StatusEffect)x);
                    }
                }
                if (hasStatusEffect((StatusEffect)x) && !IsKilled)
                {
                    m_statusEffectAnimationCounters[x] -= elapsedSeconds;
                    if (m_statusEffectAnimationCounters[x] <= 0)
                    {
                        switch ((StatusEffect)x)
                        {
                            case StatusEffect.Slow:
                            case StatusEffect.Burn:
                            case StatusEffect.Dizzy:
                                m_statusEffectAnimationCounters[x] = global::cs.Blit.RNG.@get(298).RandomFloat(0.25f, 0.5f);
                                Game.SpriteManager.StartStatusEffectAnimation(this, (StatusEffect)x, false);
                                break;
                        }
                    }
                }
            }
            #endregion
            #region Burn
            if (hasStatusEffect(StatusEffect.Burn))
            {
                if (m_burnCounter > 0)
                {
                    m_burnCounter -= elapsedSeconds;
                }
                if (m_burnCounter <= 0)
                {
                    DealBurn();
                    m_burnCounter = 0.5f;
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// While knocked down, touching a camera edge (25 units of margin) reflects the heading on
        /// that axis and rebuilds the arc: the enemy is put 26 units inside, moved back onto the
        /// original heading line, loses 35% of speed and remaining distance, and its in-air offset
        /// is eased again. Only one rebound per frame is allowed.
        /// </summary>
        public override void ConstrainToCamera(float elapsedSeconds)
        {
            CDGRect relBounds = Game.Camera.RelBounds;
            if (State == CharacterState.KnockedDown && alreadyRebounded == false)
            {
                Vector2 position = Position, heading = Heading;
                float projectionLength = 0;
                // Example: 250 units left at speed 375 become 162.5 at 243.75, and the easing time
                // is 162.5 / 243.75 x 0.85, about 0.57 s.
                if (position.X - 25f < relBounds.Left
                  || position.X + 25f > relBounds.Right)
                {
                    HeadingX = -HeadingX;
                    alreadyRebounded = true;

                    // restore position to inside camera
                    if (position.X - 25f < relBounds.Left)
                        this.X = relBounds.Left + 25f + 1;
                    else
                        this.X = relBounds.Right - 25f - 1;

                    // gravity magnitude and time need to be recalculated per jump
                    // corresponds to the x axis
                    if (inAir && heading.X != 0)
                    {
                        // Projects back onto the line from thisHitOriginalPos along the old
                        // heading and subtracts the distance already covered from
                        // originaljumpDistance.
                        projectionLength = (this.Position.X - thisHitOriginalPos.X) / heading.X;
                        this.Y = thisHitOriginalPos.Y + heading.Y * projectionLength;
                        Vector2 projectionPoint = heading * projectionLength;
                        jumpDistance = originaljumpDistance - Math.Abs(projectionPoint.Length());
                    }

                    // adjust offset to angle correctly
                    Vector2 expectedGrounded = position + inAirOffset;
                    inAirInitialSyncOffset = expectedGrounded - this.Position;
                    inAirOffset = inAirInitialSyncOffset;

                    float speedLoss = 0.65f;
                    CurrentSpeed = CurrentSpeed * speedLoss;
                    jumpDistance *= speedLoss;
                    if (CurrentSpeed != 0)
                    {
                        // constants for interpolating position state from inAirOffset back to 0,0 while in air. 
                        inAirSmoothingAccTime = 0;
                        inAirSmoothingTime = jumpDistance / CurrentSpeed * 0.85f;
                    }

                    // constants for calculating projectionLength
                    thisHitOriginalPos = Position;
                    originaljumpDistance = jumpDistance;

                    currentExpectedLandingSpot = this.Position + Heading * jumpDistance;
                    // The landing spot and vertical arc are recalculated from the new heading and
                    // the shortened distance.
                    CalculateFakeAccelerationY();

                    // correct for overshoot
                    Vector2 correction = Heading * CurrentSpeed * elapsedSeconds;
                    // One frame of travel is added back to the distance to make up for the step
                    // that carried the enemy past the edge.
                    float diff = Math.Abs(correction.Length());
                    jumpDistance += diff;
                }
                // Same rebound for the top and bottom edges, reflecting HeadingY.
                if (position.Y - 25f < relBounds.Top
                  || position.Y + 25f > relBounds.Bottom)
                {
                    HeadingY = -HeadingY;
                    alreadyRebounded = true;

                    // restore position to inside camera
                    if (position.Y - 25f < relBounds.Top)
                        this.Y = relBounds.Top + 25f + 1;
                    else
                        this.Y = relBounds.Bottom - 25f - 1;

                    // calculate projection vector
                    // gravity magnitude and time need to be recalculated per jump
                    // corresponds to the y axis
                    if (inAir && heading.Y != 0)
                    {
                        projectionLength = (this.Position.Y - thisHitOriginalPos.Y) / heading.Y;
                        this.X = thisHitOriginalPos.X + heading.X * projectionLength;
                        Vector2 projectionPoint = heading * projectionLength;
                        jumpDistance = originaljumpDistance - Math.Abs(projectionPoint.Length());
                    }

                    // adjust offset to angle correctly
                    Vector2 expectedGrounded = position + inAirOffset;
                    inAirInitialSyncOffset = expectedGrounded - this.Position;
                    inAirOffset = inAirInitialSyncOffset;

                    float speedLoss = 0.65f;
                    CurrentSpeed = CurrentSpeed * speedLoss;
                    jumpDistance *= speedLoss;
                    if (CurrentSpeed != 0)
                    {
                        // constants for interpolating position state from inAirOffset back to 0,0 while in air. 
                        inAirSmoothingAccTime = 0;
                        inAirSmoothingTime = jumpDistance / CurrentSpeed * 0.85f;
                    }

                    // constants for calculating projectionLength
                    thisHitOriginalPos = Position;
                    originaljumpDistance = jumpDistance;

                    currentExpectedLandingSpot = this.Position + Heading * jumpDistance;
                    CalculateFakeAccelerationY();

                    // correct for overshoot
                    Vector2 correction = Heading * CurrentSpeed * elapsedSeconds;
                    float diff = Math.Abs(correction.Length());
                    jumpDistance += diff;
                }
                base.ConstrainToCamera(elapsedSeconds);
            }
            else
            {
                base.ConstrainToCamera(elapsedSeconds);
            }
        }

        #region Range States
        /// <summary>
        /// Distance above projectileRange is Wander, above meleeRange is Projectile, otherwise
        /// Melee. With 400 and 100: 450 gives Wander, exactly 400 gives Projectile, exactly 100
        /// gives Melee. No target gives Wander.
        /// </summary>
        protected virtual void UpdateRangeStates()
        {
            if (currentTarget != null)
            {
                float distanceBetween = CDGMath.DistanceBetweenPts(AbsPosition, currentTarget.AbsPosition);

                if (distanceBetween > projectileRange)
                {
                    m_rangeState = RangeState.Wander;
                }
                else if (distanceBetween > meleeRange)
                {
                    m_rangeState = RangeState.Projectile;
                }
                else
                {
                    m_rangeState = RangeState.Melee;
                }
            }
            else
            {
                m_rangeState = RangeState.Wander;
            }
        }
        /// <summary>
        /// Master only. A running attack cooldown overrides range and runs the cooldown block. A
        /// range state with no block set runs nothing, so the enemy stays as it is until a block
        /// exists or the range changes.
        /// </summary>
        protected virtual void ChooseLogic(float elapsedSeconds)
        {
            if (!Lobby.IsMaster)
            {
                return;
            }
            if (m_cooldownDebugCounter > 0)
            {
                ExecuteLB(m_cooldownResponseLB, m_cooldownResponsePercent);
                return;
            }
            
            switch (m_rangeState)
            {
                case RangeState.Wander:
                    if (m_wanderRangeLB != null)
                    {
                        ExecuteLB(m_wanderRangeLB, m_wanderLBParams);
                    }
                    break;
                case RangeState.Projectile:
                    if (m_projectileRangeLB != null)
                    {
                        ExecuteLB(m_projectileRangeLB, m_projectileLBParams);
                    }
                    break;
                case RangeState.Melee:
                    if (m_meleeRangeLB != null)
                    {
                        ExecuteLB(m_meleeRangeLB, m_meleeLBParams);
                    }
                    break;
            }
        }
        #endregion

        #region Death Functions
        /// <summary>
        /// Rolls gold, a medpack and a potion independently; bags always drop a medpack and a
        /// potion and never gold. summonValue 2 gives an 11% medpack and a 6% potion chance. The
        /// loot sound plays only when something dropped; the explode sound always plays.
        /// </summary>
        public virtual void DropItems(bool displayDeathEffect)
        {
            bool isBag = this is Breakable_Bag_Basic;
            bool didDrop = false;

            if (displayDeathEffect)
            {
                Game.SpriteManager.DisplayDeathEffect(this, shadowPosition);
            }

            if (CalculateGoldDropChance() && !isBag)
            {
                DropGold(true, 0, false);
                didDrop = true;
            }

            float chanceBase = 0.055f * summonValue;
            float chanceRoll = global::cs.Blit.RNG.@get(299).RandomFloat(0f, 1f);
            if (chanceRoll <= chanceBase || isBag)
            {
                Game.ItemDropManager.AddItemDropObj(ItemDropType.Medpack, this);
                didDrop = true;
            }
            CDConsole.Log("Health Chance " + chanceBase + "," + chanceRoll);

            chanceBase = 0.03f * summonValue;
            chanceRoll = global::cs.Blit.RNG.@get(300).RandomFloat(0f, 1f);
            if (chanceRoll <= chanceBase || isBag)
            {
                Game.ItemDropManager.AddItemDropObj(ItemDropType.Potion, this);
                didDrop = true;
            }
            CDConsole.Log("Potion Chance " + chanceBase + "," + chanceRoll);

            if (didDrop)
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_lootsplode", this);

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_explode", this);
        }

        /// <summary>
        /// Computes the amount and spawns it without delay between waves; a sumValOverride above
        /// zero replaces summonValue.
        /// </summary>
        public virtual void DropGold(bool applyMods, float sumValOverride = 0, bool largeExplosion = false)
        { 
            int goldDropAmount = CalculateGoldDropAmount(applyMods, sumValOverride);

            RunGoldDropAnimation(goldDropAmount, false, largeExplosion);
        }

        /// <summary>
        /// Two rolls from GOLD_DROP_MINMAX, one plain and one times level + 1, each multiplied by
        /// summonValue x 0.095; the sum is rounded up and multiplied by 10. If both rolls give 10
        /// with summonValue 2 at level 0: 1.9 + 1.9 = 3.8, rounded to 4, giving 40.
        /// </summary>
        protected virtual int CalculateGoldDropAmount(bool applyMods, float sumValOverride = 0)
        {
            float useSummonValue = summonValue;
            if (sumValOverride > 0)
            {
                useSummonValue = sumValOverride;
            }

            float float0 = (float)(global::cs.Blit.RNG.@get(302).RandomFloat(GlobalEV.GOLD_DROP_MINMAX[0], GlobalEV.GOLD_DROP_MINMAX[1]) * useSummonValue * 0.095f + global::cs.Blit.RNG.@get(303).RandomFloat(GlobalEV.GOLD_DROP_MINMAX[0], GlobalEV.GOLD_DROP_MINMAX[1]) * useSummonValue * 0.095f * (level + 1));
            int goldDropAmount = (int)Math.Ceiling(float0);

            int numPlayers = Game.PlayerManager.forcedNumActivePlayers;
            int goldMultiplier = 10;

            goldDropAmount = goldDropAmount * goldMultiplier;

            // Modifiers scale by the per-player-count table and by 0.85 in easy mode, rounding
            // halves away from zero: 40 x 0.85 x 1 = 34.
            if (applyMods)
            {
                // Indexed by forcedNumActivePlayers - 1, so that count must be at least 1 here.
                float multiplayerReducMod = GlobalEV.MULTIPLAYER_GOLD_REDUC_MOD[numPlayers - 1];

                float easyModeMod = 1f;

                PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

                if(hostPlayer != null)
                {
                    if (hostPlayer.enableEasyMode)
                    {
                        easyModeMod =.85f;
                    }
                }

                goldDropAmount = (int)Math.Round(goldDropAmount * easyModeMod * multiplayerReducMod, MidpointRounding.AwayFromZero);
            }

            // Never less than 10, so every drop is worth at least one coin.
            if (goldDropAmount < goldMultiplier)
            {
                goldDropAmount = goldMultiplier;
            }

            return goldDropAmount;
        }

        /// <summary>
        /// Splits the amount over a random number of waves from rng.RandomInt(10, 15). Small
        /// amounts fall as 10-value coins; larger ones break each wave's share into 1000, 500, 100
        /// and 10 pieces and add the leftover as coins. goldGainedInLevel rises by what is spawned,
        /// and CoinsExpelled is scheduled after the last wave.
        /// </summary>
        protected void RunGoldDropAnimation(int goldDropAmount, bool addDelay, bool largeExplosion)
        {
            //How big we want the explosion of gold to be. Is number of gold drops.
            int randomExplosionRange = rng.RandomInt(10, 15);

            int min = 10;
            int normal = 100;
            int gold = 500;
            int diamond = 1000;

            int goldPerExplosion = (int)(goldDropAmount / randomExplosionRange);

            //the speed at which itemdrops are spewed out
            float timeBetweenDrops = 0.02f;
            float auxTimeBetween = timeBetweenDrops;
            if (!addDelay)
            {
                auxTimeBetween = 0.0f;
            }

            // Below 10 per wave, all gold falls as 10-value coins: 40 gives 4 coins. A remainder
            // under 10 is neither dropped nor counted.
            if (goldPerExplosion < min)
            {
                int remainder = (int)(goldDropAmount / min);

                //Drops all the gold at once
                for (int i = 0; i < remainder; i++)
                {
                    Tween.RunFunction(auxTimeBetween * i, Game.ItemDropManager, "AddItemDropObj", ItemDropType.Coin, this, largeExplosion);
                }

                Game.ScreenManager.arenaScreen.goldGainedInLevel += remainder * min;

                var coinsExpelledFunc = Tween.RunFunction(auxTimeBetween * remainder, this, "CoinsExpelled");
                coinsExpelledFunc.ID = "DoNotStop";
            }
            else
            {
                // Greedy split of one wave's share. 2340 over 10 waves is 234 each: two pieces of
                // 100, three of 10 and 4 left over; the 10 waves spawn 2300.
                int diamondCount = (int)(goldPerExplosion / diamond);
                goldPerExplosion -= diamondCount * diamond;

                int goldCount = (int)(goldPerExplosion / gold);
                goldPerExplosion -= goldCount * gold;

                int normalCount = (int)(goldPerExplosion / normal);
                goldPerExplosion -= normalCount * normal;

                int minCount = (int)(goldPerExplosion / min);

                Game.ScreenManager.arenaScreen.goldGainedInLevel += diamondCount * randomExplosionRange * diamond;
                Game.ScreenManager.arenaScreen.goldGainedInLevel += goldCount * randomExplosionRange * gold;
                Game.ScreenManager.arenaScreen.goldGainedInLevel += normalCount * randomExplosionRange * normal;
                Game.ScreenManager.arenaScreen.goldGainedInLevel += minCount * randomExplosionRange * min;

                for (int j = 0; j < randomExplosionRange; j++)
                {
                    for (int k = 0; k < diamondCount; k++)
                    {
                        Tween.RunFunction(auxTimeBetween * j, Game.ItemDropManager, "AddItemDropObj", ItemDropType.GoldBlock, this, largeExplosion);
                    }

                    for (int k = 0; k < goldCount; k++)
                    {
                        Tween.RunFunction(auxTimeBetween * j, Game.ItemDropManager, "AddItemDropObj", ItemDropType.GoldTablet, this, largeExplosion);
                    }

                    for (int k = 0; k < normalCount; k++)
                    {
                        Tween.RunFunction(auxTimeBetween * j, Game.ItemDropManager, "AddItemDropObj", ItemDropType.LargeCoin, this, largeExplosion);
                    }

                    for (int k = 0; k < minCount; k++)
                    {
                        Tween.RunFunction(auxTimeBetween * j, Game.ItemDropManager, "AddItemDropObj", ItemDropType.Coin, this, largeExplosion);
                    }
                }

                // Whatever the waves did not cover becomes extra coins: 2340 - 230 x 10 = 40,
                // dropped as 4 coins, so all 2340 is spawned and counted.
                int total = diamondCount * diamond + goldCount * gold + normalCount * normal + minCount * min;

                total = goldDropAmount - total * randomExplosionRange;

                int remainder = (int)(total / min);
                for (int i = 0; i < remainder; i++)
                {
                    Tween.RunFunction(auxTimeBetween * i, Game.ItemDropManager, "AddItemDropObj", ItemDropType.Coin, this, largeExplosion);
                }

                Game.ScreenManager.arenaScreen.goldGainedInLevel += remainder * min;

                // Scheduled after the last wave's delay, with ID DoNotStop set on the call.
                var coinsExpelledFunc = Tween.RunFunction(auxTimeBetween * randomExplosionRange, this, "CoinsExpelled");
                coinsExpelledFunc.ID = "DoNotStop";
                
            }
        }

        /// <summary>
        /// Chance is 0.8 x summonValue, times the table entry for requiredNumPlayers when it is
        /// positive: summonValue 1 gives 80% before that modifier, and 1.25 or more always passes
        /// the roll unless the table lowers it. dropsGold false never drops.
        /// </summary>
        protected bool CalculateGoldDropChance()
        {
            float chanceBase = 0.8f * summonValue;
            float chanceRoll = global::cs.Blit.RNG.@get(304).RandomFloat(0f, 1f);

            if (requiredNumPlayers > 0)
            {
                float multiplayerChanceOfDropMod = GlobalEV.MULTIPLAYER_GOLD_DROP_CHANCE_MOD[requiredNumPlayers - 1];
                chanceBase = chanceBase * multiplayerChanceOfDropMod;
            }

            if (chanceRoll <= chanceBase && dropsGold)
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Credits gold straight to a player without spawning drops: one regular amount, subject to
        /// the drop roll unless calculateDropChance is false, plus one modified amount per
        /// gold-drop health value for IGoldDropEnemyObj enemies.
        /// </summary>
        public virtual void GiveGoldDebug(PlayerObj player, bool calculateDropChance, bool applyMods)
        {
            if(!calculateDropChance || CalculateGoldDropChance())
            {
                int goldAmount = CalculateGoldDropAmount(applyMods, 0);
                player.goldCollected += goldAmount;
                player.totalGoldCollected += goldAmount;
                Game.ScreenManager.arenaScreen.goldGainedInLevel += goldAmount;
            }
            
            IGoldDropEnemyObj goldDropEnemy = this as IGoldDropEnemyObj;
            if(goldDropEnemy != null)
            {
                for(int i = 0; i < goldDropEnemy.goldDropHealthValues.Length; i++)
                {
                    int amount = CalculateGoldDropAmount(true, goldDropEnemy.goldDropSummonValue);
                    player.goldCollected += amount;
                    player.totalGoldCollected += amount;
                    Game.ScreenManager.arenaScreen.goldGainedInLevel += amount;
                }
            }
        }

        #region Collision Response
        /// <summary>
        /// Filters out contacts that should have no effect, turns weapon contacts from players into
        /// hits, lets the base class resolve the push-out, and then rebounds a knocked-down enemy
        /// off terrain.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (otherObj is ItemDropObj)
            {
                return;
            }

            if(otherObj is DoppleGangerObj)
            {
                return;
            }

            // Airborne jumpers pass over the enemy without any response.
            IJumpableObj jumpObj = otherObj as IJumpableObj;
            if(jumpObj != null)
            {
                if(jumpObj.inAir)
                {
                    return;
                }
            }
            
            BrawlerCollHullObj hull = otherObj as BrawlerCollHullObj;
            if(hull != null)
            {
                if(hull.onlyPlayersCollide)
                {
                    return;
                }
            }

            IJumpOverObj jumpOverObj = otherObj as IJumpOverObj;
            // An airborne enemy passes over jumpable terrain when its landing spot is clear.
            if(inAir && otherBox.Type == HitboxType.Terrain && jumpOverObj != null && jumpOverObj.jumpable && landingSpotClear)
            {
                return;
            }

            // Engineer weapon boxes only affect non-hazard enemies while the engineer dodges; with
            // the slow-roll equipment the roll hits this enemy with an override of 60% of the
            // engineer's Intelligence, with offensive modifiers applied.
            PlayerClassObj_Engineer engiClassObj = otherObj as PlayerClassObj_Engineer;
            if(engiClassObj != null && !(this is IHazardObj))
            {
                if (otherBox.Type == HitboxType.Weapon && engiClassObj.State != CharacterState.Dodging)
                {
                    return;
                }
                //if enemy is hitting an engineer rolling with the slow roll equipment
                else if (otherBox.Type == HitboxType.Weapon && engiClassObj.State == CharacterState.Dodging && engiClassObj.HasEquippedEquipment(EquipmentType.ENG_SlowRoll))
                {
                    float float0 = engiClassObj.Intelligence * 0.6f;
                    HitCharacter(engiClassObj, this.Position, float0, true, false);
                }
            }


            // Terrain boxes of non-rigid characters and non-rigid enemies do not push this enemy.
            if ((otherObj is CharacterObj && otherBox.Type == HitboxType.Terrain)
                && otherObj.rigidBody == false)
            {
                  return;
            }

            if (otherObj is EnemyObj && otherObj.rigidBody == false)
            {
                return;
            }
            
            // Projectile rules: a projectile ignores its own source unless canHitSource is set,
            // and one that collides with character terrain boxes ignores weapon boxes.
            ProjectileObj checkedProj = otherObj as ProjectileObj;
            if (checkedProj != null)
            {
                if (checkedProj.SourceObj == this && checkedProj.canHitSource == false)
                {
                    return;
                }

                if(checkedProj.collidesWithCharacterTerrainBox && otherBox.Type == HitboxType.Weapon)
                {
                    //Not hitting terrain box so well just ignore collision of that for now.
                    return;
                }

                if(checkedProj.canHitAir && inAir)
                {
                    return;
                }

                // Player projectiles that reach the terrain box register a hit at the centre of
                // the box overlap; when that centre is the origin, the other box's centre is used
                // instead.
                if(checkedProj.collidesWithCharacterTerrainBox && otherBox.Type == HitboxType.Terrain && checkedProj.SourceObj is PlayerClassObj)
                {
                    var rect0 = thisBox.ToRect();
                    var rect1 = otherBox.ToRect();
                    Microsoft.Xna.Framework.Rectangle rect2 = Microsoft.Xna.Framework.Rectangle.Intersect(rect0, rect1);
                    Point pt = rect2.Center;
                    if (pt == Point.Zero)
                    {
                        pt = new Point(rect0.Center.X + (rect1.Center.X - rect0.Center.X), rect0.Center.Y + (rect1.Center.Y - rect0.Center.Y));
                    }

                    Vector2 impactPt = new Vector2(pt.X, pt.Y);
                    HitCharacter(checkedProj, impactPt);
                }

                // Projectile contacts with the terrain box end here without a physical push-out.
                if(otherBox.Type == HitboxType.Terrain)
                {
                    return;
                }
            }


            // Weapon boxes only hurt when the attacker is a player class, or a projectile from
            // one, that is not dodging, and never while this enemy is spawning.
            if (!isSpawning && otherBox.Type == HitboxType.Weapon)
            {

                PlayerClassObj otherClass = otherObj as PlayerClassObj;
                if (checkedProj != null)
                {
                    otherClass = checkedProj.SourceObj as PlayerClassObj;
                }

                IDamageObj checkedDamageObj = otherObj as IDamageObj;
                if (checkedDamageObj != null && otherClass != null && otherClass.State != CharacterState.Dodging)   
                {
                    Rectangle rect0 = thisBox.ToRect();
                    Rectangle rect1 = otherBox.ToRect();
                    Rectangle rect2 = Rectangle.Intersect(rect0, rect1);
                    Point pt = rect2.Center;
                    if (pt == Point.Zero)
                    {
                        pt = new Point(rect0.Center.X + (rect1.Center.X - rect0.Center.X), rect0.Center.Y + (rect1.Center.Y - rect0.Center.Y));
                    }

                    Vector2 impactPt = new Vector2(pt.X, pt.Y);
                    HitCharacter(checkedDamageObj, impactPt);
                }
            }

            // Position and heading before the push-out are kept for the rebound maths below.
            Vector2 lastPosition = Position;
            Vector2 lastHeading = Heading;

            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);

            // Knocked down against terrain: reflect the heading on each axis the push-out moved
            // along, nudge 5 units away, project back onto the original arc, then lose 35% of
            // speed and remaining distance and ease the offset again, as in ConstrainToCamera.
            if (State == CharacterState.KnockedDown && otherBox.Type == HitboxType.Terrain && alreadyRebounded == false)
            {
                float projectionLength = 0;
                if (mtd.X != 0)
                {
                    HeadingX = -HeadingX;

                    if (HeadingX > 0)
                    {
                        X += 5;
                    }
                    else
                    {
                        X -= 5;
                    }

                    if (inAir && lastHeading.X != 0)
                    {
                        projectionLength = (this.Position.X - thisHitOriginalPos.X) / lastHeading.X;
                        this.Y = thisHitOriginalPos.Y + lastHeading.Y * projectionLength;
                    }

                }
                if (mtd.Y != 0)
                {
                    HeadingY = -HeadingY;
                    
                    if (HeadingY > 0)
                    {
                        Y += 5;
                    }
                    else
                    {
                        Y -= 5;
                    }

                    if (inAir && lastHeading.Y != 0)
                    {
                        projectionLength = (this.Position.Y - thisHitOriginalPos.Y) / lastHeading.Y;
                        this.X = thisHitOriginalPos.X + lastHeading.X * projectionLength;
                    }
                }

                // adjust offset to angle correctly
                Vector2 expectedGrounded = lastPosition + inAirOffset;
                inAirInitialSyncOffset = expectedGrounded - this.Position;
                inAirOffset = inAirInitialSyncOffset;

                if (inAir)
                {
                    Vector2 projectionPoint = lastHeading * projectionLength;
                    jumpDistance = originaljumpDistance - Math.Abs(projectionPoint.Length());
                }

                float speedLoss = 0.65f;
                CurrentSpeed = CurrentSpeed * speedLoss;
                jumpDistance *= speedLoss;
                if (CurrentSpeed != 0)
                {
                    // constants for interpolating position state from inAirOffset back to 0,0 while in air. 
                    inAirSmoothingAccTime = 0;
                    inAirSmoothingTime = jumpDistance / CurrentSpeed * 0.85f;
                }

                // constants for calculating projectionLength
                thisHitOriginalPos = Position;
                originaljumpDistance = jumpDistance;
                CalculateFakeAccelerationY();

                currentExpectedLandingSpot = this.Position + Heading * jumpDistance;

                alreadyRebounded = true;
            }
        }
        #endregion

        
        #region Hit Related Methods
        /// <summary>
        /// Defines some started rules on attacking for all enemies
        /// </summary>
        /// <param name="damageObj"></param>
        /// <returns></returns>
        public virtual bool AcceptHit(IDamageObj damageObj, bool forceHit)
        {
            // Rejects hits when not weapon-collidable or when stopped. Without forceHit it also
            // rejects dead, dodging or spawning enemies, airborne enemies for damage that cannot
            // hit air, and repeat hits from objects already in the hit list. Grounded knocked-down
            // enemies need canHitDowned. Fighter spins and tank hits miss airborne enemies whose
            // scaled anchor height is above 50.
            if(!weaponCollidable)
            {
                return false;
            }

            if(!forceHit && (IsKilled || (inAir && !damageObj.canHitAir) || State == CharacterState.Dodging || isSpawning))
            {
                return false;
            }

            if(State == CharacterState.KnockedDown && damageObj != null && !damageObj.canHitDowned && !inAir)
            {
                return false;
            }

            if (hasStatusEffect(StatusEffect.Stop))
            {
                return false;
            }

            if(inHitList(damageObj) && !forceHit)
            {
                return false;
            }

            PlayerClassObj_Fighter fighterClass = damageObj as PlayerClassObj_Fighter;
            if (fighterClass != null && fighterClass.isSpinAttacking && inAir && AnchorY * ScaleY > 50)
            {
                return false;
            }

            PlayerClassObj_Tank tankClass = damageObj as PlayerClassObj_Tank;
            if (tankClass != null && inAir && AnchorY * ScaleY > 50)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies per-type handling keyed by m_objType before the shared hit: some types only
        /// react and return, some take no damage or are unhittable, some change movement. Dead or
        /// unhittable enemies only get the hit's side effects through FakeHitCharacterSlave. Burn
        /// hits are capped at current health minus 1 and applied with both defences at their
        /// maximum, then restored.
        /// </summary>
        static public void NetHitCharacterSlave(EnemyObj enemy,
                               IDamageObj damageObj,
                               Bitfield b,
                               EquipmentSlotType mastery,
                               float totalDamage,
                               Vector2 impactPt,
                               Vector2 pushAngle,
                               float pushAmount)
        {
            bool shouldReturn = false;

            // Player source: an NDamageObj's player class, a projectile's source, or the damage
            // object itself when it is a player class.
            PlayerClassObj playerClassObj =
                (damageObj is NDamageObj) ? ((NDamageObj)damageObj).playerClassObj : (((damageObj is ProjectileObj) ? ((ProjectileObj)damageObj).SourceObj : damageObj) as PlayerClassObj);
            switch(enemy.m_objType)
            {
                // Inactive computers throw; active ones flash a hit sprite and either trigger
                // their symbol or call the alternate response for the hitting player.
                case 115:
                    Enemy_Prometheus_Computer computerEnemy = (Enemy_Prometheus_Computer)enemy;

                    if (computerEnemy.computerActive == false) throw new Exception();

                    BrawlerSpriteObj sprite = Net.g.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
                    sprite.Position = impactPt;
                    sprite.Layer = enemy.Layer + .001f;
                    sprite.lockLayer = true;
                    sprite.Scale = new Vector2(2, 2);
                    sprite.PlayAnimation(false, false);

                    // Only activates the symbol if there is no alt response
                    if(computerEnemy.m_altResponseDelegate == null)
                    {
                        computerEnemy.TriggerSymbol();
                    }
                    else
                    {
                        if(playerClassObj != null)
                        {
                            computerEnemy.m_altResponseDelegate(playerClassObj.player);
                        }
                        else
                        {
                            Console.WriteLine("Cannot invoke prometheus computer. Player not found");
                        }

                    }
                    return;
                case 99:
                    Enemy_Prometheus_Sitting prometheus = (Enemy_Prometheus_Sitting)enemy;
                    prometheus.HitPrometheus();
                    break;
                case 125:
                    PlayerClassObj_Tank runningTank = playerClassObj as PlayerClassObj_Tank;
                    if(runningTank != null && runningTank.isRunning)
                    {
                        runningTank.ForceRunCancel();
                    }
                    break;
                case 31:
                case 32:
                case 33:
                case 34:
                    ((Enemy_Buffer_Basic)enemy).StopSpeechBubble();
                    break;
                case 65:
                case 66:
                case 67:
                case 68:
                    // Hits are ignored while teleporting; a hit while the orb indicator shows
                    // starts the attack cooldown.
                    Enemy_Hexxer_Basic hexEnemy = (Enemy_Hexxer_Basic)enemy;
                    if(hexEnemy.isTeleporting)
                    {
                        return;
                    }
                    if (hexEnemy.displayOrbIndicator)
                    {
                        hexEnemy.StartCooldownCounter();
                    }
                    break;
                case 116:
                case 118:
                    Enemy_Cat_Basic catEnemy = (Enemy_Cat_Basic)enemy;
                    if(catEnemy.NumChildren > 1) 
                    {
                        catEnemy.GetChildAt(1).Visible = false;
                    }
                    break;
                case 117:
                    Enemy_Cat_Flying flyingCatEnemy = (Enemy_Cat_Flying)enemy;
                    if(!flyingCatEnemy.hasStatusEffect(StatusEffect.Invincible) && flyingCatEnemy.NumChildren > 1)
                    {
                        flyingCatEnemy.GetChildAt(1).Visible = false;
                    }
                    flyingCatEnemy.m_timesShot += 1;
                    break;
                case 60:
                case 61:
                case 62:
                case 63:
                case 64:
                    // The master sends the bomb away from the impact point at Speed plus its hit
                    // speed while it still has health.
                    if(Lobby.IsMaster && enemy.CurrentHealth > 0f && playerClassObj != null)
                    {
                        float angle = CDGMath.AngleBetweenPts(new Vector2(impactPt.X, impactPt.Y), enemy.Position);
                        enemy.Heading = CDGMath.AngleToVector(angle);
                        if(enemy.Heading != Vector2.Zero)
                        {
                            enemy.Heading.Normalize();
                        }
                        enemy.CurrentSpeed = enemy.Speed + ((Enemy_TimeBomb_Basic)enemy).m_hitSpeed;
                    }
                    break;
                case 19:
                case 20:
                case 21:
                case 22:
                case 157:
                    // A grounded, standing minotaur that is not yet enraged stops its action when
                    // this hit would take it below ENRAGE_HP_TRIGGER of max health.
                    if(enemy.inAir || enemy.State == CharacterState.KnockedDown)
                    {
                        break;
                    }
                    Enemy_Minitaur_Basic minotaur = (Enemy_Minitaur_Basic)enemy;
                    float health = enemy.MaxHealth * minotaur.ENRAGE_HP_TRIGGER;
                    if(minotaur.CurrentHealth - totalDamage < health && !minotaur.enraged)
                    {
                        minotaur.StopAllActions();
                    }
                    break;
                case 104:
                case 138:
                case 139:
                case 140:
                case 141:
                    // These types take no damage but still get every other effect of the hit.
                    totalDamage = 0;
                    break;
                case 109:
                case 112:
                    // Landmines that are not hittable get only the side effects.
                    shouldReturn = !((Enemy_Landmine_Basic)enemy).m_hittable;
                    break;
                case 111:
                    shouldReturn = !((Enemy_Landmine_Expert)enemy).m_hittable;
                    break;
                case 110:
                    shouldReturn = !((Enemy_Landmine_Advanced)enemy).m_hittable;
                    break;

                case 35:
                case 36:
                case 37:
                case 38:
                    // Sniper enemies become fully visible when the hit found them standing and
                    // alive.
                    if (b.get<B>(B.SniperVisibility))
                    {
                        enemy.Opacity = 1;
                    }
                    break;
                default:
                    break;
            }

            if (enemy.IsKilled || shouldReturn)
            {
                FakeHitCharacterSlave(enemy, damageObj, b, mastery, totalDamage, impactPt, pushAngle, pushAmount);
                return;
            }

            if (b.get<B>(B.isBurnDamage))
            {
                if (totalDamage >= enemy.CurrentHealth)
                {
                    totalDamage = enemy.CurrentHealth - 1;
                }
                if(totalDamage < 0)
                {
                    totalDamage = 0;
                }
                // Both defences are held at Byte.MaxValue for the call and restored right after
                // it.
                byte oldKD = enemy.knockdownDefense;
                byte oldStun = enemy.stunDefense;
                enemy.knockdownDefense = Byte.MaxValue;
                enemy.stunDefense = Byte.MaxValue;
                HitCharacterSlave(enemy, damageObj, b, mastery, totalDamage, impactPt, pushAngle, pushAmount);
                enemy.knockdownDefense = oldKD;
                enemy.stunDefense = oldStun;
            }
            else
            {
                HitCharacterSlave(enemy, damageObj, b, mastery, totalDamage, impactPt, pushAngle, pushAmount);
            }
        }
        /// <summary>
        /// Applies a hit already approved by the master. Uninterruptible sets get only side
        /// effects. Invincible enemies show a block and take no damage. Otherwise the enemy takes
        /// damage, triggers class rewards, aggro, sounds and effects, then dies or may be knocked
        /// down or stunned, receives status effects and checks gold thresholds. Shield shatter is
        /// checked last on every path that is not blocked.
        /// </summary>
        static public void HitCharacterSlave(EnemyObj enemy,
                                           IDamageObj damageObj,
                                           Bitfield b,
                                           EquipmentSlotType mastery,
                                           float totalDamage,
                                           Vector2 impactPt,
                                           Vector2 pushAngle,
                                           float pushAmount)
        {
            GameController game = GameController.g_game;


            if (enemy.m_currentLB != null && enemy.m_currentLB.ActiveLS != null && enemy.m_currentLB.ActiveLS.uninterruptible)
            {
                FakeHitCharacterSlave(enemy, damageObj, b, mastery, totalDamage, impactPt, pushAngle, pushAmount);
                return;
            }
            PlayerClassObj playerClassObj =
                (damageObj is NDamageObj) ? ((NDamageObj)damageObj).playerClassObj : (((damageObj is ProjectileObj) ? ((ProjectileObj)damageObj).SourceObj : damageObj) as PlayerClassObj);

            

            // A grapnel with no target yet latches onto this enemy.
            if (b.get<B>(B.IsGrapnelProjectile) && b.get<B>(B.IsGrapnelTargetNull))
            {
                ((PlayerClassObj_Sniper)playerClassObj).grapnel.GrapnelTarget(enemy);
            }

            if (b.get<B>(B.Invincible))
            {
                var bsprite = game.SpriteManager.GetLayeredSprite("Effect_Block" + global::cs.Blit.RNG.@get(305).RandomInt(1, 2));
                bsprite.Position = impactPt;
                float layer = enemy.Layer;
                if(damageObj.Layer > layer)
                {
                    layer = damageObj.Layer;
                }
                bsprite.Layer = layer + .001f;
                bsprite.lockLayer = true;
                bsprite.AnimationSpeed = 2f / 60f;
                bsprite.Scale = new Vector2(2, 2);
                bsprite.PlayAnimation(false, false);

                // forceHit skips the hit list, so forced hits such as burn ticks can repeat from
                // the same source.
                if (! b.get<B>(B.forceHit))
                {
                    enemy.AddToHitList(damageObj);
                }

                //if trying to hit an enemy with non-locked combo
                if (playerClassObj != null && playerClassObj.currentAttack.isComboAttack && b.get<B>(B.damageOverrideNegOne))
                {
                    // A blocked combo hit still lets the combo continue and rumbles the
                    // controller.
                    playerClassObj.continueCombo = true;
                    playerClassObj.player.StartRumble(0.2f, 0.2f);
                }

                if(playerClassObj != null && b.get<B>(B.isBurned) && !b.get<B>(B.damageOverrideNegOne) && b.get<B>(B.forceHit) && b.get<B>(B.dmgGTdmgOverride))
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_burn", enemy);
                }

                string willHit = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_melee";
                willHit = willHit + "_" + enemy.armorSFXStrength;

                enemy.m_hitSFX = GameController.soundManager.PlayEvent(willHit, enemy);
                if (enemy.m_hitSFX != null)
                {
                    enemy.m_hitSFX.setParameterValue("hit_strength", 10);
                    enemy.m_hitSFX.setParameterValue("color", 1);
                }
                enemy.DrawHitTextAnimation(0);
                enemy.DrawHitBlockedText();
                return;
            }
            else
            {
                // Any hit that gets past invincibility ends air stun.
                if(enemy.hasStatusEffect(StatusEffect.AirStun))
                {
                    enemy.RemoveStatusEffect(StatusEffect.AirStun);
                }

                enemy.ChangeColour(Color.Red, 0.2f, 0.025f);
                if (!b.get<B>(B.forceHit))
                {
                    enemy.AddToHitList(damageObj);
                }
                BrawlerSpriteObj sprite = game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
                
                if (playerClassObj != null)
                {
                    // ButtonR means no mastery slot, so no mastery point is given.
                    if(mastery != EquipmentSlotType.ButtonR)
                    {
                        playerClassObj.player.SetEquipSlotMasteryPoints(playerClassObj, mastery, 1, true);
                    }

                    // Direct, non-overridden combo hits let the player continue the combo;
                    // zero-damage hits rumble the controller.
                    if (b.get<B>(B.projIsNull) && b.get<B>(B.comboAttack) && b.get<B>(B.damageOverrideNegOne))
                    {
                        playerClassObj.continueCombo = true;
                    }
                    if (totalDamage <= 0)
                    {
                        playerClassObj.player.StartRumble(0.2f, 0.2f);
                    }

                    switch (playerClassObj.classType)
                    {
                        case ClassType.Engineer:
                            
                            sprite.ChangeSprite("Effect_EngineerAttack_Sprite");
                            break;
                        case ClassType.Fighter:
                            // Charge spin gains 0.9 s per hit; the first enemy that a combo's last
                            // melee attack connects with cuts cooldowns by the hammer skill and,
                            // with the vamp item, heals 25% of the damage.
                            PlayerClassObj_Fighter fighter = playerClassObj as PlayerClassObj_Fighter;
                            sprite.ChangeSprite("Effect_FighterAttack_Sprite");
                            if (fighter.isSpinAttacking && fighter.HasEquippedEquipment(EquipmentType.FTR_ChargeSpin))
                            {
                                fighter.AddToSpinDuration(0.9f);
                            }
                            if(fighter.currentAttack is FighterMeleeAttack && fighter.isLastAttack && !fighter.hitEnemyWithLastAttack)
                            {
                                float float0 = fighter.player.GetSkillAmount(SkillType.Fight_Hammer_CD);
                                fighter.ReduceCooldowns(float0);
                                if (fighter.HasEquippedEquipment(EquipmentType.FTR_VampAttack))
                                {
                                    float addHP = totalDamage * 0.25f;
                                    fighter.CurrentHealth += addHP;
                                    fighter.RunHealthCollectAnimation((int)addHP);
                                }

                                fighter.hitEnemyWithLastAttack = true;
                            }
                            break;
                        case ClassType.Sniper:
                            // A grapnel projectile applies ArmorShred for the Snp_Grap_Stun skill
                            // amount when that amount is above zero.
                            PlayerClassObj_Sniper sniperClass = playerClassObj as PlayerClassObj_Sniper;
                            sprite.ChangeSprite("Effect_SniperAttack_Sprite");
                            if (!b.get<B>(B.projIsNull))
                            {
                                float float0 = sniperClass.player.GetSkillAmount(SkillType.Snp_Grap_Stun);
                                if (float0 > 0 && b.get<B>(B.IsGrapnelProjectile))
                                {
                                    enemy.ApplyStatusEffect(sniperClass, StatusEffect.ArmorShred, float0, true);
                                }
                            }
                            break;
                        case ClassType.Tank:
                            PlayerClassObj_Tank tankClass = playerClassObj as PlayerClassObj_Tank;
                            sprite.ChangeSprite("Effect_TankAttack_Sprite");
                            // Up to 5 shout hits each regenerate the shield by Tank_Shout_Regen x
                            // shieldMaxHealth, or nothing with the tower shield: a skill of 0.1
                            // with a 200 shield adds 20 per hit.
                            if (tankClass.shoutRegenCount < 5 && tankClass.currentAttack is TankShoutAttack)
                            {
                                tankClass.shoutRegenCount += 1;
                                float towerShield = 1.0f;

                                if (tankClass.HasEquippedEquipment(EquipmentType.TNK_TowerShield))
                                {
                                    towerShield = 0f;
                                }
                                float float0 = tankClass.player.GetSkillAmount(SkillType.Tank_Shout_Regen) * towerShield;
                                float regenAmount = float0 * tankClass.shieldMaxHealth;
                                tankClass.shieldCurrentHealth += regenAmount;
                            }

                            if (!enemy.pierceThrough)
                            {
                                tankClass.ForceRunCancel();
                            }

                            break;

                        default:
                            break;
                    }

                    // Master only. A hit from the current target cuts every other player's aggro
                    // to a quarter, truncated (7 becomes 1). A hit from another player adds its
                    // aggroRaise; reaching maxAggro queues that player as target and clears all
                    // slots: maxAggro 50, aggro 45 and a raise of 10 give 55, so a switch is
                    // queued.
                    if(Lobby.IsMaster)
                    {
                        int ag = damageObj.aggroRaise;
                        int playerIndex = playerClassObj.player.playerIndex;
                        if (enemy.currentTarget == playerClassObj)
                        {
                            for (int i = 0; i < enemy.m_aggroArray.Length; i++)
                            {
                                if (i != playerIndex)
                                {
                                    enemy.m_aggroArray[i] = (int)(enemy.m_aggroArray[i] * 0.25f);
                                    if (enemy.m_aggroArray[i] < 0)
                                    {
                                        enemy.m_aggroArray[i] = 0;
                                    }
                                }
                            }
                        }
                        else
                        {
                            enemy.m_aggroArray[playerIndex] += ag;
                            if (enemy.m_aggroArray[playerIndex] >= enemy.maxAggro)
                            {
                                enemy.m_queuedAggroTarget = playerClassObj;
                                for (int i = 0; i < enemy.m_aggroArray.Length; i++)
                                {
                                    enemy.m_aggroArray[i] = 0;
                                }
                            }
                        }
                    }
                }
                
                sprite.Position = impactPt;
                float layer = enemy.Layer;
                if (damageObj.Layer > layer)
                {
                    layer = damageObj.Layer;
                }
                sprite.Layer = layer + .001f;
                sprite.lockLayer = true;
                sprite.AnimationSpeed = 1f / 60f;
                sprite.Scale = new Vector2(2, 2);
                sprite.PlayAnimation(false, false);

                // Forced, non-overridden hits on a burning enemy play the burn sound, preceded by
                // an armoured hit sound when they deal no damage.
                if (playerClassObj != null && b.get<B>(B.isBurned) && !b.get<B>(B.damageOverrideNegOne) && b.get<B>(B.forceHit) && b.get<B>(B.dmgGTdmgOverride))
                {
                    if(totalDamage <= 0)
                    {
                        enemy.m_hitSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_melee_" + (int)enemy.armorSFXStrength, enemy);

                        if (enemy.m_hitSFX != null)
                        {
                            enemy.m_hitSFX.setParameterValue("color", 1);
                        }
                    }
                    

                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_burn", enemy);
                }
                else
                {
                    // Sound choice: projectiles use the AoE sound when shadowless and the bullet
                    // sound otherwise; direct engineer base or sniper normal attacks count as
                    // bullets; everything else is melee. The armour strength is appended as a
                    // suffix.
                    string willHit = "";

                    if (!b.get<B>(B.projIsNull))
                    {
                        //is bullet
                        if (b.get<B>(B.IsExplosion))
                        {
                            willHit = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_aoe";
                        }
                        else
                        {
                            willHit = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_bullet";
                        }
                    }
                    else
                    {
                        if (playerClassObj != null && ((playerClassObj.currentAttack is EngineerBaseAttack) || (playerClassObj.currentAttack is SniperNormalShot)))
                        {
                            willHit = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_bullet";
                        }
                        else
                        {
                            willHit = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_melee";
                        }
                    }
                    
                    willHit = willHit + "_" + ((int)enemy.armorSFXStrength);


                    enemy.m_hitSFX = GameController.soundManager.PlayEvent(willHit, enemy);
                    if (enemy.m_hitSFX != null)
                    {
                        // hit_strength is ten times the damage's share of max health: 50 of 500
                        // gives 1. color is 1 for zero-damage hits.
                        float percent = totalDamage / enemy.MaxHealth;
                        float dbval = percent * 10;
                        enemy.m_hitSFX.setParameterValue("hit_strength", dbval);
                        if(totalDamage <= 0)
                        {
                            enemy.m_hitSFX.setParameterValue("color", 1);
                        }
                        else
                        {
                            enemy.m_hitSFX.setParameterValue("color", 0);
                        }
                    }
                }
                // Airborne hits show an air-crit pop-up that scales in, waits 0.5 s, scales out
                // and is destroyed.
                if (b.get<B>(B.inAir))
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Shot/sfx_char_sni_x_rifle_shot_air_bonus", enemy);

                    BrawlerSpriteObj critSprite = game.SpriteManager.GetFGSprite("AirCrit_RedBG");
                    critSprite.Position = impactPt;
                    critSprite.Scale = Vector2.Zero;
                    critSprite.Rotation = global::cs.Blit.RNG.@get(306).RandomFloat(-15f, 15f);
                    critSprite.disableAutoKill = true;
                    Tween.To(critSprite, 0.25f, Ease.Back.EaseOut, "ScaleX", 0.75f, "ScaleY", 0.75f);

                    Tween.To(critSprite, 0.25f, Ease.Back.EaseIn, "delay", 0.5f, "ScaleX", 0, "ScaleY", 0);
                    Tween.AddEndHandlerToLastTween(game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, critSprite);



                    BrawlerTextObj textObj = game.TextManager.DrawText(critSprite.Position, "LOC_ID_STATUS_TEXTS_AIR_CRIT", 1f, 1f);
                    textObj.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
                    textObj.ChangeFont("LoveYa15");
                    textObj.FontSize = 14;
                    textObj.outlineColour = new Color(56, 51, 45);
                    textObj.outlineWidth = 2;

                    textObj.Rotation = critSprite.Rotation;
                    textObj.Scale = Vector2.Zero;
                    Tween.To(textObj, 0.25f, Ease.Back.EaseOut, "ScaleX", 0.75f, "ScaleY", 0.75f);

                    Tween.To(textObj, 0.25f, Ease.Back.EaseIn, "delay", 0.5f, "ScaleX", 0, "ScaleY", 0);

                }

                // Damage is truncated to a whole number before it is subtracted and shown.
                totalDamage = (int)totalDamage;
                enemy.CurrentHealth -= totalDamage;
                enemy.DrawHitTextAnimation((int)totalDamage);

                game.EnemyManager.lastHitEnemy = enemy;

                //if a player hit an enemy and it wasnt trade damage we count the damage
                if (!enemy.isNotEnemy && playerClassObj != null)
                {
                    // In single player, damage dealt by the second swappable class is tracked in a
                    // separate total.
                    if(game.PlayerManager.isSinglePlayer)
                    {
                        if(playerClassObj.classType == playerClassObj.player.secondSwappableClassType)
                        {
                            playerClassObj.player.otherTotalDmgDealt += (int)totalDamage;
                        }
                        else
                        {
                            playerClassObj.player.totalDamageDealt += (int)totalDamage;
                        }
                    }
                    else
                    {
                        playerClassObj.player.totalDamageDealt += (int)totalDamage;
                    }
                }

                // Lethal hit: stop, knock down (which predicts death on the master), play the kill
                // sounds, record the last kill and, unless the enemy was already dead, credit kill
                // counts and achievements.
                if (enemy.CurrentHealth <= 0)
                {
                    if(b.get<B>(B.IsGrapnelProjectile) && playerClassObj.HasEquippedEquipment(EquipmentType.SNP_KillHook))
                    {
                        ((PlayerClassObj_Sniper)playerClassObj).killedEnemyWithGrapnel = true;
                    }

                    enemy.StopAllActions();
                    enemy.Knockdown(damageObj);
                    
                    if(enemy.m_killEvent != null && enemy.m_killEvent != "")
                    { 
                        GameController.soundManager.PlayEvent(enemy.m_killEvent, enemy, true);
                    }

                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_killed", enemy);

                    if(!enemy.isNotEnemy && !(enemy is BreakableEnemyObj))
                    {
                        game.EnemyManager.lastKilledEnemy = enemy;
                    }

                    if (!b.get<B>(B.alreadyDead) && !enemy.isNotEnemy)
                    {
                        if (enemy.killCountable || enemy.isResourcePooled)
                        {
                            if (playerClassObj != null)
                            {
                                if (game.PlayerManager.isSinglePlayer)
                                {
                                    if (playerClassObj.classType != playerClassObj.player.secondSwappableClassType)
                                    {
                                        playerClassObj.player.totalEnemiesDefeated += 1;
                                    }
                                    else
                                    {
                                        playerClassObj.player.otherTotalEnemiesDefeated += 1;
                                    }
                                }
                                else
                                {
                                    playerClassObj.player.totalEnemiesDefeated += 1;
                                }

                                // Only types below ENEMY_COUNTABLE_INDEX_1 feed per-type kill
                                // counts; a boss kill is credited to every active player.
                                if (enemy.m_objType < (int)EnemyType.ENEMY_COUNTABLE_INDEX_1)
                                {
                                    //Kill count achievements
                                    PlayerObj[] heroPlayerObjArray = StatsHelper.HeroPlayer();
                                    if (heroPlayerObjArray.Contains(playerClassObj.player))
                                    {
                                        StatsHelper.KilledEnemy();
                                    }
                                        
                                    if (!enemy.isBoss)
                                    { 
                                        playerClassObj.player.SetNumEnemiesKilled(enemy.m_objType, 1, true);
                                    }

                                    else
                                    {
                                        PlayerManager pMan = game.PlayerManager;
                                        int pManActivePlayerArrayCount = pMan.activePlayerArray_count;
                                        for (int i = 0; i < pManActivePlayerArrayCount; ++i)
                                        {
                                            pMan.activePlayerArray[i].SetNumEnemiesKilled(enemy.m_objType, 1, true);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    
                    // Real enemies get a large death spark and a brief screen shake.
                    if (!enemy.isNotEnemy)
                    {
                        BrawlerSpriteObj deathSpark = game.SpriteManager.GetLayeredSprite("Effect_DeathSpark_Sprite");
                        deathSpark.lockLayer = true;
                        deathSpark.Position = impactPt;
                        deathSpark.Layer = enemy.Layer + .001f;
                        deathSpark.AnimationSpeed = 1.5f / 60f;
                        deathSpark.Scale = new Vector2(4f);
                        deathSpark.PlayAnimation(false, false);

                        ArenaScreen arenaScreen = game.ScreenManager.arenaScreen;
                        if(arenaScreen != null)
                        {
                            arenaScreen.ShakeScreen(0.15f, new Vector2(2));
                        }
                    }
                }
                else
                {
                    if(!string.IsNullOrEmpty(enemy.m_hitEvent))
                    {
                       if(totalDamage > 0 || b.get<B>(B.canStun) || b.get<B>(B.canKnockdown))
                       {
                            enemy.PlayVocals(enemy.m_hitEvent);
                       }
                    }

                    // Non-lethal: an airborne hit knocks down again unless disabled; a grounded
                    // hit knocks down when canKnockdown is set, else stuns when canStun is set,
                    // pushing for 0.1 s along pushAngle by the negated pushAmount x PushMod.
                    if ((b.get<B>(B.inAir) && !enemy.disableAirKnockdown) || (!b.get<B>(B.inAir) && b.get<B>(B.canKnockdown)))
                    {
                        enemy.StopAllActions();
                        enemy.Knockdown(damageObj);

                        // A stun break also plays a crit sound and shows a blue pop-up that scales
                        // in, waits and scales out.
                        if(b.get<B>(B.stunBreak))
                        {
                            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_stun_crit", enemy);
                            BrawlerSpriteObj critSprite = game.SpriteManager.GetFGSprite("AirCrit_BG");
                            critSprite.TextureColor = Color.Blue;
                            critSprite.Position = impactPt;
                            critSprite.Scale = Vector2.Zero;
                            critSprite.Rotation = global::cs.Blit.RNG.@get(307).RandomFloat(-15f, 15f);
                            critSprite.disableAutoKill = true;
                            Tween.To(critSprite, 0.25f, Ease.Back.EaseOut, "ScaleX", 0.75f, "ScaleY", 0.75f);

                            Tween.To(critSprite, 0.25f, Ease.Back.EaseIn, "delay", 0.5f, "ScaleX", 0, "ScaleY", 0);
                            Tween.AddEndHandlerToLastTween(game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, critSprite);



                            BrawlerTextObj textObj = game.TextManager.DrawText(critSprite.Position, "LOC_ID_STATUS_TEXTS_STUN_CRIT", 1f, 1f);
                            textObj.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
                            textObj.ChangeFont("LoveYa15");
                            textObj.FontSize = 14;
                            textObj.outlineColour = new Color(56, 51, 45);
                            textObj.outlineWidth = 2;

                            textObj.Rotation = critSprite.Rotation;
                            textObj.Scale = Vector2.Zero;
                            Tween.To(textObj, 0.25f, Ease.Back.EaseOut, "ScaleX", 0.75f, "ScaleY", 0.75f);

                            Tween.To(textObj, 0.25f, Ease.Back.EaseIn, "delay", 0.5f, "ScaleX", 0, "ScaleY", 0);
                        }
                    }
                    else if (!enemy.inAir && b.get<B>(B.canStun))
                    {
                        enemy.StopAllActions();
                        enemy.StunEnemy(playerClassObj);
                        if (playerClassObj != null)
                        {
                            enemy.PushTowardsVector(pushAngle, -(pushAmount * enemy.PushMod), 0.1f);
                        }
                    }
                    // Status effects and gold thresholds apply only on non-lethal hits.
                    enemy.ApplyStatusEffect(playerClassObj, damageObj.givenStatusEffect, damageObj.givenStatusEffectDuration);

                    enemy.PerformGoldDropCheck();
                }
            }


            // Shatter percent defaults to 0.45, or the enemy's own percent, scaled by the
            // player-count table. Non-rainbow shields break once pre-mod health falls
            // shatterPercent x pre-mod max below the baseline: baseline 1000, max 1000 and 0.45
            // break at 550 or lower. Rainbow shields refill each time their pool empties until the
            // cycle limit.
            float shatterPercent = 0.45f;

            if (enemy.m_shieldShatterPercent != 0)
            {
                shatterPercent = enemy.m_shieldShatterPercent;
            }

            int numPlayers = game.PlayerManager.numActivePlayers;

            if (numPlayers > 0)
            {
                shatterPercent = shatterPercent * EnemyEV.ENEMY_SHIELD_SHATTER_MOD[numPlayers - 1];
            }

            float maxHealth = enemy.MaxHealthPreMultiplayerMods;
            float currentHealth = enemy.CurrentHealthPreMultiplayerMods;
            
            // Indexed by numActivePlayers - 1, so at least one active player is assumed here.
            int maxRainbowRot = EnemyEV.RAINBOW_SHIELD_ROTATION_CYCLES[game.PlayerManager.numActivePlayers - 1];

            if(enemy.shieldRotationType == ShieldRotationType.Rainbow)
            {
                enemy.m_currentRainbowHP -= totalDamage;

                if(enemy.m_currentRainbowHP <= 0 &&  enemy.CurrentHealth > 0)
                {
                    enemy.m_numRainbowRotations++;
                    
                    if (enemy.m_numRainbowRotations < maxRainbowRot)
                    {
                        enemy.ApplyShield(enemy.shieldRotationType, shatterPercent, false);
                    }
                }
            }

            // Any death also removes all four class shields.
            if(enemy.CurrentHealth <= 0 ||
                (enemy.shieldRotationType != ShieldRotationType.Rainbow 
                    && currentHealth <= enemy.m_shieldShatterHP - (maxHealth * shatterPercent))
                || (enemy.shieldRotationType == ShieldRotationType.Rainbow
                    && enemy.m_numRainbowRotations >= maxRainbowRot
                        && enemy.m_currentRainbowHP <= 0))
            {
                if(enemy.hasStatusEffect(StatusEffect.Shield_Tank))
                {
                    enemy.RemoveStatusEffect(StatusEffect.Shield_Tank);
                }
                if (enemy.hasStatusEffect(StatusEffect.Shield_Sniper))
                {
                    enemy.RemoveStatusEffect(StatusEffect.Shield_Sniper);
                }
                if (enemy.hasStatusEffect(StatusEffect.Shield_Fighter))
                {
                    enemy.RemoveStatusEffect(StatusEffect.Shield_Fighter);
                }
                if (enemy.hasStatusEffect(StatusEffect.Shield_Engineer))
                {
                    enemy.RemoveStatusEffect(StatusEffect.Shield_Engineer);
                }
            }
        }

        //Applies the side effects of a hit without damaging the enemy
        static public void FakeHitCharacterSlave(EnemyObj enemy,
                                           IDamageObj damageObj,
                                           Bitfield b,
                                           EquipmentSlotType mastery,
                                           float totalDamage,
                                           Vector2 impactPt,
                                           Vector2 pushAngle,
                                           float pushAmount)
        {
            // Side effects only: mastery, fighter and tank rewards, damage statistics and kill
            // credit, with no change to health and no sounds or visuals. This kill credit does not
            // consult the alreadyDead bit.
            GameController game = GameController.g_game;
            PlayerClassObj playerClassObj =
                (damageObj is NDamageObj) ? ((NDamageObj)damageObj).playerClassObj : (((damageObj is ProjectileObj) ? ((ProjectileObj)damageObj).SourceObj : damageObj) as PlayerClassObj);

            if (playerClassObj != null)
            {
                if (mastery != EquipmentSlotType.ButtonR)
                {
                    playerClassObj.player.SetEquipSlotMasteryPoints(playerClassObj, mastery, 1, true);
                }

                if (playerClassObj.classType == ClassType.Fighter)
                {
                    PlayerClassObj_Fighter fighter = playerClassObj as PlayerClassObj_Fighter;
                    if (fighter.isSpinAttacking && fighter.HasEquippedEquipment(EquipmentType.FTR_ChargeSpin))
                    {
                        fighter.AddToSpinDuration(0.9f);
                    }
                    if (fighter.currentAttack is FighterMeleeAttack && fighter.isLastAttack && !fighter.hitEnemyWithLastAttack)
                    {
                        float float0 = fighter.player.GetSkillAmount(SkillType.Fight_Hammer_CD);
                        fighter.ReduceCooldowns(float0);
                        if (fighter.HasEquippedEquipment(EquipmentType.FTR_VampAttack))
                        {
                            float addHP = totalDamage * 0.25f;
                            fighter.CurrentHealth += addHP;
                            fighter.RunHealthCollectAnimation((int)addHP);
                        }

                        fighter.hitEnemyWithLastAttack = true;
                    }
                }

                if (playerClassObj.classType == ClassType.Tank)
                {
                    PlayerClassObj_Tank tankClass = playerClassObj as PlayerClassObj_Tank;
                    if (tankClass.shoutRegenCount < 5 && tankClass.currentAttack is TankShoutAttack)
                    {
                        tankClass.shoutRegenCount += 1;
                        float towerShield = 1.0f;

                        if (tankClass.HasEquippedEquipment(EquipmentType.TNK_TowerShield))
                        {
                            towerShield = 0f;
                        }
                        float float0 = tankClass.player.GetSkillAmount(SkillType.Tank_Shout_Regen) * towerShield;
                        float regenAmount = float0 * tankClass.shieldMaxHealth;
                        tankClass.shieldCurrentHealth += regenAmount;
                    }

                    if (!enemy.pierceThrough)
                    {
                        tankClass.ForceRunCancel();
                    }
                }
            }

            if (!enemy.isNotEnemy && playerClassObj != null)
            {
                if (game.PlayerManager.isSinglePlayer)
                {
                    if (playerClassObj.classType == playerClassObj.player.secondSwappableClassType)
                    {
                        playerClassObj.player.otherTotalDmgDealt += (int)totalDamage;
                    }
                    else
                    {
                        playerClassObj.player.totalDamageDealt += (int)totalDamage;
                    }
                }
                else
                {
                    playerClassObj.player.totalDamageDealt += (int)totalDamage;
                }
            }


            if (enemy.CurrentHealth <= 0)
            {
                if (b.get<B>(B.IsGrapnelProjectile) && playerClassObj.HasEquippedEquipment(EquipmentType.SNP_KillHook))
                {
                    ((PlayerClassObj_Sniper)playerClassObj).killedEnemyWithGrapnel = true;
                }

                if (!enemy.isNotEnemy)
                {
                    if (enemy.killCountable || enemy.isResourcePooled)
                    {
                        if (playerClassObj != null)
                        {
                            if (game.PlayerManager.isSinglePlayer)
                            {
                                if (playerClassObj.classType != playerClassObj.player.secondSwappableClassType)
                                {
                                    playerClassObj.player.totalEnemiesDefeated += 1;
                                }
                                else
                                {
                                    playerClassObj.player.otherTotalEnemiesDefeated += 1;
                                }
                            }
                            else
                            {
                                playerClassObj.player.totalEnemiesDefeated += 1;
                            }

                            if (enemy.m_objType < (int)EnemyType.ENEMY_COUNTABLE_INDEX_1)
                            {
                                if (!enemy.isBoss)
                                {
                                    playerClassObj.player.SetNumEnemiesKilled(enemy.m_objType, 1, true);
                                }

                                else
                                {
                                    PlayerManager pMan = game.PlayerManager;
                                    int pManActivePlayerArrayCount = pMan.activePlayerArray_count;
                                    for (int i = 0; i < pManActivePlayerArrayCount; ++i)
                                    {
                                        pMan.activePlayerArray[i].SetNumEnemiesKilled(enemy.m_objType, 1, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //this prevents desync on different cleints firing at the same character
        public bool AcceptHitPermission(PlayerClassObj pClass)
        {
            // Each peer only applies hits from its own local players; hits with no player source
            // are applied only by the master.
            if(pClass != null && !pClass.player.IsLocal())
            {
                return false;
            }

            if (pClass == null && !Lobby.IsMaster)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same permission check as AcceptHitPermission; a rejected projectile that destroys on
        /// collision still plays its destroy animation locally.
        /// </summary>
        public bool NetAcceptHit(IDamageObj damageObj)
        {
            ProjectileObj proj = damageObj as ProjectileObj;
            PlayerClassObj playerClassObj = ((proj != null) ? proj.SourceObj : damageObj) as PlayerClassObj;

            if (!AcceptHitPermission(playerClassObj))
            {
                if (proj != null && proj.destroysOnCollision)
                {
                    proj.RunDestroyAnimation();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Entry point for a hit on the owning peer: acceptance and permission checks, special
        /// cases for blocking shield knights and inactive computers, then the bitfield of hit
        /// facts, the stun and knockdown tests, damage, mastery slot and burn cap. The result is
        /// sent with Net.Master.HitEnemy, applied locally with the same data, and the landing spot
        /// is synced.
        /// </summary>
        public void HitCharacterMaster(IDamageObj damageObj,
                                      Vector2 impactPt,
                                      float dmgOverride = -1.0f,
                                      bool applyModsToDmgOverride = false, //Applies offensive modifiers to the dmgOverride value
                                      bool forceHit = false)
        {
            Vector2 pushAngle = new Vector2(0, 0);

            ProjectileObj projObj = damageObj as ProjectileObj;
            PlayerClassObj playerClassObj = ((projObj != null) ? projObj.SourceObj : damageObj) as PlayerClassObj;


            if(!AcceptHit(damageObj, forceHit))
            {
                return;
            }

            if (!AcceptHitPermission(playerClassObj))
            {
                if (projObj != null && projObj.destroysOnCollision)
                {
                    projObj.RunDestroyAnimation();
                }
                return;
            }

            switch(m_objType)
            {
                // A blocking shield knight takes the hit through SKHitCharacter instead: combo
                // hits continue, the push uses the attack's push amount (the turret's for turret
                // shots), and active melee attacks get the knight's block push-back. A knight that
                // is not blocking loses Haste and takes the hit normally.
                case (int)EnemyType.Enemy_ShieldKnight_Basic:
                case (int)EnemyType.Enemy_ShieldKnight_Advanced:
                case (int)EnemyType.Enemy_ShieldKnight_Expert:
                case (int)EnemyType.Enemy_ShieldKnight_Miniboss:
                    Enemy_ShieldKnight_Basic shieldknight = (Enemy_ShieldKnight_Basic)this;

                    if(shieldknight.isBlocking)
                    {
                        float float0 = 0;
                        float float1 = 0;
                        if(playerClassObj != null)
                        {
                            if (playerClassObj.currentAttack.isComboAttack)
                            {
                                playerClassObj.continueCombo = true;
                            }
                            pushAngle = CDGMath.VectorBetweenPts(AbsPosition, playerClassObj.Position);
                            PlayerClassObj_Engineer engiClass = playerClassObj as PlayerClassObj_Engineer;
                            float0 = playerClassObj.currentAttack.pushEnemyAmount;
                            if(engiClass != null && projObj != null && projObj is FloatingTurretProjectileObj)
                            {
                                float0 = engiClass.turretAttack.pushEnemyAmount;
                            }
                            if (playerClassObj.currentAttack.isActive && playerClassObj.currentAttack.isMeleeAttack)
                            {
                                float1 = shieldknight.m_blockPushBackAmount;

                            }
                        }

                        shieldknight.SKHitCharacter(playerClassObj, impactPt, pushAngle, float0, float1);
                        if (projObj != null && projObj.destroysOnCollision)
                        {
                            projObj.RunDestroyAnimation();
                        }

                        return;
                    }
                    RemoveStatusEffect(StatusEffect.Haste);
                    break;
                case (int)EnemyType.Enemy_Prometheus_Computer:
                    if (!((Enemy_Prometheus_Computer)this).computerActive)
                    {
                        if (projObj != null && projObj.destroysOnCollision)
                        {
                            projObj.RunDestroyAnimation();
                        }
                        return;
                    }
                    break;
                default:
                    break;
            }

            Bitfield bitfield = new Bitfield((int)B.COUNT);

            GrapnelProjectileObj gProj = damageObj as GrapnelProjectileObj;
            float pushAmount = 0;
            if (playerClassObj != null)
            {
                pushAngle = CDGMath.VectorBetweenPts(AbsPosition, playerClassObj.Position);
                pushAmount = playerClassObj.currentAttack.pushEnemyAmount;

                PlayerClassObj_Engineer engiClass = playerClassObj as PlayerClassObj_Engineer;
                if (engiClass != null && projObj != null && projObj is FloatingTurretProjectileObj)
                {
                    pushAmount = engiClass.turretAttack.pushEnemyAmount;
                }

                // The crater projectile pushes from its own position with the gravity-bomb amount.
                if(projObj != null && projObj.Tag == "CraterProj")
                {
                    pushAmount = PlayerEV.SNIPER_GRAVITYBOMB_PUSH_AMOUNT;
                    pushAngle = CDGMath.VectorBetweenPts(AbsPosition, projObj.Position);
                }
            }

            // Facts are captured before anything is applied and travel with the hit, so the
            // receiving side does not need to recompute them.
            bitfield.set(B.SniperVisibility, 
                State != CharacterState.KnockedDown 
                && State != CharacterState.Stunned
                && CurrentHealth > 0);

            bitfield.set(B.alreadyDead, CurrentHealth <= 0);
            bitfield.set(B.isBurnDamage, burnScope);
            bitfield.set(B.hasPlayerSource, !(playerClassObj == null));
            bitfield.set(B.inAir, inAir);
            // 19 or more stun points make a stun break: knockdown strength becomes 11, and
            // GetTotalDamageDealt treats the enemy as stunned for its 1.25 bonus.
            bitfield.set(B.stunBreak, m_stunCount >= 19);
            bitfield.set(B.IsGrapnelProjectile, !(damageObj as GrapnelProjectileObj == null));
            bitfield.set(B.forceHit, forceHit);
            bitfield.set(B.damageOverrideNegOne, dmgOverride == -1);
            bitfield.set(B.comboAttack, playerClassObj != null && playerClassObj.currentAttack.isComboAttack);
            bitfield.set(B.Invincible, hasStatusEffect(StatusEffect.Invincible));
            bitfield.set(B.AirStun, hasStatusEffect(StatusEffect.AirStun));
            bitfield.set(B.isBurned, hasStatusEffect(StatusEffect.Burn));
            bitfield.set(B.dmgGTdmgOverride, playerClassObj != null && playerClassObj.damage > dmgOverride);
            bitfield.set(B.projIsNull, projObj == null);
            bitfield.set(B.IsGrapnelTargetNull, (gProj != null && gProj.grapnelTarget == null));
            bitfield.set(B.IsExplosion, (projObj != null && projObj.hasShadow == false));


            int stunStrength = damageObj.stunStr;
            int knockdownStrength = damageObj.knockdownStr;

            bool stunBreak = false;

            if (m_stunCount >= 19)
            {
                stunBreak = true;
            }

            if(stunBreak)
            {
                knockdownStrength = 11;
            }

            int knockdownDef = knockdownDefense;
            int stunDef = stunDefense;
            // Unstoppable adds 4 to both defences: a defence of 3 becomes 7, so only strength 8 or
            // more gets through.
            if(hasStatusEffect(StatusEffect.Unstoppable))
            {
                knockdownDef += 4;
                stunDef += 4;
            }

            bitfield.set(B.canKnockdown, (knockdownStrength > knockdownDef));
            bitfield.set(B.canStun, (stunStrength > stunDef));

            // Damage is computed when there is no override or when modifiers are requested for it;
            // otherwise the override is used as given.
            float totalDamage = (dmgOverride == -1 || applyModsToDmgOverride) ? GetTotalDamageDealt(damageObj, dmgOverride) : dmgOverride;


            EquipmentSlotType mastery = EquipmentSlotType.ButtonR;
            // The mastery slot follows the attack that hit: base attacks use X, while big engineer
            // shots and risk counters use Y, spins and empowered shots use B, and shield runs use
            // A. Projectiles carry their own slot.
            if (dmgOverride == -1 && !isNotEnemy && totalDamage > 0 && givesMastery)
            {
                if (projObj == null)
                {
                    switch (playerClassObj.classType)
                    {
                        case ClassType.Engineer:
                            if (playerClassObj.currentAttack is EngineerBaseAttackBig)
                            {
                                mastery = EquipmentSlotType.ButtonY;
                            }
                            else
                            {
                                mastery = EquipmentSlotType.ButtonX;
                            }
                            break;
                        case ClassType.Fighter:
                            if(((PlayerClassObj_Fighter)playerClassObj).isCounterAttacking && playerClassObj.HasEquippedEquipment(EquipmentType.FTR_RiskCounter))
                            {
                                mastery = EquipmentSlotType.ButtonY;
                            }
                            else if(!((PlayerClassObj_Fighter)playerClassObj).isSpinAttacking)
                            {
                                mastery = EquipmentSlotType.ButtonX;
                            }
                            else
                            {
                                mastery = EquipmentSlotType.ButtonB;
                            }
                            break;
                        case ClassType.Sniper:
                            if(((PlayerClassObj_Sniper)playerClassObj).isEmpowered)
                            {
                                mastery = EquipmentSlotType.ButtonB;
                            }
                            else
                            {
                                mastery = EquipmentSlotType.ButtonX;
                            }
                            break;
                        case ClassType.Tank:
                            if(((PlayerClassObj_Tank)playerClassObj).currentAttack is TankShieldRun)
                            {
                                mastery = EquipmentSlotType.ButtonA;
                            }
                            else
                            {
                                mastery = EquipmentSlotType.ButtonX;
                            }
                            break;
                    }
                }
                else
                {
                    EquipmentSlotType? slot = projObj.masteryEquipSlot;

                    if(slot != null && playerClassObj != null)
                    {
                        mastery = projObj.masteryEquipSlot.Value;
                    }
                }
            }

            // With the cheat flag set, damage is multiplied by 7.
            if(GlobalEV.ENABLE_ONLINE_CHEAT)
            {
                totalDamage *= 7f;
            }

            // Burn damage never kills: 30 burn against 20 health becomes 19.
            if (burnScope)
            {
                if (totalDamage >= CurrentHealth)
                {
                    totalDamage = CurrentHealth - 1;
                }
                if (totalDamage < 0)
                {
                    totalDamage = 0;
                }
            }

            // The master sends the hit first and then applies it locally with the same arguments.
            Net.Master.HitEnemy(n_id, damageObj, bitfield, mastery, totalDamage, impactPt, pushAngle, pushAmount);
            HitCharacterSlave(this,
                              damageObj,
                              bitfield,
                              mastery,
                              totalDamage,
                              impactPt,
                              pushAngle,
                              pushAmount);

            // Resends the knockdown arc when the hit left jump distance to cover.
            SyncLandingSpotIfNeeded();

            if (projObj != null && projObj.destroysOnCollision)
            {
                projObj.RunDestroyAnimation();
            }
        }

        /// <summary>
        /// Overridable entry point; the base forwards everything to HitCharacterMaster.
        /// </summary>
        public virtual void HitCharacter(IDamageObj damageObj,
                                         Vector2 impactPt,
                                         float dmgOverride = -1,
                                         bool applyModsToDmgOverride = false,
                                         bool forceHit = false)
        {
            HitCharacterMaster(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);

        }

        /// <summary>
        /// For IGoldDropEnemyObj enemies, drops gold and a medpack when health falls below a
        /// threshold lower than the last one used; only one threshold fires per call. With
        /// thresholds 0.75, 0.5, 0.25 listed high to low and health dropping to 0.4, 0.75 fires
        /// first and 0.5 fires on the next check.
        /// </summary>
        public virtual bool PerformGoldDropCheck()
        {

            IGoldDropEnemyObj gEnemy = this as IGoldDropEnemyObj;

            if (gEnemy != null && dropsGold)
            {
                float currentHealthPercent = CurrentHealth / MaxHealth;
                for(int i = 0; i < gEnemy.goldDropHealthValues.Length; i ++)
                {
                    float healthValue = gEnemy.goldDropHealthValues[i];
                    
                    if(currentHealthPercent < healthValue && healthValue < m_previousGoldDropPercent)
                    {
                        DropGold(true, gEnemy.goldDropSummonValue);
                        Game.ItemDropManager.AddItemDropObj(ItemDropType.Medpack, this, true);
                        m_previousGoldDropPercent = healthValue;
                        return true;
                    }
                }
            }

            return false;
        }

        #region Hit Functions
        /// <summary>
        /// Starts from the source's damage or the override, then applies ArmorShred (x1.1), the
        /// glance cut for quick repeat reflectable hits (x0.2), sniper bonuses, a 1.25 airborne or
        /// stun-break bonus, zero when a class shield does not match the attacker's class, and
        /// x0.25 from the 8th air knockdown on.
        /// </summary>
        public virtual float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            float totalDamageDealt = damageObj.damage;

            if (dmgOverride != -1)
            {
                totalDamageDealt = dmgOverride;
            }
            int downedPlayers = Game.PlayerManager.numDownedPlayers;
            float teamWork = 1 - (0f * downedPlayers);

            if(downedPlayers >= 1)
                teamWork = 1 - (0f * downedPlayers);

            totalDamageDealt *= teamWork;

            float shredAmount = 1;
            if (hasStatusEffect(StatusEffect.ArmorShred))
            {
                shredAmount = 1.1f;
            }
            totalDamageDealt *= shredAmount;

            ProjectileObj projObj = damageObj as ProjectileObj;
            if (projObj != null && projObj.canReflect)
            {
                if (m_glanceDmgReducCounter > 0)
                {
                    totalDamageDealt *= 0.2f;
                }
                // Every reflectable hit restarts the 0.5 s window, glanced ones included.
                m_glanceDmgReducCounter = 0.5f;
            }

            PlayerClassObj_Fighter fighterClass = null;
            PlayerClassObj_Sniper sniperClass = null;
            PlayerClassObj_Tank tankClass = null;
            PlayerClassObj_Engineer engineerClass = null;

            PlayerClassObj checkClass = null;
            if (projObj != null)
            {
                checkClass = projObj.SourceObj as PlayerClassObj;
            }
            else
            {
                checkClass = damageObj as PlayerClassObj;
            }

            if (checkClass != null)
            {
                fighterClass = checkClass as PlayerClassObj_Fighter;
                sniperClass = checkClass as PlayerClassObj_Sniper;
                tankClass = checkClass as PlayerClassObj_Tank;
                engineerClass = checkClass as PlayerClassObj_Engineer;
            }

            // The set_str_int_max cvar makes every hit deal 99999; the glance window has already
            // been restarted by then.
            bool overrideData = CDGCore.CVarSystem.GetCVarBool("set_str_int_max");
            if (overrideData)
            {
                return 99999;
            }

            bool isStunned = false;
            if(m_stunCount >= 19)
            {
                isStunned = true;
            }
            // Snipers hitting airborne or stun-broken enemies get 1.25 plus the Skeet skill and a
            // cooldown cut; normal shots gain Focus x consecutive hits; empowered shots with the
            // kill-empower item deal 1 to grounded enemies. 40 damage with Skeet 0.25 on an
            // airborne enemy gives 60.
            if (sniperClass != null)
            {
                if (inAir || isStunned)
                {
                    float float0 = 1.25f + sniperClass.player.GetSkillAmount(SkillType.Snp_Rifle_Skeet);
                    totalDamageDealt *= float0;
                    sniperClass.ReduceCooldowns(sniperClass.player.GetSkillAmount(SkillType.Snp_Emp_CD));
                }

                if (sniperClass.currentAttack is SniperNormalShot && !(sniperClass.currentAttack is SniperEmpowerShot))
                {
                    float float1 = 1 + sniperClass.player.GetSkillAmount(SkillType.Snp_Rifle_Focus) * sniperClass.consecutiveHits;
                    totalDamageDealt *= float1;
                }

                if(sniperClass.isEmpowered && sniperClass.HasEquippedEquipment(EquipmentType.SNP_KillEmpower) && !inAir)
                {
                    totalDamageDealt = 1;
                }
            }

            // Other attackers get a flat 1.25 on airborne or stun-broken enemies.
            if (inAir || isStunned)
            {
                if (sniperClass == null)
                {
                    totalDamageDealt *= 1.25f;
                }
            }

            if (totalDamageDealt < 0)
            {
                totalDamageDealt = 0;
            }
            
            // Each class shield blocks all damage except from its own class.
            if ((hasStatusEffect(StatusEffect.Shield_Fighter) && fighterClass == null) || (hasStatusEffect(StatusEffect.Shield_Engineer) && engineerClass == null)
                || (hasStatusEffect(StatusEffect.Shield_Sniper) && sniperClass == null) || (hasStatusEffect(StatusEffect.Shield_Tank) && tankClass == null))
            {
                return totalDamageDealt * 0f;
            }
            
            if (m_airComboCount >= 8)
            {
                totalDamageDealt *= .25f;
            }
            
            return totalDamageDealt;
        }

        /// <summary>
        /// Burn tick: 15% of the burn source's Intelligence, capped to leave 1 health, applied as a
        /// forced hit with modifiers, maxed defences and burnScope set. Intelligence 40 gives 6.
        /// Airborne enemies take no tick but still show the burn animation.
        /// </summary>
        public void DealBurn()
        {
            float burnDamage = burnSource.Intelligence * 0.15f;

            if(burnDamage >= CurrentHealth)
            {
                burnDamage = CurrentHealth - 1;
            }
            if (burnDamage < 0)
            {
                burnDamage = 0;
            }

            byte knockdownDef = knockdownDefense;
            byte stunDef = stunDefense;
            knockdownDefense = Byte.MaxValue;
            stunDefense = Byte.MaxValue;
            burnScope = true;
            if(!inAir)
            {
                
                HitCharacter(burnSource, Position, burnDamage, true, true);
            }
            
            burnScope = false;

            Game.SpriteManager.StartStatusEffectAnimation(this, StatusEffect.Burn, false);
            knockdownDefense = knockdownDef;
            stunDefense = stunDef;
        }

        /// <summary>
        /// The pop-up travels 80 to 120 units to a random side along a Bezier curve, scales in over
        /// 0.05 s and fades after 0.6 s.
        /// </summary>
        public void DrawHitBlockedText()
        {
            BrawlerTextObj text = Game.TextManager.DrawText(Position + inAirOffset - Anchor * Scale, "LOC_ID_STATUS_TEXTS_BLOCK", 0.8f, 1);
            text.ChangeFont("Banger35");
            text.FontSize = 9;
            text.TextAlign = TextAlign.Center;
            text.WidthAnchorAlign = WidthAlign.Center;

            text.TextureColor = Color.White;
            text.HeightAnchorAlign = HeightAlign.Center;
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.Scale = Vector2.Zero;

            Vector2 by = new Vector2(global::cs.Blit.RNG.@get(311).RandomInt(80, 120) * global::cs.Blit.RNG.@get(312).RandomPlusMinus(), global::cs.Blit.RNG.@get(313).RandomInt(10, 50));
            Vector2 bt = new Vector2(by.X / 2, global::cs.Blit.RNG.@get(314).RandomInt(-150, -50));
            Tween.BezierBy(text, 0.5f, false, bt, by);
            Tween.To(text, 0.05f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
            Tween.To(text, 0.1f, Tween.EaseNone, "delay", 0.6f, "Opacity", 0f);
        }

        /// <summary>
        /// Shows the negated damage and scales it from 1 to 2 by its share of max health: 250 of
        /// 500 gives 1.5. Damage above max health is clamped, so the scale stays at most 2.
        /// </summary>
        public void DrawHitTextAnimation(int dmg)
        {
            TextObjManager textObjMan = Game.TextManager;
            Vector2 textPos = Position + inAirOffset - Anchor * Scale;

            BrawlerTextObj text = textObjMan.DrawNonLocText(textPos, (-dmg).ToString(), 0.8f, 1);
            text.ChangeFontIgnoreLanguage("Banger35");
            text.FontSize = 10;
            text.TextAlign = TextAlign.Center;
            text.WidthAnchorAlign = WidthAlign.Center;

            text.TextureColor = new Color(153, 102, 255);
            text.HeightAnchorAlign = HeightAlign.Center;
            text.outlineColour = new Color(47, 3, 71);
            text.outlineWidth = 1;
            text.Scale = Vector2.Zero;

            Vector2 by = new Vector2(global::cs.Blit.RNG.@get(315).RandomInt(80, 120) * global::cs.Blit.RNG.@get(316).RandomPlusMinus(), global::cs.Blit.RNG.@get(317).RandomInt(10, 50));
            Vector2 bt = new Vector2(by.X / 2, global::cs.Blit.RNG.@get(318).RandomInt(-150, -50));

            float maxHealth = MaxHealth;

            if(dmg > maxHealth)
            {
                dmg = (int)maxHealth;
            }

            float scale = MathHelper.Lerp(1, 2, dmg / MaxHealth);

            Tween.BezierBy(text, 0.75f, false, bt, by);

            Tween.To(text, 0.25f, Ease.Back.EaseOutLarge, "ScaleX", scale, "ScaleY", scale);

            Tween.To(text, 0.1f, Tween.EaseNone, "delay", 0.6f, "Opacity", 0f);
        }
        #endregion
        #endregion

        /// <summary>
        /// Clears effects, starts the death block, then sets Dying, locks facing, stops motion,
        /// turns collision off and halves opacity.
        /// </summary>
        public virtual void RunDeathAnimation(JalmeVik.GameObj attacker)
        {
            RemoveAllStatusEffects();
            StopAllActions();
            ExecuteLB(m_deathAnimationLB, 100);
            State = CharacterState.Dying;
            LockFlip = true;
            
            CurrentSpeed = 0;
            this.Collidable = false;
            Acceleration = Vector2.Zero;
            this.Opacity = 0.5f;
        }

        #region Physics
        
        /// <summary>
        /// Air stun suspends physics while fakeAccelerationY is positive, so the enemy hangs in
        /// place until the stun ends.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            if (hasStatusEffect(StatusEffect.AirStun) && inAir && fakeAccelerationY > 0)
            {
                return;
            }
            base.UpdatePhysics(elapsedSeconds);
        }

        #region Sync Landing Spot

        /// <summary>
        /// Jump and teleport updates waiting on non-master peers, consumed in arrival order; the
        /// last received value is kept for when a queue runs dry.
        /// </summary>
        Queue<jumpAttackInfo> jumpSyncInfo = new Queue<jumpAttackInfo>();
        Queue<Vector2> teleportInfo = new Queue<Vector2>();
        Vector2 lastTeleportInfo = new Vector2();
        /// <summary>
        /// Ignores updates during uninterruptible sets, and drops one when Net.Newer8 does not
        /// report its id as newer than fall and the stored roll is larger than the incoming one.
        /// Accepted updates store id and roll and rebuild the arc with the current jumpDistance.
        /// </summary>
        public void SyncLandingSpot(Vector2 OriginalPosition, Vector2 OriginalHeading, float OriginalFakeAccelerationY,byte hitid,byte oroll)
        {
            if (m_currentLB != null && m_currentLB.ActiveLS != null && m_currentLB.ActiveLS.uninterruptible)
            {
                return;
            }
            if (!Net.Newer8(hitid, fall) && roll > oroll) { return; }
            roll = oroll;
            fall = hitid;
            CalculateSynchedLandingSpot(OriginalPosition, OriginalHeading, OriginalFakeAccelerationY, jumpDistance);
        }

        /// <summary>
        /// Base returns 0; derived types with jump attacks supply the speed that
        /// consumeJumpAttackInfo restores.
        /// </summary>
        public virtual float calculateJumpAttackCurrentSpeed(float OriginalJumpDistance)
        {
            return 0;
        }
        /// <summary>
        /// Non-master only. Takes the oldest queued jump, or reuses the last one when none is
        /// queued (raising a replay error flag when replays are on), restores its speed and
        /// rebuilds the arc.
        /// </summary>
        public void consumeJumpAttackInfo()
        {
            if (Lobby.IsMaster)
            {
                return;
            }

            jumpAttackInfo info ;
            if (jumpSyncInfo.Count == 0)
            {
                if (GlobalEV.ENABLE_REPLAY)
                {
                    Recording.showJumpError = true;
                    Recording.showJumpErrorCount = 20.0f;
                }
                info = lastJumpAttackInfo;
            }
            else {
                info = jumpSyncInfo.Dequeue();
            }

            if (m_currentLB != null && m_currentLB.ActiveLS != null && m_currentLB.ActiveLS.uninterruptible)
            {
                return;
            }
            CurrentSpeed = info.OriginalCurrentSpeed;
            CalculateSynchedLandingSpot(info.OriginalPosition, info.OriginalHeading, info.OriginalFakeAccelerationY, info.OriginalJumpDistance);
        }

        /// <summary>
        /// Non-master only. Moves to the oldest queued teleport position, or the last one when the
        /// queue is empty, and clears the remote mixing step count.
        /// </summary>
        public void consumeTeleportInfo()
        {
            if (Lobby.IsMaster)
            {
                return;
            }

            Vector2 pos;
            if (teleportInfo.Count == 0)
            {
                pos = lastTeleportInfo;
            }
            else
            {
                pos = teleportInfo.Dequeue();
            }

            this.Position = pos;
            dontUpdateEnteredArena = false;
            n_deltaRemoteMixSteps = 0;
        }

        /// <summary>
        /// Queues a teleport position and keeps it as the fallback for consumeTeleportInfo.
        /// </summary>
        public void setTeleportPos(Vector2 pos)
        {
            teleportInfo.Enqueue(pos);
            lastTeleportInfo = pos;
        }

        /// <summary>
        /// Resets the arc baseline to the current position and distance, clears the in-air offset,
        /// and sends position, heading, vertical acceleration and distance.
        /// </summary>
        public void SendSyncAttackLandingSpot()
        {
            originaljumpDistance = jumpDistance;
            thisHitOriginalPos = Position;
            inAirOffset = Vector2.Zero;
            Net.Master.SyncAttackLandingSpot(this, Position, Heading, fakeAccelerationY, jumpDistance);
        }
        /// <summary>
        /// Queues the jump with a speed from calculateJumpAttackCurrentSpeed; the local variable
        /// shadows the CurrentSpeed property and does not change it.
        /// </summary>
        public void RecievedSyncAttackLandingSpot(Vector2 OriginalPosition, Vector2 OriginalHeading, float OriginalFakeAccelerationY, float OriginalJumpDistance)
        {
            float CurrentSpeed = calculateJumpAttackCurrentSpeed(OriginalJumpDistance);

            jumpAttackInfo info = new jumpAttackInfo(OriginalPosition, OriginalHeading, OriginalFakeAccelerationY, OriginalJumpDistance,CurrentSpeed);
            jumpSyncInfo.Enqueue(info);
            lastJumpAttackInfo =info;
        }

        /// <summary>
        /// Call this when ready for smoothing
        /// </summary>
        private void CalculateSynchedLandingSpot(Vector2 OriginalPosition, Vector2 OriginalHeading, float OriginalFakeAccelerationY, float OriginalJumpDistance)
        {
            // store these for later smoothing out
            originaljumpDistance = OriginalJumpDistance;
            jumpDistance = OriginalJumpDistance;
            thisHitOriginalPos = OriginalPosition;

            // Jumping to the synced start keeps the sprite where it was by adding the jump as an
            // offset that then eases away; offsets under 1 unit are dropped. Distance 250 at speed
            // 375 eases over 250 / 375 x 0.85, about 0.57 s.
            inAirOffset += Position - OriginalPosition; // add the delta
            if (inAirOffset.LengthSquared() < 1.0f) inAirOffset = Vector2.Zero; // remove jitter
            inAirInitialSyncOffset = inAirOffset;
            inAirSmoothingAccTime = 0;
            // Speed 0 falls back to a 0.1 s easing time instead of dividing by zero.
            if (CurrentSpeed != 0)
            {
                inAirSmoothingTime = jumpDistance / CurrentSpeed * 0.85f;
            }
            else
            {
                inAirSmoothingTime = 0.1f;
            }

            Position = OriginalPosition;
            fakeAccelerationY = OriginalFakeAccelerationY;

            base.Heading = OriginalHeading;

            currentExpectedLandingSpot = Position + Heading * jumpDistance;
            // The shadow's landing point is clamped to the camera and tested against every rigid
            // body, rotated ones included; any overlap marks the landing spot blocked, which
            // CollisionResponse reads before letting the enemy pass over jumpable terrain.
            Vector2 original = shadowPosition + Heading * jumpDistance;

            CDGRect cameraRect = Game.Camera.RelBounds;

            if (original.X > cameraRect.Right) { original.X = cameraRect.Right; }
            else if (original.X < cameraRect.Left) { original.X = cameraRect.Left; }

            if (original.Y > cameraRect.Bottom) { original.Y = cameraRect.Bottom; }
            else if (original.Y < cameraRect.Top) { original.Y = cameraRect.Top; }



            landingSpotClear = true;
            foreach (IPhysicsObj obj in Game.PhysicsManager.objList)
            {
                if (obj.rigidBody == true)
                {
                    CDGRect rect = obj.AbsBounds;
                    if (obj.Rotation == 0)
                    {
                        if (rect.Contains(original))
                        {
                            landingSpotClear = false;
                            break;
                        }
                    }
                    else
                    {
                        if(CDGMath.RotatedRectContains(original, rect, obj.Rotation, Vector2.Zero))
                        {
                            landingSpotClear = false;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends only when more than 0.01 of jump distance remains. Each send increments the byte
        /// hit id, wrapping from 255 to 0, and picks a fresh random roll.
        /// </summary>
        public void SyncLandingSpotIfNeeded()
        {
            if (jumpDistance > 0.01)
                Net.Master.SyncLandingSpot(this, Position, Heading, fakeAccelerationY ,fall = (byte)(fall + 1),roll = global::cs.Blit.RNG.@get(319).RandomByte());
        }
        #endregion
        #endregion

        #region Knockdown and Stun
        /// <summary>
        /// Message id put first in the ordered message, followed by n_id.
        /// </summary>
        const byte PredictDeathMessageId = 9;

        /// <summary>
        /// Sends the prediction when online on the master, and always sets the flag, so the landing
        /// in Update runs the death animation.
        /// </summary>
        public void PredictDeath()
        {
            if(BlitNet.Online && Lobby.IsMaster)
            {
                BlitNet.Ordered.Make()
                    .Put(PredictDeathMessageId)
                    .Put(n_id)
                    .Send();
            }
            n_predictDeath = true;
        }

        /// <summary>
        /// Clears Dizzy and Stop, locks facing, sets the knockdown heading, speed and distance,
        /// computes the vertical arc, predicts death or the knockdown response on the master,
        /// counts the air combo and plays the airborne sound.
        /// </summary>
        public virtual void Knockdown(IDamageObj attacker)
        {
            thisHitOriginalPos = Position;

            RemoveStatusEffect(StatusEffect.Dizzy);
            RemoveStatusEffect(StatusEffect.Stop);

            LockFlip = true;
            CurrentSpeed = 0;
            State = CharacterState.KnockedDown;

            float knockdownSpeedmod = 1f;
            float knockdownDistanceMod = 1f;

            if (attacker != null)
            {
                // Heading points from the attacker to the enemy's anchor-adjusted position, and a
                // negative distance mod reverses it toward the attacker. With no attacker the
                // enemy flies straight left or right at random.
                Vector2 heading = new Vector2(X - AnchorX * ScaleX - attacker.X, Y - AnchorY * ScaleY - attacker.Y);
                if (heading != Vector2.Zero)
                {
                    heading = Vector2.Normalize(heading);
                }

                if (attacker.knockdownDistanceMod < 0)
                {
                    heading.X = -heading.X;
                    heading.Y = -heading.Y;
                }

                HeadingX = heading.X;
                HeadingY = heading.Y;
                
                knockdownSpeedmod = attacker.knockdownSpeedMod;
                knockdownDistanceMod = attacker.knockdownDistanceMod;
            }
            else
            {
                HeadingX = global::cs.Blit.RNG.@get(320).RandomPlusMinus();
                HeadingY = 0;
            }


            // The advanced hexxer flies 1250 units at 750; others fly 250 x |distance mod| at 375
            // x speed mod. With both mods at 1 they land after 250 / 375, about 0.67 s, the time
            // handed to MakePrediction.
            if(base.objType == (int)EnemyType.Enemy_Hexxer_Advanced)
            {
                CurrentSpeed = 750;
                jumpDistance = 1250;
            }
            else
            {
                CurrentSpeed = 375f * knockdownSpeedmod;
                jumpDistance = 250f * Math.Abs(knockdownDistanceMod);
            }

            CalculateFakeAccelerationY();
            originaljumpDistance = jumpDistance;

            if( Lobby.IsMaster)
            {
                if(CurrentHealth <= 0)
                {
                    PredictDeath();
                }
                else
                {
                    m_knockdownResponseLB.MakePrediction(m_lsCooldownTimerDict, jumpDistance / CurrentSpeed, m_knockdownResponsePercent);
                }
                
            }

            // The 6th knockdown before landing sets the air-crit combo flag on every active player
            // and triggers the achievement.
            m_airComboCount++;
            StatsHelper.MaxAirCritCombo(m_airComboCount - 1);

            if(m_airComboCount >= 6)
            {
                PlayerManager pMan = Game.PlayerManager;
                int pManActivePlayerArrayCount = pMan.activePlayerArray_count;
                for (int i = 0; i < pManActivePlayerArrayCount; ++i)
                {
                    pMan.activePlayerArray[i].COMBO_AIR_CRIT = true;
                }
                AchievementHelper.TriggerAchievement(AchievementType.COMBO_AIR_CRIT);
            }
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_airborn", this);
        }

        /// <summary>
        /// Adds stun points by class (engineer 1, fighter and tank 2, sniper 10, no class 1) and
        /// restarts the 0.75 s reset window; two sniper stuns in time give 20, so the next hit is a
        /// stun break. Runs the stun block when one is set.
        /// </summary>
        public void StunEnemy(PlayerClassObj classObj = null)
        {
            if (classObj != null)
            {
                switch (classObj.classType)
                {
                    case ClassType.Engineer:
                        m_stunCount += 1;
                        break;
                    case ClassType.Fighter:
                        m_stunCount += 2;
                        break;
                    case ClassType.Sniper:
                        m_stunCount += 10;
                        break;
                    case ClassType.Tank:
                        m_stunCount += 2;
                        break;
                }
            }
            else
            {
                m_stunCount++;
            }

            m_stunLimitCounter = 0.75f;

            if (m_stunResponseLB != null)
            {
                ExecuteLB(m_stunResponseLB, m_stunResponsePercent);
            }
        }
        #endregion

        /// <summary>
        /// Sends the normalised direction scaled by pushAmount; SlavePushTowardsVector recovers the
        /// amount from the vector's length.
        /// </summary>
        public void MasterPushTowardsVector(Vector2 vector, float pushAmount, float duration)
        {
            vector.Normalize();
            Net.Master.NetPushTowardsVector(this, vector * pushAmount, duration);
        }

        /// <summary>
        /// Vectors with a squared length above 0.05 push at twice their length, matching the
        /// doubling in PushTowardsVector; a 100-unit vector gives 200. Smaller ones keep the
        /// squared length as the amount.
        /// </summary>
        public void SlavePushTowardsVector(Vector2 destination, float duration)
        {
            float float0 = destination.LengthSquared();

            m_pushAmount = float0;

            if (float0 > .05)
            {
                m_pushAmount = 2f * (float)Math.Sqrt(float0);
            }

            destination.Normalize();
            m_pushVector = destination;
            m_pushCounter = duration;
            m_pushReduc = duration;
        }

        /// <summary>
        /// The amount is doubled here, and a negative amount pushes against the vector; a zero
        /// vector is kept as it is, so it produces no movement.
        /// </summary>
        public void PushTowardsVector(Vector2 vector, float pushAmount, float duration)
        {
            if (vector != Vector2.Zero)
            {
                vector.Normalize();
            }
            m_pushVector = vector;
            m_pushAmount = pushAmount * 2f;
            m_pushCounter = duration;
            m_pushReduc = duration;
        }

        /// <summary>
        /// Hasted enemies draw four yellow ghosts from the sample buffers at alpha 0.9, 0.7, 0.5
        /// and 0.3; boosted enemies get a red, blue or purple outline drawn as four copies offset 2
        /// units each way. Sniper enemies get these only at full opacity.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            Enemy_Sniper_Basic sniper = this as Enemy_Sniper_Basic;

            if(sniper == null || (sniper != null && sniper.Opacity == 1))
            {
                if (hasStatusEffect(StatusEffect.Haste) || hasStatusEffect(StatusEffect.SuperHaste) || hasStatusEffect(StatusEffect.CronusHaste))
                {
                    Color newColour;
                    newColour = Color.Yellow;
                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, true);
                    m_hasteSprite.Opacity = Opacity;
                    for (int x = 0; x < m_prevFrameCount; x += 1)
                    {
                        float alpha = 0.9f - x * 0.2f;
                        newColour.A = (byte)(255 * alpha);
                        Game.shaderManager.SetColourFillShaderColour(newColour);
                        m_hasteSprite.Position = m_previousStoredPositions[x] + inAirOffset;
                        m_hasteSprite.GoToFrame(m_previousStoredFrames[x]);
                        m_hasteSprite.Flip = m_previousStoredFlips[x];
                        m_hasteSprite.Draw(camera, elapsedSeconds);
                    }
                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, false);
                }

                if (hasStatusEffect(StatusEffect.PowerBoost) || hasStatusEffect(StatusEffect.TechBoost))
                {
                    if (hasStatusEffect(StatusEffect.PowerBoost) && !hasStatusEffect(StatusEffect.TechBoost))
                    {
                        Game.shaderManager.SetColourFillShaderColour(Color.Red);
                    }
                    else if (!hasStatusEffect(StatusEffect.PowerBoost) && hasStatusEffect(StatusEffect.TechBoost))
                    {
                        Game.shaderManager.SetColourFillShaderColour(Color.SkyBlue);
                    }
                    else
                    {
                        Game.shaderManager.SetColourFillShaderColour(Color.MediumPurple);
                    }
                    m_hasteSprite.Opacity = Opacity;
                    Vector2 poz = Position - Anchor * Scale + inAirOffset;
                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, true);
                    m_hasteSprite.GoToFrame(CurrentFrame);
                    m_hasteSprite.Flip = Flip;
                    m_hasteSprite.Position = poz;
                    m_hasteSprite.X -= 2;
                    m_hasteSprite.Draw(camera, elapsedSeconds);
                    m_hasteSprite.X += 4;
                    m_hasteSprite.Draw(camera, elapsedSeconds);
                    m_hasteSprite.Position = poz;
                    m_hasteSprite.Y -= 2;
                    m_hasteSprite.Draw(camera, elapsedSeconds);
                    m_hasteSprite.Y += 4;
                    m_hasteSprite.Draw(camera, elapsedSeconds);
                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, false);
                }
            }
            // Unstoppable tints the sprite half-way to red for this draw only; the stored colour
            // is restored afterwards.
            Color storedColour = TextureColor;

            if(hasStatusEffect(StatusEffect.Unstoppable))
            {
                TextureColor = Color.Lerp(storedColour, Color.Red, 0.5f);
            }

            base.Draw(camera, elapsedSeconds);

            TextureColor = storedColour;
            


        }

        /// <summary>
        /// Sets both counters together so that setting the display does not trigger a beep in
        /// Update.
        /// </summary>
        public void SetCooldownDisplay(float amount)
        {
            m_previousCooldownDisplayCounter = amount;
            m_cooldownDisplayCounter = amount;
        }

        /// <summary>
        /// No shadow while hidden or spawning; the shadow sprite takes the in-air offset so it
        /// lines up with the eased sprite.
        /// </summary>
        public override void DrawShadow(Camera2D camera, float elapsedSeconds)
        {
            if(Visible && !isSpawning)
            {
                m_shadowSprite.inAirOffset = inAirOffset;

                base.DrawShadow(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Places the HUD in screen space above the sprite; grounded knocked-down or dying enemies
        /// subtract the shadow offset so the bar drops with the body. Cooldown timers are drawn
        /// even when the health bar is hidden.
        /// </summary>
        public override void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
            m_enemyHUD.Position = (Position + inAirOffset - camera.RelTopLeftCorner - Anchor * Scale) * camera.Zoom;

            if(!inAir && (State == CharacterState.KnockedDown || State == CharacterState.Dying))
            {
                m_enemyHUD.Y -= (hudYOffset - shadowYOffset + 10) * camera.Zoom;
            }
            else
            {
                m_enemyHUD.Y -= (hudYOffset + 10) * camera.Zoom;
            }
            m_enemyHUD.Y -= 10;

            if (showHealthBar)
            {
                m_enemyHUD.Draw(camera, elapsedSeconds);
            }

            DrawCooldownTimers(camera, elapsedSeconds);
        }
        
        /// <summary>
        /// The countdown turns red at 3 s or less and shows at most two decimals; the debug counter
        /// is drawn only when TrailerEV.displayDebug is set.
        /// </summary>
        public virtual void DrawCooldownTimers(Camera2D camera, float elapsedSeconds)
        {
            if (m_cooldownDisplayCounter > 0)
            {
                m_spellCDText.TextureColor = Color.White;

                if(m_cooldownDisplayCounter <= 3)
                {
                    m_spellCDText.TextureColor = new Color(255, 50, 50);
                }

                m_spellCDText.Position = m_enemyHUD.Position + inAirOffset;
                m_spellCDText.X -= 10 * camera.Zoom;
                m_spellCDText.Y -= 10 * camera.Zoom - 20;
                m_spellCDBG.Position = m_spellCDText.Position + inAirOffset;
                m_spellCDBG.Draw(camera, elapsedSeconds);
                m_spellCDText.Text = BrawlerHelper.BlitSingleFormatHelper(m_cooldownDisplayCounter, "0.##");
                m_spellCDText.Draw(camera, elapsedSeconds);
            }

            if (m_cooldownDebugCounter > 0 && TrailerEV.displayDebug)
            {
                m_debugCDText.Text = BrawlerHelper.BlitSingleFormatHelper(m_cooldownDebugCounter, "0.##");
                m_debugCDText.Position = (shadowPosition + inAirOffset - camera.RelTopLeftCorner + new Vector2(-20, 10)) * camera.Zoom;
                m_debugCDText.Y += 7;
                m_debugCDText.Draw(camera, elapsedSeconds);
            }
        }

        #region Hit Text
        #region Animatable Text
        /// <summary>
        /// Text follows the enemy from 50 units above its bounds, fades in over 0.25 s, rises 30
        /// units over 1.5 s and fades out from 1.25 s.
        /// </summary>
        public override void DrawFadeUpTextSlow(string locString, Color textColour)
        {
            BrawlerTextObj text = Game.TextManager.DrawText(Position, locString, 1.5f, 1);
            text.TextureColor = textColour;
            text.target = this;
            text.checkDisplacement = true;
            text.FontSize = 9;
            text.targetOffsetY = AbsBounds.Top - Y - 50;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.Opacity = 0;
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);

            Tween.To(text, 0.25f, Tween.EaseNone, "Opacity", 1);
            Tween.By(text, 1.5f, Tween.EaseNone, "targetOffsetY", -30);
            Tween.To(text, 0.25f, Tween.EaseNone, "delay", 1.25f, "Opacity", 0);
        }

        /// <summary>
        /// Quicker version: fades in and rises 10 units over 0.15 s, then rises 10 more and fades
        /// out after 0.85 s.
        /// </summary>
        public override void DrawFadeUpTextFast(string locString, Color textColour)
        {
            BrawlerTextObj text = Game.TextManager.DrawText(Position, locString, 1f, 1);
            text.TextureColor = textColour;
            text.target = this;
            text.checkDisplacement = true;
            text.targetOffsetY = AbsBounds.Top - Y - 50;
            text.FontSize = 9;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.Opacity = 0;
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);

            Tween.To(text, 0.15f, Tween.EaseNone, "Opacity", 1);
            Tween.By(text, 0.15f, Tween.EaseNone, "targetOffsetY", -10);
            Tween.By(text, 0.15f, Tween.EaseNone, "delay", 0.85f, "targetOffsetY", -10);
            Tween.To(text, 0.15f, Tween.EaseNone, "delay", 0.85f, "Opacity", 0);
        }

        /// <summary>
        /// Text starts at the shadow offset, slides 25 units down as it scales in, holds for
        /// duration, slides 25 more and fades out 0.15 s after duration.
        /// </summary>
        public void DrawSlideDownText(string locString, Color textureColor, float duration)
        {
            int textOffset = 25;
            
            BrawlerTextObj text = Game.TextManager.DrawText(Position, locString, duration + 0.25f, 1);
            text.targetOffset = shadowOffset;
            text.target = this;
            text.checkDisplacement = true;
            text.Opacity = 1;
            text.FontSize = 9;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            text.TextureColor = textureColor;
            text.Scale = Vector2.Zero;

            Tween.By(text, 0.25f, Ease.Expo.EaseOut, "targetOffsetY", textOffset);
            Tween.By(text, 0.25f, Ease.Expo.EaseIn, "delay", duration, "targetOffsetY", textOffset);
            Tween.To(text, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(text, 0.1f, Ease.Expo.EaseIn, "delay", duration + 0.15f, "Opacity", 0);
        }
        #endregion



        #region Health Collect Text
        /// <summary>
        /// Heals and shows the amount truncated to a whole number.
        /// </summary>
        public virtual void HealEnemy(float amount)
        {
            CurrentHealth += amount;
            RunHealthCollectAnimation((int)amount);
        }
        /// <summary>
        /// Restarts the heal text: the total keeps adding while heals come within 0.5 s, the text
        /// starts 20 units to the side the enemy faces, slides 10 further, scales in and fades
        /// after 0.65 s.
        /// </summary>
        public void RunHealthCollectAnimation(int amount)
        {
            Tween.StopAllContaining(m_healthCollectTextObj, false);

            int textOffset = 10;
            m_healthCollectCounter = 0.5f;

            m_healthCollectTotal += amount;
            m_healthCollectTextObj.Text = m_healthCollectTotal + " HP";

            m_healthCollectTextObj.targetOffset = Vector2.Zero;
            m_healthCollectTextObj.targetOffsetY += textOffset;
            m_healthCollectTextObj.Opacity = 1;
            if (Flip == SpriteEffects.None)
            {
                m_healthCollectTextObj.targetOffsetX += 20;
            }
            else
            {
                m_healthCollectTextObj.targetOffsetX -= 20;
            }
            m_healthCollectTextObj.Scale = Vector2.Zero;

            if (Flip == SpriteEffects.None)
            {
                m_healthCollectTextObj.WidthAnchorAlign = WidthAlign.Left;
                Tween.By(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseOut, "targetOffsetX", textOffset);
                Tween.By(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseIn, "delay", 0.5f, "targetOffsetX", textOffset);
            }
            else
            {
                m_healthCollectTextObj.WidthAnchorAlign = WidthAlign.Right;
                Tween.By(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseOut, "targetOffsetX", -textOffset);
                Tween.By(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseIn, "delay", 0.5f, "targetOffsetX", -textOffset);
            }

            Tween.To(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(m_healthCollectTextObj, 0.1f, Ease.Expo.EaseIn, "delay", 0.65f, "Opacity", 0);
        }
        #endregion
        #endregion

        #region Status Effects
        /// <summary>
        /// Active means remaining duration above zero; the enum value indexes the list directly.
        /// </summary>
        public override bool hasStatusEffect(StatusEffect effect)
        {
            return m_statusEffectDurations[(int)effect] > 0;
        }

        public override float statusEffectDuration(StatusEffect effect)
        {
            return m_statusEffectDurations[(int)effect];
        }

        /// <summary>
        /// Hazards ignore effects, non-master peers accept them only while handling the matching
        /// RPC, and zero durations are ignored. The effect is broadcast before the immunity and
        /// disable checks; ArmorShred gains sniper skill time, Burn primes the tick timer and
        /// records its source, and Stop and Dizzy pause animation and start the visible countdown.
        /// </summary>
        public override void ApplyStatusEffect(CharacterObj source, StatusEffect effect, float duration, bool playSound = true)
        {
            if(this is IHazardObj)
            {
                return;
            }
            if (!Lobby.IsMaster && Net.CurrentRPC != RPC.ApplyStatusEffectEnemy)
            { return; }
            if (duration <= 0) { return; }
            
            Net.Master.ApplyStatusEffectEnemy(this, source, (byte)effect, duration, playSound);

            if (immuneToStopAndDizzy)
            {
                if(effect == StatusEffect.Dizzy || effect == StatusEffect.Stop)
                {
                    DrawSlideDownText("LOC_ID_STATUS_TEXTS_IMMUNE", Color.White, 1);
                    return;
                }
            }
            if (disableStatusEffects)
            {
                return;
            }
            float currentDuration = m_statusEffectDurations[(int)effect];
            switch (effect)
            {
                case StatusEffect.ArmorShred:

                    PlayerClassObj_Sniper sniper = source as PlayerClassObj_Sniper;
                    float bonusDur = 0;
                    if (sniper != null)
                    {
                        bonusDur = sniper.player.GetSkillAmount(SkillType.Snp_Emp_CD);
                    }

                    duration += bonusDur;
                    break;
                case StatusEffect.Burn:
                    if (m_burnCounter <= 0)
                    {
                        m_burnCounter = 0.5f;
                    }
                    if (source != null)
                    {
                        burnSource = source;
                    }
                    break;
                case StatusEffect.Stop:
                case StatusEffect.Dizzy:
                    if (effect == StatusEffect.Dizzy)
                    {
                        StopAllActions();
                        if (GetFrameFromLabel("StunStart") != -1)
                        {
                            PlayAnimation("StunStart", "StunEnd", false, false);
                        }
                    }
                    PauseAnimation();
                    m_previousCooldownDisplayCounter = duration;
                    m_cooldownDisplayCounter = duration;
                    break;
                case StatusEffect.AirStun:
                    break;
            }
            // A new application only lengthens an effect: 3 s left and a 2 s application keep 3 s.
            // The animation restarts only when the effect was inactive.
            if (currentDuration < duration)
            {
                if (currentDuration <= 0)
                {
                    Game.SpriteManager.StopStatusEffectAnimation(this, effect, playSound);
                    Game.SpriteManager.StartStatusEffectAnimation(this, effect, playSound);
                }

                m_statusEffectDurations[(int)effect] = duration;
            }
        }

        /// <summary>
        /// Non-master peers accept removals only while handling the matching RPC; the removal is
        /// broadcast, both timers are zeroed, and Stop or Dizzy resume a paused animation.
        /// </summary>
        public override void RemoveStatusEffect(StatusEffect effect, bool playSound = true)
        {
            if (!Lobby.IsMaster && Net.CurrentRPC != RPC.RemoveStatusEffectEnemy)
            { return; }

            Net.Master.RemoveStatusEffectEnemy(this, (byte)effect, playSound);

            m_statusEffectAnimationCounters[(int)effect] = 0;
            m_statusEffectDurations[(int)effect] = 0;
            Game.SpriteManager.StopStatusEffectAnimation(this, effect, playSound);

            switch(effect)
            {
                case StatusEffect.Stop:
                case StatusEffect.Dizzy:
                    if(IsAnimationPaused)
                    {
                        ResumeAnimation();
                    }
                    break;
            }
        }

        /// <summary>
        /// Goes through every slot, so a removal is sent for each effect whether it was active or
        /// not.
        /// </summary>
        public override void RemoveAllStatusEffects(bool playSounds = true)
        {
            for (int i = 0; i < m_statusEffectDurations.Count; i += 1)
            {
                RemoveStatusEffect((StatusEffect)i, playSounds);
            }
        }
        #endregion
        #region Valid Max and Min Methods

        /// <summary>
        /// Does nothing while an uninterruptible set runs; otherwise stops the running block,
        /// resets the active set's network state and resets the character without clearing death
        /// state.
        /// </summary>
        public void StopAllActions()
        {
            if (m_currentLB != null && m_currentLB.ActiveLS != null && m_currentLB.ActiveLS.uninterruptible)
            {
                return;
            }

            if (m_currentLB != null && m_currentLB.IsActive)
            {
                m_currentLB.Stop();

                if (m_currentLB.ActiveLS != null)
                    m_currentLB.ActiveLS.ResetNetworkState();
            }
            Reset(false, true);

    }

        /// <summary>
        /// Scheduled by RunGoldDropAnimation after the last coin so expelledCoins marks the drop as
        /// finished.
        /// </summary>
        public void CoinsExpelled()
        {
            expelledCoins = true;
        }

        /// <summary>
        /// Gives a rainbow shield sized for the party and one random buff from the 1 to 4 roll:
        /// haste, power boost or unstoppable for 99999 s, or invincibility for 10 s.
        /// </summary>
        public void ApplyRandomCommanderEffect()
        {
            if(killOnSpawn)
            {
                return;
            }

            int numPlayers = Game.PlayerManager.numActivePlayers;
            if(numPlayers > 0)
            {
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numPlayers - 1], true);
            }

            int damageBoostRoll = m_rng.RandomInt(1, 4);
            
            switch (damageBoostRoll)
            {
                case 1:
                    ApplyStatusEffect(this, StatusEffect.Haste, 99999);
                    break;
                case 2:
                    ApplyStatusEffect(this, StatusEffect.PowerBoost, 99999);
                    break;
                case 3:
                    ApplyStatusEffect(this, StatusEffect.Unstoppable, 99999);
                    break;
                case 4:
                    ApplyStatusEffect(this, StatusEffect.Invincible, 10);
                    break;
            }
        }

        #endregion

        #region Reseeting

        /// <summary>
        /// Clears sync ids, indicators and the visible countdown before the base reset; with
        /// resetDeathState it also clears rainbow cycles, the coin flag, HUD scale and killOnSpawn
        /// and resets the gold threshold. Turning pulseIndicator off here needs the arrows from
        /// LoadContent.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            fall = 0;
            roll = 0;
            forceKnockdown = false;
            this.displayOrbIndicator = false;
            this.pulseIndicator = false;
            this.m_cooldownDisplayCounter = 0;
            this.m_previousCooldownDisplayCounter = 0;

            base.Reset(resetDeathState, stopAllTweens);

            if (resetDeathState)
            {
                m_numRainbowRotations = 0;
                expelledCoins = false;
                m_enemyHUD.ScaleX = 0;
                killOnSpawn = false;
                m_previousGoldDropPercent = MaxHealth;
            }

            jumpSyncInfo.Clear();
            teleportInfo.Clear();
        }

        public void RefreshTextObjs()
        {
            m_enemyHUD.RefreshTextObjs();
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Disposes logic blocks and sets, clears buffers, frees the loaded UI only when
        /// contentLoaded, and unregisters the network id only if it still maps to this instance.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {

                m_currentLB = null;

                if (m_wanderRangeLB != null)
                {
                    m_wanderRangeLB.Dispose();
                }
                m_wanderRangeLB = null;

                if (m_projectileRangeLB != null)
                {
                    m_projectileRangeLB.Dispose();
                }
                m_projectileRangeLB = null;

                if (m_meleeRangeLB != null)
                {
                    m_meleeRangeLB.Dispose();
                }
                m_meleeRangeLB = null;
                
                if(m_wanderLBParams != null)
                {
                    Array.Clear(m_wanderLBParams, 0, m_wanderLBParams.Length);
                }
                m_wanderLBParams = null;

                if (m_projectileLBParams != null)
                {
                    Array.Clear(m_projectileLBParams, 0, m_projectileLBParams.Length);
                }
                m_projectileLBParams = null;

                if (m_meleeLBParams != null)
                {
                    Array.Clear(m_meleeLBParams, 0, m_meleeLBParams.Length);
                }
                m_meleeLBParams = null;

                if(m_stunResponseLB != null)
                {
                    m_stunResponseLB.Dispose();
                }
                m_stunResponseLB = null;

                if(m_stunResponsePercent != null)
                {
                    Array.Clear(m_stunResponsePercent, 0, m_stunResponsePercent.Length);
                }
                m_stunResponsePercent = null;

                if(m_deathAnimationLB != null)
                {
                    m_deathAnimationLB.Dispose();
                }
                m_deathAnimationLB = null;

                if(m_idleLB != null)
                {
                    m_idleLB.Dispose();
                }
                m_idleLB = null;

                if(m_knockdownResponseLB != null)
                {
                    m_knockdownResponseLB.Dispose();
                }
                m_knockdownResponseLB = null;
                
                if(m_knockdownResponsePercent != null)
                {
                    Array.Clear(m_knockdownResponsePercent, 0, m_knockdownResponsePercent.Length);
                }
                m_knockdownResponsePercent = null;

                if(m_cooldownResponseLB != null)
                {
                    m_cooldownResponseLB.Dispose();
                }
                m_cooldownResponseLB = null;

                if(m_cooldownResponsePercent != null)
                {
                    Array.Clear(m_cooldownResponsePercent, 0, m_cooldownResponsePercent.Length);
                }
                m_cooldownResponsePercent = null;
                
                Array.Clear(m_previousStoredFrames, 0, m_previousStoredFrames.Length);
                m_previousStoredFrames = null;

                Array.Clear(m_previousStoredPositions, 0, m_previousStoredPositions.Length);
                m_previousStoredPositions = null;

                Array.Clear(m_previousStoredFlips, 0, m_previousStoredFlips.Length);
                m_previousStoredFlips = null;

                Array.Clear(m_aggroArray, 0, m_aggroArray.Length);
                m_aggroArray = null;

                m_currentPlayerTarget = null;


                m_statusEffectDurations.Clear();
                m_statusEffectDurations = null;

                m_statusEffectAnimationCounters.Clear();
                m_statusEffectAnimationCounters = null;

                if(m_getUpLogic != null)
                {
                    m_getUpLogic.Dispose();
                }
                m_getUpLogic = null;

                if(m_idleLogic != null)
                {
                    m_idleLogic.Dispose();
                }
                m_idleLogic = null;

                if(m_walkToMeleeLogic != null)
                {
                    m_walkToMeleeLogic.Dispose();
                }
                m_walkToMeleeLogic = null;

                if(m_walkToProjectileLogic != null)
                {
                    m_walkToProjectileLogic.Dispose();
                }
                m_walkToProjectileLogic = null;

                if(m_enterAttackRange != null)
                {
                    m_enterAttackRange.Dispose();
                }
                m_enterAttackRange = null;

                if(m_dodgeLogic != null)
                {
                    m_dodgeLogic.Dispose();
                }
                m_dodgeLogic = null;

                if(m_getUpDodgeLogic != null)
                {
                    m_getUpDodgeLogic.Dispose();
                }
                m_getUpDodgeLogic = null;
                
                m_lsCooldownTimerDict.Clear();
                m_lsCooldownTimerDict = null;
                if (contentLoaded)
                {
                    m_debugCDText.Dispose();
                    m_debugCDText = null;
                    m_spellCDText.Dispose();
                    m_spellCDText = null;
                    m_spellCDBG.Dispose();
                    m_spellCDBG = null;

                    m_hasteSprite.Dispose();
                    m_hasteSprite = null;

                    m_enemyHUD.Dispose();
                    m_enemyHUD = null;

                    Game.TextManager.DestroyNonResourcePooledTextObj(TextEnum.Text, m_healthCollectTextObj);
                    m_healthCollectTextObj.Dispose();
                    m_healthCollectTextObj = null;

                    m_dummyTarget.Dispose();
                    m_dummyTarget = null;

                    m_orbIndicator.Dispose();
                    m_orbIndicator = null;

                    m_arrowIndicator.Dispose();
                    m_arrowIndicator = null;

                    m_arrowTargetIndicator.Dispose();
                    m_arrowTargetIndicator = null;
                }

                IGoldDropEnemyObj gObj = this as IGoldDropEnemyObj;
                if(gObj != null)
                {
                    // The boss threshold array is left intact; any other threshold array is
                    // cleared before the reference is dropped.
                    if(gObj.goldDropHealthValues != EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES)
                    {
                        Array.Clear(gObj.goldDropHealthValues, 0, gObj.goldDropHealthValues.Length);
                    }
                    gObj.goldDropHealthValues = null;
                }

                m_queuedAggroTarget = null;

                // Only removes the entry when it still points to this instance.
                if(n_dict.ContainsKey(n_id) && n_dict[n_id] == this)
                {
                    n_dict.Remove(n_id);
                }

                base.Dispose();
            }
        }
        #endregion
        #endregion

        #region Networking
        /// <summary>
        /// Snapshot compared by DirtyNetworkEnemy.
        /// </summary>
        private Vector2 n_previousPosition;
        private CharacterObj n_previousTarget;
        private SpriteEffects n_previousFlip;
        
        /// <summary>
        /// Adds flag bits on top of the base state: 0x01 active, 0x02 visible, 0x04 killed.
        /// </summary>
        public override void ToGameObjState(ref GameObjState state)
        {
            base.ToGameObjState(ref state);
            if (m_active)
            {
                state.flags |= 0x01;
            }
            if (m_visible)
            {
                state.flags |= 0x02;
            }
            if (m_isKilled)
            {
                state.flags |= 0x04;
            }
        }

        #region Methods
        /// <summary>
        /// Sends the phase change through Net.Master.
        /// </summary>
        public virtual void ApplyPhase(int x)
        {
            Net.Master.ApplyPhase(this, x);
        }

        public bool NetOwner() { return Lobby.IsMaster; }

        /// <summary>
        /// Network id from NetConstructor, the key of n_dict and the id sent with hits and death
        /// predictions.
        /// </summary>
        public ushort n_id;
			public bool reset = false;

        /// <summary>
        /// True when the enemy moved more than 4 units (16 squared), changed target or flipped
        /// since the last true result; the snapshot updates only then, so slow drift adds up until
        /// it crosses 4 units.
        /// </summary>
        public bool DirtyNetworkEnemy()
        {
            bool b = (Position - n_previousPosition).LengthSquared() > 16f
                     || currentTarget != n_previousTarget
                     || Flip != n_previousFlip;

            if (b)
            {
                n_previousPosition = Position;
                n_previousTarget = currentTarget;
                n_previousFlip = Flip;
            }
            return b;
        }

        /// <summary>
        /// Ids come from a static counter that wraps after 65535; a later enemy given the same id
        /// replaces the entry.
        /// </summary>
        private void NetConstructor()
        {
            n_id = g_id++;
            n_dict[n_id] = this;
        }

        /// <summary>
        /// The first call snapshots the id table and counter; every call restores both from that
        /// snapshot, so enemies created afterwards receive the same ids again.
        /// </summary>
        public static void NetReset()
        {
            if(n_dict_zero == null)
            {
                n_dict_zero = BlitNet.ShallowCopy(n_dict);
                g_id_zero = g_id;
            }

            g_id = g_id_zero;
            n_dict = BlitNet.ShallowCopy(n_dict_zero);
        }

        /// <summary>
        /// Id to enemy lookup shared by every instance.
        /// </summary>
        static private Dictionary<ushort, EnemyObj> n_dict = new Dictionary<ushort, EnemyObj>();

        static private ushort g_id = 0;
        static public ushort g_id_zero = 0;

        static private Dictionary<ushort, EnemyObj> n_dict_zero = null;

        /// <summary>
        /// Returns null for unknown or disposed ids.
        /// </summary>
        public static EnemyObj GetEnemy(ushort id)
        {
            EnemyObj obj = null;

            if(n_dict.TryGetValue(id, out obj) && !obj.IsDisposed)
            {
                return obj;
            }
            return null;
        }

        /// <summary>
        /// Sends the explosion, with its fizzle flag, through Net.Master.
        /// </summary>
        public virtual void NetExplode(bool fizzle)
        {
            Net.Master.Explode(this, fizzle);
        }

        #endregion

        /// <summary>
        /// Bit positions in the hit Bitfield built by HitCharacterMaster; COUNT is the number of
        /// bits it is created with.
        /// </summary>
        public enum B
        {
            forceHit,
            isBurnDamage,
            isBurned,
            dmgGTdmgOverride,
            Invincible,
            hasPlayerSource,
            stunBreak,
            AirStun,
            inAir,
            IsGrapnelProjectile,
            IsGrapnelTargetNull,
            projIsNull,
            IsExplosion,
            damageOverrideNegOne,
            comboAttack,
            canKnockdown,
            canStun,
            alreadyDead,
            SniperVisibility,
            COUNT
        }

        #endregion
    }
}
