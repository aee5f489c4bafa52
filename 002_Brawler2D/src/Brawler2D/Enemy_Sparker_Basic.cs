/*
 * A ranged enemy that telegraphs each attack with a spark sprite and a prep sound, then fires
 * bursts of projectiles. InitializeLogic builds three scripted attack sequences and four weighted
 * logic blocks; only the single-shot sequence is placed into a block here. The scripted actions
 * call back into the public methods below by name, so those method names and signatures must stay
 * in step with the strings. Update switches the sparks off whenever the enemy is interrupted.
 * Reset and Dispose likewise stop the sparks and their sound events so no prep sound is left
 * playing.
 */
namespace Brawler2D
{
    using JalmeVik;
    using FMOD.Studio;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System.Collections.Generic;

    public class Enemy_Sparker_Basic : EnemyObj
    {
        /// <summary>
        /// Weighted logic blocks for melee range, projectile range and wandering, each built once
        /// in InitializeLogic and disposed in Dispose.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;

        /// <summary>
        /// Picks the behaviour after an attack sequence ends with CallCooldownAction.
        /// </summary>
        protected LogicBlock m_cooldownLB;

        /// <summary>
        /// Three attack sequences sharing the same telegraph: one aimed shot per volley, a four-way
        /// spread per volley, and a ring aimed at the dummy target per volley.
        /// </summary>
        protected LogicSet m_projectileLogic;
        protected LogicSet m_projectileSpreadLogic;
        protected LogicSet m_projectilePatternLogic;
        /// <summary>
        /// Child sprite at index 1, fetched in LoadContent; every method that touches it assumes
        /// LoadContent has already run.
        /// </summary>
        protected SpriteObj m_sparks;
        private bool m_sparksEnabled;
        /// <summary>
        /// Passed to every projectile as its turn speed; this class never assigns it, so it stays 0
        /// unless a subclass sets it.
        /// </summary>
        protected float m_projectileTurnSpeed;
        /// <summary>
        /// Event handles are kept so a new play can stop the previous instance and Dispose can stop
        /// whatever is still sounding.
        /// </summary>
        private EventInstance m_sparkPrepEvent;
        private EventInstance m_sparkPrepCompleteSFX;
        private EventInstance m_sparkShotSFX;

        /// <summary>
        /// Read by Update to decide whether an interrupted attack needs its sparks turned off.
        /// </summary>
        public bool sparksEnabled {  get { return m_sparksEnabled; } }

        protected bool m_chase = true;

        /// <summary>
        /// These tuning values are copied into the logic sets when InitializeLogic runs. Changing
        /// them afterwards has no effect on sequences already built.
        /// </summary>
        protected int m_projectileAngle = 90;
        protected float m_projectileTellDelay = 0.75f;
        protected float m_projectileDelay = 0.4f;
        protected float m_projectileSpeed = 400;
        protected float m_projectileDuration = 6f;
        protected float m_projectileExitDelay = 0.25f;
        protected int m_projectileLoop = 3;
        protected float m_projectileLoopDelay = 0.13f;

        /// <summary>
        /// Bullets per ring in the pattern attack; it must be non-zero because the ring spacing is
        /// 360 divided by it.
        /// </summary>
        protected int m_patternTotalBullets = 4;

        /// <summary>
        /// Also sets the hit and death sound paths and the armour sound strength.
        /// </summary>
        public Enemy_Sparker_Basic(GameController game) : base(game, "Enemy_Sparker_Basic") { Name = "Sparker_Basic"; m_objType = 47; m_hitEvent = "event:/SFX/Enemies/Mobs/Sparker/sfx_enemy_sparker_hit"; m_killEvent = "event:/SFX/Enemies/Mobs/Sparker/sfx_enemy_sparker_death"; armorSFXStrength = 2;
            this.landSize = 0; }

        public override IEnumerable<object> LoadContent()
        {
            // Taken before the base content loads so the sparks start hidden. This iterator body
            // runs only when the caller enumerates it.
            m_sparks = this.GetChildAt(1) as SpriteObj;

            DisableSparks();

            // Yields one step for each step of the base loader so the caller's loading loop
            // advances in step with it.
            foreach (object thing in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Sets shadow and collision sizes, turns off stunning, spawns with a teleport, and sets
        /// the idle range and attempt duration.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = 30;
            collisionEllipseWidth = 30;
            shadowYOffset = 32;
            canStun = false;
            spawnAnimType = EnemySpawnAnimType.Teleport;
            m_idleDuration = new Vector2(0.35f, 1.5f);
            m_attemptDuration = 2.25f;
        }


        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // Single-shot attack: stop moving, show sparks, wait 0.75 - 0.1 = 0.65 s, tint red,
            // wait 0.4 s, then fire three aimed shots 0.13 s apart. It then restores animation
            // speed, waits 0.25 s and returns to Idle.
            m_projectileLogic = new LogicSet(this.GetType().ToString() + ":m_projectileLogic");
            LogicSet.Begin(m_projectileLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(this, "EnableSparks"));
            // The tell delay is shortened by the same 0.1 that the following red tint receives.
            LogicSet.Add(new DelayAction(m_projectileTellDelay - 0.1f));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
            LogicSet.Add(new DelayAction(m_projectileDelay));
            LogicSet.Add(new RunFunctionAction(this, "DisableSparks"));
            LogicSet.Add(new RunFunctionAction(this, "PlayPrepComplete"));
            // Volleys are unrolled at build time, so m_projectileLoop = 3 adds three fire, sound
            // and delay triples.
            for (int i = 0; i < this.m_projectileLoop; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "FireProjectile", 0));
                LogicSet.Add(new RunFunctionAction(this, "PlaySparkShotSFX"));
                LogicSet.Add(new DelayAction(m_projectileLoopDelay));
            }
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            // m_storedAnimSpeed is captured at build time, not when this action runs.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_projectileExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Same telegraph as the single-shot attack. Each volley fires four shots at angle
            // offsets 0, 90, 180 and 270 from the current target, with m_projectileAngle = 90.
            m_projectileSpreadLogic = new LogicSet(this.GetType().ToString() + ":m_projectileSpreadLogic");
            LogicSet.Begin(m_projectileSpreadLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(this, "EnableSparks"));
            LogicSet.Add(new DelayAction(m_projectileTellDelay - 0.1f));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
            LogicSet.Add(new DelayAction(m_projectileDelay));
            LogicSet.Add(new RunFunctionAction(this, "DisableSparks"));
            LogicSet.Add(new RunFunctionAction(this, "PlayPrepComplete"));
            for (int i = 0; i < this.m_projectileLoop; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "FireProjectile", 0));
                LogicSet.Add(new RunFunctionAction(this, "FireProjectile", m_projectileAngle));
                LogicSet.Add(new RunFunctionAction(this, "FireProjectile", m_projectileAngle * 2));
                LogicSet.Add(new RunFunctionAction(this, "FireProjectile", m_projectileAngle * 3));
                LogicSet.Add(new RunFunctionAction(this, "PlaySparkShotSFX"));
                LogicSet.Add(new DelayAction(m_projectileLoopDelay));
            }
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_projectileExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Same telegraph, but UpdateDummyTarget runs first so every ring in this sequence aims
            // at the same dummy target.
            m_projectilePatternLogic = new LogicSet(this.GetType().ToString() + ":m_projectilePatternLogic");
            LogicSet.Begin(m_projectilePatternLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(this, "EnableSparks"));
            LogicSet.Add(new DelayAction(m_projectileTellDelay - 0.1f));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
            LogicSet.Add(new DelayAction(m_projectileDelay));
            LogicSet.Add(new RunFunctionAction(this, "DisableSparks"));
            LogicSet.Add(new RunFunctionAction(this, "PlayPrepComplete"));
            LogicSet.Add(new RunFunctionAction(this, "UpdateDummyTarget"));
            for (int i = 0; i < this.m_projectileLoop; i++)
            {
                // Integer division. With 4 bullets the spacing is 90, giving 0, 90, 180 and 270.
                // With 7 it would be 51, ending at 306 and leaving a wider gap before 360.
                int angleOffset = 360 / m_patternTotalBullets;
                for (int j = 0; j < m_patternTotalBullets; j++)
                {
                    LogicSet.Add(new RunFunctionAction(this, "FirePatternProjectile", angleOffset * j));
                }
                LogicSet.Add(new RunFunctionAction(this, "PlaySparkShotSFX"));
                LogicSet.Add(new DelayAction(m_projectileLoopDelay));
            }
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_projectileExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            //Cooldown logic
            m_cooldownLB = new LogicBlock(m_rng);
            // Weights are given in the same order the sets were added and total 100. After an
            // attack this gives idle 20, walk into melee range 0, and walk into projectile range
            // 80.
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetCooldownResponseLB(m_cooldownLB, new int[3] { 20, 0, 80 });
            //Wander logic
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // Out of range, the enemy walks toward projectile range 80 of 100 times and never
            // walks toward melee range.
            SetWanderRangeLogic(m_wanderLB, new int[3] { 20, 0, 80 });
            //Projectile range logic
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectileLogic);
            // At projectile range it attacks 75 of 100 times, repositions 20, idles 5.
            SetProjectileRangeLogic(m_projectileLB, new int[4] { 5, 0, 20, 75 });
            //Melee range logic
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectileLogic);
            // Even in melee range it never idles or closes in; it fires 80 times and backs off to
            // projectile range 20.
            SetMeleeRangeLogic(m_meleeLB, new int[4] { 0, 0, 20, 80 });
        }

        /// <summary>
        /// Called by name from the attack sequences with an angle offset relative to the current
        /// target. Each shot can be reflected and destroyed by other projectiles.
        /// </summary>
        public void FireProjectile(int angle)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_Minitaur_Bullet";
            projData.SourceAnchor = new Vector2(0, 0);
            projData.Speed = new Vector2(m_projectileSpeed, m_projectileSpeed);
            projData.Damage = damage;
            projData.AngleOffset = angle;
            projData.Scale = new Vector2(2, 2);
            projData.Lifespan = m_projectileDuration;
            projData.canStun = true;
            projData.DestroyOnCollision = true;
            projData.collidesWithCollHullTerrainBox = true;
            projData.hasShadow = true;
            // Distance from the enemy's origin down to its bottom bound, so the bullet's shadow
            // sits at the enemy's feet level.
            projData.shadowOffset = new Vector2(0, AbsBounds.Bottom - this.Y);
            projData.followOrientation = true;
            projData.TurnSpeed = m_projectileTurnSpeed;

            ProjectileObj projRef = Game.ProjectileManager.FireProjectile(projData, this, false, this.getTarget(TargetType.CurrentTarget));
            projRef.FollowOrientation = true;
            projRef.canReflect = true;
            projRef.destroyedByProjectiles = true;
            // Draws the bullet just above the enemy that fired it.
            projRef.Layer = this.Layer + 0.001f;
        }

        /// <summary>
        /// Same bullet setup as FireProjectile, but aimed at the dummy target fixed by
        /// UpdateDummyTarget. It sets orientation following only through the projectile data, not
        /// on the returned object.
        /// </summary>
        public void FirePatternProjectile(int angle)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_Minitaur_Bullet";
            projData.SourceAnchor = new Vector2(0, 0);
            projData.Speed = new Vector2(m_projectileSpeed, m_projectileSpeed);
            projData.Damage = damage;
            projData.AngleOffset = angle;
            projData.Scale = new Vector2(2, 2);
            projData.Lifespan = m_projectileDuration;
            projData.canStun = true;
            projData.DestroyOnCollision = true;
            projData.collidesWithCollHullTerrainBox = true;
            projData.hasShadow = true;
            projData.shadowOffset = new Vector2(0, AbsBounds.Bottom - this.Y);
            projData.followOrientation = true;
            projData.TurnSpeed = m_projectileTurnSpeed;

            ProjectileObj projRef = Game.ProjectileManager.FireProjectile(projData, this, false, this.getTarget(TargetType.DummyTarget));
            projRef.canReflect = true;
            projRef.destroyedByProjectiles = true;
            projRef.Layer = this.Layer + 0.001f;
        }

        /// <summary>
        /// The handle is overwritten on each shot, so only the latest shot sound is stopped in
        /// Dispose.
        /// </summary>
        public void PlaySparkShotSFX()
        {
            m_sparkShotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Sparker/sfx_enemy_sparker_attack", this, false, false);
        }

        public void PlaySparkPrepEvent()
        {
            // Stops any earlier prep sound at once so repeated telegraphs never layer two prep
            // loops.
            this.StopSparkPrepEvent(STOP_MODE.IMMEDIATE);
            m_sparkPrepEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Sparker/sfx_enemy_sparker_attack_prep", this, false, false);
        }

        public void StopSparkPrepEvent(STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_sparkPrepEvent, stopMode);
        }

        /// <summary>
        /// The previous completion sound is faded out rather than cut, then replaced.
        /// </summary>
        public void PlayPrepComplete()
        {
            GameController.soundManager.StopEvent(m_sparkPrepCompleteSFX, STOP_MODE.ALLOWFADEOUT);
            m_sparkPrepCompleteSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Sparker/sfx_enemy_sparker_attack_prep_complete", this, false, false);
        }

        /// <summary>
        /// Called by name at the start of each telegraph; it also starts the prep sound.
        /// </summary>
        public void EnableSparks()
        {
            this.PlaySparkPrepEvent();
            m_sparks.Active = true;
            m_sparks.Visible = true;
            m_sparksEnabled = true;
        }

        /// <summary>
        /// Called when the telegraph ends, and also on load, reset and interruption. The prep sound
        /// is allowed to fade out.
        /// </summary>
        public void DisableSparks()
        {
            StopSparkPrepEvent(STOP_MODE.ALLOWFADEOUT);
            m_sparks.Active = false;
            m_sparks.Visible = false;
            m_sparksEnabled = false;
        }

        public override void Update(float elapsedSeconds)
        {
            // An attack interrupted mid-telegraph would otherwise leave the sparks visible and the
            // prep sound playing. Knockdown, stun, dying, death and spawning all switch them off.
            if (this.sparksEnabled == true)
            {
                if (this.State == CharacterState.KnockedDown || this.State == CharacterState.Stunned || this.State == CharacterState.Dying || this.IsKilled == true || this.isSpawning == true)
                {
                    DisableSparks();
                }
            }


            // Restarts the spark animation whenever its starting index is not 1, before the base
            // update runs.
            if (m_sparks.startingIndex != 1)
            {
                m_sparks.PlayAnimation(true, false);
            }
            base.Update(elapsedSeconds);

            // Runs after the base update so the facing reflects this frame's heading. A heading of
            // exactly 0 keeps the previous facing.
            UpdateSparkerFlip();
        }

        private void UpdateSparkerFlip()
        {
            if (LockFlip == false)
            {
                if (this.HeadingX > 0)
                {
                    this.Flip = SpriteEffects.None;
                }
                else if (this.HeadingX < 0)
                {
                    this.Flip = SpriteEffects.FlipHorizontally;
                }
            }
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // Sparks and the prep sound are cleared before the base reset so a pooled enemy does
            // not reappear mid-telegraph.
            this.DisableSparks();
            base.Reset(resetDeathState, stopAllTweens);
        }

        public override void Dispose()
        {
            // The guard makes repeated Dispose calls do nothing after the first.
            if (this.IsDisposed == false)
            {
                if (m_meleeLB != null)
                {
                    m_meleeLB.Dispose();
                }
                m_meleeLB = null;
                if (m_projectileLB != null)
                {
                    m_projectileLB.Dispose();
                }
                m_projectileLB = null;
                if (m_wanderLB != null)
                {
                    m_wanderLB.Dispose();
                }
                m_wanderLB = null;
                if (m_cooldownLB != null)
                {
                    m_cooldownLB.Dispose();
                }
                m_cooldownLB = null;
                if (m_projectileLogic != null)
                {
                    m_projectileLogic.Dispose();
                }
                m_projectileLogic = null;
                if (m_projectileSpreadLogic != null)
                {
                    m_projectileSpreadLogic.Dispose();
                }
                m_projectileSpreadLogic = null;
                if (m_projectilePatternLogic != null)
                {
                    m_projectilePatternLogic.Dispose();
                }
                m_projectilePatternLogic = null;
                m_sparks = null;
                // Sounds are stopped immediately, not faded, since the object is going away; the
                // base Dispose runs last after all owned resources are released.
                GameController.soundManager.StopEvent(m_sparkPrepEvent, STOP_MODE.IMMEDIATE);
                m_sparkPrepEvent = null;
                GameController.soundManager.StopEvent(m_sparkShotSFX, STOP_MODE.IMMEDIATE);
                m_sparkShotSFX = null;
                GameController.soundManager.StopEvent(m_sparkPrepCompleteSFX, STOP_MODE.IMMEDIATE);
                m_sparkPrepCompleteSFX = null;
                base.Dispose();
            }
        }

    }
}
