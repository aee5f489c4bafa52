/*
 * Runs a multi-phase boss that mixes a whip swipe, an aimed rifle volley that can fan out into
 * many beams, targeted and scattered ground spikes, and a dig-and-teleport move that summons
 * minions. InitializeLogic builds every attack as a serial LogicSet from shared tell, action and
 * exit sets. It then groups them into weighted LogicBlocks that the base class picks from, plus
 * cooldown variants that lock the spike and summon sets. On the lobby master, ChooseLogic compares
 * current health with the m_healthLBMod thresholds and calls ApplyPhase when one is crossed. Spike
 * counters, the spike bounding rect, laser width and FMOD event instances are shared between logic
 * callbacks, Update and Draw, and Dispose tears them down.
 */
using JalmeVik;
using cs.Blit;
using FMOD;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using System;
using System.Collections.Generic;
using System.Linq;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    /// <summary>
    /// Implements IGoldDropEnemyObj through goldDropHealthValues and goldDropSummonValue, and
    /// overrides PerformGoldDropCheck so that a passing drop also flags m_changingStates.
    /// </summary>
    public class Boss_Scorpion : Occlusion_EnemyObj, IGoldDropEnemyObj
    {
        #region Constants
        /// <summary>
        /// Summon timings used by m_summonSupport: the animation speed during the laugh, the wait
        /// before SummonMinions runs, the wait after it before the boss stands again, and the
        /// cooldown that set puts on itself.
        /// </summary>
        protected float m_summonAnimationSpeed = 0.0625f;
        protected float m_summonTellDelay = 1f;
        protected float m_summonExitDelay = 2f;
        protected float m_summonMoveCD = 70f;
        /// <summary>
        /// Passed to every SpawnRPEnemies and KillAllRPEnemies call, so summons and their cleanup
        /// use the same level offset.
        /// </summary>
        protected const int m_summonedEnemyLevelDifference = 5;
        /// <summary>
        /// Squad sizes handed to SummonMinions. The dig move uses the teleport amount with the
        /// teleport list, and the laugh summon uses the laugh amount with one of the two support
        /// lists.
        /// </summary>
        protected float SQUAD_SUMMONAMT_TELEPORT = 5f;
        protected float SQUAD_SUMMONAMT_LAUGH = 1f;
        /// <summary>
        /// Copied into maxRPEnemySummonValue by InitializeData.
        /// </summary>
        private float m_maxEnemySummonValue = 10f;
        /// <summary>
        /// Each summon list is registered once in LoadContent through GenerateRPEnemies. Later
        /// spawn and kill calls use the returned index, not the list, so editing a list after
        /// LoadContent does not change what is summoned.
        /// </summary>
        private List<EnemyType> SUMMONTELEPORT_LIST = new List<EnemyType>() {
            EnemyType.Enemy_Hoplite_Basic, EnemyType.Enemy_Hoplite_Advanced,
            EnemyType.Enemy_Sparker_Basic, EnemyType.Enemy_Sparker_Advanced,
            EnemyType.Enemy_Grenadier_Basic, EnemyType.Enemy_Grenadier_Advanced,
            EnemyType.Enemy_GiantBrute_Basic, EnemyType.Enemy_GiantBrute_Advanced,
            EnemyType.Enemy_Spinner_Basic, EnemyType.Enemy_Spinner_Advanced,
            EnemyType.Enemy_Sniper_Basic, EnemyType.Enemy_Sniper_Advanced,
            EnemyType.Enemy_Lycaon_Basic, EnemyType.Enemy_Lycaon_Advanced,
            EnemyType.Enemy_Buffer_Basic, EnemyType.Enemy_Buffer_Advanced,
            EnemyType.Enemy_ShieldKnight_Basic, EnemyType.Enemy_ShieldKnight_Advanced,
            EnemyType.Enemy_Artillerist_Basic, EnemyType.Enemy_Artillerist_Advanced }; // Idle set
        private List<EnemyType> SUMMONLAUGH_LIST = new List<EnemyType>() { EnemyType.Enemy_Sniper_Basic }; // Support set 1
        private List<EnemyType> SUMMONLAUGH2_LIST = new List<EnemyType>() { EnemyType.Enemy_TimeBomb_Basic }; // Support set 2 - DO NOT add any enemies that can explode on death as it can mess with other summons!
        /// <summary>
        /// Phase thresholds as fractions of MaxHealth, read by ChooseLogic through
        /// m_healthModIndex; entry n triggers ApplyPhase(n). With MaxHealth 1000, the first phase
        /// starts once health drops below 900 and the last below 250.
        /// </summary>
        protected float[] m_healthLBMod = new float[] { 0.90f, 0.75f, 0.50f, 0.25f };

        /// <summary>
        /// Exposed through goldDropHealthValues and goldDropSummonValue for the IGoldDropEnemyObj
        /// interface.
        /// </summary>
        protected float[] m_goldDropHealthValues = new float[] { 0.90f, 0.75f, 0.50f, 0.25f };
        protected float m_goldDropSummonValue = 8;

        // Default logic
        protected Vector2 m_idleOverride = new Vector2(-1.5f, 2.5f);

        // Attack Spread Shot
        protected float m_attackSpreadShotNoCDDelay = 0.75f;
        // Spike Attack
        protected float m_spikeAttackNoCDDelay = 1.5f;
        // Dig
        protected float m_digAnimationSpeed = 1f / 22f;
        /// <summary>
        /// Dig timings in m_digLogic: the laugh before digging, the time spent in the dig loop
        /// while minions are summoned, and how long the boss stays untargetable and non-collidable
        /// after Teleport.
        /// </summary>
        protected float m_digLaughDelay = 1.5f;
        protected float m_digLoopDelay = 1.5f;
        protected float m_digTeleportDelay = 2.5f;
        protected float m_digCD = 75;

        // Attack Whip Swipe
        protected Vector2 m_attackRangeXOverride = new Vector2(150, 225);
        protected Vector2 m_attackRangeYOverride = new Vector2(-150, 150);
        /// <summary>
        /// Whip tell: the set waits this value minus 0.3 seconds, then flashes red twice with 0.1
        /// second gaps. The swing therefore starts about 1.15 seconds after the first red flash.
        /// </summary>
        protected float m_attackSwipeTellDelay = 1.25f;
        protected float m_attackSwipeAnimationSpeed = 1f / 17f;
        /// <summary>
        /// Whip knockdown is scaled by 1.1 for distance and by 1.1 * 0.85 for speed, both on the
        /// boss in m_attackWhipLogic and on the swipe projectile in CastSwipeAttack. A value of 2.5
        /// gives 2.75 and 2.3375.
        /// </summary>
        protected float m_attackSwipeKnockdownDistanceMod = 2.5f;
        protected float m_attackSwipeKnockdownSpeedMod = 2.5f;
        /// <summary>
        /// Uniform scale of the circular swipe projectile created in CastSwipeAttack.
        /// </summary>
        protected float m_swipeStartScale = 8;

        // Attack Spread Shot
        protected float m_attackSpreadShotAimDuration = 0.75f;
        /// <summary>
        /// Beams per normal volley. It is read when InitializeLogic builds m_attackSpreadShotAction
        /// and again when the volley sets copy it into numRifleShots for Draw.
        /// </summary>
        protected int m_attackSpreadShotBulletAmount = 1;
        protected float m_attackSpreadShotDelayDuration = 0.6f;
        protected float m_attackSpreadShotAnimationSpeed = 1f / 12f;
        protected float m_attackSpreadShotExitDelay = 0.25f;
        protected float m_attackSpreadShotExitRest = 0.5f;

        /// <summary>
        /// Angle in degrees between neighbouring beams of a normal volley. It is also pushed into
        /// rifleRotationOffset so that Draw spaces the warning beams the same way FireBullet does.
        /// </summary>
        private float m_rifleAimRotationOffset = 6f;
        /// <summary>
        /// Current aim in degrees. SetRifleRotationToPlayer and Update (while the reticle follows)
        /// write it; FireBullet and Draw read it.
        /// </summary>
        private float m_rifleAimRotation;
        /// <summary>
        /// Turn rate given to the rifle sprite; CDGMath.TurnToFace in Update turns the sprite
        /// toward the target at this rate.
        /// </summary>
        private float m_rifleTurnSpeed = 25f;
        /// <summary>
        /// Rifle knockdown applied to the boss during the volley: 2.5 * 1.1 gives 2.75 distance,
        /// and 3 * 1.1 * 0.85 gives 2.805 speed.
        /// </summary>
        private float m_rifleKnockdownDistanceMod = 2.5f;
        private float m_rifleKnockdownSpeedeMod = 3f;
        protected int m_attackMegaSpreadShotBulletAmount = 30; // This needs to divide evenly into 360 and not produce an average result
        /// <summary>
        /// Beam spacing for the mega volley, also copied into rifleRotationOffset so the warning
        /// beams match.
        /// </summary>
        private float m_rifleMegaAimRotationOffset = 12f;
        private float m_rifleMegaTurnSpeed;

        // Spike Attack
        protected float m_spikeProjectileAnimationSpeed = 1f / 16f;
        /// <summary>
        /// Uniform scale of each spike, applied through ProjectileData and again after
        /// FireProjectile returns.
        /// </summary>
        protected float m_spikeScale = 4.5f;
        /// <summary>
        /// CastSpike adds 20 to this width, so each ground marker is 105 units wide and 105 / 2.65,
        /// about 39.6 units, tall.
        /// </summary>
        protected float m_spikeReticleWidth = 85;
        protected float m_spikeKnockdownDistanceMod = 1f;
        protected float m_spikeKnockdownSpeedMod = 0.5f;
        /// <summary>
        /// The first targeted cast gives its marker the tell delay plus the strike gap plus the
        /// strike delay (0.325 + 0.15 + 0.5 = 0.975 seconds) before the spike rises. Later casts
        /// use the 0.5 second strike delay, with 0.15 seconds between casts.
        /// </summary>
        protected float m_attackSpikeTellLoopDelay = 0.5f;
        protected float m_attackSpikeTellDelay = 0.325f;
        /// <summary>
        /// Targeted spike casts per volley, indexed by active player count minus one: one player
        /// gets 28 casts and four players get 22. The array has only four entries, so the player
        /// count must be 1 to 4.
        /// </summary>
        protected int[] m_attackSpikeStrikeAmountArray = new int[] { 28, 26, 24, 22 };
        protected int m_storedAttackSpikeStrikeAmount;
        protected float m_attackSpikeDelayBetweenStrikes = 0.15f;
        protected float m_attackSpikeStrikeDelay = 0.5f;
        protected float m_attackSpikeWithdrawDelay = 1f;
        protected float m_attackSpikeExitDelay = 0.25f;
        /// <summary>
        /// Lifetime of every spike projectile, and the delay before DestroySingleSpike or
        /// DestroyMultiSpikes runs; ShootSpike uses it for both kinds of spike.
        /// </summary>
        protected float m_attackSpikeStayDuration = 12;
        /// <summary>
        /// Cooldown that all four spike sets add to their target set through AddLSCooldownAction.
        /// </summary>
        protected float m_attackSpikeCD = 25;

        // Forest Spike Attack (FS)
        protected float m_forestSpikeTellLoopDelay = 0.5f;
        protected float m_forestSpikeTellDelay = 0.15f;
        /// <summary>
        /// Untargeted casts per volley, indexed like the targeted array. Each cast drops one spike
        /// per living player at a random offset within m_forestSpikeRange.
        /// </summary>
        protected int[] m_forestSpikeStrikeAmountArray = new int[] { 50, 35, 30, 25 };
        protected int m_storedForestSpikeStrikeAmount;
        /// <summary>
        /// Forest spikes rise this long after their marker appears. The set waits the withdraw
        /// delay after the last cast before exiting.
        /// </summary>
        protected float m_forestSpikeStrikeDelay = 1.5f;
        protected float m_forestSpikeWithdrawDelay = 1.75f;
        protected float m_forestSpikeExitDelay = 0.25f;
        protected float m_forestSpikeStayDuration = 12;
        protected float m_forestSpikeCD = 25;
        /// <summary>
        /// Half extents of the random offset from each player's shadow: up to 500 units left or
        /// right and 300 units up or down.
        /// </summary>
        protected Vector2 m_forestSpikeRange = new Vector2(500, 300);
        protected float m_forestSpikeDelayBetweenStrikes;

        /// <summary>
        /// Full beam thickness. It sets the height of the FireBullet hit strip, the dark outer beam
        /// in Draw, and the starting laserLineWidth.
        /// </summary>
        protected float m_laserLineThickness = 30;
        #endregion

        #region Objects and Variables
        /// <summary>
        /// Drawn only from Draw while m_displayLaserLine is set. Its Orientation drives aiming, and
        /// Draw resets its Rotation every frame to account for the flip.
        /// </summary>
        private BrawlerSpriteObj m_rifleSprite;
        /// <summary>
        /// A projectile with an empty sprite name that FireBullet passes to HitCharacter, so rifle
        /// hits use the normal hit path without a moving bullet.
        /// </summary>
        private ProjectileObj m_blankProjectileObj;
        private Vector2 m_rifleOffsetPos;
        private Vector2 m_rifleFlippedOffsetPos;
        private bool m_displayLaserLine;
        /// <summary>
        /// Reused by each FireBullet call and cleared first, so each player is hit at most once per
        /// beam.
        /// </summary>
        private List<PlayerClassObj> m_playersToHit;
        private bool m_reticleFollowPlayer;
        private Color m_reticleColour = Color.Red;
        /// <summary>
        /// FMOD instances held so that each Play method can replace the previous one and each Stop
        /// method can end it; StopAllLoopEvents and Dispose stop all four.
        /// </summary>
        private FMOD.Studio.EventInstance m_rumbleSingleEvent;
        private FMOD.Studio.EventInstance m_rumbleMultiEvent;
        private FMOD.Studio.EventInstance m_singleElectricityEvent;
        private FMOD.Studio.EventInstance m_multiElectricityEvent;
        /// <summary>
        /// Plays the step sound on the listed animation frames; Update advances it.
        /// </summary>
        private FrameSound m_walkFrameSound1;

        /// <summary>
        /// Bounding rect of the spikes raised since ResetSpikePositionRect. Its centre places
        /// m_dummyTarget, which emits the electricity and multi-spike sounds.
        /// </summary>
        private CDGRect m_spikePositionRect;
        private FMOD.Studio.EventInstance m_singleSpikeSFX;

        /// <summary>
        /// The laugh-and-summon set. It puts a cooldown tagged Tag_CD_Summon_UNBREAKABLE on itself.
        /// </summary>
        protected LogicSet m_summonSupport;
        protected float m_invulnShieldDuration;
        /// <summary>
        /// One block per phase, each holding only m_digLogic; SetLogic runs them with weight 100.
        /// </summary>
        protected LogicBlock m_switchMode1LB;
        protected LogicBlock m_switchMode2LB;
        protected LogicBlock m_switchMode3LB;
        protected LogicBlock m_switchMode4LB;
        /// <summary>
        /// Index of the next health threshold to test. ApplyPhase(x) sets it to x + 1, so each
        /// threshold fires once when phases advance in order.
        /// </summary>
        protected int m_healthModIndex;
        /// <summary>
        /// Indices returned by GenerateRPEnemies in LoadContent, passed later to SpawnRPEnemies and
        /// KillAllRPEnemies.
        /// </summary>
        int m_summonLaughListIndex;
        int m_summonLaugh2ListIndex;
        int m_summonTeleportListIndex;
        /// <summary>
        /// Weighted blocks that the base class chooses between. Each Set...Logic call pairs its
        /// weight array with the sets in AddLogicSet order.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicSet m_digLogic;
        protected LogicSet m_attackSpikeGeneralTell;
        protected LogicSet m_attackSpikeGeneralExit;
        protected LogicSet m_attackSpikeAction;
        protected LogicSet m_attackSpikeExit;
        protected LogicSet m_forestSpikeAction;
        protected LogicSet m_forestSpikeExit;
        protected LogicSet m_attackSpreadShotGeneralTell;
        protected LogicSet m_attackSpreadShotGeneralExit;
        protected LogicSet m_attackSpreadShotAction;
        protected LogicSet m_attackSpreadShotExit;
        protected LogicSet m_attackMegaSpreadShotAction;
        protected LogicSet m_attackMegaSpreadShotExit;
        protected LogicSet m_attackWhipLogic;
        protected LogicSet m_attackSpreadShotLogic;
        protected LogicSet m_attackMegaSpreadShotLogic;
        protected LogicSet m_attackSpikeLogic;
        protected LogicSet m_forestSpikeLogic;
        protected LogicSet m_attackSpreadShotNoCDLogic;
        protected LogicSet m_attackMegaSpreadShotNoCDLogic;
        protected LogicSet m_attackSpikeNoCDLogic;
        protected LogicSet m_forestSpikeNoCDLogic;
        /// <summary>
        /// Minimum and maximum distance passed to SpawnRPEnemies for every summon.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 500;
        private const float MAX_SUMMON_DISTANCE = 750;
        /// <summary>
        /// Marker used by the last Teleport. The next teleport rejects it, so the boss moves
        /// elsewhere whenever another marker turns up.
        /// </summary>
        private MarkerObj m_previousWaypoint;
        /// <summary>
        /// Set when a gold drop check passes, and cleared by ApplyPhase or by ChooseLogic once a
        /// cooldown is counting. While it is set, GetTotalDamageDealt quarters its result.
        /// </summary>
        protected bool m_changingStates = false;
        #endregion

        #region Gold Drop Properties
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set => m_goldDropHealthValues = value; }
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set => m_goldDropSummonValue = value; }
        #endregion

        #region Network Sync Properties
        /// <summary>
        /// Targeted spikes currently up. ShootSpike raises it and DestroySingleSpike lowers it, and
        /// it drives the electricity sound parameter.
        /// </summary>
        public int numSpikesUp { get; set; }
        /// <summary>
        /// Forest spikes raised in the current volley. Reaching the stored amount starts the shared
        /// destroy timer and switches the sounds, and DestroyMultiSpikes sets it back to 0.
        /// </summary>
        public int numMultiSpikesUp { get; set; }
        /// <summary>
        /// Tweened from m_laserLineThickness down to 0 by DisplayLaserLine; Draw narrows the inner
        /// beam layers with it.
        /// </summary>
        public float laserLineWidth { get; set; }
        /// <summary>
        /// Set from the bullet amount by each volley set, so Draw shows one warning beam per beam
        /// FireBullet will fire.
        /// </summary>
        public int numRifleShots { get; set; }
        public float rifleRotationOffset { get; set; }
        /// <summary>
        /// The volley tell sets this to blue while the reticle tracks and back to red once the aim
        /// locks.
        /// </summary>
        public Color reticleColour { get { return m_reticleColour; } set => m_reticleColour = value; }
        public bool reticleFollowPlayer { get { return m_reticleFollowPlayer; } set => m_reticleFollowPlayer = value; }
        #endregion

        #region Properties
        public BrawlerSpriteObj rifleSprite { get { return m_rifleSprite; } }
        /// <summary>
        /// Rifle mount position relative to the boss before scaling, mirrored in X when the boss
        /// sprite is flipped.
        /// </summary>
        public Vector2 rifleOffset { get { if (this.Flip == SpriteEffects.None) { return m_rifleOffsetPos; } return m_rifleFlippedOffsetPos; } }
        #endregion

        #region Constructor
        /// <summary>
        /// The four phase blocks are created here so that InitializeLogic can add m_digLogic to
        /// them; all of them share m_rng.
        /// </summary>
        public Boss_Scorpion(GameController game) : base(game, "Enemy_Scorpion_Character") {
            this.Name = "Scorpion";
            m_objType = (int)EnemyType.Boss_Scorpion;
            m_playersToHit = new List<PlayerClassObj>();
            showHealthBar = false;
            spawnAnimType = EnemySpawnAnimType.None;
            isBoss = true;
            m_hitEvent = "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_hit";
            m_killEvent = "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_death";
            m_walkFrameSound1 = new FrameSound(this, new int[] { 15, 18, 20 }, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_step", false);

            m_switchMode1LB = new LogicBlock(m_rng);
            m_switchMode2LB = new LogicBlock(m_rng);
            m_switchMode3LB = new LogicBlock(m_rng);
            m_switchMode4LB = new LogicBlock(m_rng);
            canDodgeThrough = false;
            landSize = 2;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Loads in steps and yields null between them, so the caller can spread the work over
        /// several frames. The summon sprite sheets must load before GenerateRPEnemies registers
        /// the lists, and base.LoadContent runs last.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<object> LoadContent() {
            // Every Lelantos is drawn with the Enemy_Scorpion_Character of the Boss_Scorpion spritesheet
            foreach (object item in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Boss_Scorpion)) {
                yield return null;
            }
            ChangeSprite("Enemy_Scorpion_Character");
            // Template for rifle hits. It copies the boss's stun and knockdown values as they are
            // at load time.
            m_blankProjectileObj = new ProjectileObj("");
            m_blankProjectileObj.SourceObj = this;
            // Melee attack
            m_blankProjectileObj.canPush = true;
            m_blankProjectileObj.canStun = true;
            m_blankProjectileObj.forceKnockdown = true;
            m_blankProjectileObj.stunStr = stunStr;
            m_blankProjectileObj.knockdownStr = knockdownStr;
            m_blankProjectileObj.knockdownDistanceMod = knockdownDistanceMod;
            m_blankProjectileObj.knockdownSpeedMod = knockdownDistanceMod;
            // The rifle sprite is created here, so InitializeData can only scale it once this has
            // run.
            m_rifleSprite = new BrawlerSpriteObj("Projectile_ScorpionRifle_Sprite");
            m_rifleSprite.TurnSpeed = m_rifleTurnSpeed;

            foreach (object item in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMONTELEPORT_LIST, SUMMONLAUGH_LIST, SUMMONLAUGH2_LIST)) {
                yield return null;
            }

            // Each call returns the index that the summon and death-cleanup calls later use for
            // that list.
            m_summonLaughListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMONLAUGH_LIST, 5);
            m_summonLaugh2ListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMONLAUGH2_LIST, 5);
            m_summonTeleportListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMONTELEPORT_LIST, 5);

            foreach (object asyncLoadSprite in base.LoadContent()) {
                yield return null;
            }
        }

        protected override void InitializeData() {
            base.InitializeData();
            // Shadow and collision sizes for the large body; 200 * 0.85 makes shadowYOffset 170.
            shadowWidth = 520;
            shadowYOffset = (float)(200 * 0.85f);
            shadowXOffset = -30;

            collisionEllipseWidth = 480;
            m_rifleOffsetPos = new Vector2(-10, -46);
            m_rifleFlippedOffsetPos = new Vector2(10, -46);

            // Skips scaling when the rifle sprite has not been created yet.
            if (m_rifleSprite != null) {
                m_rifleSprite.Scale = this.Scale;
            }
            m_idleDuration = m_idleOverride;
            m_attackRangeX = m_attackRangeXOverride;
            m_attackRangeY = m_attackRangeYOverride;
            // The boss cannot be stopped or dizzied.
            immuneToStopAndDizzy = true;

            maxRPEnemySummonValue = m_maxEnemySummonValue;
        }

        /// <summary>
        /// Use this to setup the logic of this object
        /// </summary>
        protected override void InitializeLogic() {
            base.InitializeLogic();
            // The player count chooses the spike volley sizes. It is raised to at least 1 so that
            // the array index never drops below 0.
            int playerAmount = Game.PlayerManager.numActivePlayers;
            if (playerAmount <= 0) {
                playerAmount = 1;
            }

            #region LogicSet construction
            // Whip HSC
            m_attackWhipLogic = new LogicSet(this.GetType().ToString() + ":m_attackWhipLogic");
            // Whip attack: walks into attack range, locks facing, flashes red through the tell,
            // swings, then stands idle and calls the cooldown.
            LogicSet.Begin(m_attackWhipLogic);
            LogicSet.Add(new RunLogicSetAction(m_enterAttackRange), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_whip_prep", this), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack3TellStart", "Attack3TellEnd", false, false, false), SequenceType.Serial);
            // The boss's own knockdown values are raised only for the swing; forceKnockdown is
            // cleared again once the animation ends.
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 1.1f * 0.85f * m_attackSwipeKnockdownSpeedMod), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f * m_attackSwipeKnockdownDistanceMod), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSwipeTellDelay - 0.3f), SequenceType.Serial);
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.1f), SequenceType.Serial);
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.1f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackSwipeAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_whip", this), SequenceType.Serial);
            // The action animation is split four frames before its end, so CastSwipeAttack spawns
            // the swipe near the end of the swing and the last frames play afterwards.
            LogicSet.Add(new PlayAnimationAction(this, this.GetFrameFromLabel("Attack3ActionStart"), this.GetFrameFromLabel("Attack3ActionEnd") - 4, false, false, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "CastSwipeAttack"), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, this.GetFrameFromLabel("Attack3ActionEnd") - 3, this.GetFrameFromLabel("Attack3ActionEnd"), false, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", false), SequenceType.Serial);
            // m_storedAnimSpeed is captured when the set is built, so AnimationSpeed returns to
            // the value it had during InitializeLogic.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            // Ends through CallCooldownAction, unlike the no-cooldown variants, which end on a
            // plain delay.
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            // Attack Spread Shot general tell
            m_attackSpreadShotGeneralTell = new LogicSet(this.GetType().ToString() + ":m_attackSpreadShotGeneralTell");
            // Shared aim phase for both volley sizes. It freezes and faces the boss, lets the
            // reticle track for the aim duration, then turns it red and holds still for the delay,
            // so the aim is fixed before firing.
            LogicSet.Begin(m_attackSpreadShotGeneralTell);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "reticleColour", Color.Blue), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "reticleFollowPlayer", true), SequenceType.Serial);
            // Snaps the aim straight to the target first, so the laser starts on the player
            // instead of turning from an old angle.
            LogicSet.Add(new RunFunctionAction(this, "SetRifleRotationToPlayer"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DisplayLaserLine", m_attackSpreadShotAimDuration + m_attackSpreadShotDelayDuration), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpreadShotAimDuration), SequenceType.Serial);
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "reticleFollowPlayer", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "reticleColour", Color.Red), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpreadShotDelayDuration), SequenceType.Serial);
            // The fast animation speed and raised knockdown carry over into the action and exit
            // sets that follow.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackSpreadShotAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 1.1f * 0.85f * m_rifleKnockdownSpeedeMod), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f * m_rifleKnockdownDistanceMod), SequenceType.Serial);
            LogicSet.End();

            // Attack Spread Shot general exit
            m_attackSpreadShotGeneralExit = new LogicSet(this.GetType().ToString() + ":m_attackSpreadShotGeneralExit");
            // Plays the recoil, loops it for the exit delay, restores animation speed and
            // knockdown, stands idle, then rests before the outer set continues.
            LogicSet.Begin(m_attackSpreadShotGeneralExit);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, this.GetFrameFromLabel("Attack1ActionStart") + 1, this.GetFrameFromLabel("Attack1ActionEnd"), true, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpreadShotExitDelay), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpreadShotExitRest), SequenceType.Serial);
            LogicSet.End();

            // Attack Spread Action specific
            m_attackSpreadShotAction = new LogicSet(this.GetType().ToString() + ":m_attackSpreadShotAction");
            // Fires the centre beam, then beams in mirrored pairs around it. The loop runs at
            // build time: with an amount of 1, (int)(0.5f) is 0, so only the centre beam fires.
            LogicSet.Begin(m_attackSpreadShotAction);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_shot", this), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "FireBullet", 0), SequenceType.Serial);
            for (int i = 1; i < (int)(m_attackSpreadShotBulletAmount / 2f); i++) {
                LogicSet.Add(new RunFunctionAction(this, "FireBullet", i * m_rifleAimRotationOffset), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "FireBullet", i * m_rifleAimRotationOffset * -1), SequenceType.Serial);
            }
            LogicSet.End();

            // Attack Spread Action specific
            m_attackMegaSpreadShotAction = new LogicSet(this.GetType().ToString() + ":m_attackMegaSpreadShotAction");
            // With an amount of 30, (int)(15f) is 15, so i runs from 1 to 14. That gives the
            // centre beam plus 28 more, spaced 12 degrees apart out to 168 degrees on either side.
            LogicSet.Begin(m_attackMegaSpreadShotAction);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_multishot", this), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "FireBullet", 0), SequenceType.Serial);
            for (int i = 1; i < (int)(m_attackMegaSpreadShotBulletAmount / 2f); i++) {
                LogicSet.Add(new RunFunctionAction(this, "FireBullet", i * m_rifleMegaAimRotationOffset), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "FireBullet", i * m_rifleMegaAimRotationOffset * -1), SequenceType.Serial);
            }
            LogicSet.End();

            // Attack Spread Shot logic
            m_attackSpreadShotLogic = new LogicSet(this.GetType().ToString() + ":m_attackSpreadShotLogic");
            // Normal volley: sets the rifle turn speed, shot count and spacing before the shared
            // tell, because Update and Draw read them while the tell runs.
            LogicSet.Begin(m_attackSpreadShotLogic);
            LogicSet.Add(new ChangePropertyAction(m_rifleSprite, "TurnSpeed", m_rifleTurnSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_shot_prep", this), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "numRifleShots", m_attackSpreadShotBulletAmount), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "rifleRotationOffset", m_rifleAimRotationOffset), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralExit), SequenceType.Serial);
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            // Attack Spread Shot logic
            m_attackMegaSpreadShotLogic = new LogicSet(this.GetType().ToString() + ":m_attackMegaSpreadShotLogic");
            // Mega volley: same order as the normal volley, with the mega count, spacing, turn
            // speed and action set.
            LogicSet.Begin(m_attackMegaSpreadShotLogic);
            LogicSet.Add(new ChangePropertyAction(m_rifleSprite, "TurnSpeed", m_rifleMegaTurnSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_multishot_prep", this), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "numRifleShots", m_attackMegaSpreadShotBulletAmount), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "rifleRotationOffset", m_rifleMegaAimRotationOffset), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackMegaSpreadShotAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralExit), SequenceType.Serial);
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();


            // Attack Spread Shot NO CD
            m_attackSpreadShotNoCDLogic = new LogicSet(this.GetType().ToString() + ":m_attackSpreadShotNoCDLogic");
            // No-cooldown copy used by the wander block. It repeats the normal volley but ends
            // idle with a short rest instead of CallCooldownAction.
            LogicSet.Begin(m_attackSpreadShotNoCDLogic);
            LogicSet.Add(new ChangePropertyAction(m_rifleSprite, "TurnSpeed", m_rifleTurnSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_shot_prep", this), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "numRifleShots", m_attackSpreadShotBulletAmount), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "rifleRotationOffset", m_rifleAimRotationOffset), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralExit), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpreadShotNoCDDelay), SequenceType.Serial);
            LogicSet.End();

            // Attack Spread Shot mega NO CD
            m_attackMegaSpreadShotNoCDLogic = new LogicSet(this.GetType().ToString() + ":m_attackMegaSpreadShotNoCDLogic");
            // Mega no-cooldown copy. It ends on the rest delay only, because the general exit has
            // already restored Idle and LockFlip.
            LogicSet.Begin(m_attackMegaSpreadShotNoCDLogic);
            LogicSet.Add(new ChangePropertyAction(m_rifleSprite, "TurnSpeed", m_rifleMegaTurnSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_multishot_prep", this), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "numRifleShots", m_attackMegaSpreadShotBulletAmount), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "rifleRotationOffset", m_rifleMegaAimRotationOffset), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackMegaSpreadShotAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpreadShotGeneralExit), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpreadShotNoCDDelay), SequenceType.Serial);
            LogicSet.End();

            // Spike Attack general tell
            m_attackSpikeGeneralTell = new LogicSet(this.GetType().ToString() + ":m_attackSpikeGeneralTell");
            // Shared spike wind-up: stops the boss, resets the spike bounding rect before any
            // spike rises, raises the boss's knockdown values, then loops the tell animation.
            LogicSet.Begin(m_attackSpikeGeneralTell);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "ResetSpikePositionRect"), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 1.1f * 0.85f * m_spikeKnockdownSpeedMod), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f * m_spikeKnockdownDistanceMod), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack2TellStart", "Attack2TellLoopStart", false, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack2TellLoopStart", "Attack2TellLoopEnd", true, false, false), SequenceType.Serial);
            LogicSet.End();

            // Spike Attack general exit
            m_attackSpikeGeneralExit = new LogicSet(this.GetType().ToString() + ":m_attackSpikeGeneralExit");
            // Shared spike exit: plays the finish sound and exit animation, then releases facing
            // and returns to Idle.
            LogicSet.Begin(m_attackSpikeGeneralExit);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_prep_finish", this), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.End();

            // Spike Attack specific
            m_attackSpikeAction = new LogicSet(this.GetType().ToString() + ":m_attackSpikeAction");
            // Targeted volley: after the tell loop it starts the rumble, then casts one spike per
            // living player per step at that player's current shadow.
            LogicSet.Begin(m_attackSpikeAction);
            LogicSet.Add(new DelayAction(m_attackSpikeTellLoopDelay), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayRumbleSingleEvent"), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_prep", this), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack2TellLoopEnd", "Attack2TellEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopStart", "Attack2LoopEnd", true, false, false), SequenceType.Serial);
            // Read once at build time. ShootSpike compares numSpikesUp with this value, so later
            // changes in player count alter neither the volley size nor that comparison.
            m_storedAttackSpikeStrikeAmount = m_attackSpikeStrikeAmountArray[playerAmount - 1];
            for (int i = 0; i < m_storedAttackSpikeStrikeAmount; i++) {
                // Only the first cast gets the smoke burst and the longer marker time, because no
                // strike gap comes before it.
                if (i == 0) {
                    LogicSet.Add(new RunFunctionAction(this, "RunSingleSpikeSmokeEffect"), SequenceType.Serial);
                    LogicSet.Add(new RunFunctionAction(this, "CastSpike", m_attackSpikeTellDelay + m_attackSpikeDelayBetweenStrikes + m_attackSpikeStrikeDelay, true, true), SequenceType.Serial);
                } else {
                    LogicSet.Add(new DelayAction(m_attackSpikeDelayBetweenStrikes), SequenceType.Serial);
                    LogicSet.Add(new RunFunctionAction(this, "CastSpike", m_attackSpikeStrikeDelay, true, true), SequenceType.Serial);
                }
            }
            // Holds the set after the last cast before the shared exit runs.
            LogicSet.Add(new DelayAction(m_attackSpikeWithdrawDelay), SequenceType.Serial);
            LogicSet.End();

            // Forest Spike Attack specific (FS)
            m_forestSpikeAction = new LogicSet(this.GetType().ToString() + ":m_forestSpikeAction");
            // Forest volley: same tell, then 50, 35, 30 or 25 untargeted casts for 1 to 4 players,
            // each spike rising 1.5 seconds after its marker.
            LogicSet.Begin(m_forestSpikeAction);
            LogicSet.Add(new DelayAction(m_forestSpikeTellLoopDelay), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayRumbleMultiEvent"), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_prep", this), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack2TellLoopEnd", "Attack2TellEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopStart", "Attack2LoopEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_forestSpikeTellDelay), SequenceType.Serial);
            m_storedForestSpikeStrikeAmount = m_forestSpikeStrikeAmountArray[playerAmount - 1];
            for (int i = 0; i < m_storedForestSpikeStrikeAmount; i++) {
                LogicSet.Add(new DelayAction(m_forestSpikeDelayBetweenStrikes), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "CastSpike", m_forestSpikeStrikeDelay, false, false), SequenceType.Serial);
            }
            LogicSet.Add(new DelayAction(m_forestSpikeWithdrawDelay), SequenceType.Serial);
            LogicSet.End();

            // Spike Attack logic
            m_attackSpikeLogic = new LogicSet(this.GetType().ToString() + ":m_attackSpikeLogic");
            LogicSet.Begin(m_attackSpikeLogic);
            // Zeroes the counter before the volley, so the first spike starts the electricity loop
            // and the last one fades the rumble.
            LogicSet.Add(new ChangePropertyAction(this, "numSpikesUp", 0), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralExit), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpikeExitDelay), SequenceType.Serial);
            // The cooldown is added before CallCooldownAction runs. All four spike sets share the
            // same tag string.
            LogicSet.Add(new AddLSCooldownAction(this, m_attackSpikeCD, m_attackSpikeLogic), SequenceType.Serial);
            // The tag is assigned directly rather than as an action, so it is set when the set is
            // built.
            m_attackSpikeLogic.Tag = "Tag_CD_SpikeAttack";
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            // Forest Spike Attack logic (FS)
            m_forestSpikeLogic = new LogicSet(this.GetType().ToString() + ":m_forestSpikeLogic");
            LogicSet.Begin(m_forestSpikeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "numMultiSpikesUp", 0), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_forestSpikeAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralExit), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_forestSpikeExitDelay), SequenceType.Serial);
            LogicSet.Add(new AddLSCooldownAction(this, m_forestSpikeCD, m_forestSpikeLogic), SequenceType.Serial);
            m_forestSpikeLogic.Tag = "Tag_CD_SpikeAttack";
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            // Spike Attack NO CD
            m_attackSpikeNoCDLogic = new LogicSet(this.GetType().ToString() + ":m_attackSpikeNoCDLogic");
            LogicSet.Begin(m_attackSpikeNoCDLogic);
            LogicSet.Add(new ChangePropertyAction(this, "numSpikesUp", 0), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralExit), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackSpikeExitDelay), SequenceType.Serial);
            // Puts the cooldown on m_attackSpikeLogic rather than on itself, so a volley from the
            // wander block still locks the cooldown version used by the range blocks.
            LogicSet.Add(new AddLSCooldownAction(this, m_attackSpikeCD, m_attackSpikeLogic), SequenceType.Serial);
            m_attackSpikeNoCDLogic.Tag = "Tag_CD_SpikeAttack";
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_spikeAttackNoCDDelay), SequenceType.Serial);
            LogicSet.End();

            // Forest Spike Attack NO CD (FS)
            m_forestSpikeNoCDLogic = new LogicSet(this.GetType().ToString() + ":m_forestSpikeNoCDLogic");
            LogicSet.Begin(m_forestSpikeNoCDLogic);
            LogicSet.Add(new ChangePropertyAction(this, "numMultiSpikesUp", 0), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralTell), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_forestSpikeAction), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_attackSpikeGeneralExit), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_forestSpikeExitDelay), SequenceType.Serial);
            // Likewise locks m_forestSpikeLogic, the version used by the range blocks.
            LogicSet.Add(new AddLSCooldownAction(this, m_forestSpikeCD, m_forestSpikeLogic), SequenceType.Serial);
            m_forestSpikeNoCDLogic.Tag = "Tag_CD_SpikeAttack";
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_spikeAttackNoCDDelay), SequenceType.Serial);
            LogicSet.End();

            // Dig logic - This only needs to be ran ONCE
            m_digLogic = new LogicSet(this.GetType().ToString() + ":m_digLogic");
            // Dig and teleport: laughs, digs in, summons the teleport squad while underground,
            // teleports, stays untargetable and non-collidable for m_digTeleportDelay, then digs
            // out.
            LogicSet.Begin(m_digLogic);
            // enteredArena is cleared and held by dontUpdateEnteredArena; Teleport releases the
            // hold on the master.
            LogicSet.Add(new ChangePropertyAction(this, "enteredArena", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "dontUpdateEnteredArena", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_laugh", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "LaughLoopStart", "LaughLoopEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_digLaughDelay), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_digAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_dig", this), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunFullSmokeEffect", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "DigInStart", "DigInEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "DigLoopStart", "DigLoopEnd", true, false, true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT_TELEPORT, true), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_digLoopDelay), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "DigDropStart", "DigDropEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "hasShadow", false), SequenceType.Serial);
            // Teleport moves the boss only on the lobby master. The NetSyncAction sits between it
            // and consumeTeleportInfo, which matches Teleport's note that a delay must follow it.
            LogicSet.Add(new RunFunctionAction(this, "Teleport"), SequenceType.Serial);
            LogicSet.Add(new NetSyncAction(), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "consumeTeleportInfo"), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_digTeleportDelay), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "hasShadow", true), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_appear", this), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunFullSmokeEffect", true), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "DigOutStart", "DigOutEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.End();
            
            // Summon support - This only needs to be ran ONCE
            m_summonSupport = new LogicSet(this.GetType().ToString() + ":m_summonSupport");
            // Laugh summon: freezes facing, laughs, calls SummonMinions without a teleport,
            // restores animation speed, then sets its own cooldown before CallCooldownAction.
            LogicSet.Begin(m_summonSupport);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_summonAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_laugh", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "LaughLoopStart", "LaughLoopEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_summonTellDelay), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT_LAUGH, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_summonExitDelay), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport), SequenceType.Serial);
            m_summonSupport.Tag = "Tag_CD_Summon_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();
            #endregion

            #region LogicBlock construction
            // Cooldown LBs
            m_cooldownLB = new LogicBlock(m_rng);
            // Weights follow AddLogicSet order, so dig has weight 0 here and is never chosen from
            // the cooldown block; in this class it runs through the phase blocks.
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_digLogic);
            SetCooldownResponseLB(m_cooldownLB, new int[] { 55, 15, 30, 0 });

            // Other LBs
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackWhipLogic, m_attackSpreadShotNoCDLogic,
                m_attackMegaSpreadShotNoCDLogic, m_attackSpikeNoCDLogic, m_forestSpikeNoCDLogic);
            // Wander never walks or whips. The normal and mega volleys get 35 and 30, each spike
            // kind gets 15, and idle gets 5.
            SetWanderRangeLogic(m_wanderLB, new int[] { 5, 0, 0, 0, 35, 30, 15, 15 });
            
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackWhipLogic, m_attackSpreadShotLogic,
                m_attackMegaSpreadShotLogic, m_attackSpikeLogic, m_forestSpikeLogic);
            // At projectile range both spike kinds get 20 each and every other set gets 10.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 10, 10, 10, 10, 10, 10, 20, 20 });
            
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackWhipLogic, m_attackSpreadShotLogic,
                m_attackMegaSpreadShotLogic, m_attackSpikeLogic, m_forestSpikeLogic);
            // At melee range the walk-to-projectile, whip and both spike sets get 15 each, and the
            // rest get 10.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 10, 10, 15, 15, 10, 10, 15, 15 });

            // Every phase block holds only the dig move.
            m_switchMode1LB.AddLogicSet(m_digLogic);
            m_switchMode2LB.AddLogicSet(m_digLogic);
            m_switchMode3LB.AddLogicSet(m_digLogic);
            m_switchMode4LB.AddLogicSet(m_digLogic);
            InitializeDeathAnimationLogic();
            #endregion
        }

        /// <summary>
        /// Builds two death sequences and swaps them into m_deathAnimationLB. The first fades the
        /// boss out and removes it. The second also kills all enemies, stops the music and runs a
        /// white fade around the external resume call. RunDeathAnimation chooses between them by
        /// weight.
        /// </summary>
        public void InitializeDeathAnimationLogic() {
            LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(deathAnimationLS);
            LogicSet.Add(new RunFunctionAction(this, "StopAllLoopEvents"), SequenceType.Serial);
            // Summons from all three lists are killed before the boss enters the Dying state.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonLaughListIndex, m_summonedEnemyLevelDifference), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonLaugh2ListIndex, m_summonedEnemyLevelDifference), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonTeleportListIndex, m_summonedEnemyLevelDifference), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "DeathLoopStart", "DeathLoopEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", 5.5f, 2f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DropGold", true, 0, true), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Front End/BossFight/sfx_fe_boss_generic_explosion", this), SequenceType.Serial);
            // Parallel lets the shadow fade together with the body over the same 6 seconds.
            LogicSet.Add(new TweenPropertyAction(this.shadowSprite, 6f, Tween.EaseNone, true, "Opacity", 0), SequenceType.Parallel);
            LogicSet.Add(new TweenPropertyAction(this, 6f, Tween.EaseNone, true, "Opacity", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this), SequenceType.Serial);
            LogicSet.End();

            LogicSet deathAnimationFinalLS = new LogicSet(this.GetType().ToString() + ":deathAnimation2LS");
            LogicSet.Begin(deathAnimationFinalLS);
            LogicSet.Add(new RunFunctionAction(this, "StopAllLoopEvents"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllEnemies", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonLaughListIndex, m_summonedEnemyLevelDifference), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonLaugh2ListIndex, m_summonedEnemyLevelDifference), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonTeleportListIndex, m_summonedEnemyLevelDifference), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "StopMusic"), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "DeathLoopStart", "DeathLoopEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", 5.5f, 2f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DropGold", true, 0, true), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Front End/BossFight/sfx_fe_boss_generic_explosion", this), SequenceType.Serial);
            // After the explosions start: 4 seconds, then fade to white; 2 more, then the
            // explosions stop; 1.5 more, then the resume call; 1 more, then fade from white and
            // removal.
            LogicSet.Add(new DelayAction(4f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "FadeToWhite"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(2), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1.5f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "ExecuteExternalResumeCall"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "FadeFromWhite"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this), SequenceType.Serial);
            LogicSet.End();

            // The base block is disposed before it is replaced by one holding these two sets.
            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS, deathAnimationFinalLS);
        }
        #endregion

        #region FMOD Event Methods
        /// <summary>
        /// Stops all four loop events with the default fading stop.
        /// </summary>
        public void StopAllLoopEvents() {
            StopRumbleMultiEvent();
            StopRumbleSingleEvent();
            StopMultiElectricityEvent();
            StopSingleElectricityEvent();
        }

        /// <summary>
        /// Any earlier instance is cut immediately, so only one rumble plays. The parameter starts
        /// at 0, and StopRumbleSingleEvent sets it to 1 before a fading stop.
        /// </summary>
        public void PlayRumbleSingleEvent() {
            StopRumbleSingleEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_rumbleSingleEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_rumble_single");
            m_rumbleSingleEvent.setParameterValue("rumble_single", 0f);
        }

        /// <summary>
        /// The parameter is raised to 1 only for a fading stop on an existing instance; an
        /// immediate stop skips it.
        /// </summary>
        public void StopRumbleSingleEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT) {
            if (m_rumbleSingleEvent != null && stopMode == FMOD.Studio.STOP_MODE.ALLOWFADEOUT) {
                m_rumbleSingleEvent.setParameterValue("rumble_single", 1f);
            }
            GameController.soundManager.StopEvent(m_rumbleSingleEvent, stopMode);
        }

        public void PlayRumbleMultiEvent() {
            StopRumbleMultiEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_rumbleMultiEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_rumble_multi");
            m_rumbleMultiEvent.setParameterValue("rumble_multi", 0);
        }

        /// <summary>
        /// Same scheme as the single rumble, using the rumble_multi parameter.
        /// </summary>
        public void StopRumbleMultiEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT) {
            if (m_rumbleMultiEvent != null && stopMode == FMOD.Studio.STOP_MODE.ALLOWFADEOUT) {
                m_rumbleMultiEvent.setParameterValue("rumble_multi", 1);
            }
            GameController.soundManager.StopEvent(m_rumbleMultiEvent, stopMode);
        }

        /// <summary>
        /// Emitted from m_dummyTarget, which ShootSpike places at the centre of the raised spikes;
        /// its parameter is then updated as spikes rise and fall.
        /// </summary>
        public void PlaySingleElectricityEvent() {
            StopSingleElectricityEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_singleElectricityEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_activate_single", m_dummyTarget, true);
            m_singleElectricityEvent.setParameterValue("electrified_spikes", 0);
        }

        public void StopSingleElectricityEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT) {
            GameController.soundManager.StopEvent(m_singleElectricityEvent, stopMode);
        }

        /// <summary>
        /// Cuts any earlier multi electricity instance immediately, then plays a new one from
        /// m_dummyTarget.
        /// </summary>
        public void PlayMultiElectricityEvent() {
            StopMultiElectricityEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_multiElectricityEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_activate_multi", m_dummyTarget, true);
        }

        public void StopMultiElectricityEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT) {
            GameController.soundManager.StopEvent(m_multiElectricityEvent, stopMode);
        }
        #endregion

        #region Book of Love
        /// <summary>
        /// Starts a fresh bounding rect, so that ShootSpike treats the next spike as the first.
        /// </summary>
        public void ResetSpikePositionRect() {
            m_spikePositionRect = new CDGRect();
        }

        /// <summary>
        /// Spawns the whip hit as a circular explosion projectile of scale 8 at the boss. It is
        /// drawn just above the boss layer, starts at 35 percent opacity and is removed when its
        /// animation ends.
        /// </summary>
        public void CastSwipeAttack() {
            float swipeOffsetX = 15;
            float swipeOffsetY = 0;
            float swipeStartScale = m_swipeStartScale;
            float startOpacity = 0.35f;
            float rotationSpeed = 1f / 28f;
            ProjectileData data = new ProjectileData {
                SpriteName = "Projectile_CircleExplosion_Sprite",
                canStun = true,
                Damage = damage,
                checkForSameTypes = true,
                destroyOnAnimationEnd = true
            };
            ProjectileObj oj = m_game.ProjectileManager.FireProjectile(data, this);
            oj.Scale = new Vector2(swipeStartScale);
            oj.Position = this.Position;
            oj.AnimationSpeed = rotationSpeed;
            // X moves by swipeOffsetY (0) and Y by swipeOffsetX (15), so the net shift is 15 along
            // Y only.
            oj.X -= swipeOffsetY;
            oj.Y += swipeOffsetX;
            oj.isPixelSprite = true;
            oj.lockLayer = true;
            oj.Layer = Layer + 0.001f;
            oj.Opacity = startOpacity;

            oj.forceKnockdown = true;
            oj.knockdownDistanceMod = 1.1f * m_attackSwipeKnockdownDistanceMod;
            oj.knockdownSpeedMod = 1.1f * 0.85f * m_attackSwipeKnockdownSpeedMod;
        }

        /// <summary>
        /// Resolves one beam instantly. Every active player whose body box meets a strip 30 thick
        /// and 10000 long from the rifle, at aim plus angleOffset, is hit once with the blank
        /// projectile. A fading smoke trail is then drawn, as long as the distance to the nearest
        /// hit player.
        /// </summary>
        public void FireBullet(float angleOffset) {
            // The first bullet fired hides the warning beams.
            m_displayLaserLine = false;
            m_playersToHit.Clear();
            CDGRect projectilePath = new CDGRect(m_rifleSprite.X, m_rifleSprite.Y - m_laserLineThickness / 2, 10000, m_laserLineThickness);
            Vector2 projectileCenter = new Vector2(0, m_laserLineThickness / 2f);
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++) {
                PlayerObj player = pm.activePlayerArray[i];
                PlayerClassObj pco = player.currentPlayerClass;
                if (BrawlerHelper.RaytraceCollision(projectilePath, m_rifleAimRotation + angleOffset, projectileCenter, pco, HitboxType.Body) != Vector2.Zero && !m_playersToHit.Contains(pco)) {
                    m_playersToHit.Add(pco);
                }
            }

            // With nobody hit, minDistance stays at float.MaxValue and is capped to 5000 below, so
            // a miss draws a trail 5000 long.
            float minDistance = float.MaxValue;
            float aimRotation = m_rifleAimRotation + angleOffset;
            // The template takes the boss's current damage and position on every shot.
            m_blankProjectileObj.damage = damage;
            m_blankProjectileObj.Position = this.Position;
            foreach (PlayerClassObj pco in m_playersToHit) {
                float distanceCheck = CDGMath.DistanceBetweenPts(AbsPosition, pco.AbsPosition);
                if (distanceCheck < minDistance) {
                    minDistance = distanceCheck;
                }
                pco.HitCharacter(m_blankProjectileObj, pco.AbsPosition);
            }
            BrawlerSpriteObj cloud = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Sniper_Smoke_Effect_01");

            if (minDistance > 5000) {
                minDistance = 5000;
            }
            // Stretches the smoke so its width equals the trail length; its height is fixed at 10.
            cloud.ScaleX = minDistance / cloud.Bounds.Width;
            cloud.ScaleY = 10 / cloud.Bounds.Height;
            cloud.Position = new Vector2(m_rifleSprite.X, m_rifleSprite.Y - m_laserLineThickness / 2); // Based on Sniper's code
            cloud.Rotation = aimRotation;
            cloud.disableAutoKill = true;
            cloud.Layer = this.Layer;
            cloud.TextureColor = Color.Black;
            cloud.forceDraw = true;

            // Over 1 second the smoke fades, drifts left and thickens, then the sprite manager
            // destroys it.
            Tween.To(cloud, 1f, Quad.EaseOut, "Opacity", 0);
            Tween.By(cloud, 1f, Quad.EaseOut, "X", (float)RNG.@get(225).RandomFloat(-10, -5)); // Based on Sniper's code
            Tween.By(cloud, 1f, Quad.EaseOut, "ScaleY", (float)RNG.@get(226).RandomFloat(0.1f, 0.3f), "ScaleX", (float)RNG.@get(227).RandomFloat(0.1f, 0.3f));

            Tween.RunFunction(1f, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, cloud);
        }

        /// <summary>
        /// USE THIS IN LOGIC SETS!!! There needs to be a delay between teleporting and calling this.
        /// </summary>
        public void Teleport() {
            // Clients return at once; only the master picks a marker and sends the move through
            // Net.Master.Teleport.
            if (!BlitNet.Lobby.IsMaster) { return; }
            dontUpdateEnteredArena = false;

            // Puzzle room 1 uses waypoints in place of sub markers. To ensure that scorpion does not teleport in "specific" spots, I've added an arbitrary name for waypoints so he can skip them.
            // Puzzle room 2 is a branch room that the player can go inside of. This code is to ensure he doesn't go in there.
            // Puzzle room 3 also uses waypoints in place of sub markers. To ensure that scorpion does not teleport in "specific" spots, I've added an arbitrary name for waypoints so he can skip them. 

            ArenaZone az = m_game.ScreenManager.arenaScreen.currentZone;
            MarkerObj e = az.getRandomMarker();
            int KILL_SWITCH = 0;

            // Redraws while the marker is null, is the previous one, or is named 99, 100 or 101.
            // The counter stops after 11 redraws, and a rejected but non-null marker is then used
            // anyway, with a console message.
            while (e == null || e == m_previousWaypoint || e.Name == "99" || (e.Name == "100" || e.Name == "101")) {
                KILL_SWITCH++;

                e = az.getRandomMarker();
                if (KILL_SWITCH > 10) {
                    break;
                }
            }
            if (e != null) {
                if (e.Name == "99" || e.Name == "100" || e.Name == "101") {
                    Console.WriteLine("For some reason could only find waypoint of name: " + e.Name);
                }
                else if (e == m_previousWaypoint) {
                    Console.WriteLine("For some reason could only find previous waypoint");
                }

                // Position is set before Net.Master.Teleport, which is given the new position.
                Position = e.Position;
                m_previousWaypoint = e;

                Net.Master.Teleport(this, this.Position); // Needs to be called afterward so the effects run properly
            } else { Console.WriteLine("Could not find a spot. That's highly unlikely"); }
        }

        /// <summary>
        /// Places a ground marker under each living player, or at a random offset when untargeted,
        /// and schedules ShootSpike at that spot after spikeStrikeDelay. The spot is fixed at cast
        /// time, so a player who moves away escapes.
        /// </summary>
        public void CastSpike(float spikeStrikeDelay, bool targeted, bool isSingle) {
            PlayerManager activeManager = Game.PlayerManager;
            for (int i = 0; i < activeManager.activePlayerArray_count; i++) {
                PlayerObj player = activeManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (playerClass != null && !playerClass.IsKilled) {
                    Vector2 startingPos = playerClass.shadowPosition;
                    // Untargeted casts pick a fresh random offset for each player on each call.
                    if (!targeted) {
                        Vector2 offsetPos = new Vector2((float)RNG.@get(228).RandomFloat(-m_forestSpikeRange.X, m_forestSpikeRange.X), (float)RNG.@get(229).RandomFloat(-m_forestSpikeRange.Y, m_forestSpikeRange.Y));
                        startingPos = playerClass.shadowPosition + offsetPos;
                    }
                    BrawlerSpriteObj obj = m_game.SpriteManager.GetLayeredSprite("Artillery_Target2White_Sprite");
                    obj.TextureColor = Color.Black;
                    obj.Layer = 0f;
                    obj.isPixelSprite = false;
                    obj.lockLayer = true;
                    obj.PlayAnimation();
                    obj.Opacity = 0;
                    obj.Position = startingPos;
                    float reticleWidth = m_spikeReticleWidth + 20;
                    // The width over 2.65 flattens the marker into a ground ellipse; dividing by
                    // the sprite bounds turns the target size into a scale.
                    obj.Scale = new Vector2(reticleWidth / obj.SpriteBounds.Width, reticleWidth / 2.65f / obj.SpriteBounds.Height);
                    Tween.To(obj, 0.1f, Tween.EaseNone, "Opacity", 1f);
                    Tween.RunFunction(spikeStrikeDelay, obj, "StopAnimation");
                    Tween.RunFunction(spikeStrikeDelay, this, "ShootSpike", startingPos, isSingle);
                }
            }
        }

        /// <summary>
        /// Spawns one spike at pos that grows and then loops its charge animation. It widens the
        /// shared bounding rect and keeps the single or multi counters and sounds in step.
        /// </summary>
        public void ShootSpike(Vector2 pos, bool isSingle) {
            ProjectileData data = new ProjectileData {
                SpriteName = "Projectile_ScorpionSpike_Sprite",
                canStun = true,
                Scale = new Vector2(m_spikeScale),
                Damage = damage,
                checkForSameTypes = true,
                collidesWithCharacterTerrainBox = true,
                Lifespan = m_attackSpikeStayDuration
            };
            ProjectileObj spike = m_game.ProjectileManager.FireProjectile(data, this, false);
            spike.Scale = new Vector2(m_spikeScale);
            spike.Position = pos;
            spike.isPixelSprite = true;
            spike.hasShadow = true;
            spike.shadowOffset = new Vector2(-4, -2);
            spike.shadowWidth = 40;
            spike.AnimationSpeed = m_spikeProjectileAnimationSpeed;
            spike.projectileType = ProjectileType.Scorpion_Spike;
            spike.PlayAnimationThenFunction("GrowStart", "GrowEnd", spike, "PlayAnimation", "ChargeStart", "ChargeEnd", true, false);
            spike.forceKnockdown = true;
            spike.knockdownDistanceMod = 1.1f * m_spikeKnockdownDistanceMod;
            spike.knockdownSpeedMod = 1.1f * 0.85f * m_spikeKnockdownSpeedMod;
            RunDustAnimation(spike.Position);

            // Start fun rect data
            if (m_spikePositionRect == CDGRect.Empty) {
                m_spikePositionRect.X = spike.X;
                m_spikePositionRect.Y = spike.Y;
            } else {
                if (spike.X < m_spikePositionRect.Left) {
                    m_spikePositionRect.Width += m_spikePositionRect.X - spike.X;
                    m_spikePositionRect.X = spike.X;
                } else if (spike.X > m_spikePositionRect.Right) {
                    m_spikePositionRect.Width += spike.X - m_spikePositionRect.Right;
                }
                if (spike.Y < m_spikePositionRect.Y) {
                    m_spikePositionRect.Height += m_spikePositionRect.Y - spike.Y;
                    m_spikePositionRect.Y = spike.Y;
                } else if (spike.Y > m_spikePositionRect.Bottom) {
                    m_spikePositionRect.Height += spike.Y - m_spikePositionRect.Bottom;
                }
            }

            // The sound emitter follows the centre of every spike raised so far.
            m_dummyTarget.Position = m_spikePositionRect.Center;
            if (isSingle) {
                spike.playDestroySound = true;
                // Each single spike schedules its own DestroySingleSpike after the stay duration;
                // the tween is tagged DoNotStop.
                Tween.RunFunction(m_attackSpikeStayDuration, this, "DestroySingleSpike", spike).ID = "DoNotStop";

                m_singleSpikeSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_emerge_single", spike);

                // The electricity loop starts with the first spike. The rumble fades once the
                // counter reaches the stored volley size, for example on the 28th spike with one
                // player.
                if (numSpikesUp == 0) {
                    PlaySingleElectricityEvent();
                }
                numSpikesUp++;
                if (numSpikesUp == m_storedAttackSpikeStrikeAmount) {
                    StopRumbleSingleEvent();
                }
                UpdateSingleElectricityParams();
            } else {
                // Forest spikes share one timer. When the last spike of the volley rises, a single
                // DestroyMultiSpikes call is scheduled and the multi sounds switch from rumble to
                // electricity.
                spike.playDestroySound = false;
                numMultiSpikesUp++;
                if (numMultiSpikesUp == m_storedForestSpikeStrikeAmount) {
                    Tween.RunFunction(m_attackSpikeStayDuration, this, "DestroyMultiSpikes").ID = "DoNotStop";
                    StopRumbleMultiEvent();
                    PlayMultiElectricityEvent();
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_emerge_multi", m_dummyTarget);
                }
            }
        }

        /// <summary>
        /// Resets the counter and the sounds for the whole forest volley; the spikes themselves end
        /// through their Lifespan.
        /// </summary>
        public void DestroyMultiSpikes() {
            numMultiSpikesUp = 0;
            StopMultiElectricityEvent();
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_away", m_dummyTarget);
        }

        /// <summary>
        /// Lowers the count, updates the electricity parameter, and stops the loop once no spikes
        /// remain.
        /// </summary>
        public void DestroySingleSpike(ProjectileObj spike) {
            numSpikesUp--;
            UpdateSingleElectricityParams();
            if (numSpikesUp <= 0) {
                StopSingleElectricityEvent();
            }
        }

        /// <summary>
        /// Scales the parameter from 0 to 10 by the share of the volley still up: 14 of 28 spikes
        /// gives 5.
        /// </summary>
        private void UpdateSingleElectricityParams() {
            if (m_singleElectricityEvent != null) {
                m_singleElectricityEvent.setParameterValue("electrified_spikes", (float)numSpikesUp / m_storedAttackSpikeStrikeAmount * 10);
            }
        }

        public void RunDustAnimation(Vector2 pos) {
            for (int i = 1; i <= 10; i++) {
                BrawlerSpriteObj obj = (BrawlerSpriteObj)m_game.SpriteManager.GetLayeredSprite("Effect_Snowflake02");
                obj.TextureColor = new Color(192, 125, 75);
                obj.Scale = new Vector2(1);
                obj.applyBounce = true;
                obj.Layer = this.AbsLayer + 0.0001f;
                obj.disableAutoKill = true;
                obj.lockLayer = true;
                obj.AccelerationY = (float)RNG.@get(230).RandomInt(-350, -300);
                obj.AccelerationX = (float)RNG.@get(231).RandomInt(-70, 70);
                obj.bounciness = 0.20f;
                obj.Position = pos + new Vector2((float)RNG.@get(232).RandomFloat(-40, 40), (float)RNG.@get(233).RandomFloat(0, 10));
                obj.rotationSpeed = RNG.@get(234).RandomInt(100, 200);
                // Mirrored sprites get negated spin and sideways drift.
                if (obj.Flip == SpriteEffects.None) {
                    obj.rotationSpeed = -obj.rotationSpeed;
                    obj.AccelerationX = -obj.AccelerationX;
                }
                obj.groundLevel = obj.Y + 5;
                Tween.To(obj, 0.25f, Tween.EaseNone, "delay", 0.1f, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, obj);
            }
        }

        /// <summary>
        /// Aims from the scaled rifle mount to the current target. The sprite's Orientation is set
        /// to the same angle in radians, so Update's turning starts from there.
        /// </summary>
        public void SetRifleRotationToPlayer() {
            m_rifleAimRotation = CDGMath.AngleBetweenPts(this.Position + rifleOffset * this.Scale, getTarget(TargetType.CurrentTarget).AbsPosition);
            m_rifleSprite.Orientation = MathHelper.ToRadians(m_rifleAimRotation);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// While the reticle follows, the rifle turns toward the target each frame and the aim is
        /// read back in degrees before the base update runs.
        /// </summary>
        public override void Update(float elapsedSeconds) {
            m_walkFrameSound1.Update(elapsedSeconds);
            if (reticleFollowPlayer) {
                CDGMath.TurnToFace(m_rifleSprite, getTarget(TargetType.CurrentTarget).AbsPosition, elapsedSeconds);
                m_rifleAimRotation = MathHelper.ToDegrees(m_rifleSprite.Orientation);
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Shows the warning beams and thins the white core from full thickness to 0 over speed
        /// minus 0.1 seconds. The volley tell passes 1.35, so the core reaches 0 at 1.25 seconds.
        /// </summary>
        public void DisplayLaserLine(float speed) {
            m_displayLaserLine = true;
            laserLineWidth = m_laserLineThickness;
            Tween.To(this, speed - 0.1f, Tween.EaseNone, "laserLineWidth", 0).ID = "laserScale";
        }

        /// <summary>
        /// Draws the rifle and laser only while m_displayLaserLine is set. Each beam is four
        /// stacked rectangles 100000 long: dark red at full thickness, then two lighter layers and
        /// a white core whose heights follow laserLineWidth, each capped at full thickness.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds) {
            base.Draw(camera, elapsedSeconds);
            if (m_displayLaserLine) {

                m_rifleSprite.Position = this.Position + rifleOffset * this.Scale;
                m_rifleSprite.Layer = this.Layer;
                m_rifleSprite.Flip = this.Flip;
                // The flipped rifle sprite is mirrored, so its rotation is offset by 180 degrees
                // to point along the same aim.
                if (this.Flip == SpriteEffects.None) {
                    m_rifleSprite.Rotation = m_rifleAimRotation;
                } else {
                    m_rifleSprite.Rotation = m_rifleAimRotation - 180;
                }
                m_rifleSprite.Draw(camera, elapsedSeconds);
                Rectangle beam = new Rectangle((int)m_rifleSprite.X, (int)m_rifleSprite.Y, 100000, (int)(m_laserLineThickness));
                // An origin at half height makes each beam pivot on the rifle's centre line.
                Vector2 rotateStuff = new Vector2(0, 0.5f);

                Color drawColour = new Color(151, 29, 17);
                camera.Draw(GameController.GenericTexture, beam, null, drawColour, MathHelper.ToRadians(m_rifleAimRotation), rotateStuff, SpriteEffects.None, 1);
                // With laserLineWidth at 10 the inner layers are 16, 14 and 10 high; at 0 they are
                // 6, 4 and 0.
                beam.Height = (int)MathHelper.Clamp(laserLineWidth + 6, 0, m_laserLineThickness);
                camera.Draw(GameController.GenericTexture, beam, null, new Color(150, 71, 63), MathHelper.ToRadians(m_rifleAimRotation), rotateStuff, SpriteEffects.None, 0);
                beam.Height = (int)MathHelper.Clamp(laserLineWidth + 4, 0, m_laserLineThickness);
                camera.Draw(GameController.GenericTexture, beam, null, new Color(200, 139, 133), MathHelper.ToRadians(m_rifleAimRotation), rotateStuff, SpriteEffects.None, 0);
                beam.Height = (int)laserLineWidth;
                camera.Draw(GameController.GenericTexture, beam, null, Color.White, MathHelper.ToRadians(m_rifleAimRotation), rotateStuff, SpriteEffects.None, 1);

                // Side beams repeat FireBullet's mirrored offsets, using the values the volley set
                // stored in numRifleShots and rifleRotationOffset.
                for (int i = 1; i < (int)(numRifleShots / 2f); i++) {
                    float additionalAngle = MathHelper.ToRadians(m_rifleAimRotation + (rifleRotationOffset * i));
                    float additionalAngle2 = MathHelper.ToRadians(m_rifleAimRotation + (rifleRotationOffset * i * -1));

                    beam.Height = (int)m_laserLineThickness;
                    camera.Draw(GameController.GenericTexture, beam, null, drawColour, additionalAngle, rotateStuff, SpriteEffects.None, 1);
                    camera.Draw(GameController.GenericTexture, beam, null, drawColour, additionalAngle2, rotateStuff, SpriteEffects.None, 1);
                    beam.Height = (int)MathHelper.Clamp(laserLineWidth + 6, 0, m_laserLineThickness);
                    camera.Draw(GameController.GenericTexture, beam, null, new Color(150, 71, 63), additionalAngle, rotateStuff, SpriteEffects.None, 0);
                    camera.Draw(GameController.GenericTexture, beam, null, new Color(150, 71, 63), additionalAngle2, rotateStuff, SpriteEffects.None, 0);
                    beam.Height = (int)MathHelper.Clamp(laserLineWidth + 4, 0, m_laserLineThickness);
                    camera.Draw(GameController.GenericTexture, beam, null, new Color(200, 139, 133), additionalAngle, rotateStuff, SpriteEffects.None, 0);
                    camera.Draw(GameController.GenericTexture, beam, null, new Color(200, 139, 133), additionalAngle2, rotateStuff, SpriteEffects.None, 0);
                    beam.Height = (int)laserLineWidth;
                    camera.Draw(GameController.GenericTexture, beam, null, Color.White, additionalAngle, rotateStuff, SpriteEffects.None, 1);
                    camera.Draw(GameController.GenericTexture, beam, null, Color.White, additionalAngle2, rotateStuff, SpriteEffects.None, 1);
                }
            }
        }

        /// <summary>
        /// After a teleport the teleport list is summoned with Switch shield rotation. Otherwise
        /// one of the two support lists is picked at random, with a rotation type of None or
        /// Switch.
        /// </summary>
        public void SummonMinions(float SQUAD_SUMMONAMT, bool didTeleport) {
            // Summons enemy after scorpion teleports. Additional summons such as start of the fight would run this function too.
            if (didTeleport) {
                Game.EnemyManager.SpawnRPEnemies(m_summonTeleportListIndex, this, SQUAD_SUMMONAMT, 5, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.Switch, 0, EnemySpawnAnimType.Summon, m_summonedEnemyLevelDifference, false);
            }

            else if (!didTeleport) {
                // When RandomInt returns 0 the first support list is used; any other value uses
                // the second.
                int randomIndex = RNG.@get(235).RandomInt(0, 1);
                if (randomIndex == 0) {
                    Game.EnemyManager.SpawnRPEnemies(m_summonLaughListIndex, this, SQUAD_SUMMONAMT, 5, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.None, 0, EnemySpawnAnimType.Summon, m_summonedEnemyLevelDifference, false);

                } else {
                    Game.EnemyManager.SpawnRPEnemies(m_summonLaugh2ListIndex, this, SQUAD_SUMMONAMT, 5, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.Switch, 0, EnemySpawnAnimType.Summon, m_summonedEnemyLevelDifference, false);
                }

            }
        }

        /// <summary>
        /// Clears m_changingStates, runs the phase's logic and moves the threshold index past x.
        /// </summary>
        public override void ApplyPhase(int x) {
            base.ApplyPhase(x);
            m_changingStates = false;
            SetLogic(x);
            m_healthModIndex = x + 1;
        }

        /// <summary>
        /// Master only. While a cooldown is counting, the base choice runs; otherwise the next
        /// health threshold is tested first. With MaxHealth 1000 and index 1, health 749 is below
        /// 750, so ApplyPhase(1) runs and the index becomes 2; health 760 falls through to the base
        /// choice. Past the fourth threshold only the base choice runs.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds) {
            if (!BlitNet.Lobby.IsMaster) {
                return;
            }
            // Custom logic for the health conditional
            if (m_cooldownDebugCounter > 0 && m_changingStates) { // So we don't get stuck in changingStates
                m_changingStates = false;
                m_cooldownDebugCounter = 0;
            }
            if (m_cooldownDebugCounter > 0) {
                base.ChooseLogic(elapsedSeconds);
                return;
            } else {
                if (m_healthModIndex < m_healthLBMod.Length) {
                    float lifeCheckValue = m_healthLBMod[m_healthModIndex] * MaxHealth;
                    if (CurrentHealth < lifeCheckValue) {
                        ApplyPhase(m_healthModIndex);
                        return;
                    } else {
                        base.ChooseLogic(elapsedSeconds);
                        return;
                    }
                } else {
                    base.ChooseLogic(elapsedSeconds);
                    return;
                }
            }
        }

        /// <summary>
        /// Phases 0 and 3 make the boss invincible for m_invulnShieldDuration and start the dig.
        /// Phase 1 only digs, and phase 2 and any higher index change nothing.
        /// </summary>
        protected virtual void SetLogic(int healthModIndex) {
            switch (healthModIndex) {
                case 0:
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration);
                    ExecuteLB(m_switchMode1LB, 100);
                    break;
                case 1:
                    ExecuteLB(m_switchMode2LB, 100);
                    break;
                case 2:
                    break;
                case 3:
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration);
                    ExecuteLB(m_switchMode4LB, 100);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Knockdown is ignored while health remains, and the base knockdown is never called. At 0
        /// health or below it stops all actions and requests the death animation.
        /// </summary>
        public override void Knockdown(IDamageObj attacker) {
            if (CurrentHealth <= 0) {
                StopAllActions();
                NotifyRunDeathAnimation(attacker as GameObj);
            }
        }

        /// <summary>
        /// Clears effects, actions and blinking, then picks a death set by weight. In the titan
        /// arena the boss reads the other scorpion's flag: the basic boss checks
        /// scorpionAdvancedDead and Boss_Scorpion_Advanced checks scorpionDead. If that flag is set
        /// the second, final set runs; otherwise, and outside that arena, the first set runs.
        /// </summary>
        public override void RunDeathAnimation(GameObj attacker) {
            RemoveAllStatusEffects();
            StopAllActions();
            CancelColourChange();
            CancelBlink();
            disableBlinking = true;

            Level_W03_TitanBoss_01 arena = Game.ScreenManager.arenaScreen as Level_W03_TitanBoss_01;
            if (arena != null) {
                bool scorpionNotDead = arena.scorpionAdvancedDead;
                bool scorpionTwo = this is Boss_Scorpion_Advanced;
                if (scorpionTwo) {
                    scorpionNotDead = arena.scorpionDead;
                }
                if (scorpionNotDead) {
                    this.ExecuteLB(m_deathAnimationLB, 0, 100);
                } else {
                    this.ExecuteLB(m_deathAnimationLB, 100, 0);
                }
                this.State = CharacterState.Dying;
                this.LockFlip = true;
                this.CurrentSpeed = 0;
                this.Collidable = false;
                this.Acceleration = Vector2.Zero;
            } else {
                this.ExecuteLB(m_deathAnimationLB, 100, 0);

                this.State = CharacterState.Dying;
                this.LockFlip = true;
                this.CurrentSpeed = 0;
                this.Collidable = false;
                this.Acceleration = Vector2.Zero;
            }
        }

        /// <summary>
        /// Covers the shadow area with 75 red smoke clouds and schedules debris bursts over the
        /// spawn time, which is 2 seconds (1 when fast) plus 0.5. With 2.5 seconds a burst fires
        /// every 1/30 second, the last at about 2.47 seconds, for 375 pieces in all.
        /// </summary>
        public void RunFullSmokeEffect(bool fastAnim) {
            float spawnDuration = 2f;
            if (fastAnim) {
                spawnDuration = 1f;
            }
            int cloudAmount = 75;
            spawnDuration += 0.5f; // To make it more consistent between all instances
            // The shadow is refreshed and set to its stored full scale, so its bounds give the
            // whole debris area.
            UpdateShadow(0);
            m_shadowSprite.Scale = m_storedShadowScale;
            CDGRect debrisBounds = m_shadowSprite.AbsBounds;
            ArenaScreen arena = Game.ScreenManager.arenaScreen;
            if (arena!= null) {
                for (int i = 0; i < cloudAmount; i++) {
                    Vector2 randomPosition = new Vector2((float)RNG.@get(236).RandomFloat(debrisBounds.Left, debrisBounds.Right), (float)RNG.@get(237).RandomFloat(debrisBounds.Top, debrisBounds.Bottom));
                    float getLayer = arena.getLayerValue(randomPosition.Y);
                    RunSmokeEffect(randomPosition, getLayer, spawnDuration);
                    Tween.RunFunction(i * (spawnDuration / cloudAmount), this, "RunDebrisEffect", debrisBounds, getLayer);
                }
            }
        }

        /// <summary>
        /// One smoke cloud fades in over 0.5 seconds, drifts and grows, and fades out during the
        /// last 0.5 seconds of a lifetime between spawnDuration and spawnDuration plus 0.25.
        /// </summary>
        public void RunSmokeEffect(Vector2 position, float layer, float spawnDuration) {
            BrawlerSpriteObj obj = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Projectile_Smoke_Sprite");
            float scale = (float)RNG.@get(238).RandomFloat(2, 2.5f);
            int movementRadiusX = 20;
            int movementRadiusY = 20;
            obj.Scale = new Vector2(scale, scale);
            obj.Rotation = RNG.@get(239).RandomInt(0, 90);
            obj.PlayAnimation();
            obj.Layer = layer;
            obj.lockLayer = true;
            obj.Opacity = 0;
            obj.Position = position;
            obj.TextureColor = Color.Red;
            float spawnDelayTween = (float)RNG.@get(240).RandomFloat(spawnDuration, spawnDuration + 0.25f);
            float scaleAddition = (float)RNG.@get(241).RandomFloat(0f, 0.1f);
            Tween.To(obj, 0.5f, Tween.EaseNone, "Opacity", 1);
            Tween.To(obj, 0.5f, Quad.EaseOut, "delay", spawnDelayTween - 0.5f, "Opacity", 0f);
            Tween.By(obj, spawnDelayTween, Back.EaseIn, "ScaleX", scaleAddition, "ScaleY", scaleAddition);
            Tween.By(obj, spawnDelayTween, Quad.EaseOut, "X", (float)RNG.@get(242).RandomInt(-movementRadiusX, movementRadiusX), "Y", (float)RNG.@get(243).RandomInt(-movementRadiusY, 0));
            Tween.AddEndHandlerToLastTween(obj, "StopAnimation");
            Tween.By(obj, spawnDelayTween + 1f - 0.5f, Quad.EaseOut, "Rotation", (float)RNG.@get(244).RandomInt(-440, 440));
        }

        /// <summary>
        /// Five debris pieces, each using a sprite named Debris_Piece plus RandomInt(1, 6), bounce
        /// on a random ground line inside the bounds and fade after 1 second.
        /// </summary>
        public void RunDebrisEffect(CDGRect debrisBounds, float layer) {
            for (int i = 1; i <= 5; i++) {
                BrawlerSpriteObj obj = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Debris_Piece" + RNG.@get(245).RandomInt(1, 6));
                obj.Scale = new Vector2(1);
                obj.applyBounce = true;
                obj.Layer = layer;
                obj.disableAutoKill = true;
                obj.AccelerationY = (float)RNG.@get(246).RandomInt(-425, -250);
                obj.AccelerationX = (float)RNG.@get(247).RandomInt(-115, 115);
                obj.bounciness = 0.35f;
                obj.Position = new Vector2((float)RNG.@get(248).RandomFloat(debrisBounds.Left, debrisBounds.Right), (float)RNG.@get(249).RandomFloat(debrisBounds.Top, debrisBounds.Bottom));
                obj.rotationSpeed = RNG.@get(250).RandomInt(100, 200);
                if (obj.Flip == SpriteEffects.None) {
                    obj.rotationSpeed = -obj.rotationSpeed;
                    obj.AccelerationX = -obj.AccelerationX;
                }
                obj.groundLevel = (float)RNG.@get(251).RandomFloat(debrisBounds.Top, debrisBounds.Bottom);
                Tween.To(obj, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);

                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, obj);
            }
        }

        /// <summary>
        /// Ten smoke clouds around each living player's shadow, all on the layer for that shadow's
        /// Y.
        /// </summary>
        public void RunSingleSpikeSmokeEffect() {
            PlayerManager activeManager = Game.PlayerManager;
            for (int i = 0; i < activeManager.activePlayerArray_count; i++) {
                PlayerObj player = activeManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (playerClass != null && !playerClass.IsKilled) {
                    Vector2 startingPos = playerClass.shadowPosition;
                    ArenaScreen arena = Game.ScreenManager.arenaScreen;
                    if (arena != null) {
                        int cloudAmount = 10;
                        for (int j = 0; j < cloudAmount; j++) {
                            Vector2 randomPosition = new Vector2(startingPos.X + (float)RNG.@get(252).RandomFloat(-20, 20), startingPos.Y + (float)RNG.@get(253).RandomFloat(-10, 10));
                            float getLayer = arena.getLayerValue(startingPos.Y);
                            RunSmokeEffect(randomPosition, getLayer, 1.5f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A passing gold drop check sets m_changingStates, which quarters damage until ApplyPhase
        /// or ChooseLogic clears it.
        /// </summary>
        public override bool PerformGoldDropCheck() {
            bool performDrop = base.PerformGoldDropCheck();
            if (performDrop) {
                m_changingStates = true;
            }
            return performDrop;
        }

        /// <summary>
        /// While m_changingStates is set the base result is multiplied by 0.25, so 40 becomes 10.
        /// </summary>
        public override float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1) {
            float dmg = base.GetTotalDamageDealt(damageObj, dmgOverride);
            if (m_changingStates) {
                return dmg * 0.25f;
            }
            return dmg;
        }

        /// <summary>
        /// Restores flags that the dig and laser sets turn off before the base reset runs, so a
        /// reset in the middle of a dig does not leave the boss untargetable or the laser drawn.
        /// </summary>
        public override void Reset(bool resetDeathState = false, bool stopAllTweens = true) {
            this.Collidable = true;
            ellipseCollidable = true;
            isTargetable = true;
            m_displayLaserLine = false;
            reticleFollowPlayer = false;
            hasShadow = true;
            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// Runs once, guarded by IsDisposed. It disposes the logic and sprites, stops every held
        /// FMOD instance immediately, and nulls the references before calling base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed) {
                DisposeHelper(m_summonSupport);
                m_summonSupport = null;
                SUMMONTELEPORT_LIST.Clear();
                SUMMONTELEPORT_LIST = null;
                SUMMONLAUGH_LIST.Clear();
                SUMMONLAUGH_LIST = null;
                SUMMONLAUGH2_LIST.Clear();
                SUMMONLAUGH2_LIST = null;
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;
                DisposeHelper(m_switchMode1LB);
                m_switchMode1LB = null;
                DisposeHelper(m_switchMode2LB);
                m_switchMode2LB = null;
                DisposeHelper(m_switchMode3LB);
                m_switchMode3LB = null;
                DisposeHelper(m_switchMode4LB);
                m_switchMode4LB = null;
                DisposeHelper(m_digLogic);
                m_digLogic = null;
                DisposeHelper(m_attackSpikeGeneralTell);
                m_attackSpikeGeneralTell = null;
                DisposeHelper(m_attackSpikeGeneralExit);
                m_attackSpikeGeneralExit = null;
                DisposeHelper(m_attackSpikeAction);
                m_attackSpikeAction = null;
                DisposeHelper(m_attackSpikeExit);
                m_attackSpikeExit = null;
                DisposeHelper(m_forestSpikeAction);
                m_forestSpikeAction = null;
                DisposeHelper(m_forestSpikeExit);
                m_forestSpikeExit = null;
                DisposeHelper(m_attackSpreadShotGeneralTell);
                m_attackSpreadShotGeneralTell = null;
                DisposeHelper(m_attackSpreadShotGeneralExit);
                m_attackSpreadShotGeneralExit = null;
                DisposeHelper(m_attackSpreadShotAction);
                m_attackSpreadShotAction = null;
                DisposeHelper(m_attackSpreadShotExit);
                m_attackSpreadShotExit = null;
                DisposeHelper(m_attackMegaSpreadShotAction);
                m_attackMegaSpreadShotAction = null;
                DisposeHelper(m_attackMegaSpreadShotExit);
                m_attackMegaSpreadShotExit = null;
                DisposeHelper(m_attackWhipLogic);
                m_attackWhipLogic = null;
                DisposeHelper(m_attackSpreadShotLogic);
                m_attackSpreadShotLogic = null;
                DisposeHelper(m_attackMegaSpreadShotLogic);
                m_attackMegaSpreadShotLogic = null;
                DisposeHelper(m_attackSpikeLogic);
                m_attackSpikeLogic = null;
                DisposeHelper(m_forestSpikeLogic);
                m_forestSpikeLogic = null;
                DisposeHelper(m_rifleSprite);
                m_rifleSprite = null;
                for (int i = 0; i < m_playersToHit.Count; i++) {
                    m_playersToHit[i] = null;
                }
                m_playersToHit.Clear();
                m_playersToHit = null;
                GameController.soundManager.StopEvent(m_rumbleSingleEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_rumbleSingleEvent = null;
                GameController.soundManager.StopEvent(m_rumbleMultiEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_rumbleMultiEvent = null;
                GameController.soundManager.StopEvent(m_singleElectricityEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_singleElectricityEvent = null;
                GameController.soundManager.StopEvent(m_multiElectricityEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_multiElectricityEvent = null;
                DisposeHelper(m_walkFrameSound1);
                m_walkFrameSound1 = null;
                GameController.soundManager.StopEvent(m_singleSpikeSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_singleSpikeSFX = null;
                m_previousWaypoint = null;
                DisposeHelper(m_blankProjectileObj);
                m_blankProjectileObj = null;

                base.Dispose();
            }
        }
        #endregion
    }
}
