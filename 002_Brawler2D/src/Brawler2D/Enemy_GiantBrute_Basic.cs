/*
 * Defines a large enemy with two scripted attacks. The smash attack sends ten shockwaves that grow
 * with each wave. The jump attack leaps at the current target and lands with one larger shockwave.
 * InitializeLogic builds both attacks as LogicSets and puts them, with the inherited idle, walk
 * and get-up sets, into weighted LogicBlocks for each range band, cooldown and knockdown.
 * JumpAttack computes the leap only on the lobby master and syncs it before a landing indicator is
 * shown. Update drives the looping move sound, the in-air animation and the indicator, and Reset
 * and Dispose stop the sound events this class starts.
 */
using System;
using Microsoft.Xna.Framework;

using JalmeVik;
using FMOD;
using FMOD.Studio;
using Tweener;
using Microsoft.Xna.Framework.Graphics;

using InputSystem2;
using static BlitNet;

namespace Brawler2D
{
    public class Enemy_GiantBrute_Basic : EnemyObj
    {
        //----------------------------------
        // Private
        //----------------------------------

        //----------------------------------
        // Logic Stuff
        protected LogicBlock m_meleeLB;
        /// <summary>
        /// One LogicBlock per situation: melee range, projectile range, wander range, cooldown and
        /// knockdown. Each is filled and registered in InitializeLogic and disposed in Dispose.
        /// </summary>
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicBlock m_knockdownLB;

        /// <summary>
        /// Both attack sets are built once in InitializeLogic and shared by the melee, projectile
        /// and wander blocks.
        /// </summary>
        protected LogicSet m_smashGroundLS, m_jumpAttackLS;
        //----------------------------------

        //SFX EVENTS
        private EventInstance m_rumbleEvent;
        /// <summary>
        /// Handles for the looping rumble and move sounds, kept so the next play or a Reset or
        /// Dispose can stop them.
        /// </summary>
        private EventInstance m_moveEvent;
        //----------------------------------

        //----------------------------------
        // Sprite Obj

        private BrawlerSpriteObj m_jumpIndicator;

        //SFX EVENTS
        private EventInstance m_smashSFX;
        //----------------------------------

        //---------------------
        //Smash Data
        protected float m_smashTellDelay = 0.75f;
        /// <summary>
        /// The smash values are read only while InitializeLogic builds m_smashGroundLS. Changing
        /// them afterwards has no effect on a set that is already built.
        /// </summary>
        protected float m_smashWaveDelay = 0.10f;
        protected int m_smashTotalAmount = 10;
        protected float m_smashShockwaveSize = 0.9f;
        protected float m_smashShockwaveScale = 0.12f;
        protected float m_smashExitDelay = 0.5f;
        protected float m_smashIdleDelay = 1f;
        protected float m_smashAttackCD = 2f;
        //---------------------

        //---------------------
        //Jump Attack Data
        protected float m_jumpAttackLandTime = 1.25f;
        protected float m_jumpAttackTellDelay = 0.75f;
        /// <summary>
        /// Left at the float default of 0, so the delay after each landing waits zero seconds
        /// unless this is assigned before InitializeLogic runs.
        /// </summary>
        protected float m_jumpAttackMultiJumpDelay;
        protected float m_jumpAttackExitDelay = 0.35f;
        protected float m_jumpAttackIdleDelay = 0.75f;
        protected float m_jumpAttackShockwaveSize = 1.75f;
        /// <summary>
        /// Compared against an int loop counter, so a value of 1 adds the jump-and-land block
        /// exactly once.
        /// </summary>
        protected float m_jumpAttackAmount = 1;
        //---------------------
        #region Constructor
        public Enemy_GiantBrute_Basic(GameController game)
            : base(game, "Enemy_GiantBrute_Basic")
        {
            // The name and type id are set here so that the enemy type cast to int identifies this
            // class.
            this.Name = "GiantBrute_Basic";

            m_objType = (int)EnemyType.Enemy_GiantBrute_Basic;

            //SFX Events
            m_hitEvent = "event:/Vocalizations/Enemies/Mobs/GiantBrute/vox_enemy_brute_hit";
            m_killEvent = "event:/Vocalizations/Enemies/Mobs/GiantBrute/vox_enemy_brute_killed";

            this.armorSFXStrength = 3f;

            this.landSize = 2;
        }
        #endregion
        #region Data
        /// <summary>
        /// Shadow and collision widths match, so the landing indicator, which is scaled from
        /// shadowWidth, covers the same width the body collides with.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            //-------------------------
            //SHADOW
            this.shadowWidth = 105;
            this.collisionEllipseWidth = 105;
            this.shadowYOffset = 56;
            //-------------------------

            //-------------------------
            // IDLE
            m_idleDuration = new Vector2(0.6f, 1.2f);

            //-------------------------

            //-------------------------
            // ATTACK RANGE
            m_attackRangeX = new Vector2(85, 150);
            // The target must be 85 to 150 units away horizontally and within 20 units vertically
            // for the range checks to use these bounds.
            m_attackRangeY = new Vector2(-20, 20);
            //-------------------------
        }
        #endregion
        #region Logic
        /// <summary>
        /// The base logic is initialized first because the blocks below reuse m_idleLogic,
        /// m_walkToMeleeLogic, m_walkToProjectileLogic and m_getUpLogic from it.
        /// </summary>
        protected override void InitializeLogic()
        {
            #region Jump Attack LogicSet

            base.InitializeLogic();

            //-------------------------
            m_jumpAttackLS = new LogicSet(this.GetType().ToString() + ":m_jumpAttackLS");
            // Actions added between Begin and End belong to this set. Actions marked Parallel
            // start together with the next sequential action instead of waiting.
            LogicSet.Begin(m_jumpAttackLS);

            //ANIM
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.05f), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "UpdateFlip", new object[] { }), SequenceType.Parallel);

            //SFX
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_jump_prep", this, false, false), SequenceType.Parallel);

            // The tell animation plays and then the delay holds the pose for m_jumpAttackTellDelay
            // (0.75 s) before the leap.
            LogicSet.Add(new PlayAnimationAction(this, "JumpTellStart", "JumpTellEnd", false, false, false));
            LogicSet.Add(new DelayAction(m_jumpAttackTellDelay));

            for (int i = 0; i < m_jumpAttackAmount; i++)
            {
                #region Jump Attack
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_jump_up", this, false, false), SequenceType.Parallel);
                // JumpAttack returns early on non-master clients, so only the master sets heading
                // and speed. The NetSyncAction that follows comes before consumeJumpAttackInfo, so
                // each peer reads the landing info only after the sync step.
                LogicSet.Add(new RunFunctionAction(this, "JumpAttack", new object[] { }));
                LogicSet.Add(new NetSyncAction());
                LogicSet.Add(new RunFunctionAction(this, "consumeJumpAttackInfo"));
                LogicSet.Add(new RunFunctionAction(this, "DisplayJumpIndicator", new object[] { }));
                LogicSet.Add(new DelayAction(0.15f));
                // Waits until inAir reaches Convert.ToSingle(false), which is 0f, so everything
                // after this runs only once the brute has landed.
                LogicSet.Add(new PropertyValueReachedAction(this, "inAir", Convert.ToSingle(false)));
                LogicSet.Add(new RunFunctionAction(this, "DestroyJumpIndicator", new object[] { }));
                // The landing shockwave uses a size of 1.75 and jumping set to true. That picks
                // the land sound in CreateShockwave rather than storing a smash impact event.
                LogicSet.Add(new RunFunctionAction(this, "CreateShockwave", new object[] { m_jumpAttackShockwaveSize, true }));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new PlayAnimationAction(this, "JumpLandStart", "JumpLandEnd", false, false, false));
                // Each loop pass runs its leap, landing and shockwave in order, and this delay
                // separates one pass from the next.
                LogicSet.Add(new DelayAction(m_jumpAttackMultiJumpDelay));
                #endregion
            }

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            LogicSet.Add(new DelayAction(m_jumpAttackExitDelay));
            LogicSet.Add(new PlayAnimationAction(this, "JumpLandExitStart", "JumpLandExitEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_jumpAttackIdleDelay));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // The jump set ends with CallCooldownAction only. Unlike the smash set, it does not
            // put itself on a cooldown.
            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();
            //-------------------------

            #endregion

            #region Smash Attack LogicSet

            //-------------------------
            m_smashGroundLS = new LogicSet(this.GetType().ToString() + ":m_smashGroundLS");
            // The smash set freezes movement and facing, flashes red during the tell, then loops
            // the attack animation once per wave.
            LogicSet.Begin(m_smashGroundLS);

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Parallel);

            //SFX
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_smash_prep", this, false, false), SequenceType.Parallel);

            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f));
            // The rumble loop starts only after the tell delay, and it is stopped with a fadeout
            // after the exit animation.
            LogicSet.Add(new DelayAction(m_smashTellDelay));

            //SFX
            LogicSet.Add(new RunFunctionAction(this, "PlayRumbleEvent", new object[] { }));

            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopIntroStart", "Attack1LoopStart", false, false, false));
            // 1/60 sets the speed for the looping smash frames. The value in effect when this set
            // was built is restored after the waves.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 60f));

            for (int i = 0; i < m_smashTotalAmount; i++)
            {
                #region Smash Wave
                // Each wave grows by m_smashShockwaveScale. With the defaults, i=0 gives 0.9 and
                // i=9 gives 0.9+9*0.12=1.98, and CreateShockwave squashes the height to size/2.65,
                // so 1.98 becomes about 0.75.
                LogicSet.Add(new RunFunctionAction(this, "CreateShockwave", new object[] { m_smashShockwaveSize + (i * m_smashShockwaveScale), false }));
                // The loop segment replays between waves, and each wave is spaced by
                // m_smashWaveDelay, so ten waves take at least ten times 0.10 s.
                LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1ExitStart", false, false, true));
                LogicSet.Add(new DelayAction(m_smashWaveDelay));
                #endregion
            }
            
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            // this.AnimationSpeed is read when InitializeLogic runs, so the restored value is
            // whatever the speed was at build time, not at attack time.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", this.AnimationSpeed));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_smash_ end", this, false, false), SequenceType.Parallel);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false));
            
            //SFX
            LogicSet.Add(new RunFunctionAction(this, "StopRumbleEvent", new object[] { FMOD.Studio.STOP_MODE.ALLOWFADEOUT }));

            // After the exit delay the brute returns to Idle. Update sees the Idle state and fades
            // out any move sound.
            LogicSet.Add(new DelayAction(m_smashExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_smashIdleDelay));
            // This locks only the smash set for m_smashAttackCD (2 s) after it finishes, so
            // back-to-back smashes are prevented while the jump stays available.
            LogicSet.Add(new AddLSCooldownAction(this, m_smashAttackCD, m_smashGroundLS));

            // The tag is assigned straight to the set object while the set is being built. It is
            // not an action, so it takes effect immediately and not when the set runs.
            m_smashGroundLS.Tag = "Tag_CD_JumpAttack";

            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();
            //-------------------------
            #endregion

            #region Knock Down Logicblock

            m_knockdownLB = new LogicBlock(m_rng);
            m_knockdownLB.AddLogicSet(m_getUpLogic);

            // Knockdown has only the get-up set, so its single weight of 100 always picks it.
            SetKnockdownResponseLB(m_knockdownLB, new int[] { 100 });

            #endregion

            #region Cooldown Logicblock

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);

            // The weights match the sets by position: idle 45, walk to melee 35, walk to
            // projectile 20, which adds up to 100.
            SetCooldownResponseLB(m_cooldownLB, new int[] { 45, 35, 20 });

            #endregion

            #region Wander Logicblock

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_smashGroundLS, m_jumpAttackLS);
            // The smash and jump sets have weight 0 here, so at wander range the choice is between
            // idle (5), walk to melee (40) and walk to projectile (55).
            SetWanderRangeLogic(m_wanderLB, new int[] { 5, 40, 55, 0, 0 });

            #endregion

            #region Projectile Logicblock

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_smashGroundLS, m_jumpAttackLS);
            // At projectile range the jump is favoured (55) over the smash (30), and idle has
            // weight 0.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 0, 5, 10, 30, 55 });

            #endregion

            #region Melee Logicblock

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_smashGroundLS, m_jumpAttackLS);
            // At melee range the smash is favoured (55) over the jump (30), and the three movement
            // and idle sets get 5 each.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 5, 5, 5, 55, 30 });

            #endregion
        }
        /// <summary>
        /// Shows a red landing marker under the brute while it is airborne. Update keeps the marker
        /// on the shadow until DestroyJumpIndicator runs after landing.
        /// </summary>
        public void DisplayJumpIndicator()
        {
            // Any earlier indicator is cleared first, so at most one is held in m_jumpIndicator.
            this.DestroyJumpIndicator();

            m_jumpIndicator = Game.SpriteManager.GetLayeredSprite("Landing_Indicator") as BrawlerSpriteObj;

            // Scale is reset to one before Bounds is read, so the size from an earlier scale does
            // not carry into the shadowWidth ratio.
            m_jumpIndicator.Scale = Vector2.One;
            m_jumpIndicator.Scale = new Vector2(shadowWidth / m_jumpIndicator.Bounds.Width);
            m_jumpIndicator.Layer = 0f;
            m_jumpIndicator.lockLayer = true;
            m_jumpIndicator.TextureColor = Color.Red;
            m_jumpIndicator.Position = shadowPosition;
            m_jumpIndicator.disableAutoKill = true;
            m_jumpIndicator.AnimationSpeed = 0.05f;
            m_jumpIndicator.Tag = "JumpIndicator";
            m_jumpIndicator.Opacity = 0f;

            // The marker starts fully transparent at 0 opacity and fades to 1 over 0.25 s.
            Tween.To(m_jumpIndicator, 0.25f, Tween.EaseNone, "Opacity", 1);
        }

        /// <summary>
        /// Stops the indicator's tweens and deactivates it, then clears the field.
        /// </summary>
        public void DestroyJumpIndicator()
        {
            // The sprite is deactivated only if its Tag is still "JumpIndicator". If the tag has
            // changed, the sprite is left alone, but the reference is dropped anyway.
            if (m_jumpIndicator != null && m_jumpIndicator.Tag == "JumpIndicator")
            {
                Tween.StopAllContaining(m_jumpIndicator, false);

                m_jumpIndicator.Active = false;
            }

            m_jumpIndicator = null;
        }

        /// <summary>
        /// Fires one shockwave projectile at the brute's feet, shakes the screen and plays the
        /// impact sounds. The jumping flag picks the land sound or the smash impact sound.
        /// </summary>
        public void CreateShockwave(float size, bool jumping)
        {
            ProjectileData pd = new ProjectileData();
            pd.collidesWithCollHullTerrainBox = true;
            pd.Damage = this.damage;
            pd.DestroyOnCollision = true;
            pd.Lifespan = 10;
            // The height is the size divided by 2.65, so a size of 1.75 gives a scale of about
            // (1.75, 0.66).
            pd.Scale = new Vector2(size, (size / 2.65f));
            pd.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            pd.canStun = true;
            pd.hasShadow = false;
            pd.destroyOnAnimationEnd = true;
            // The later assignments take effect: the projectile is not destroyed on collision, and
            // it collides with the character terrain box but not the coll-hull terrain box. It
            // ends when its animation ends.
            pd.DestroyOnCollision = false;
            pd.collidesWithCharacterTerrainBox = true;
            pd.collidesWithCollHullTerrainBox = false;

            ProjectileObj proj = Game.ProjectileManager.FireProjectile(pd, this, false, null);

            proj.PlayAnimation(false, false);
            proj.lockLayer = true;
            proj.Position = this.Position;
            // The shockwave is moved down by shadowYOffset (56) so it sits at the shadow line, not
            // at the sprite's origin.
            proj.Y += this.shadowYOffset;
            proj.Layer = 0.001f;
            proj.AnimationSpeed = 0.05f;
            proj.applyTransparency = true;
            proj.forceKnockdown = true;
            proj.knockdownSpeedMod = 0.935f;
            proj.knockdownDistanceMod = 1.1f;

            BrawlerScreen screen = Game.ScreenManager.CurrentScreen as BrawlerScreen;
            // Every shockwave shakes the screen for 0.25 s with magnitude (3, 3), so the ten smash
            // waves shake the screen ten times.
            screen.ShakeScreen(0.25f, new Vector2(3f, 3f));

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_strike", proj, false, false);

            if(!jumping)
                this.m_smashSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_smash_impact", this, false, false);
            else
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_land", this, false, false);
        }

        /// <summary>
        /// Any earlier rumble is stopped immediately before a new one starts, so two rumble loops
        /// never overlap.
        /// </summary>
        public void PlayRumbleEvent()
        {
            this.StopRumbleEvent(STOP_MODE.IMMEDIATE);
            this.m_rumbleEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_smash_active", this, false, false);
        }

        /// <summary>
        /// Stops whichever rumble event is currently stored in m_rumbleEvent.
        /// </summary>
        public void StopRumbleEvent(FMOD.Studio.STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_rumbleEvent, stopMode);
        }

        /// <summary>
        /// Restarts the move loop the same way as the rumble: the old instance is stopped
        /// immediately and the new one is stored.
        /// </summary>
        public void PlayMoveEvent()
        {
            this.StopMoveEvent(STOP_MODE.IMMEDIATE);
            this.m_moveEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/Movement/sfx_enemy_brute_move", this, false, false);
        }

        public void StopMoveEvent(FMOD.Studio.STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_moveEvent, stopMode);
        }
        
        /// <summary>
        /// Sets the leap heading, facing and speed so the jump covers the distance to the target in
        /// m_jumpAttackLandTime, then sends the landing spot.
        /// </summary>
        public void JumpAttack()
        {
            // Server side only
            if (!Lobby.IsMaster)
            {
                // Non-master clients skip the calculation and rely on the synced landing info.
                return;
            }

            // The heading uses the target's NetPos, while jumpDistance further down uses
            // currentTarget.Position.
            CharacterObj target = this.getTarget(TargetType.CurrentTarget);
            Vector2 Target = ((PlayerClassObj)target).NetPos;

            // The Y difference subtracts shadowYOffset. For example, with the brute at (100,100)
            // and the target at (300,200), diff is (200,44) before normalizing.
            Vector2 diff = new Vector2(Target.X - this.X, Target.Y - this.Y - shadowYOffset);

            // A zero vector has no direction to normalize, so it is left as zero and the heading
            // becomes (0,0).
            if (diff != Vector2.Zero)
            {
                diff.Normalize();
            }

            this.HeadingX = diff.X;
            this.HeadingY = diff.Y;

            // An exact zero for HeadingX keeps the current facing.
            if (HeadingX > 0f)
            {
                this.Flip = SpriteEffects.None;
            } 
            else if (HeadingX < 0f)
            {
                this.Flip = SpriteEffects.FlipHorizontally;
            }
            
            this.jumpDistance = CDGMath.DistanceBetweenPts(this.Position, currentTarget.Position);
            // The speed is distance over time. A target 250 units away gives 250/1.25 = 200 units
            // per second, so the leap lasts m_jumpAttackLandTime no matter how far the target is.
            this.CurrentSpeed = jumpDistance / m_jumpAttackLandTime;

            // The fake vertical arc is computed after CurrentSpeed is set, and then the landing
            // spot is sent to the other peers.
            this.CalculateFakeAccelerationY();
            SendSyncAttackLandingSpot();
        }

        /// <summary>
        /// Applies the same distance-over-time formula as JumpAttack, so any given distance yields
        /// the same speed.
        /// </summary>
        public override float calculateJumpAttackCurrentSpeed(float OriginalJumpDistance)
        {
            return OriginalJumpDistance / m_jumpAttackLandTime;
        }

        /// <summary>
        /// Places a 3.5-scale crater sprite 5 units above the bottom of the brute's bounds. The
        /// sprite fades to 0 after a 0.5 s delay, and its animation stops when the tween ends.
        /// </summary>
        public void CreateCrater()
        {
            BrawlerSpriteObj overlay = Game.SpriteManager.GetLayeredSprite("PlayerHammer_EarthCrater") as BrawlerSpriteObj;

            overlay.Scale = new Vector2(3.5f, 3.5f);
            overlay.Layer = 0.0F;
            overlay.lockLayer = true;
            overlay.Position = new Vector2(this.X, this.AbsBounds.Bottom - 5f);
            overlay.applyTransparency = true;
            overlay.PlayAnimation(true, false);
            Tween.To(overlay, 0.5f, Tween.EaseNone, "delay", 0.5f, "Opacity", 0f);
            Tween.AddEndHandlerToLastTween(overlay, "StopAnimation");
        }
        #endregion
        #region Updates

        /// <summary>
        /// Updates the indicator and sounds before base.Update and the turn sound after it, because
        /// a turn can only be seen by comparing Flip before and after the base update.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            // The indicator follows the shadow every frame, and its animation starts once
            // fakeAccelerationY turns positive, which is the same sign this method uses for the
            // fall animation.
            if (m_jumpIndicator != null)
            {
                m_jumpIndicator.Position = shadowPosition;

                if (!m_jumpIndicator.IsAnimating && fakeAccelerationY > 0)
                {
                    m_jumpIndicator.PlayAnimation(true, false);
                }
            }

            PLAYBACK_STATE playbackState;

            // When Walking, the move loop is restarted whenever there is no instance or the
            // instance is neither PLAYING nor STARTING.
            if(this.State == CharacterState.Walking)
            {
                // The default of PLAYING only matters when m_moveEvent is null. That case is
                // already caught by the explicit null check.
                playbackState = PLAYBACK_STATE.PLAYING;
                if (m_moveEvent != null)
                {
                    m_moveEvent.getPlaybackState(out playbackState);
                }
                if (m_moveEvent == null || (playbackState != PLAYBACK_STATE.PLAYING && playbackState != PLAYBACK_STATE.STARTING))
                {
                    this.PlayMoveEvent();
                }
            }
            else if (this.State == CharacterState.Idle)
            {
                // When Idle, a move loop that is still playing is faded out and the stop sound is
                // played. Once the loop is no longer PLAYING or STARTING, later Idle frames do not
                // play the stop sound again.
                playbackState = PLAYBACK_STATE.PLAYING;

                if (m_moveEvent != null)
                {
                    m_moveEvent.getPlaybackState(out playbackState);
                }
                if (m_moveEvent != null)
                {
                    if (playbackState == PLAYBACK_STATE.PLAYING || playbackState == PLAYBACK_STATE.STARTING)
                    {
                        this.StopMoveEvent(STOP_MODE.ALLOWFADEOUT);
                        GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/Movement/sfx_enemy_brute_stop", this, false, false);
                    }
                }
            }

            // The animation is chosen by the sign of fakeAccelerationY: positive means falling,
            // otherwise rising. Being knocked down overrides both.
            if (inAir && State != CharacterState.KnockedDown)
            {
                if (this.fakeAccelerationY > 0)
                {
                    // The animation restarts only when the current frame is outside the label
                    // range, so the fall sound and animation are not retriggered every frame.
                    if (this.CurrentFrame < (this.GetFrameFromLabel("JumpFallStart")) || this.CurrentFrame > (this.GetFrameFromLabel("JumpFallEnd")))
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_jump_down", this, false, false);
                        this.PlayAnimation("JumpFallStart", "JumpFallEnd", true, false);
                    }
                }
                else
                {
                    if (this.CurrentFrame < (this.GetFrameFromLabel("JumpUpStart")) || this.CurrentFrame > (this.GetFrameFromLabel("JumpUpEnd")))
                        this.PlayAnimation("JumpUpStart", "JumpUpEnd", true, false);
                }
            }

            // Flip is captured here so that a change made during base.Update can be detected
            // afterwards.
            SpriteEffects flipState = this.Flip;

            base.Update(elapsedSeconds);

            if(flipState != this.Flip)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/Movement/sfx_enemy_brute_move_turn", this, false, false);
            }
        }

        /// <summary>
        /// Removes the indicator and fades out both sound loops before the base reset, so no sound
        /// or marker outlives a reset.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            this.DestroyJumpIndicator();

            this.StopMoveEvent(STOP_MODE.ALLOWFADEOUT);
            this.StopRumbleEvent(STOP_MODE.ALLOWFADEOUT);

            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// The IsDisposed check makes a repeated Dispose do nothing. Each block and set is disposed
        /// and its field nulled before base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                if (m_meleeLB != null)
                {
                    m_meleeLB.Dispose();
                    m_meleeLB = null;
                }

                if (m_projectileLB != null)
                {
                    m_projectileLB.Dispose();
                    m_projectileLB = null;
                }

                if (m_wanderLB != null)
                {
                    m_wanderLB.Dispose();
                    m_wanderLB = null;
                }

                if (m_cooldownLB != null)
                {
                    m_cooldownLB.Dispose();
                    m_cooldownLB = null;
                }

                if (m_knockdownLB != null)
                {
                    m_knockdownLB.Dispose();
                    m_knockdownLB = null;
                }

                if (m_smashGroundLS != null)
                {
                    m_smashGroundLS.Dispose();
                    m_smashGroundLS = null;
                }

                if (m_jumpAttackLS != null)
                {
                    m_jumpAttackLS.Dispose();
                    m_jumpAttackLS = null;
                }

                // The sound loops are stopped immediately, with no fadeout, because the object is
                // going away. The indicator reference is dropped without being deactivated.
                GameController.soundManager.StopEvent(m_rumbleEvent, STOP_MODE.IMMEDIATE);
                m_rumbleEvent = null;
                GameController.soundManager.StopEvent(m_moveEvent, STOP_MODE.IMMEDIATE);
                m_moveEvent = null;

                m_jumpIndicator = null;
                

                base.Dispose();
            }
        }
        #endregion
    }
}
