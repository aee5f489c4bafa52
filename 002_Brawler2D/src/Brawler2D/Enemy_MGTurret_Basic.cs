/*
 * Builds a stationary turret enemy that fires bullets at its target on scripted timelines and,
 * when it is the miniboss subclass, summons support enemies. InitializeLogic turns the tuning
 * fields below into LogicSets: random fire, spray, focus, focus2, snipe and summon. It also wires
 * some of them into range-based LogicBlocks. While a set plays, FindPlayerLocation stores an aim
 * angle in m_playerPosition, and FireBullet, FireRandBullet and FireBulletAll read it or reset it
 * to spawn projectiles. LoadContent prepares the summon roster, Update ticks the animation-frame
 * sounds, and Dispose releases every set, block and sound the turret holds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;
using Steamworks;
using Brawler2D;
using Microsoft.Xna.Framework.Graphics;
using cs.Blit;
using FMOD.Studio;
using InputSystem2;
using System.Collections;

namespace Brawler2D
{
    public class Enemy_MGTurret_Basic: EnemyObj
    {
        /// <summary>
        /// The getter reports SpriteEffects.None whatever was assigned, while the setter still
        /// stores the value in the base. Code in this class that tests Flip, such as
        /// FindPlayerLocation and DisplayBrakkaText, therefore always takes its None branch.
        /// </summary>
        public override SpriteEffects Flip
        {
            get { return SpriteEffects.None; }
            set { base.Flip = value; }
        }

        protected LogicSet m_summonSupport;
        protected int m_summonedEnemyLevelDifference;
        /// <summary>
        /// Handle returned by EnemyManager.GenerateRPEnemies in LoadContent and passed to
        /// SummonMinions. It stays at its default unless the instance is an
        /// Enemy_MGTurret_Miniboss.
        /// </summary>
        private int m_summonListIndex;
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicSet m_fireRandLogic;
        protected LogicSet m_fireSpreadLogic;
        protected LogicSet m_fireSprayLogic;
        protected LogicSet m_focusFireLogic;
        protected LogicSet m_focus2FireLogic;
        protected LogicSet m_snipeFireLogic;

        protected int m_fireAngle;
        /// <summary>
        /// Aim angle shared between methods: FindPlayerLocation writes the angle to the current
        /// target, FireBullet adds its random spread to it, and FireBulletAll resets it to 0.
        /// </summary>
        protected float m_playerPosition;
        protected int m_focusFireAngle;
        protected int m_focus2FireAngle;
        protected int m_snipeFireAngle;

        protected float m_summonAnimationSpeed = 0.05f;
        protected float m_summonTellDelay = 1.25f; //Timer for which the turret stops and tells they are going to summon.
        protected float m_summonTellLoopDelay = 0.05f;//Timer for each fast anim loop
        protected float m_summonExitDelay = 6f;
        /// <summary>
        /// Cooldown applied to m_summonSupport after each summon. InitializeData passes it through
        /// ApplySummonCDMod before InitializeLogic reads it.
        /// </summary>
        protected float m_summonMoveCD = 27.5f;

        /// <summary>
        /// Applied to both the ProjectileData and the spawned ProjectileObj, so one value controls
        /// bullet size for every fire mode.
        /// </summary>
        protected float m_projectileScale = 2f;

        //Generic Summon Data
        protected float MIN_SUMMON_DISTANCE = 275f;
        protected float MAX_SUMMON_DISTANCE = 550f;
        protected float SQUAD_SUMMONAMT = 2.5f;
        protected float m_maxEnemySummonValue = 4f;
        /// <summary>
        /// Enemy types the miniboss summons. Derived types may refill it through SetSummonListData,
        /// which LoadContent calls before the sprite sheets are loaded.
        /// </summary>
        protected List<EnemyType> SUMMON_LIST = new List<EnemyType>() { EnemyType.Enemy_MGTurret_Advanced };
        protected ShieldRotationType shieldType = ShieldRotationType.Switch;

        //Fire Logic Data
        protected int m_fireAmount = 5;
        protected float m_firingDelay = 0.5f;
        protected float m_bulletSpeed = 550f;
        protected float m_firingPostPause = 0.5f;
        protected float m_bulletDelay = 0.07f;

        //Spray Fire Logic Data
        protected int m_sprayFireAmount = 22;
        protected int m_sprayShotsPerRotation = 3;
        protected int m_sprayFireAngle = 180;
        protected float m_sprayFiringDelay = 1.25f;
        protected int m_sprayBulletSpeed = 250;
        protected float m_sprayFiringPostPause = 0.5f;
        protected float m_sprayBulletDelay = 0.15f;
        protected float m_sprayCD = 8f;

        //Focus Fire Logic Data
        protected int m_focusFireAmount = 3;
        protected float m_focusFireDelay = 1.25f;
        protected float m_focusBulletSpeed = 375f;
        protected float m_focusPostPause = 0.5f;
        protected float m_focusBulletDelay = 0.15f;
        protected int m_focusLoopAmount = 3;
        protected float m_focusLoopDelay = 0.3f;
        protected float m_focusCD = 12f;

        //Focus2 Fire Logic Data
        protected int m_focus2FireAmount = 1;
        protected float m_focus2FireDelay = 1.25f;
        protected float m_focus2BulletSpeed = 375f;
        protected float m_focus2PostPause = 0.5f;
        protected float m_focus2BulletDelay = 0.075f;
        protected int m_focus2LoopAmount = 20;
        protected float m_focus2LoopDelay = 0.075f;
        protected float m_focus2CD = 12f;

        //Snipe Fire Logic Data
        protected float m_snipeFireDelay = 1.25f;
        protected float m_snipeBulletSpeed = 1100f;
        protected float m_snipePostPause = 0.5f;
        protected float m_snipeBulletDelay = 0.5f;
        protected float m_snipeCD = 12f;

        private FrameSound m_turretOpenEvent;
        private FrameSound m_turretExpandEvent;
        /// <summary>
        /// Holds only the most recent shoot sound; each shot overwrites it, and Dispose stops
        /// whichever instance it holds last.
        /// </summary>
        private EventInstance m_shotSFX;

        /// <summary>
        /// The FrameSound objects are tied to this turret and are advanced in Update, so they fire
        /// their open and expand sounds in step with the turret's animation.
        /// </summary>
        public Enemy_MGTurret_Basic(GameController game)
            : base(game, "Enemy_MGTurret_Basic")
        {
            Name = "MGTurret_Basic";
            m_objType = (int)EnemyType.Enemy_MGTurret_Basic;
            m_hitEvent = "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_death";
            m_turretOpenEvent = new FrameSound(this, 23, "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_open", false);
            m_turretExpandEvent = new FrameSound(this, 26, "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_expand", false);

            armorSFXStrength = 2.0f;
        }

        public virtual void SetSummonListData()
        {

        }

        public override IEnumerable<object> LoadContent()
        {
            // Only the miniboss subclass loads and generates a summon roster, so base turrets
            // never pay that loading cost.
            if (this is Enemy_MGTurret_Miniboss)
            {
                SetSummonListData();
                // Yielding once per step of the sprite-sheet loader spreads the load across the
                // caller's iterations instead of blocking in one call.
                foreach (object o in m_game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST))
                {
                    yield return null;
                }

                // The index is read by InitializeLogic when it builds m_summonSupport, and the int
                // is copied into the RunFunctionAction at that moment. It must therefore be set
                // before InitializeLogic runs for the summon to use this roster.
                m_summonListIndex = m_game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, 5);
            }

            // Base content is loaded after the summon roster, and its steps are passed through as
            // further yields.
            foreach (object o in base.LoadContent())
                yield return null;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 30;
            // The collision ellipse is kept the same width as the shadow, so a change to
            // shadowWidth here also changes collision width.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 20;

            spawnAnimType = EnemySpawnAnimType.Teleport;

            m_idleDuration = new Vector2(0.2f, 0.8f);

            // The modded cooldown is written back into the field, so InitializeLogic reads this
            // adjusted value rather than the 27.5 default.
            m_summonMoveCD = ApplySummonCDMod(m_summonMoveCD);

            maxRPEnemySummonValue = m_maxEnemySummonValue;
        }

        /// <summary>
        /// Every delay, count, speed and m_storedAnimSpeed value below is read once while the
        /// actions are built. Changing these fields after InitializeLogic does not alter the sets;
        /// derived types must set them before this method runs.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_fireRandLogic = new LogicSet(this.GetType() + ":m_fireRandLogic");
            LogicSet.Begin(m_fireRandLogic);
            // Each attack set follows the same frame: it flags the pulse indicator, enters
            // Attacking, stops moving, locks facing and plays the tell. It then fires, plays the
            // close sound, restores animation speed, returns to Idle, unlocks facing and calls the
            // cooldown response.
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.1f));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, true));
            // The tell runs at 0.1 animation speed for m_firingDelay; the speed then drops to 2/60
            // for the firing animation.
            LogicSet.Add(new DelayAction(m_firingDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", ((2 / 60f) * 1f)));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            // Aim is taken once, after the tell, so every bullet in this burst shares one base
            // angle and differs only by FireBullet's random spread.
            LogicSet.Add(new RunFunctionAction(this, "FindPlayerLocation"));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            for (int i = 0; i < m_fireAmount; i++)
            {
                LogicSet.Add(new DelayAction(m_bulletDelay));
                // Parallel lets the firing animation run alongside the shot instead of making the
                // shot wait for the animation to finish.
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, true), SequenceType.Parallel);
                LogicSet.Add(new RunFunctionAction(this, "FireRandBullet"));
                LogicSet.Add(new DelayAction(m_bulletDelay));
            }

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_close", this, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            // The stored speed restores whatever animation speed the turret had before this set
            // raised or lowered it.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_firingPostPause));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // Random fire adds no AddLSCooldownAction of its own, unlike the sets below, so the
            // blocks can pick it again right after it ends.
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_fireSprayLogic = new LogicSet(this.GetType() + ":m_fireSprayLogic");
            LogicSet.Begin(m_fireSprayLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.1f));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, true));
            LogicSet.Add(new DelayAction(m_sprayFiringDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", ((2 / 60f) * 1f)));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            // Spray never calls FindPlayerLocation, so its base angle is whatever m_playerPosition
            // last held. With a 180 spread the base angle hardly matters.
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            for (int i = 0; i < m_sprayFireAmount; i++)
            {
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, true), SequenceType.Parallel);
                for (int j = 0; j < m_sprayShotsPerRotation; j++)
                {
                    // All shots of one rotation are queued with no delay between them, so the
                    // three bullets leave on the same step in different random directions.
                    LogicSet.Add(new RunFunctionAction(this, "FireBullet", m_sprayFireAngle, m_sprayBulletSpeed, false));
                }
                LogicSet.Add(new DelayAction(m_sprayBulletDelay));
            }

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_close", this, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_sprayFiringPostPause));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // The set places itself on an m_sprayCD-second cooldown before ending, which stops
            // spray from being chosen back to back.
            LogicSet.Add(new AddLSCooldownAction(this, m_sprayCD, m_fireSprayLogic));
            m_fireSprayLogic.Tag = "Tag_CD_Spray";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_focusFireLogic = new LogicSet(this.GetType() + ":m_focusFireLogic");
            LogicSet.Begin(m_focusFireLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.1f));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, true));
            LogicSet.Add(new DelayAction(m_focusFireDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", ((2 / 60f) * 1f)));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            for (int i = 0; i < m_focusLoopAmount; i++)
            {
                // Re-aiming at the start of each loop keeps m_playerPosition current for later
                // FireBullet calls. FireBulletAll itself computes a separate angle for each
                // player.
                LogicSet.Add(new RunFunctionAction(this, "FindPlayerLocation"));
                for (int j = 0; j < m_focusFireAmount; j++)
                {
                    LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, true), SequenceType.Parallel);
                    // The false argument means focus bullets never force knockdown.
                    LogicSet.Add(new RunFunctionAction(this, "FireBulletAll", false));
                    LogicSet.Add(new DelayAction(m_focusBulletDelay));
                }
                LogicSet.Add(new DelayAction(m_focusLoopDelay));
            }

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_close", this, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_focusPostPause));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_focusCD, m_focusFireLogic));
            m_focusFireLogic.Tag = "Tag_CD_Focus";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_focus2FireLogic = new LogicSet(this.GetType() + ":m_focus2FireLogic");
            LogicSet.Begin(m_focus2FireLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.1f));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, true));
            // Focus2 uses a short 0.1 s tell, then plays a looping animation at 1/20 speed in
            // parallel while it waits m_focus2FireDelay.
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 20)));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, true), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(m_focus2FireDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", ((2 / 60f) * 1f)));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));

            LogicSet.Add(new RunFunctionAction(this, "FindPlayerLocation"));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, true), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", ((2 / 60f) * 1f)));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));

            for (int i = 0; i < m_focus2LoopAmount; i++)
            {
                for (int j = 0; j < m_focus2FireAmount; j++)
                {
                    // Aim is refreshed before every shot, and FireBullet is given a spread of 0,
                    // so each bullet heads straight at the target's position at that moment.
                    LogicSet.Add(new RunFunctionAction(this, "FindPlayerLocation"));
                    LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, true), SequenceType.Parallel);
                    LogicSet.Add(new RunFunctionAction(this, "FireBullet", 0, m_focus2BulletSpeed, false));
                    LogicSet.Add(new DelayAction(m_focus2BulletDelay));
                }
                LogicSet.Add(new DelayAction(m_focus2LoopDelay));
            }

            // The pulse indicator stays on through the whole focus2 volley and is cleared only
            // here, after the last shot.
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_close", this, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_focus2PostPause));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_focus2CD, m_focus2FireLogic));
            m_focus2FireLogic.Tag = "Tag_CD_Focus2";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_snipeFireLogic = new LogicSet(this.GetType() + ":m_snipeFireLogic");
            LogicSet.Begin(m_snipeFireLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.1f));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, true));
            LogicSet.Add(new DelayAction(m_snipeFireDelay - 0.5f));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 20)));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, true), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", ((2 / 60f) * 1f)));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));

            LogicSet.Add(new RunFunctionAction(this, "FindPlayerLocation"));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, true), SequenceType.Parallel);
            // This is the only fire mode in this class that passes true for knockdown. The spread
            // is m_snipeFireAngle rather than zero.
            LogicSet.Add(new RunFunctionAction(this, "FireBullet", m_snipeFireAngle, m_snipeBulletSpeed, true));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_close", this, false, false));
            // The snipe waits m_snipeBulletDelay after its single shot before standing down,
            // giving the shot time to leave before the stand animation.
            LogicSet.Add(new DelayAction(m_snipeBulletDelay));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_snipePostPause));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_snipeCD, m_snipeFireLogic));
            m_snipeFireLogic.Tag = "Tag_CD_Snipe";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_summonSupport = new LogicSet(this.GetType() + ":m_summonSupport");
            LogicSet.Begin(m_summonSupport);
            // The summon set stops movement and waits through the tell before calling
            // SummonMinions. It then waits m_summonExitDelay and restores the animation speed.
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new DelayAction(m_summonTellDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_summonAnimationSpeed));
            // SQUAD_SUMMONAMT and m_summonListIndex are copied into the action here, so later
            // changes to either field do not reach this set.
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT, m_summonListIndex));
            LogicSet.Add(new DelayAction(m_summonExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport));
            m_summonSupport.Tag = "Tag_CD_Summon_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // The cooldown block holds only idle logic, so after any attack calls its cooldown the
            // turret idles.
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(m_cooldownLB, 100);

            m_wanderLB = new LogicBlock(m_rng);
            // Only idle and random fire go into the range blocks. The two numbers passed to each
            // setter line up with the two sets added; in the wander range, for example, idle gets
            // 100 and random fire gets 0. Spray, focus, focus2, snipe and summon run only if a
            // block they are added to selects them.
            m_wanderLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetWanderRangeLogic(m_wanderLB, 100, 0);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetProjectileRangeLogic(m_projectileLB, 0, 100);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetMeleeRangeLogic(m_meleeLB, 0, 100);
            
        }

        /// <summary>
        /// Builds one projectile aimed at m_playerPosition plus a random offset in the range −angle
        /// to angle. With angle 0, as focus2 passes, the bullet flies straight at the stored aim.
        /// FindPlayerLocation should run first in the same set so the base angle is current.
        /// </summary>
        public void FireBullet(int angle, float speed, bool canKnockdown)
        {
            ProjectileData projectileData = new ProjectileData()
            {
                collidesWithCollHullTerrainBox = true,
                
                Damage = damage,
                DestroyOnCollision = true,
                Lifespan = 10,
                Scale = new Vector2(m_projectileScale, m_projectileScale),
                SourceAnchor = new Vector2(0, 0),
                Speed = new Vector2(speed, speed),
                AngleOffset = m_playerPosition + cs.Blit.RNG.get(426).RandomInt(-angle, angle),
                SpriteName = "Projectile_Minitaur_Bullet",
                canStun = true,
                hasShadow = true,
                shadowOffset = new Vector2(0, shadowYOffset),
                forceKnockdown = canKnockdown,
                disableOnSpawnCollisionCheck = true,
                TurnSpeed = 0,
            };

            ProjectileObj projObj = m_game.ProjectileManager.FireProjectile(projectileData, this, false);

            // Scale and knockdown are set again on the spawned object after FireProjectile
            // returns, in addition to the ProjectileData values.
            projObj.Scale = new Vector2(m_projectileScale, m_projectileScale);
            projObj.FollowOrientation = true;
            projObj.canReflect = true;
            projObj.destroyedByProjectiles = true;
            // A layer 0.001 above the turret draws the bullet just in front of its source.
            projObj.Layer = Layer + 0.001f;
            projObj.forceKnockdown = canKnockdown;

            m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_shoot", this, false, false);
        }

        /// <summary>
        /// Fires one bullet at each living player, using each player's own angle and
        /// m_focusBulletSpeed. The shared aim is reset to 0, so a later FireBullet call without a
        /// FindPlayerLocation in between would aim from angle 0.
        /// </summary>
        public void FireBulletAll(bool canKnockdown)
        {
            m_playerPosition = 0f;

            PlayerManager pManager = m_game.PlayerManager;
            for (int i = 0, numPlayers = pManager.activePlayerArray_count; i < numPlayers; ++i)
            {
                PlayerObj player = pManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                // Killed players are skipped, so with every player down no projectile spawns. The
                // shoot sound below still plays once per call.
                if (!playerClass.IsKilled)
                {
                    float angle = CDGMath.AngleBetweenPts(AbsPosition, playerClass.AbsPosition);

                    ProjectileData projectileData = new ProjectileData()
                    {
                        collidesWithCollHullTerrainBox = true,
                        Damage = damage,
                        DestroyOnCollision = true,
                        Lifespan = 10,
                        Scale = new Vector2(m_projectileScale, m_projectileScale),
                        SourceAnchor = new Vector2(0, 0),
                        Speed = new Vector2(m_focusBulletSpeed, m_focusBulletSpeed),
                        AngleOffset = angle,
                        SpriteName = "Projectile_Minitaur_Bullet",
                        canStun = true,
                        hasShadow = true,
                        shadowOffset = new Vector2(0, shadowYOffset),
                        forceKnockdown = canKnockdown,
                        disableOnSpawnCollisionCheck = true,
                        TurnSpeed = 0,
                    };

                    ProjectileObj projObj = m_game.ProjectileManager.FireProjectile(projectileData, this, false);

                    projObj.Scale = new Vector2(m_projectileScale, m_projectileScale);
                    projObj.FollowOrientation = true;
                    projObj.canReflect = true;
                    projObj.forceKnockdown = canKnockdown;
                    projObj.destroyedByProjectiles = true;
                    projObj.Layer = Layer + 0.001f;
                }
            }

            m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_shoot", this, false, false);
        }

        /// <summary>
        /// Uses the absolute value of m_fireAngle so the random range in FireBullet is ordered. For
        /// example, −15 becomes a spread from −15 to 15 around the aim.
        /// </summary>
        public void FireRandBullet()
        {
            int angle = m_fireAngle;

            float speed = m_bulletSpeed;

            angle = Math.Abs(angle);
            FireBullet(angle, speed, false);
        }

        /// <summary>
        /// Stores the angle from the turret to its current target in m_playerPosition for the fire
        /// methods. Both branches compute the same value.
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
        /// Draws a "BRAKKA" text pop yOffset above the turret with jittered rotation and position.
        /// With Flip reporting None, it is shifted 30 left before a further random shift of −10 to
        /// 10.
        /// </summary>
        public void DisplayBrakkaText(float yOffset, float scale, float rotation)
        {
            BrawlerTextObj text = m_game.TextManager.DrawText(new Vector2(X, Y - yOffset), "BRAKKA", 0.5f, Layer + 0.001f);
            text.FontSize = 10;
            text.Rotation = rotation;
            text.Rotation += cs.Blit.RNG.get(427).RandomInt(-5, 5);

            text.Scale = new Vector2(scale, scale);

            if (Flip == SpriteEffects.None)
            {
                text.X -= 30;
            }
            else
            {
                text.X += 30;
            }

            text.X += cs.Blit.RNG.get(428).RandomInt(-10, 10);
        }

        /// <summary>
        /// Spawns enemies from the generated roster around the turret, between MIN_SUMMON_DISTANCE
        /// and MAX_SUMMON_DISTANCE away. They use this turret's shield rotation type and the Summon
        /// spawn animation, with levels offset by m_summonedEnemyLevelDifference.
        /// </summary>
        public void SummonMinions(float SummonAmount, int summonedenemylist)
        {
            m_game.EnemyManager.SpawnRPEnemies(summonedenemylist, this, SummonAmount, m_summonedEnemyLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), shieldType, 0f, EnemySpawnAnimType.Summon, 5);
        }

        public override void Update(float elapsedSeconds)
        {
            // The frame sounds are advanced before the base update on every frame.
            m_turretExpandEvent.Update(elapsedSeconds);
            m_turretOpenEvent.Update(elapsedSeconds);

            base.Update(elapsedSeconds);
        }

        public override void Dispose()
        {
            // The guard makes a second Dispose call do nothing. base.Dispose runs last, after this
            // class has released its own sets, blocks and sounds.
            if (IsDisposed == false)
            {
                DisposeHelper(m_summonSupport);
                m_summonSupport = null;

                // The list is cleared before the reference is dropped, so any other holder of the
                // same list instance also sees it empty.
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;

                DisposeHelper(m_meleeLB);
                m_meleeLB = null;

                DisposeHelper(m_projectileLB);
                m_projectileLB = null;

                DisposeHelper(m_wanderLB);
                m_wanderLB = null;

                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;

                DisposeHelper(m_fireRandLogic);
                m_fireRandLogic = null;

                DisposeHelper(m_fireSpreadLogic);
                m_fireSpreadLogic = null;

                DisposeHelper(m_fireSprayLogic);
                m_fireSprayLogic = null;

                DisposeHelper(m_focusFireLogic);
                m_focusFireLogic = null;

                DisposeHelper(m_focus2FireLogic);
                m_focus2FireLogic = null;

                DisposeHelper(m_snipeFireLogic);
                m_snipeFireLogic = null;

                DisposeHelper(m_turretOpenEvent);
                m_turretOpenEvent = null;

                DisposeHelper(m_turretExpandEvent);
                m_turretExpandEvent = null;

                // Stops only the most recent shoot sound immediately, since m_shotSFX holds just
                // the last one.
                GameController.soundManager.StopEvent(m_shotSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_shotSFX = null;

                base.Dispose();
            }
        }
    }
}//MGTurret
