using System;
using Tweener;
using Tweener.Ease;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Globalization;


namespace Brawler2D
{
    public class Enemy_WallCannon_Basic : EnemyObj
    {
        private const int PROJECTILE_NAVMESH_BUFFER = 200;

        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;

        protected LogicSet m_fireChaseLogic;
        protected LogicSet m_cardinalLogic;
        protected LogicSet m_rotatingLogic;
        protected LogicSet m_fireStraightLogic;

        ////////////////////////////////////////////
        // PARAMETERS WITH DEFAULT VALUES THAT ARE OVERWRITTEN BY THE MAP EDITOR
        ////////////////////////////////////////////
        protected int m_fireAngle = 0;
        protected int m_fireAmount = 5;
        protected float m_playerPosition;
        protected float m_firingDelay = 0.5f;
        protected float m_bulletTurnSpeed = 0f;
        private float m_initDelay;
        protected float m_projectileScale = 2f;
        protected float m_bulletSpeed = 450f;
        private float m_startingAngle;
        protected float m_firingPostPause = 0.5f;
        protected float m_bulletDelay = 0.15f;
        protected float m_bulletDuration = 10f;
        protected float m_angleDelta;  // For the expert version, the angle interval between two bullets in two consecutive bursts.
        protected int m_cardinalPatternBullets = 1;  // Number of projectiles fired at once in cardinal directions (for rotating variation)
        protected int m_rotatingPatternBullets = 2;  // Number of projectiles fired at once in at in both directions for every angle rotation
        protected int m_totalRotations = 10;    // Total number of angle rotations while attacking for rotating variation
        protected int m_shotsPer180 = 30;  // The number of shots that will be fired in 180 degrees throughout the entire attacking
        ////////////////////////////////////////////

        FMOD.Studio.EventInstance m_shotSFX;

        CDGRect m_projectileNavMesh;
        bool m_forceFire = false;

        private float m_dmgMod = 1;

        public Enemy_WallCannon_Basic(GameController game)
            : base(game, "Enemy_WallCannon_Basic")
        {
            Name = "WallCannon_Basic";
            m_objType = (int)EnemyType.Enemy_WallCannon_Basic;

            displayArrowIndicator = false;
            dropsGold = false;
            disableLogic = true;
            rigidBody = true;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            ////////// PHYSICS /////////////////////
            shadowWidth = 30;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 20;
            ////////// PHYSICS /////////////////////

            spawnAnimType = EnemySpawnAnimType.Teleport;
            showHealthBar = false;

            m_idleDuration = new Vector2(0.25f, 1.1f);

            immuneToStopAndDizzy = true;

            ////////// SET PROPERTIES BASED ON ENEMY TAGS //////////
            InitializeTagScript();
        }

        private void InitializeTagScript()
        {
            if (Tag != null && Tag != "")
            {
                // separate tag by delimiter
                string tag = Tag;
                int delimIndex = tag.IndexOf(';');
                while (delimIndex != -1)
                {
                    string substr = tag.Substring(0, delimIndex);
                    int semicolon = substr.IndexOf(':');
                    if (semicolon == -1) { break; }

                    string key = substr.Substring(0, semicolon).Trim();
                    string value = substr.Substring(semicolon + 1).Trim();
                    float rVal = float.Parse(value, NumberStyles.Any, Game.cultureInfo);

                    switch (key)
                    {
                        case "Ang":
                            m_fireAngle = (int)rVal;
                            break;
                        case "Dur":
                            m_fireAmount = (int)(rVal * 2.0f);
                            break;
                        case "Ini":
                            m_initDelay = rVal;
                            break;
                        case "Dly":
                            attackCooldown = rVal;
                            break;
                        case "DmgMod":
                            m_dmgMod = rVal;
                            break;
                        case "Spt":
                            m_cardinalPatternBullets = (int)rVal;
                            break;
                        case "Spd":
                            m_bulletSpeed = (int)rVal;
                            break;
                        case "FF":
                            m_forceFire = System.Convert.ToBoolean((int)rVal);
                            break;

                        default:
                            {
                                System.Console.WriteLine("Cannot find script code: " + key);
                                break;
                            }
                    }

                    tag = tag.Substring(delimIndex + 1);
                    delimIndex = tag.IndexOf(';');
                }
            }
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_startingAngle = m_fireAngle;

            m_fireChaseLogic = new LogicSet(this.GetType().ToString() + ":m_fireChaseLogic");
            LogicSet.Begin(m_fireChaseLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), 0); //0) Set character state
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), 0); // Prevent the enemy from moving if flipped in the middle of a walk.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 26f)), 0); // Speed up the animation
            
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), 0);  // Prevent the enemy from flipping in this logic

            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false), SequenceType.Parallel);  // 1)

            LogicSet.Add(new DelayAction(m_firingDelay), 0);	//3) Delay before firing

            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Parallel);  //action animation

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 30f)), 0); // Reset the animation speed
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1), 0); //Flash red to telegraph firing

            LogicSet.Add(new RunFunctionAction(this, "FindPlayerLocation"), 0);  //2)  //find player location.

            for (int i = 0; i < m_fireAmount; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "FireBullet"), 0);  //fire a bullet
                LogicSet.Add(new DelayAction(m_bulletDelay), 0);	//Delay before firing the next bullet
            }

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), 0); // Restore the stored animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 16f)), 0); // Set the exit animation speed
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false), SequenceType.Parallel);  //exit animation
            
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), 0); // 3)
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), 0);  // Reset the LockFlip back to false.

            LogicSet.Add(new CallCooldownAction(this), 0); // 4a)
            LogicSet.End();

            m_fireStraightLogic = new LogicSet(this.GetType().ToString() + ":m_fireStraightLogic");
            LogicSet.Begin(m_fireStraightLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), 0); //0) Set character state
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), 0); // Prevent the enemy from moving if flipped in the middle of a walk.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 26f)), 0); // Speed up the animation
            
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), 0);  // Prevent the enemy from flipping in this logic

            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false), SequenceType.Parallel);  // 1)

            LogicSet.Add(new DelayAction(m_firingDelay), 0);	//3) Delay before firing

            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Parallel);  //action animation

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 30f)), 0); // Reset the animation speed
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1), 0); //Flash red to telegraph firing

            for (int i = 0; i < m_fireAmount; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "FireBullet"), 0);  //fire a bullet
                LogicSet.Add(new DelayAction(m_bulletDelay), 0);	//Delay before firing the next bullet
            }

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), 0); // Restore the stored animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 16f)), 0); // Set the exit animation speed
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false), SequenceType.Parallel);  //exit animation

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), 0); // 3)
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), 0);  // Reset the LockFlip back to false.

            LogicSet.Add(new CallCooldownAction(this), 0); // 4a)
            LogicSet.End();

            m_cardinalLogic = new LogicSet(this.GetType().ToString() + ":m_cardinalLogic");
            LogicSet.Begin(m_cardinalLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), 0); //0) Set character state
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), 0); // Prevent the enemy from moving if flipped in the middle of a walk.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 26f)), 0); // Speed up the animation

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), 0);  // Prevent the enemy from flipping in this logic
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 30f)), 0); // Reset the animation speed

            LogicSet.Add(new RunFunctionAction(this, "FindPlayerLocation"), 0);  //2)  //find player location.

            for (int i = 0; i < m_fireAmount; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "FireBullet"), 0);  //fire a bullet
                LogicSet.Add(new DelayAction(m_bulletDelay), 0);	//Delay before firing the next bullet
            }

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), 0); // Restore the stored animation speed
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), 0); // 3)

            LogicSet.Add(new CallCooldownAction(this), 0); // 4a)
            LogicSet.End();

            m_rotatingLogic = new LogicSet(this.GetType().ToString() + ":m_rotatingLogic");
            LogicSet.Begin(m_rotatingLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), 0); //0) Set character state
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), 0); // Prevent the enemy from moving if flipped in the middle of a walk.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 26f)), 0); // Speed up the animation

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), 0);  // Prevent the enemy from flipping in this logic

            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false), SequenceType.Parallel);  // 1)

            LogicSet.Add(new DelayAction(m_firingDelay), 0);	//3) Delay before firing

            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Parallel);  //action animation

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 30f)), 0); // Reset the animation speed
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1), 0); //Flash red to telegraph firing

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), 0);  // Prevent the enemy from flipping in this logic

            for (int i = 0; i < m_fireAmount; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "FireAngleBullet", false), 0);  //fire a bullet
                LogicSet.Add(new RunFunctionAction(this, "FireAngleBullet", true), 0);
                LogicSet.Add(new DelayAction(m_bulletDelay), 0);	//Delay before firing the next bullet
            }

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), 0); // Restore the stored animation speed
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), 0); // 3)

            LogicSet.Add(new CallCooldownAction(this), 0); // 4a)
            LogicSet.End();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(m_cooldownLB, new int[] { 100 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic);
            m_wanderLB.AddLogicSet(m_fireChaseLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { 30, 70 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic);
            m_projectileLB.AddLogicSet(m_fireChaseLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 30, 70 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic);
            m_meleeLB.AddLogicSet(m_fireChaseLogic);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 30, 70 });

            InitializeDeathAnimationLogic();
        }

        void InitializeDeathAnimationLogic()
        {
            LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(deathAnimationLS);

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying), 0);	// 1) Change State
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), 0);	// 3) Set the velocity to 0 to prevent skating

            LogicSet.Add(new RunFunctionAction(this, "DisplayDeathEffect"), 0);	// 7) Display Death Particle Effect
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this), 0);	// 8) Kill Enemy

            LogicSet.End();

            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS);
        }

        #region Animation destruction functions

        public void DisplayDeathEffect()
        {
            Game.SpriteManager.DisplayDeathEffect(this, shadowPosition);
        }

        #endregion

        #region OnDeathBehaviour functions

        public override void Knockdown(IDamageObj attacker)
        {
            if (CurrentHealth <= 0)
            {
                StopAllActions();
                this.NotifyRunDeathAnimation(attacker as GameObj);
            }
        }

        #endregion

        public void FireAngleBullet(bool flip)
        {
            float angle = m_startingAngle;
            if (flip) { angle -= 180; }
            m_startingAngle += m_angleDelta;
            FireBullet((int)angle, m_bulletSpeed);
        }

        public void FireBullet()
        {
            FireBullet(m_fireAngle, m_bulletSpeed);
        }

        public void FireBullet(int angle, float speed)
        {
            if (m_forceFire || m_projectileNavMesh.Contains(shadowPosition))
            {
                ProjectileData data = new ProjectileData
                {
                    collidesWithCollHullTerrainBox = true,
                    Damage = damage * m_dmgMod,
                    DestroyOnCollision = true,
                    Lifespan = m_bulletDuration,
                    Scale = new Vector2(m_projectileScale, m_projectileScale),
                    SourceAnchor = new Vector2(0.0f, 0.0f), // Offset (from the center) of the projectile logic. (So (0,0) is dead center of the projectile.)
                    Speed = new Vector2(speed, speed),  // Speed affects distance, so if you want the arrow to drop off after a certain point, just lower this down until it reaches the distance that you want.
                    AngleOffset = m_playerPosition + angle,
                    SpriteName = "Projectile_Minitaur_Bullet",
                    canStun = true,
                    hasShadow = true,  // This means it also has collision.
                    shadowOffset = new Vector2(0, shadowYOffset),
                    disableOnSpawnCollisionCheck = true,
                    TurnSpeed = m_bulletTurnSpeed,
                };

                ProjectileObj proj = Game.ProjectileManager.FireProjectile(data, this);
                proj.FollowOrientation = true;
                proj.canReflect = true;
                proj.destroyedByProjectiles = true;
                proj.Layer = this.Layer + 0.001f;
                proj.DisableHitboxRotation = true;
                Tweener.Tween.RunFunction(cs.Blit.RNG.@get(452).RandomFloat(0f, 0.05f), this, "PlayBulletShot");
            }
        }

        public void PlayBulletShot()
        {
            m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", this);
        }

        public void FindPlayerLocation()
        {
            if (currentTarget == null || currentTarget.IsKilled)
            {
                currentTarget = this.getTarget(TargetType.RandomPlayerObj);
            }

            if (this.Flip == SpriteEffects.None)
            {
                m_playerPosition = CDGMath.AngleBetweenPts(this.AbsPosition, this.getTarget(TargetType.CurrentTarget).AbsPosition);
            }
            else
            {
                m_playerPosition = CDGMath.AngleBetweenPts(this.AbsPosition, this.getTarget(TargetType.CurrentTarget).AbsPosition);
            }
        }

        public override void OnSpawn()
        {
            ApplyStatusEffect(this, StatusEffect.Invincible, 99999f, true);

            base.OnSpawn();
        }

        public override void Update(float elapsedSeconds)
        {
            CDGRect cameraBounds = Game.Camera.RelBounds;
            m_projectileNavMesh = new CDGRect(cameraBounds.X - PROJECTILE_NAVMESH_BUFFER, cameraBounds.Y - PROJECTILE_NAVMESH_BUFFER,
                cameraBounds.Width + PROJECTILE_NAVMESH_BUFFER * 2, cameraBounds.Height + PROJECTILE_NAVMESH_BUFFER * 2);

            if (m_initDelay > 0)
            {
                m_initDelay -= elapsedSeconds;
            }

            if (m_initDelay <= 0 && disableLogic)
            {
                disableLogic = false;
            }

            if (!disableLogic)
            {
                if (m_currentLB == null || !m_currentLB.IsActive)
                {
                    ChooseLogic(elapsedSeconds);
                }
            }

            if (m_currentLB != null && m_currentLB.IsActive)
            {
                m_currentLB.Update(elapsedSeconds);
            }

            if (BlitNet.Lobby.IsMaster && m_cooldownDebugCounter > 0)
            {
                m_cooldownDebugCounter -= elapsedSeconds;
                if (m_cooldownDebugCounter <= 0.0f)
                {
                    bool resetCooldown = true;
                    if (m_currentLB == m_cooldownResponseLB && m_cooldownResponseLB.IsActive && m_cooldownResponseLB.ActiveLS.Tag.Contains("UNBREAKABLE"))
                    {
                        resetCooldown = false;
                    }
                    if (resetCooldown)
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

            UpdateStatusEffects(elapsedSeconds);
            UpdateHitList(elapsedSeconds);
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            Flip = SpriteEffects.None;
            LockFlip = true;
            base.Reset(resetDeathState, stopAllTweens);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;

                DisposeHelper(m_fireChaseLogic);
                m_fireChaseLogic = null;
                DisposeHelper(m_cardinalLogic);
                m_cardinalLogic = null;
                DisposeHelper(m_rotatingLogic);
                m_rotatingLogic = null;
                DisposeHelper(m_fireStraightLogic);
                m_fireStraightLogic = null;

                // If the user chooses to warp out instead of waiting for the boss to die, the sound won't stop.
                GameController.soundManager.StopEvent(m_shotSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_shotSFX = null;

                base.Dispose();
            }
        }
    }
}
