/*
 * Drives a small enemy that stands still during a tell, then lunges straight at its target while
 * an attack sound plays. InitializeLogic builds the lunge as one serial LogicSet and puts it in
 * weighted blocks for cooldown, wander, projectile and melee range. m_attackEvent holds the attack
 * sound: PlayAttackEvent starts it, and the attack sequence, Reset and Dispose stop it.
 * ExplodeOnDeath fires an explosion projectile and scatters debris around its bounds. The virtual
 * InitializeDeathAnimationLogic runs last in InitializeLogic, so subclasses can add death
 * behaviour on top of the finished blocks.
 */
using System;
using SpriteSystem2;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FMOD;
using Tweener;
using cs.Blit;

namespace Brawler2D
{
    public class Enemy_Leech_Basic : EnemyObj
    {
        /// <summary>
        /// These start as null in the constructor, are built in InitializeLogic and are released in
        /// Dispose.
        /// </summary>
        protected LogicBlock m_meleeLB, m_projectileLB, m_wanderLB;
        protected LogicSet m_attackLogic;

        private FMOD.Studio.EventInstance m_attackEvent;

        /// <summary>
        /// Both values, 0 and 0.1, go to DelayAction as a Vector2 rather than as a single delay.
        /// </summary>
        protected Vector2 m_attackStartDelay = new Vector2(0, 0.1f);
        protected float m_attackTellDelay = 0.5f;
        /// <summary>
        /// Distance and speed together set how long the lunge lasts, as traced at the delay step of
        /// the attack logic.
        /// </summary>
        protected float m_AttackMoveDistance = 325;
        protected float m_AttackMoveSpeed = 260;
        protected float m_attackExitDelay = 0.25f;

        protected float m_deathExplosionScale = 5;
        protected float m_deathExplosionDamageMod = 3.5f;

        public Enemy_Leech_Basic(GameController game)
            : base(game, "Enemy_Leech_Basic") 
        {
            Name = "Leech_Basic";
            m_objType = 1;

            // Built later in InitializeLogic.
            m_meleeLB = null;
            m_projectileLB = null;
            m_wanderLB = null;

            canStun = false;
            spawnAnimType = EnemySpawnAnimType.Teleport;
            showHealthBar = false;
            m_hitEvent = "event:/SFX/Enemies/Mobs/Leeches/sfx_enemy_leech_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/Leeches/sfx_enemy_leech_killed";

            armorSFXStrength = 1;
            landSize = 0;

            givesMastery = false;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 40; collisionEllipseWidth = 40;
            shadowYOffset = 8;
            ellipseCollidable = false;

            spawnAnimType = EnemySpawnAnimType.Teleport;

            // The target counts as in attack range at 150 to 300 units horizontally and within 50
            // units above or below.
            m_attackRangeX = new Vector2(150, 300);
            m_attackRangeY = new Vector2(-50, 50);
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_attackLogic = new LogicSet(GetType() + ":m_attackLogic");
            LogicSet.Begin(m_attackLogic);
            // Actions name properties and methods by string, so renaming pulseIndicator,
            // PlayAttackEvent or StopAttackEvent breaks this sequence without a compile error.
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            // Speed is zeroed so the leech stands still through the tell.
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.05f), SequenceType.Serial);

            //start attack
            LogicSet.Add(new DelayAction(m_attackStartDelay), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackTellDelay), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayAttackEvent"), SequenceType.Serial);
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), SequenceType.Serial);
            // The flip is locked after turning to face the target, so the lunge keeps that facing
            // until it is unlocked in the exit steps.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            // 0.05 × 0.6666667 gives about 0.0333, two thirds of the tell's animation speed value.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.05f * 0.6666667f), SequenceType.Serial);
            // This step is Parallel, so the looping action animation starts together with the
            // speed change below.
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", true, false), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_AttackMoveSpeed), SequenceType.Serial);
            // 325 / 260 = 1.25, so the lunge lasts 1.25 at speed 260, which covers about 325
            // units.
            LogicSet.Add(new DelayAction(m_AttackMoveDistance / m_AttackMoveSpeed), SequenceType.Serial);
            // Fades the attack sound out when the lunge ends, instead of the immediate stop that
            // the method uses by default.
            LogicSet.Add(new RunFunctionAction(this, "StopAttackEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT), SequenceType.Serial);

            //exit attack
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial);
            // m_storedAnimSpeed is read when this set is built, so a later change to that field
            // does not reach this step.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd"), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_attackExitDelay), SequenceType.Serial);
            // Ends the sequence by handing control to the cooldown response block.
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            var cooldownLB = new LogicBlock(m_rng);
            cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // Weights 15, 20 and 65 go to idle, walk to melee and walk to projectile, so cooldown
            // mostly moves the leech to projectile range.
            SetCooldownResponseLB(cooldownLB, 15, 20, 65);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 10, 30, 60);

            //projectileLB
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic);
            // The attack has weight 50 out of 100 at projectile range.
            SetProjectileRangeLogic(m_projectileLB, 5, 25, 20, 50);

            //meleeLB
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic);
            // At melee range the attack rises to 70 of 100, against 5, 10 and 15 for the three
            // moves.
            SetMeleeRangeLogic(m_meleeLB, 5, 10, 15, 70);
            InitializeDeathAnimationLogic();
        }

        /// <summary>
        /// Empty here; it exists so subclasses can override it.
        /// </summary>
        public virtual void InitializeDeathAnimationLogic()
        { }

        public void ExplodeOnDeath()
        {
            var data = new ProjectileData();
            data.SpriteName = "Projectile_Grenade_Explosion";
            data.canStun = true;
            data.Scale = new Vector2(m_deathExplosionScale);
            // The explosion deals the leech's damage times 3.5, so a damage of 10 becomes 35.
            data.Damage = damage * m_deathExplosionDamageMod;
            data.checkForSameTypes = true;
            data.destroyOnAnimationEnd = true;
            data.collidesWithCharacterTerrainBox = true;

            ProjectileObj projObj = Game.ProjectileManager.FireProjectile(data, this);
            // The flag is set on the fired projectile as well as on the data passed to
            // FireProjectile.
            projObj.collidesWithCharacterTerrainBox = true;
            projObj.AnimationSpeed = 0.05f * 0.7692307f;
            // The explosion is placed 28 units below the leech's position.
            projObj.Position = Position + new Vector2(0, 28);
            // Debris is placed from the projectile's sprite bounds, so the projectile must already
            // be positioned.
            RunShatterAnimation(projObj);
            projObj.forceKnockdown = true;
            projObj.knockdownSpeedMod = 0.935f;
            projObj.knockdownDistanceMod = 1.1f;
            ((Game.ScreenManager.CurrentScreen) as BrawlerScreen).ShakeScreen(0.25f, new Vector2(3, 3));

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_explode", projObj);
        }

        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect bounds = targetObj.AbsSpriteBounds;
            // Creates 15 debris pieces.
            for (int i = 1; i <= 15; i++)
            {
                BrawlerSpriteObj debris = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + RNG.get(416).RandomInt(1, 6));

                debris.Scale = new Vector2(1);
                debris.applyBounce = true;
                // Debris draws just above the leech's own layer.
                debris.Layer = AbsLayer + 0.0001f;
                // Automatic removal is off, and each piece is destroyed by the tween end handler
                // below.
                debris.disableAutoKill = true;
                debris.AccelerationY = RNG.get(417).RandomInt(-575, -400);
                debris.AccelerationX = RNG.get(418).RandomInt(-175, 175);
                debris.bounciness = 0.35f;

                debris.Position = new Vector2(RNG.get(419).RandomFloat(bounds.Left, bounds.Right), RNG.get(420).RandomFloat(bounds.Top, bounds.Bottom));
                debris.rotationSpeed = RNG.get(421).RandomInt(100, 200);
                // When the piece's Flip is None, its spin and horizontal push are mirrored.
                if (debris.Flip == SpriteEffects.None)
                {
                    debris.rotationSpeed = -debris.rotationSpeed;
                    debris.AccelerationX = -debris.AccelerationX;
                }

                // Each piece gets its own ground level within the bounds' vertical span, so pieces
                // come to rest at different heights.
                debris.groundLevel = RNG.get(422).RandomFloat(bounds.Top, bounds.Bottom);
                // After a delay of 1, each piece fades to zero opacity over 0.25 and is then
                // handed to DestroyObj.
                Tween.To(debris, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debris);
            }
        }

        public void PlayAttackEvent() 
        {
            // Any earlier instance is stopped first, so overlapping attacks do not leave a sound
            // running with its handle overwritten.
            StopAttackEvent();
            m_attackEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Leeches/sfx_enemy_leech_attack", this, true, false);
        }
        public void StopAttackEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.IMMEDIATE)
        {
            GameController.soundManager.StopEvent(m_attackEvent, stopMode);
        }
        public override void Reset(bool resetDeathState, Boolean stopAllTweens = true)
        {
            // The attack sound stops before the base reset, so a reset in mid-lunge leaves nothing
            // playing.
            StopAttackEvent();
            base.Reset(resetDeathState, stopAllTweens);
        }
        public override void Dispose()
        {
            // The guard makes a second Dispose call do nothing.
            if (IsDisposed == false)
            {
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;

                DisposeHelper(m_projectileLB);
                m_projectileLB = null;

                DisposeHelper(m_wanderLB);
                m_wanderLB = null;

                DisposeHelper(m_attackLogic);
                m_attackLogic = null;

                GameController.soundManager.StopEvent(m_attackEvent);
                m_attackEvent = null;

                base.Dispose();
            }
        }
    }
}
