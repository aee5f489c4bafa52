/*
 * Defines an enemy that either fires bursts of note projectiles at its current target or strikes a
 * pose and channels a horn effect on other enemies. The effect heals them, makes them invincible,
 * or gives them haste and power boost. InitializeLogic builds LogicSets and hands them to weighted
 * LogicBlocks. Each horn set first calls FindTargets to fill the shared m_targetList, then sets
 * currentHornType, then runs a shared activation sequence that keeps bufferActive true for the
 * hold. While bufferActive is true, Update calls CastHorn about every m_tickDuration seconds and
 * spawns confetti, so the effect is reapplied in short ticks. FindTargets, Dodge, CastHorn and the
 * confetti only do their work on the lobby master, or when the matching RPC arrives. Reset and
 * Dispose restore the stored defenses and stop the horn sounds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using static BlitNet;
using System.Collections.Generic;
using System.Linq;

namespace Brawler2D
{
    /// <summary>
    /// Enemy that pairs note attacks with horn channels. Which one runs is picked at random by the
    /// LogicBlocks set up in InitializeLogic, using the weights given there.
    /// </summary>
    public class Enemy_Buffer_Basic : EnemyObj, IDodgableObj
    {
        /// <summary>
        /// Chooses how FindTargets selects targets and what CastHorn applies. All variants take
        /// every eligible enemy, Closest keeps only the nearest one, and Lowest keeps the one with
        /// the least CurrentHealth. CastHorn has no case for Attack or AttackAll, so a tick with
        /// either of them only forwards the type over the network.
        /// </summary>
        public enum HornType
        {
            HealAll,
            HealClosest,
            HealLowest,
            InvulnAll,
            InvulnClosest,
            InvulnLowest,
            BuffClosest,
            SuperBuffClosest,
            Attack,
            AttackAll,
        }
        /// <summary>
        /// Written by each horn LogicSet before the shared activation sequence runs, and by
        /// NetworkCastHorn on receiving peers. It is read by CastHorn, SpawnSpeechBubble and the
        /// special horn sound methods.
        /// </summary>
        protected HornType m_currentHornType = HornType.HealAll;
        public HornType currentHornType    { get { return m_currentHornType; } set { m_currentHornType = value; } }

        /// <summary>
        /// Cleared by Reset together with bufferActive.
        /// </summary>
        private bool m_isDodging = false;
        public bool isDodging    { get { return m_isDodging; } set { m_isDodging = value; } }

        /// <summary>
        /// These three blocks are kept as fields so that Dispose can release them; each is
        /// registered with its range setter at the end of InitializeLogic.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;

        /// <summary>
        /// Walks toward the lowest-health enemy until it is in melee range, giving up after
        /// m_attemptDuration.
        /// </summary>
        protected LogicSet m_walkToLowHPEnemyMeleeRangeLogic;
        protected LogicSet m_healAllLogic;
        protected LogicSet m_invulnClosestLogic;
        protected LogicSet m_invulnAllLogic;
        protected LogicSet m_buffClosestLogic;
        protected LogicSet m_superBuffClosestLogic;
        /// <summary>
        /// Note attack that fires m_noteLoopAmount projectiles, one after another.
        /// </summary>
        protected LogicSet m_noteLogic;

        /// <summary>
        /// The tell is split into a fixed 0.3 before the speech bubble appears plus the remainder,
        /// 0.5 - 0.3 = 0.2, after it.
        /// </summary>
        protected float m_projectileTellDelay = 0.5f;
        protected float m_projectileDelay     = 0.5f;
        protected float m_projectileLoopBulletDelay = 0.1f;
        protected int m_projectileAngle;
        /// <summary>
        /// Projectile values are copied into ProjectileData on every shot, so changes take effect
        /// on the next note fired.
        /// </summary>
        protected float m_projectileSpeed      = 100;
        protected float m_projectileTurnSpeed  = 35;
        protected float m_projectileDuration   = 10;
        protected float m_projectileExitDelay  = 0.25f;

        /// <summary>
        /// Read only while InitializeLogic unrolls its loop. Changing it later does not change how
        /// many notes the already-built set fires.
        /// </summary>
        protected int m_noteLoopAmount = 3;
        /// <summary>
        /// Pose tell animation speed; it is swapped back to m_storedAnimSpeed once bufferActive
        /// turns on.
        /// </summary>
        protected float m_poseAnimationSpeed   = 0.04f;
        protected float m_hornBlowAnimationSpeed   = 0.1f;
        /// <summary>
        /// Wait between the pose tell and the moment bufferActive switches on and ticks begin.
        /// </summary>
        protected float m_poseDelay    = 0.65f;
        /// <summary>
        /// Length of the hold. The activation sequence waits 0.25 first and then m_hornBlowDuration
        /// - 0.25, so the total between bufferActive on and off is 0.25 + 39.75 = 40.
        /// </summary>
        protected float m_hornBlowDuration = 40;
        /// <summary>
        /// Heal per tick is damage * m_hornHealMod; for example, damage 30 heals 6 per tick on
        /// every target.
        /// </summary>
        protected float m_hornHealMod  = 0.2f;
        /// <summary>
        /// Cooldown that each horn set adds to a set through AddLSCooldownAction after the
        /// activation sequence returns.
        /// </summary>
        protected float m_hornCD = 1;
        /// <summary>
        /// True only during the hold. While it is true, Update ticks CastHorn and spawns confetti.
        /// </summary>
        private bool m_bufferActive = false;
        /// <summary>
        /// Starts at 0, so the first CastHorn happens on the first Update after bufferActive turns
        /// on.
        /// </summary>
        protected float m_tickAmountCounter = 0;
        protected float m_dodgeDistanceCounter = 0;
        /// <summary>
        /// During the pose, stunDefense and knockdownDefense are raised to these values. They go
        /// back to the stored fields when the hold ends or on Reset.
        /// </summary>
        protected byte m_hornStunDefense = 8;
        protected byte m_hornKnockdownDefense = 8;
        /// <summary>
        /// Captured in InitializeData, after the base has set them, so the originals can be
        /// restored.
        /// </summary>
        private byte m_storedKnockdownDefense;
        private byte m_storedStunDefense;
        /// <summary>
        /// Interval between CastHorn ticks. It is half of the 0.5 value passed by InvulnTargets and
        /// BuffTargets.
        /// </summary>
        protected float m_tickDuration = 0.25f;

        /// <summary>
        /// Dodge values feed Dodge and calculateJumpAttackCurrentSpeed. The down duration is how
        /// long the get-up dodge stays on the ground before it jumps.
        /// </summary>
        protected float m_dodgeSpeed = 525;
        protected float m_dodgeDistance = 225;
        protected float m_dodgeExitDelay = 0.4f;
        protected float m_getUpDodgeDownDuration = 0.3f;

        /// <summary>
        /// Last bubble this enemy spawned. StopSpeechBubble checks its tag and target before
        /// touching it.
        /// </summary>
        private BrawlerSpriteObj m_speechBubble;
        public bool bufferActive { get { return m_bufferActive; } set { m_bufferActive = value; } }

        /// <summary>
        /// Shared by FindTargets, NetworkSetTargets, the effect methods and the orb indicator in
        /// Update. The effect methods drop dead entries from it in place.
        /// </summary>
        private List<EnemyObj> m_targetList;

        /// <summary>
        /// m_hornBlowEvent is the generic honk, with a "honker" parameter that Update ramps.
        /// m_hornHealEvent is the channel sound used for heal and BuffClosest horns.
        /// </summary>
        private FMOD.Studio.EventInstance m_hornBlowEvent;
        private FMOD.Studio.EventInstance m_hornHealEvent;
        /// <summary>
        /// The counter runs down from m_genericHornDuration. The ratio of the two drives the honker
        /// parameter.
        /// </summary>
        private float m_genericHornDurationCounter = 0;
        private float m_genericHornDuration;

        /// <summary>
        /// Plays the pose sound when the animation reaches the PoseTellLoopStart frame. It is
        /// advanced manually at the top of Update.
        /// </summary>
        private FrameSound m_poseSpinFrameSound;

        /// <summary>
        /// Time left until the next confetti burst while bufferActive is true. It is not reset when
        /// the hold ends.
        /// </summary>
        private float m_confettiCounter = 0;

        /// <summary>
        /// Sets identity and hit and death sounds, then binds the pose sound to a frame label. That
        /// label is resolved here, so it must exist in the sprite the base constructor loads.
        /// </summary>
        public Enemy_Buffer_Basic(GameController game)
            : base(game, "Enemy_Buffer_Basic")
        {
            Name = "Buffer_Basic";
            m_objType = (int)EnemyType.Enemy_Buffer_Basic;

            m_targetList = new List<EnemyObj>();
            m_hitEvent = "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_death";

            m_poseSpinFrameSound = new FrameSound(this, GetFrameFromLabel("PoseTellLoopStart"), "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_pose", false);
        }

        /// <summary>
        /// Assigns the wet running sound and the ripple effect to frames 19 and 23 before the base
        /// content loads. It then yields once for every step of the base loader, so loading can be
        /// spread across frames.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            m_waterFrameSound = new FrameSound(this, new int[] { 19, 23 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet", false);
            m_waterFrameFunction = new FrameFunction(this, new int[] { 19, 23 }, this, "RunWaterRippleEffect");

            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// After base defaults, sets the shadow and collision ellipse sizes, the idle duration
        /// range and the dodge animation speed.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = 55;
            // The collision ellipse uses the shadow width, so changing shadowWidth above also
            // changes the collision size.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 30f;

            m_idleDuration = new Vector2(0.7f, 2f);
            m_dodgeAnimationSpeed = 20;

            // Must run after base.InitializeData so the stored values are the configured defenses,
            // not the raised horn values.
            m_storedKnockdownDefense = knockdownDefense;
            m_storedStunDefense      = stunDefense;
        }

        /// <summary>
        /// Builds every LogicSet and the weighted blocks that choose among them. Values such as
        /// m_poseDelay are passed by value when an action is constructed, so changing those fields
        /// after this runs does not affect the built sets.
        /// </summary>
        protected override void InitializeLogic()
        {
            // Runs first so that the inherited sets used below (idle, walk to melee or projectile
            // range, get up and dodge) exist.
            base.InitializeLogic();

            m_walkToLowHPEnemyMeleeRangeLogic = new LogicSet(GetType().ToString() + ":m_walkToLowHPEnemyMeleeRangeLogic");
            LogicSet.Begin(m_walkToLowHPEnemyMeleeRangeLogic);
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            LogicSet.Add(new GoToLocationAction(this, TargetType.LowestHealthEnemyObj, EnemyObj.RangeState.Melee, m_attemptDuration, false, m_rng));
            LogicSet.End();

            // Shared pose sequence used by every horn set. It locks facing, stops movement, raises
            // defenses, plays the tell, waits m_poseDelay, and turns bufferActive on for the hold.
            // Then it stops the horn sounds, restores everything, and calls the cooldown.
            LogicSet bufferActivateLogic = new LogicSet(GetType().ToString() + ":blowHorn");
            LogicSet.Begin(bufferActivateLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_poseAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "displayOrbIndicator", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_prep", this));
            // SpawnSpeechBubble only spawns a bubble for HornType.Attack, and each call stops the
            // previous bubble first. So calling it twice does not stack bubbles.
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_hornStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_hornKnockdownDefense));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("PoseTellStart"), GetFrameFromLabel("PoseTellEnd")));
            LogicSet.Add(new PlayAnimationAction(this, "PoseTellLoopStart", "PoseTellLoopEnd", true));
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"));
            LogicSet.Add(new DelayAction(m_poseDelay));
            // From here, Update calls CastHorn every tick until bufferActive is set back to false
            // further down.
            LogicSet.Add(new ChangePropertyAction(this, "bufferActive", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            // Subclasses reuse this sequence but get their own hold loop. The checks go most
            // specific first, so anything that is neither type falls back to PoseHold1.
            if (this is Enemy_Buffer_Advanced)
                LogicSet.Add(new PlayAnimationAction(this, "PoseHold2Start", "PoseHold2End", true));
            else if (this is Enemy_Buffer_Expert)
                LogicSet.Add(new PlayAnimationAction(this, "PoseHold3Start", "PoseHold3End", true));
            else
                LogicSet.Add(new PlayAnimationAction(this, "PoseHold1Start", "PoseHold1End", true));
            LogicSet.Add(new DelayAction(0.25f));
            // The generic honk is faded out a quarter of the way into the hold. The remaining
            // delay makes the total hold equal m_hornBlowDuration.
            LogicSet.Add(new RunFunctionAction(this, "StopGenericHornEvent", false, FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new DelayAction(m_hornBlowDuration - 0.25f));
            LogicSet.Add(new RunFunctionAction(this, "StopSpecialHornEvent", false, FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new RunFunctionAction(this, "StopSpeechBubble"));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // These steps run in order after the delay: the effect stops ticking, then the
            // defenses, State and indicator are restored, then the cooldown runs.
            LogicSet.Add(new ChangePropertyAction(this, "bufferActive", false));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "displayOrbIndicator", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // FindTargets runs before the activation sequence, so m_targetList is filled before
            // the first CastHorn tick. If nothing qualifies, FindTargets calls StopAllActions.
            m_healAllLogic = new LogicSet(GetType().ToString() + ":m_healAllLogic");
            LogicSet.Begin(m_healAllLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "FindTargets", HornType.HealAll));
            LogicSet.Add(new ChangePropertyAction(this, "currentHornType", HornType.HealAll));
            LogicSet.Add(new RunLogicSetAction(bufferActivateLogic));
            LogicSet.Add(new AddLSCooldownAction(this, m_hornCD, m_healAllLogic));
            // All horn sets carry the same tag string.
            m_healAllLogic.Tag = "Tag_CD_Buff";
            LogicSet.End();

            m_invulnAllLogic = new LogicSet(GetType().ToString() + ":m_invulnAllLogic");
            LogicSet.Begin(m_invulnAllLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "FindTargets", HornType.InvulnAll));
            LogicSet.Add(new ChangePropertyAction(this, "currentHornType", HornType.InvulnAll));
            LogicSet.Add(new RunLogicSetAction(bufferActivateLogic));
            LogicSet.Add(new AddLSCooldownAction(this, m_hornCD, m_invulnAllLogic));
            m_invulnAllLogic.Tag = "Tag_CD_Buff";
            LogicSet.End();

            m_invulnClosestLogic = new LogicSet(GetType().ToString() + ":m_invulnClosestLogic");
            LogicSet.Begin(m_invulnClosestLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "FindTargets", HornType.InvulnClosest));
            LogicSet.Add(new ChangePropertyAction(this, "currentHornType", HornType.InvulnClosest));
            LogicSet.Add(new RunLogicSetAction(bufferActivateLogic));
            LogicSet.Add(new AddLSCooldownAction(this, m_hornCD, m_invulnClosestLogic));
            m_invulnClosestLogic.Tag = "Tag_CD_Buff";
            LogicSet.End();

            m_buffClosestLogic = new LogicSet(GetType().ToString() + ":m_buffClosestLogic");
            LogicSet.Begin(m_buffClosestLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "FindTargets", HornType.BuffClosest));
            LogicSet.Add(new ChangePropertyAction(this, "currentHornType", HornType.BuffClosest));
            LogicSet.Add(new RunLogicSetAction(bufferActivateLogic));
            LogicSet.Add(new AddLSCooldownAction(this, m_hornCD, m_buffClosestLogic));
            m_buffClosestLogic.Tag = "Tag_CD_Buff";
            LogicSet.End();

            m_superBuffClosestLogic = new LogicSet(GetType().ToString() + ":m_superBuffClosestLogic");
            LogicSet.Begin(m_superBuffClosestLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "FindTargets", HornType.SuperBuffClosest));
            LogicSet.Add(new ChangePropertyAction(this, "currentHornType", HornType.SuperBuffClosest));
            LogicSet.Add(new RunLogicSetAction(bufferActivateLogic));
            // This set registers its cooldown with m_buffClosestLogic rather than with itself.
            LogicSet.Add(new AddLSCooldownAction(this, m_hornCD, m_buffClosestLogic));
            m_superBuffClosestLogic.Tag = "Tag_CD_Buff";
            LogicSet.End();

            // Note attack: face the target, lock facing and speed, show the pulse indicator, then
            // fire m_noteLoopAmount shots.
            m_noteLogic = new LogicSet(GetType().ToString() + ":m_noteLogic");
            LogicSet.Begin(m_noteLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_hornBlowAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "currentHornType", HornType.Attack));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_prep", this));
            // Plays only the first frame of the tell, holding the horn pose while the delays below
            // pass.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1TellStart"), GetFrameFromLabel("Attack1TellStart") + 1));
            LogicSet.Add(new DelayAction(0.3f));
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"));
            // Adds the rest of m_projectileTellDelay; with the defaults that is 0.5 - 0.3 = 0.2.
            LogicSet.Add(new DelayAction(m_projectileTellDelay - 0.3f));
            // Unrolled while the set is built. With the default of 3, it adds three shots; shots 0
            // and 1 play the short honk and shot 2, the last, plays the long honk.
            for (int i = 0; i < m_noteLoopAmount; ++i)
            {
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_note_shot", this));
                if(i == m_noteLoopAmount - 1)
                    LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_honk_once_long", this));
                else
                    LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_honk_once", this));
                LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1TellEnd") - 1, GetFrameFromLabel("Attack1TellEnd")));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", true));
                // An angle offset of 0 fires along the facing direction. The projectile receives
                // the current target from FirePatternProjectile.
                LogicSet.Add(new RunFunctionAction(this, "FirePatternProjectile", 0));
                LogicSet.Add(new DelayAction(m_projectileLoopBulletDelay));
            }

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            // Waits after the last shot, then returns to Idle, removes the bubble, and waits
            // m_projectileExitDelay before the cooldown.
            LogicSet.Add(new DelayAction(m_projectileDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new RunFunctionAction(this, "StopSpeechBubble"));
            LogicSet.Add(new DelayAction(m_projectileExitDelay));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Replaces any dodge set from the base with this enemy's own version, clearing the old
            // one before dropping it.
            if (m_dodgeLogic != null)
            {
                m_dodgeLogic.Clear();
                m_dodgeLogic = null;
            }
            m_dodgeLogic = new LogicSet(GetType().ToString() + ":m_dodgeLogic");
            LogicSet.Begin(m_dodgeLogic);
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Animation speed 1/14, about 0.071, is used during the dodge and restored to
            // m_storedAnimSpeed afterwards.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f/14));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_dodge", this));
            // Dodge works only on the master. Other peers get the jump through the sync and
            // landing-spot calls made inside Dodge.
            LogicSet.Add(new RunFunctionAction(this, "Dodge"));
            LogicSet.Add(new NetSyncAction());
            LogicSet.Add(new RunFunctionAction(this, "consumeJumpAttackInfo"));
            // Waits until inAir reaches false; Convert.ToSingle(false) is 0.
            LogicSet.Add(new PropertyValueReachedAction(this, "inAir", Convert.ToSingle(false)));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new DelayAction(m_dodgeExitDelay));
            LogicSet.End();

            // Get-up variant: lie down for m_getUpDodgeDownDuration, then run the same dodge steps
            // as m_dodgeLogic.
            m_getUpDodgeLogic = new LogicSet(GetType().ToString() + ":m_getUpDodgeLogic");
            LogicSet.Begin(m_getUpDodgeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", true));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new DelayAction(m_getUpDodgeDownDuration));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeStart", "DodgeEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f/14));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_dodge", this));
            LogicSet.Add(new RunFunctionAction(this, "Dodge"));
            LogicSet.Add(new NetSyncAction());
            LogicSet.Add(new RunFunctionAction(this, "consumeJumpAttackInfo"));
            LogicSet.Add(new PropertyValueReachedAction(this, "inAir", Convert.ToSingle(false)));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new DelayAction(m_dodgeExitDelay));
            LogicSet.End();

            // After a knockdown, the plain get-up has weight 20 and the get-up dodge has weight
            // 80, in the order they are added.
            LogicBlock getUpLogicBlock = new LogicBlock(m_rng);
            getUpLogicBlock.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            SetKnockdownResponseLB(getUpLogicBlock, 20, 80);

            // Cooldown weights by position: idle 20, walk to melee 0, walk to projectile range 45,
            // dodge 35.
            LogicBlock cooldownBlock = new LogicBlock(m_rng);
            cooldownBlock.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cooldownBlock, 20, 0, 45, 35);

            // Wander weights: idle 5, melee walk 0, projectile walk 40, note 10, buff closest 20,
            // dodge 25. They add up to 100.
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_buffClosestLogic, m_dodgeLogic);
            SetWanderRangeLogic(m_wanderLB, 5, 0, 40, 10, 20, 25);

            // At projectile range the buff (42) and the note attack (35) dominate; dodge gets 18.
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_buffClosestLogic, m_dodgeLogic);
            SetProjectileRangeLogic(m_projectileLB, 2, 0, 3, 35, 42, 18);

            // At melee range the weights shift toward the buff (35), the note attack (30) and
            // dodge (25). Walking to melee stays at 0.
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_buffClosestLogic, m_dodgeLogic);
            SetMeleeRangeLogic(m_meleeLB, 2, 0, 8, 30, 35, 25);
        }

        /// <summary>
        /// Stops the current bubble before taking a new layered sprite, so this enemy shows at most
        /// one. The tag and the target set here are what StopSpeechBubble checks.
        /// </summary>
        public void SpawnArtillerySpeechBubble()
        {
            StopSpeechBubble();
            m_speechBubble = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Artillery_SpeechBubbleBasic_Sprite");
            m_speechBubble.target = this;
            m_speechBubble.isPixelSprite = true;
            m_speechBubble.PlayAnimation(true);
            m_speechBubble.Scale = new Vector2(2, 2);
            m_speechBubble.targetOffsetY = -50;
            m_speechBubble.Tag = "SpeechBubbleBuffer";
        }

        /// <summary>
        /// Bubble offset 80 to the side and 50 up, mirrored with the owner through matchOffsetFlip.
        /// The bubble is flipped horizontally when the owner is unflipped.
        /// </summary>
        public void SpawnHealSpeechBubble()
        {
            StopSpeechBubble();
            m_speechBubble = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Artillery_SpeechBubbleBasic_Sprite");
            m_speechBubble.target = this;
            m_speechBubble.isPixelSprite = true;
            m_speechBubble.PlayAnimation(true);
            m_speechBubble.Scale = new Vector2(1);
            m_speechBubble.targetOffset = new Vector2(80, -50);
            m_speechBubble.Tag = "SpeechBubbleBuffer";
            m_speechBubble.Flip = SpriteEffects.None;
            m_speechBubble.matchOffsetFlip = true;
            if (Flip == SpriteEffects.None)
            {
                m_speechBubble.Flip = SpriteEffects.FlipHorizontally;
            }
        }

        /// <summary>
        /// Same placement and flip rule as SpawnHealSpeechBubble.
        /// </summary>
        public void SpawnInvulnSpeechBubble()
        {
            StopSpeechBubble();
            m_speechBubble = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Artillery_SpeechBubbleBasic_Sprite");
            m_speechBubble.target = this;
            m_speechBubble.isPixelSprite = true;
            m_speechBubble.PlayAnimation(true);
            m_speechBubble.Scale = new Vector2(1);
            m_speechBubble.targetOffset = new Vector2(80, -50);
            m_speechBubble.Tag = "SpeechBubbleBuffer";
            m_speechBubble.Flip = SpriteEffects.None;
            m_speechBubble.matchOffsetFlip = true;
            if (Flip == SpriteEffects.None)
            {
                m_speechBubble.Flip = SpriteEffects.FlipHorizontally;
            }
        }

        /// <summary>
        /// Only HornType.Attack has a bubble here. For every other horn type the call does nothing.
        /// </summary>
        public void SpawnSpeechBubble()
        {
            switch (currentHornType)
            {
                case HornType.Attack:
                    SpawnArtillerySpeechBubble();
                    break;
            }
        }


        /// <summary>
        /// Acts only if the bubble still carries this buffer's tag and still follows this enemy.
        /// The reference is kept afterwards, so later calls test the same guard again.
        /// </summary>
        public void StopSpeechBubble()
        {
            if (m_speechBubble != null && m_speechBubble.Tag == "SpeechBubbleBuffer" && m_speechBubble.target == this)
            {
                m_speechBubble.StopAnimation();
                m_speechBubble.Active = false;
            }
        }

        /// <summary>
        /// Runs on the master, or on a peer while it is executing the RunConfettiAnimation RPC;
        /// Net.Master.RunConfettiAnimation is called in both cases. It spawns 10 pieces around the
        /// enemy, each fading out and then destroyed by the SpriteManager.
        /// </summary>
        public void RunConfettiAnimation()
        {
            if (!Lobby.IsMaster && Net.CurrentRPC != RPC.RunConfettiAnimation)
                return;

            Net.Master.RunConfettiAnimation(this);

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_fireworks", this);

            // The bounds are read once, so every piece's ground level falls within 20 above the
            // sprite's bottom at the moment of spawning.
            CDGRect temp = AbsSpriteBounds;
            for (int i = 1; i <= 10; i++)
            {
                BrawlerSpriteObj confetti = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("Confetti_Piece" + cs.Blit.RNG.@get(349).RandomInt(1, 3));
                // Layered just above this enemy and locked there, so the pieces draw in front of
                // it.
                confetti.Layer = AbsLayer + 0.0001f;
                confetti.lockLayer = true;
                confetti.disableAutoKill = true;
                // Negative AccelerationY gives an upward burst of 350 to 600 with sideways spread
                // of up to 150.
                confetti.AccelerationY = cs.Blit.RNG.@get(350).RandomInt(-600, -350);
                confetti.AccelerationX = cs.Blit.RNG.@get(351).RandomInt(-150, 150);
                confetti.AnimationSpeed = 0.1f;
                confetti.bounciness = 0f;
                confetti.applyBounce = true;
                confetti.PlayAnimation(true);
                confetti.Scale = new Vector2(cs.Blit.RNG.@get(352).RandomFloat(1, 4));
                confetti.Position = Position + new Vector2(cs.Blit.RNG.@get(353).RandomFloat(-20, 20), cs.Blit.RNG.@get(354).RandomFloat(20, -50));
                confetti.groundLevel = cs.Blit.RNG.@get(357).RandomFloat(temp.Bottom - 20, temp.Bottom);
                // Each piece waits a random 1 to 1.25 before a 0.25 fade to zero opacity. The end
                // handler then destroys it.
                Tweener.Tween.To(confetti, 0.25f, Tweener.Tween.EaseNone, "delay", cs.Blit.RNG.@get(358).RandomFloat(1, 1.25f), "Opacity", 0);
                Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, confetti);
            }
        }

        /// <summary>
        /// Master only. It collects enemies that are alive, active, done spawning, kill-countable
        /// and real enemies, excluding this one, every Enemy_Buffer_Basic or subclass, and chests.
        /// Closest and Lowest modes then cut the list to one. The result is forwarded to peers even
        /// when empty.
        /// </summary>
        public void FindTargets(HornType hornType)
        {
            if (!Lobby.IsMaster)
                return;

            // Cleared first, so a cast never keeps targets from an earlier horn.
            m_targetList.Clear();
            ArenaScreen temp = m_game.ScreenManager.arenaScreen;
            int count = temp.currentAndGlobalEnemyArray_count;
            switch (hornType)
            {
                case HornType.HealAll:
                case HornType.InvulnAll:
                    for (int i = 0; i < count; ++i)
                    {
                        EnemyObj eObj = temp.currentAndGlobalEnemyArray[i];
                        if (!eObj.isNotEnemy && eObj.killCountable && eObj.CurrentHealth > 0 && eObj.State != CharacterState.Dying && !eObj.IsKilled && !eObj.isSpawning && eObj != this && eObj.Active && !(eObj is Enemy_Buffer_Basic) && !(eObj is Chest_Basic))
                            m_targetList.Add(eObj);
                    }
                    break;

                case HornType.HealClosest:
                case HornType.InvulnClosest:
                case HornType.BuffClosest:
                case HornType.SuperBuffClosest:
                    for (int i = 0; i < count; ++i)
                    {
                        EnemyObj eObj = temp.currentAndGlobalEnemyArray[i];
                        if (!eObj.isNotEnemy && eObj.killCountable && eObj.CurrentHealth > 0 && eObj.State != CharacterState.Dying && !eObj.IsKilled && !eObj.isSpawning && eObj != this && eObj.Active && !(eObj is Enemy_Buffer_Basic) && !(eObj is Chest_Basic))
                            m_targetList.Add(eObj);
                    }

                    // Nearest by position. A strict < keeps the first enemy found on ties. For
                    // example, enemies at distances 120, 80 and 80 leave the one found first at
                    // 80.
                    EnemyObj tempEObj = null;
                    float lowestDist = float.MaxValue;
                    foreach (EnemyObj eObj in m_targetList)
                    {
                        float dist = CDGMath.DistanceBetweenPts(eObj.Position, Position);
                        if (dist < lowestDist)
                        {
                            tempEObj = eObj;
                            lowestDist = dist;
                        }
                    }
                    // The list is rebuilt with only the winner. If no enemy passed the filter, it
                    // stays empty.
                    m_targetList.Clear();
                    if (tempEObj != null)
                        m_targetList.Add(tempEObj);
                    break;

                case HornType.HealLowest:
                case HornType.InvulnLowest:
                    for (int i = 0; i < count; ++i)
                    {
                        EnemyObj eObj = temp.currentAndGlobalEnemyArray[i];
                        if (!eObj.isNotEnemy && eObj.killCountable && eObj.CurrentHealth > 0 && eObj.State != CharacterState.Dying && !eObj.IsKilled && !eObj.isSpawning && eObj != this && eObj.Active && !(eObj is Enemy_Buffer_Basic) && !(eObj is Chest_Basic))
                            m_targetList.Add(eObj);
                    }

                    // Same selection using CurrentHealth. Health values 40, 15 and 15 keep the
                    // first enemy at 15.
                    EnemyObj tempEObj2 = null;
                    float lowestHealth = float.MaxValue;
                    foreach (EnemyObj eObj in m_targetList)
                    {
                        float hp = eObj.CurrentHealth;
                        if (hp < lowestHealth)
                        {
                            tempEObj2 = eObj;
                            lowestHealth = hp;
                        }
                    }
                    m_targetList.Clear();
                    if (tempEObj2 != null)
                        m_targetList.Add(tempEObj2);
                    break;
            }
            // Peers receive this list through NetworkSetTargets.
            Net.Master.BufferFindTargets(this, m_targetList);
            // With no targets the running logic is stopped, so the pose never starts its hold.
            if (m_targetList.Count == 0)
                StopAllActions();
        }
        /// <summary>
        /// Stores the received list itself rather than a copy. The effect methods and Dispose later
        /// change that same instance.
        /// </summary>
        public void NetworkSetTargets(List<EnemyObj> l)
        {
            m_targetList = l;
        }

        /// <summary>
        /// The byte sent by CastHorn is cast back to HornType before the shared dispatch runs.
        /// </summary>
        public void NetworkCastHorn(byte type)
        {
            currentHornType = (HornType)type;
            CastHorn();
        }

        /// <summary>
        /// Called every tick during the hold. The guard lets it run on the master, or on a peer
        /// inside the CastHorn RPC; the master then forwards the type so peers repeat the same
        /// effect. Attack types match no case.
        /// </summary>
        public void CastHorn()
        {
            if (!Lobby.IsMaster && Net.CurrentRPC != RPC.CastHorn)
            {
                return;
            }

            Net.Master.CastHorn(this, (byte)currentHornType);
            switch (currentHornType)
            {
                case HornType.HealAll:
                case HornType.HealClosest:
                case HornType.HealLowest:
                    HealTargets();
                    break;
                case HornType.InvulnAll:
                case HornType.InvulnClosest:
                case HornType.InvulnLowest:
                    InvulnTargets();
                    break;
                case HornType.BuffClosest:
                    BuffTargets();
                    break;
                case HornType.SuperBuffClosest:
                    SuperBuffTargets();
                    break;
            }
        }

        /// <summary>
        /// Master only. It picks a random direction from the square from -1 to 1 on each axis,
        /// normalizes it, and hops m_dodgeDistance at m_dodgeSpeed.
        /// </summary>
        public void Dodge()
        {
            if (!Lobby.IsMaster)
                return;

            Vector2 headOffDirection = new Vector2(cs.Blit.RNG.@get(359).RandomFloat(-1, 1), cs.Blit.RNG.@get(360).RandomFloat(-1, 1));
            // A zero vector is left as is, because normalizing it would produce NaN headings.
            if (headOffDirection != Vector2.Zero)
                headOffDirection.Normalize();
            HeadingX = headOffDirection.X;
            // Y is negated when copied into HeadingY. For example, a random (0.3, 0.4) normalizes
            // to (0.6, 0.8) and gives HeadingX 0.6 and HeadingY -0.8.
            HeadingY = -headOffDirection.Y;
            float dodgeDistance =  m_dodgeDistance;
            // The flip here is the reverse of UpdateBufferFlip, so the sprite faces against its
            // direction of travel. The dodge sets lock flipping, so UpdateBufferFlip does not
            // override this. A HeadingX of 0 keeps the current flip.
            if (HeadingX < 0)
            {
                Flip = SpriteEffects.None;
            }
            else if (HeadingX > 0)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }
            CurrentSpeed = m_dodgeSpeed;
            // CurrentSpeed and jumpDistance are set before CalculateFakeAccelerationY and
            // SendSyncAttackLandingSpot are called.
            jumpDistance = dodgeDistance;
            CalculateFakeAccelerationY();
            SendSyncAttackLandingSpot();
        }

        /// <summary>
        /// Ignores the requested distance, so every dodge jump moves at m_dodgeSpeed.
        /// </summary>
        public override float calculateJumpAttackCurrentSpeed(float OriginalJumpDistance)
        {
            return m_dodgeSpeed;
        }

        /// <summary>
        /// Per-frame order: the pose sound, confetti, the honk ramp and horn ticks run before
        /// base.Update. The flip and the orb indicator run after it, so they use this frame's
        /// heading and positions.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            m_poseSpinFrameSound.Update(elapsedSeconds);

            if (m_bufferActive)
            {
                // The counter starts at 0, so the first burst comes on the first active frame.
                // After that the bursts come every 1 to 1.75.
                m_confettiCounter -= elapsedSeconds;
                if (m_confettiCounter <= 0)
                {
                    m_confettiCounter = cs.Blit.RNG.@get(361).RandomFloat(1, 1.75f);
                    RunConfettiAnimation();
                }
            }

            // The counter is above 0 only after PlayGenericHornEvent set it to a positive
            // duration, so the division below is never by zero.
            if (m_genericHornDurationCounter > 0)
            {
                m_genericHornDurationCounter -= elapsedSeconds;

                if (m_hornBlowEvent != null)
                {
                    // The honker parameter rises from 0 to 1 as the counter runs down. For a
                    // duration of 2 with 1.5 left, it is 1 - 0.75 = 0.25.
                    float honkerValue = MathHelper.Clamp(1 - (m_genericHornDurationCounter / m_genericHornDuration), 0, 1);
                    m_hornBlowEvent.setParameterValue("honker", honkerValue);
                }
            }

            if (bufferActive)
            {
                // The frame that casts does not subtract elapsed time, so each interval is
                // slightly longer than m_tickDuration.
                if (m_tickAmountCounter <= 0)
                {
                    CastHorn();
                    m_tickAmountCounter = m_tickDuration;
                }
                else
                {
                    m_tickAmountCounter -= elapsedSeconds;
                }
            }

            // While airborne from a dodge, the dodge animation is reasserted every frame, except
            // when knocked down.
            if (inAir && State != CharacterState.KnockedDown)
                PlayAnimation("DodgeStart", "DodgeEnd", true);

            base.Update(elapsedSeconds);
            // Runs after base.Update so the facing follows the heading from this frame; it does
            // nothing while LockFlip is set.
            UpdateBufferFlip();

            ArenaScreen temp = Game.ScreenManager.arenaScreen;
            // Both conditions apply: an arena screen must exist and the indicator must be shown.
            if (temp != null)
            if (displayOrbIndicator)
            {
                // The same orb indicator is moved to each target in turn, taking that target's
                // opacity and updating its layers each time.
                foreach (EnemyObj eObj in m_targetList)
                {
                    m_orbIndicator.Opacity = eObj.Opacity;
                    orbIndicator.Position = eObj.Position;
                    orbIndicator.UpdateLayers(temp, elapsedSeconds, true);
                }
            }
        }

        /// <summary>
        /// Faces right for a positive heading and flipped for a negative one. A zero heading keeps
        /// the last flip, and nothing changes while LockFlip is set.
        /// </summary>
        private void UpdateBufferFlip()
        {
            if (!LockFlip)
            {
                if (HeadingX > 0)
                {
                    Flip = SpriteEffects.None;
                }
                else if (HeadingX < 0)
                {
                    Flip = SpriteEffects.FlipHorizontally;
                }
            }
        }

        /// <summary>
        /// Builds one note projectile from the current field values and fires it at the current
        /// target. The sprite is chosen at random and the note inherits this enemy's damage.
        /// </summary>
        public void FirePatternProjectile(float angle)
        {
            ProjectileData projData = new ProjectileData();

            projData.collidesWithCollHullTerrainBox = true;
            projData.Damage = damage;
            projData.DestroyOnCollision = true;
            projData.Lifespan = m_projectileDuration;
            projData.Scale = new Vector2(2.5f, 2.5f);
            projData.SourceAnchor = new Vector2(30, -30);
            projData.Speed = new Vector2(m_projectileSpeed);
            int r = cs.Blit.RNG.@get(362).RandomInt(1, 3);
            projData.SpriteName = "Projectile_Note_0" + r;
            projData.AngleOffset = angle; // Additional angle to direction character is facing.
            projData.canStun = true;
            projData.hasShadow = true;
            // Shadow offset equals the distance from Y down to the bounds bottom, so the shadow
            // lines up with this enemy's feet.
            projData.shadowOffset = new Vector2(0, AbsBounds.Bottom - Y);
            projData.followOrientation = false;
            projData.TurnSpeed = m_projectileTurnSpeed;

            ProjectileObj projectile = Game.ProjectileManager.FireProjectile(projData, this, false, getTarget(TargetType.CurrentTarget));
            projectile.AnimationSpeed = 0.05f;
            projectile.canReflect = true;
            projectile.destroyedByProjectiles = true;
            // Layered just above this enemy so the note draws in front of it at launch.
            projectile.Layer = Layer + 0.001f;
        }

        /// <summary>
        /// Heals every living target by damage * m_hornHealMod. It then drops dead targets and
        /// calls StopAllActions once none remain, which ends the channel early.
        /// </summary>
        public void HealTargets()
        {
            foreach (EnemyObj m_target in m_targetList)
            {
                if (m_target.CurrentHealth > 0)
                    m_target.HealEnemy(damage * m_hornHealMod);
            }

            // Removal happens in a separate indexed loop because changing a List inside foreach
            // throws. The i-- keeps the index on the element that moved into the removed slot.
            for (int i = 0; i < m_targetList.Count; i++)
            {
                EnemyObj tempEObj = m_targetList[i];
                if (tempEObj.CurrentHealth <= 0)
                {
                    m_targetList.Remove(tempEObj);
                    i--;
                }
            }
            if (m_targetList.Count <= 0)
            {
                StopAllActions();
            }
        }

        /// <summary>
        /// Applies Invincible with 0.5, twice the 0.25 tick interval, to every living target. The
        /// last argument is true when the target lacks the effect and false when it already has it.
        /// Dead targets are then pruned as in HealTargets.
        /// </summary>
        public void InvulnTargets()
        {
            foreach (EnemyObj m_target in m_targetList)
            {
                if (m_target.CurrentHealth > 0)
                {
                    if (!m_target.hasStatusEffect(StatusEffect.Invincible))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Invincible, 0.5f, true);
                    }
                    else if (m_target.hasStatusEffect(StatusEffect.Invincible))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Invincible, 0.5f, false);
                    }
                }
            }

            for (int i = 0; i < m_targetList.Count; i++)
            {
                EnemyObj tempEObj = m_targetList[i];
                if (tempEObj.CurrentHealth <= 0)
                {
                    m_targetList.Remove(tempEObj);
                    i--;
                }
            }
            if (m_targetList.Count <= 0)
            {
                StopAllActions();
            }
        }

        /// <summary>
        /// Removes Invincible from every target that has it, whatever applied it.
        /// </summary>
        public void StopInvulnTargets()
        {
            foreach (EnemyObj m_target in m_targetList)
            {
                if (m_target.hasStatusEffect(StatusEffect.Invincible))
                {
                    m_target.RemoveStatusEffect(StatusEffect.Invincible, true);
                }
            }
        }

        /// <summary>
        /// Applies Haste and PowerBoost with 0.5 on every tick, using the same new-or-refresh flag
        /// as InvulnTargets, then prunes dead targets.
        /// </summary>
        public void BuffTargets()
        {
            foreach (EnemyObj m_target in m_targetList)
            {
                if (m_target.CurrentHealth > 0)
                {
                    if (!m_target.hasStatusEffect(StatusEffect.Haste))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Haste, 0.5f, true);
                    }
                    else if (m_target.hasStatusEffect(StatusEffect.Haste))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Haste, 0.5f, false);
                    }

                    if (!m_target.hasStatusEffect(StatusEffect.PowerBoost))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.PowerBoost, 0.5f, true);
                    }
                    else if (m_target.hasStatusEffect(StatusEffect.PowerBoost))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.PowerBoost, 0.5f, false);
                    }
                }
            }

            for (int i = 0; i < m_targetList.Count; i++)
            {
                EnemyObj tempEObj = m_targetList[i];
                if (tempEObj.CurrentHealth <= 0)
                {
                    m_targetList.Remove(tempEObj);
                    i--;
                }
            }
            if (m_targetList.Count <= 0)
            {
                StopAllActions();
            }
        }

        /// <summary>
        /// Applies Haste, PowerBoost and Invincible with 1. An existing effect is refreshed only
        /// when statusEffectDuration reports under 1, so an effect reporting 1 or more is left
        /// untouched.
        /// </summary>
        public void SuperBuffTargets()
        {
            foreach (EnemyObj m_target in m_targetList)
            {
                if (m_target.CurrentHealth > 0)
                {
                    if (!m_target.hasStatusEffect(StatusEffect.Haste))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Haste, 1, true);
                    }
                    else if (m_target.hasStatusEffect(StatusEffect.Haste) && m_target.statusEffectDuration(StatusEffect.Haste) < 1)
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Haste, 1, false);
                    }

                    if (!m_target.hasStatusEffect(StatusEffect.PowerBoost))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.PowerBoost, 1, true);
                    }
                    else if (m_target.hasStatusEffect(StatusEffect.PowerBoost) && m_target.statusEffectDuration(StatusEffect.PowerBoost) < 1)
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.PowerBoost, 1, false);
                    }

                    if (!m_target.hasStatusEffect(StatusEffect.Invincible))
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Invincible, 1, true);
                    }
                    else if (m_target.hasStatusEffect(StatusEffect.Invincible) && m_target.statusEffectDuration(StatusEffect.Invincible) < 1)
                    {
                        m_target.ApplyStatusEffect(this, StatusEffect.Invincible, 1, false);
                    }
                }
            }

            for (int i = 0; i < m_targetList.Count; i++)
            {
                EnemyObj tempEObj = m_targetList[i];
                if (tempEObj.CurrentHealth <= 0)
                {
                    m_targetList.Remove(tempEObj);
                    i--;
                }
            }
            if (m_targetList.Count <= 0)
            {
                StopAllActions();
            }
        }

        /// <summary>
        /// Removes each of the three effects only when its reported duration is at most 1. Effects
        /// with more time left stay in place.
        /// </summary>
        public void StopBuffTargets()
        {
            foreach (EnemyObj m_target in m_targetList)
            {
                if (m_target.hasStatusEffect(StatusEffect.Haste) && m_target.statusEffectDuration(StatusEffect.Haste) <= 1)
                {
                    m_target.RemoveStatusEffect(StatusEffect.Haste, true);
                }
                if (m_target.hasStatusEffect(StatusEffect.PowerBoost) && m_target.statusEffectDuration(StatusEffect.PowerBoost) <= 1)
                {
                    m_target.RemoveStatusEffect(StatusEffect.PowerBoost, true);
                }
                if (m_target.hasStatusEffect(StatusEffect.Invincible) && m_target.statusEffectDuration(StatusEffect.Invincible) <= 1)
                {
                    m_target.RemoveStatusEffect(StatusEffect.Invincible, true);
                }
            }
        }

        /// <summary>
        /// Stops any previous honk immediately so two never overlap. It then starts a fresh one
        /// with both parameters at 0 and arms the counter that Update uses to ramp honker.
        /// </summary>
        public void PlayGenericHornEvent(float duration)
        {
            StopGenericHornEvent(false, FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_hornBlowEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_honk", null);
            m_hornBlowEvent.setParameterValue("honker", 0);
            m_hornBlowEvent.setParameterValue("interupt", 0);
            m_genericHornDuration = duration;
            m_genericHornDurationCounter = duration;
        }

        /// <summary>
        /// When interrupted, it sets the interrupt parameter, fades the honk out, plays the
        /// interrupted sound and zeroes the counter so Update stops ramping. Otherwise it stops the
        /// honk with stopMode and leaves the counter running.
        /// </summary>
        public void StopGenericHornEvent(bool interrupted, FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            if (interrupted)
            {
                if(m_hornBlowEvent != null)
                    m_hornBlowEvent.setParameterValue("interupt", 1);
                GameController.soundManager.StopEvent(m_hornBlowEvent, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_interupted", this);
                m_genericHornDurationCounter = 0;
            }
            else
                GameController.soundManager.StopEvent(m_hornBlowEvent, stopMode);
        }

        /// <summary>
        /// Only heal horns and BuffClosest have a channel sound. Any previous one is stopped
        /// immediately first.
        /// </summary>
        public void PlaySpecialHornEvent()
        {
            switch (currentHornType)
            {
                case HornType.HealAll:
                case HornType.HealClosest:
                case HornType.HealLowest:
                case HornType.BuffClosest:
                    StopSpecialHornEvent(false, FMOD.Studio.STOP_MODE.IMMEDIATE);
                    m_hornHealEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_channel_heal", this);
                    m_hornHealEvent.setParameterValue("interupt", 0);
                    break;
            }
        }

        /// <summary>
        /// Checks currentHornType at the time of the call. If the type changed since
        /// PlaySpecialHornEvent, the channel sound is not stopped here.
        /// </summary>
        public void StopSpecialHornEvent(bool interrupt, FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            switch (currentHornType)
            {
                case HornType.HealAll:
                case HornType.HealClosest:
                case HornType.HealLowest:
                case HornType.BuffClosest:
                    if (interrupt)
                    {
                        if (m_hornHealEvent != null)
                            m_hornHealEvent.setParameterValue("interupt", 1);
                        GameController.soundManager.StopEvent(m_hornHealEvent, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                    }
                    else
                        GameController.soundManager.StopEvent(m_hornHealEvent, stopMode);
                    break;
            }
        }

        /// <summary>
        /// Applies the hit only if AcceptHit and NetAcceptHit both pass. Only then does it run base
        /// hit handling and remove the speech bubble.
        /// </summary>
        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            bool accepted = AcceptHit(damageObj, forceHit);
            if (accepted)
            {
                if (!NetAcceptHit(damageObj))
                    return;

                base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
                StopSpeechBubble();
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// Uses the interrupted path for both sounds when reset during a hold, so the interrupted
        /// sound plays. It then restores the defenses and clears the flags before base.Reset.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            if (bufferActive)
            {
                StopGenericHornEvent(true, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                StopSpecialHornEvent(true, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            }
            displayOrbIndicator = false;
            StopSpeechBubble();
            knockdownDefense = m_storedKnockdownDefense;
            stunDefense = m_storedStunDefense;
            bufferActive = false;
            isDodging = false;
            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// Runs once, guarded by IsDisposed. It disposes the logic blocks and sets, stops both horn
        /// sounds immediately, releases the frame sound, and ends with base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                if (m_meleeLB != null)
                    m_meleeLB.Dispose();
                m_meleeLB = null;

                if (m_projectileLB != null)
                    m_projectileLB.Dispose();
                m_projectileLB = null;

                if (m_wanderLB != null)
                    m_wanderLB.Dispose();
                m_wanderLB = null;

                if (m_walkToLowHPEnemyMeleeRangeLogic != null)
                    m_walkToLowHPEnemyMeleeRangeLogic.Dispose();
                m_walkToLowHPEnemyMeleeRangeLogic = null;

                if (m_healAllLogic != null)
                    m_healAllLogic.Dispose();
                m_healAllLogic = null;

                if (m_invulnClosestLogic != null)
                    m_invulnClosestLogic.Dispose();
                m_invulnClosestLogic = null;

                if (m_invulnAllLogic != null)
                    m_invulnAllLogic.Dispose();
                m_invulnAllLogic = null;

                if (m_buffClosestLogic != null)
                    m_buffClosestLogic.Dispose();
                m_buffClosestLogic = null;

                if (m_superBuffClosestLogic != null)
                    m_superBuffClosestLogic.Dispose();
                m_superBuffClosestLogic = null;

                if (m_noteLogic != null)
                    m_noteLogic.Dispose();
                m_noteLogic = null;

                m_speechBubble = null;

                // If the list came from NetworkSetTargets, this clears the received instance as
                // well.
                m_targetList.Clear();
                m_targetList = null;

                GameController.soundManager.StopEvent(m_hornBlowEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_hornBlowEvent = null;
                GameController.soundManager.StopEvent(m_hornHealEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_hornHealEvent = null;

                m_poseSpinFrameSound.Dispose();
                m_poseSpinFrameSound = null;
                base.Dispose();
            }
        }
    }
}
