/*
 * Runs one projectile in the arena: it moves, rotates, collides and then removes itself, and Reset
 * returns an instance to default values so it can be set up again. Each frame Update ticks the
 * lifespan and the layer-lock timer, steers or bounces the projectile, and runs ellipse and
 * airborne-enemy hit checks. UpdatePhysics drives the fake lobbed arc, shown by moving the sprite
 * through jumpAnchorOffset while jumpDistance runs down. CollisionResponse decides which contacts
 * destroy it. RunDestroyAnimation plays a break or fizzle animation and ends in
 * DeactivateProjectile. Mine types wait for SetMineProjData's trigger time after landing, play
 * their animations in turn, and on the fizzle's end fire a second explosion projectile through
 * CreateMineExplosion.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using Tweener;
using Tweener.Ease;
using SpriteSystem2;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using CDGCore;
using FMOD.Studio;

namespace Brawler2D
{
    /// <summary>
    /// Acts as the damage source passed to EnemyObj.HitCharacter, so the damage, stun, knockdown
    /// and status properties below are what a hit reads from it.
    /// </summary>
    public class ProjectileObj : BrawlerSpriteObj, IDamageObj, IJumpableObj, IJumpAnchorObj
    {
        /// <summary>
        /// Total lifetime in seconds. UpdateLifespan compares the elapsed time against it, and
        /// Reset leaves it untouched, so every setup must assign LifeSpan again.
        /// </summary>
        private float m_lifeSpan;
        /// <summary>
        /// Seconds lived so far; grows in UpdateLifespan and is zeroed by Reset.
        /// </summary>
        private float m_elapsedLifeSpan;
        private float m_speed;
        /// <summary>
        /// The speed actually used for movement in UpdateHeading and for the fake arc;
        /// RunDestroyAnimation's default case and landing both set it to 0.
        /// </summary>
        private float m_currentSpeed;
        private float m_rotationSpeed;

        private bool m_followOrientation;
        private bool m_destroyOnCollision;

        private bool m_canHitSource;
        private bool m_canStun;
        private bool m_destroyOnAnimationEnd;

        private bool m_collidesWithCollHullTerrainBox;
        private bool m_collidesWithCharacterTerrainBox;
        protected bool m_isDying;

        private CharacterObj m_sourceObj; //who is firing this projectile?
        private GameObj m_targetObj; //Who does this project target?

        private ProjectileType m_projectileType;
        private Vector2 m_fakeAcceleration;
        private bool m_playDestroySound = true;

        /// <summary>
        /// Ground distance still to cover on a fake-weighted arc; inAir is true while this is above
        /// 0, and UpdatePhysics subtracts the distance moved each frame.
        /// </summary>
        private float m_jumpDistance;

        /// <summary>
        /// Repositioned every Update to Position plus shadowOffset; its radii come from
        /// SetMineProjData and are used for mine triggering and drawing.
        /// </summary>
        private CDGEllipse m_collisionEllipse;
        private ProjectileData m_mineProjData;
        /// <summary>
        /// Mine arming delay. It counts down only while grounded, and the ellipse check in Update
        /// waits until it is 0 or less; at its default of 0 a grounded projectile checks straight
        /// away.
        /// </summary>
        private float m_triggerTime;

        private bool m_canPush = false;
        private bool m_canReflect = false;

        private bool m_destroyedByProjectiles = false;
        private bool m_destroysProjectiles = false;

        private bool m_fakeWeighted = false;
        private bool m_canHitDowned;
        private bool m_canHitAir;

        private float m_knockdownPushMod = 1;
        private float m_knockdownSpeedMod = 1;

        /// <summary>
        /// Counts down in Update only while lockLayer is false; internalLockLayer stays true until
        /// it reaches 0. Reset restores 0.1.
        /// </summary>
        private float m_lockLayerCounter = 0.1f;

        private EquipmentSlotType? m_masteryEquipmentSlot;

        /// <summary>
        /// Collision hulls the projectile already overlapped at spawn; CollisionResponse ignores
        /// contact with them until the list is cleared once HeadingY goes negative.
        /// </summary>
        private List<BrawlerCollHullObj> m_firstCollObjList;
        private bool m_hasFirstCollObj;

        /// <summary>
        /// Looping sound started by OnSpawn for BlackMask_Orb; RunDestroyAnimation, Reset and
        /// Dispose each stop it.
        /// </summary>
        private EventInstance m_loopSFX;

        public bool playDestroySound { get { return m_playDestroySound; } set { m_playDestroySound = value; } }

        public bool canHitAir { get { return m_canHitAir; } set { m_canHitAir = value; } }

        public EquipmentSlotType? masteryEquipSlot { get { return m_masteryEquipmentSlot; } set { m_masteryEquipmentSlot = value; } } //what equipment slot (if null, none) did this projectile come from if from an equipment that has mastery? Set with data beforehand.

        public bool canHitDowned { get { return m_canHitDowned; } set { m_canHitDowned = value; } } //can this projectile hit downed characters?

        public bool fakeWeighted { get { return m_fakeWeighted; } set { m_fakeWeighted = value; } }
        public bool destroyedByProjectiles { get { return m_destroyedByProjectiles; } set { m_destroyedByProjectiles = value; } }
        public bool destroysProjectiles { get { return m_destroysProjectiles; } set { m_destroysProjectiles = value; } }

        public bool canReflect { get { return m_canReflect; } set { m_canReflect = value; } } //Can player hit this back at enemies?

        public float lockLayerDuration { get { return m_lockLayerCounter; } set { m_lockLayerCounter = value; } } //How long should we lock the layer for? This is 0.1s by default.

        public float givenStatusEffectDuration { get; set; } //How long does the status effect (if any) last for

        public bool canPush { get { return m_canPush; } set { m_canPush = value; } }

        public bool internalLockLayer { get { return m_lockLayerCounter > 0; } }
        public virtual float knockdownSpeedMod { get { return m_knockdownSpeedMod; } set { m_knockdownSpeedMod = value; } } //Allows for overrides so we can do per character type knockdown speed mods for projectiles.
        public virtual float knockdownDistanceMod { get { return m_knockdownPushMod; } set { m_knockdownPushMod = value; } }

        public bool isDying { get { return m_isDying; } }

        public CDGEllipse collisionEllipse { get { return m_collisionEllipse; } set { m_collisionEllipse = value; } }

        public bool collidesWithCharacterTerrainBox { get { return m_collidesWithCharacterTerrainBox; } set { m_collidesWithCharacterTerrainBox = value; } }
        public bool collidesWithCollHullTerrainBox { get { return m_collidesWithCollHullTerrainBox; } set { m_collidesWithCollHullTerrainBox = value; } }

        //If set to false, will always collide.
        public bool checkForSameTypes { get; set; }

        public virtual int stunStr { get; set; }
        public virtual int knockdownStr { get; set; }

        public StatusEffect givenStatusEffect { get; set; }

        public virtual float damage { get; set; }

        public int aggroRaise { get; set; } //How much to raise aggro when hit

        public bool forceKnockdown { get; set; }

        public bool destroyOnAnimationEnd { get { return m_destroyOnAnimationEnd; } set { m_destroyOnAnimationEnd = value; } }
        public bool canStun { get { return m_canStun; } set { m_canStun = value; } }



        public ProjectileType projectileType { get { return m_projectileType; } set { m_projectileType = value; } }


        public bool FollowOrientation { get { return m_followOrientation; } set { m_followOrientation = value; } }

        public float RotationSpeed { get { return m_rotationSpeed; } set { m_rotationSpeed = value; } }

        public virtual float Speed { get { return m_speed; } set { m_speed = value; } }
        public float CurrentSpeed { get { return m_currentSpeed; } set { m_currentSpeed = value; } }

        /// <summary>
        /// Remaining lifetime, e.g. LifeSpan 2 with 0.5 elapsed gives 1.5; it goes below 0 once
        /// elapsed time passes LifeSpan.
        /// </summary>
        public float currentLifeSpan { get { return (this.LifeSpan - m_elapsedLifeSpan); } }
        public float LifeSpan { get { return m_lifeSpan; } set { m_lifeSpan = value; } }

        public bool destroysOnCollision { get { return m_destroyOnCollision; } set { m_destroyOnCollision = value; } }
        public bool canHitSource { get { return m_canHitSource; } set { m_canHitSource = value; } }



        //For targeting purposes
        public CharacterObj SourceObj { get { return m_sourceObj; } set { m_sourceObj = value; } }
        public GameObj TargetObj { get { return m_targetObj; } set { m_targetObj = value; } }

        public float jumpDistance { get { return m_jumpDistance; } set { m_jumpDistance = value; } }
        public Vector2 fakeAcceleration { get { return m_fakeAcceleration; } set { m_fakeAcceleration = value; } }
        public float fakeAccelerationX { get { return m_fakeAcceleration.X; } set { m_fakeAcceleration.X = value; } }
        public float fakeAccelerationY { get { return m_fakeAcceleration.Y; } set { m_fakeAcceleration.Y = value; } }

        /// <summary>
        /// Airborne means fake arc distance remains; a grounded projectile (jumpDistance 0) reports
        /// false.
        /// </summary>
        public bool inAir { get { return m_jumpDistance > 0; } }

        public ProjectileObj(string spriteName = "")
            : base(spriteName)
        {
            this.projectileType = ProjectileType.None;
            this.rigidBody = false;
            this.CollisionID = 1; //Should collide with player projectiles.
            this.DisableHitboxRotation = true;
            m_firstCollObjList = new List<BrawlerCollHullObj>();
        }

        /// <summary>
        /// Copies CurrentFrame into state.speed, not a speed value. It ORs bit 0x0001 for Active
        /// and 0x0002 for Visible onto the flags set by the base, so an active, visible projectile
        /// adds 0x0003.
        /// </summary>
        public override void ToGameObjState(ref GameObjState state)
        {
            base.ToGameObjState(ref state);

            state.orientation = m_orientation;
            state.speed = CurrentFrame;

            if (this.Active == true)
                state.flags = state.flags | 0x0001;

            if (Visible == true)
                state.flags = state.flags | 0x0002;
        }

        /// <summary>
        /// Records every collision hull of the current zone whose bounds overlap the projectile's
        /// AbsBounds, so the position must already be set when this runs. With no arena screen the
        /// list stays empty and nothing is ignored.
        /// </summary>
        public void OnSpawnCollisionCheck(GameController game)
        {
            m_hasFirstCollObj = false;
            m_firstCollObjList.Clear();
            CDGRect projectileRect = this.AbsBounds;
            ArenaScreen arenaScreen = game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                foreach (BrawlerCollHullObj collHullObj in arenaScreen.currentZone.collHullList)
                {
                    //Intersects.
                    if (CDGMath.Intersects(collHullObj.AbsBounds, projectileRect) == true)
                    {
                        m_firstCollObjList.Add(collHullObj);
                        m_hasFirstCollObj = true;
                    }
                }
            }
        }

        /// <summary>
        /// This will reuse a projectile (Usually a hit) as a different projectile (Given projectileType).
        /// </summary>
        /// <param name="projectileType"></param>
        public void ConvertProjectile(ProjectileType projectileType)
        {
            this.projectileType = projectileType;
        }

        /// <summary>
        /// Order matters: lifespan can start the destroy animation before the mine and
        /// destroyOnAnimationEnd checks, and the ellipse must be moved to the new position before
        /// CheckEllipseCollision uses it.
        /// </summary>
        public virtual void Update(float elapsedSeconds)
        {
            if (lockLayer == false && m_lockLayerCounter > 0 )
            {
                m_lockLayerCounter -= elapsedSeconds;
            }

            UpdateLifespan(elapsedSeconds);

            switch (this.projectileType)
            {
                case ProjectileType.MineRadius_TriggerAll:
                case ProjectileType.MineRadius_TriggerEnemy:
                case ProjectileType.MineRadius_TriggerPlayer:
                    // The trigger countdown pauses while the mine is still on its arc, so the
                    // delay starts from landing.
                    if (m_triggerTime > 0)
                    {
                        if (this.inAir == false)
                            m_triggerTime -= elapsedSeconds;
                    }
                    // The endingIndex test keeps the action animation from restarting once it has
                    // begun, since afterwards the ending frame is at or past ActionStart.
                    if (this.inAir == false && m_triggerTime <= 0 && (this.endingIndex < this.GetFrameFromLabel("ActionStart")))
                        this.PlayAnimation("ActionStart", "ActionEnd", true);
                    // When the fizzle animation from RunDestroyAnimation has stopped on FizzleEnd,
                    // the mine turns into its explosion projectile.
                    if (this.endingIndex == this.GetFrameFromLabel("FizzleEnd") && this.IsAnimating == false)
                    {
                        this.CreateMineExplosion();
                    }
                    break;
            }

            // Non-weighted projectiles fly along Heading; weighted ones are left to physics and
            // only checked against the ground here.
            if (this.Weighted == false)
                UpdateHeading(elapsedSeconds);
            else
                UpdateGroundCheck(elapsedSeconds);

            if (this.FollowOrientation == false)
                this.Rotation += this.RotationSpeed * elapsedSeconds;
            else
                this.Rotation = MathHelper.ToDegrees(this.Orientation);

            // Runs every frame once the animation stops; RunDestroyAnimation ignores repeat calls
            // after the first because of isDying.
            if (this.destroyOnAnimationEnd == true && this.IsAnimating == false)
                this.RunDestroyAnimation();

            m_collisionEllipse.position = this.Position + this.shadowOffset;

            if (this.inAir == false && m_triggerTime <= 0)
                this.CheckEllipseCollision();

            if (this.canHitAir == true)
                this.CheckAirCollisions();

            // Once the projectile moves with a negative HeadingY, the hulls it overlapped at spawn
            // become collidable again.
            if (m_hasFirstCollObj == true && HeadingY < 0)
            {
                m_firstCollObjList.Clear();
                m_hasFirstCollObj = false;
            }
        }

        /// <summary>
        /// Hits airborne enemies, which the normal collision pass does not cover here. For each
        /// live, non-dying, non-dodging enemy in the air, each body hitbox is raised by AnchorY
        /// times ScaleY and tested against this projectile's weapon hitboxes. The first overlap
        /// calls HitCharacter at the centre of the overlap, e.g. an overlap spanning x 100 to 120
        /// and y 50 to 60 gives impact (110, 55). Without a SourceObj or arena screen nothing is
        /// checked.
        /// </summary>
        protected void CheckAirCollisions()
        {
            if (SourceObj == null)
                return;
            ArenaScreen arenaScreen = SourceObj.Game.ScreenManager.arenaScreen;
            if (arenaScreen == null)
                return;

            for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                if (enemy != null && enemy.Active == true && enemy.inAir == true && enemy.IsKilled == false && enemy.isSpawning == false && enemy.State != CharacterState.Dying && enemy.State != CharacterState.Dodging)
                {
                    Hitbox[] enemyHitboxes = enemy.HitboxesArray;
                    for (int h = 0; h < enemy.HitboxesCount; h++)
                    {
                        Hitbox enemyHitbox = enemyHitboxes[h];
                        bool hitDetected = false;
                        if (enemyHitbox.Type == HitboxType.Body)
                        {
                            CDGRect enemyHitboxRect = new CDGRect(enemyHitbox.X, enemyHitbox.Y, enemyHitbox.Width, enemyHitbox.Height);
                            enemyHitboxRect.Y -= enemy.AnchorY * enemy.ScaleY; //Projected to ground, remove height factor from Y.


                            Hitbox[] projectileHitboxes = this.HitboxesArray;
                            for (int j = 0; j < this.HitboxesCount; j++)
                            {
                                Hitbox projectileHitbox = projectileHitboxes[j];
                                if (projectileHitbox.Type == HitboxType.Weapon)
                                {
                                    Rectangle enemyRect = enemyHitboxRect.ToRectangle();
                                    Rectangle projectileHitboxRect = projectileHitbox.ToRect();

                                    if (CDGMath.Intersects(enemyRect, projectileHitboxRect) == true)
                                    {
                                        Rectangle collisionRect = Rectangle.Intersect(enemyRect, projectileHitboxRect);

                                        Vector2 impactPos = new Vector2(collisionRect.Center.X, collisionRect.Center.Y);
                                        enemy.HitCharacter(this, impactPos);
                                        hitDetected = true;
                                        break;
                                    }
                                }
                            }

                            // Stops scanning this enemy's hitboxes after one hit, so a single call
                            // hits each enemy at most once.
                            if (hitDetected == true)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Once elapsed time reaches LifeSpan this calls RunDestroyAnimation every frame; only the
        /// first call has any effect.
        /// </summary>
        protected void UpdateLifespan(float elapsedSeconds)
        {
            m_elapsedLifeSpan += elapsedSeconds;

            if (m_elapsedLifeSpan >= this.LifeSpan)
                this.RunDestroyAnimation();
        }
        /// <summary>
        /// Homing and straight flight. In single player, a player target is switched to that
        /// player's current class. In multiplayer a killed target is switched to the first active
        /// player whose class is alive, and stays put if none is. The target is turned toward, and
        /// the heading is rebuilt from Orientation as (cos, sin). Without a target the existing
        /// heading is kept.
        /// </summary>
        protected void UpdateHeading(float elapsedSeconds)
        {
            if (this.TargetObj != null)
            {
                PlayerClassObj target = TargetObj as PlayerClassObj;
                if (target != null)
                {
                    if (target.Game.PlayerManager.isSinglePlayer == true)
                    {
                        if (target != target.player.currentPlayerClass)
                        {
                            this.TargetObj = target.player.currentPlayerClass;
                        }
                    }
                    else if (target.IsKilled == true)
                    {
                        PlayerManager pm = Net.pm;
                        for (int i = 0; i < pm.activePlayerArray_count; i++)
                        {
                            PlayerObj player = pm.activePlayerArray[i];
                            PlayerClassObj playerClass = player.currentPlayerClass;
                            if (playerClass.IsKilled == false)
                            {
                                this.TargetObj = playerClass;
                                break;
                            }
                        }
                    }
                }

                Vector2 targetAbsPos = TargetObj.AbsPosition;
                CDGMath.TurnToFace(this, targetAbsPos, elapsedSeconds);

                // Determine the object's new heading.
                HeadingX = (float)Math.Cos(Orientation);
                HeadingY = (float)Math.Sin(Orientation);
            }

            // Acceleration is cleared every frame, and position advances by Heading times
            // CurrentSpeed times elapsed time, e.g. heading (1, 0) at speed 600 over 1/60 s moves
            // 10 units right.
            AccelerationX = 0;
            AccelerationY = 0;
            // Update the object's position.
            Position += Heading * (CurrentSpeed * elapsedSeconds);
        }
        /// <summary>
        /// Runs for weighted projectiles. At or below groundLevel it bounces if AccelerationY times
        /// bounciness exceeds 50, otherwise it comes to rest with no acceleration or rotation. For
        /// example, AccelerationY 400 with bounciness 0.5 gives 200, so AccelerationY becomes -200.
        /// </summary>
        private void UpdateGroundCheck(float elapsedSeconds)
        {
            //If the projectile reaches ground level, bounce or come to rest.
            if (this.Y >= this.groundLevel)
            {
                this.Y = this.groundLevel;

                if (this.AccelerationY * this.bounciness > 50)
                {
                    // Lifting Y one unit above groundLevel means the next frame does not
                    // immediately re-enter this ground branch.
                    this.Y -= 1;
                    this.AccelerationY = -this.AccelerationY * this.bounciness;
                }
                else
                {
                    this.Acceleration = Vector2.Zero;
                    this.RotationSpeed = 0;
                    this.Rotation = 0;
                }
            }
        }

        /// <summary>
        /// For fake-weighted projectiles, only the sprite offset follows the arc while Position
        /// keeps moving along the ground through UpdateHeading. Each frame jumpDistance shrinks by
        /// the ground distance moved. When it reaches 0 or less, the landing block zeroes the
        /// speeds and the offset; because it sets CurrentSpeed to 0, the landing runs once.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            if (m_fakeWeighted == true)
            {
                if (inAir == true)
                {
                    this.fakeAccelerationY += PhysicsManager.Gravity.Y * elapsedSeconds; //Acceleration (decelaration at the rate of gravity)

                    //Add velocity to the sprite part for a fake "projectile" animation.
                    this.jumpAnchorOffsetX += this.fakeAccelerationX * elapsedSeconds;
                    this.jumpAnchorOffsetY -= this.fakeAccelerationY * elapsedSeconds;

                    // Ground distance this frame, e.g. speed 300 over 0.1 s is 30 units taken off
                    // jumpDistance.
                    Vector2 velocity = (this.Heading * this.CurrentSpeed) * elapsedSeconds; //The vector the projectile is moving. Normally represented as the X speed and Y speed.
                    float distance = Math.Abs(velocity.Length());
                    this.jumpDistance -= distance;
                }
                if (inAir == false && this.CurrentSpeed != 0) //Hit the ground.
                {
                    this.fakeAccelerationY = 0;
                    this.AccelerationX = 0;
                    this.AccelerationY = 0;
                    this.Rotation = 0;
                    this.CurrentSpeed = 0;
                    this.StopAnimation();
                    this.jumpAnchorOffset = Vector2.Zero;
                }
            }
            // A grounded, stopped mine that is not animating and has not yet reached TellEnd
            // starts its tell animation; once that ends, the frame is no longer before TellEnd, so
            // it does not replay.
            if (inAir == false && this.CurrentSpeed == 0 && this.IsAnimating == false && this.CurrentFrame < this.GetFrameFromLabel("TellEnd"))
            {
                switch (this.projectileType)
                {
                    case ProjectileType.MineRadius_TriggerAll:
                    case ProjectileType.MineRadius_TriggerEnemy:
                    case ProjectileType.MineRadius_TriggerPlayer:
                        this.PlayAnimation("TellStart", "TellEnd");
                        break;
                }
            }
            base.UpdatePhysics(elapsedSeconds);
        }

        /// <summary>
        /// Override when you need custom collision checks against the collision ellipse.
        /// </summary>
        public virtual void CheckEllipseCollision()
        {
            switch (this.projectileType)
            {
                case ProjectileType.MineRadius_TriggerPlayer:
                    PlayerManager pm = SourceObj.Game.PlayerManager;
                    for (int i = 0; i < pm.activePlayerArray_count; i++) //Who to trigger?
                    {
                        PlayerObj player = pm.activePlayerArray[i];
                        PlayerClassObj playerClass = player.currentPlayerClass;
                        if (playerClass != null)
                        {
                            Hitbox[] hitboxes = playerClass.HitboxesArray;
                            for (int h = 0; h < playerClass.HitboxesCount; h++)
                            {
                                Hitbox hitbox = hitboxes[h];
                                if (hitbox.Type == HitboxType.Terrain)
                                {
                                    Rectangle hitboxRect = hitbox.ToRect();
                                    if (m_collisionEllipse.Intersects(hitboxRect))
                                    {
                                        RunDestroyAnimation();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Supplies a mine's explosion data, its grounded arming delay and its trigger ellipse. The
        /// vertical radius is the horizontal one divided by 2.65, e.g. mineXRadius 265 gives
        /// radiusY 100.
        /// </summary>
        public void SetMineProjData(ProjectileData mineExplosionData, float triggerTime, float mineXRadius )
        {
            m_mineProjData = mineExplosionData;
            m_triggerTime = triggerTime;
            m_collisionEllipse.radiusX = mineXRadius;
            m_collisionEllipse.radiusY = mineXRadius / 2.65f;
        }

        /// <summary>
        /// Needs SourceObj, whose Game supplies the ProjectileManager that fires the explosion with
        /// the same source. The explosion is placed 40 units below the mine's position and sets
        /// AnimationSpeed to 1/26. It plays the explosion sound and shakes the arena screen for
        /// 0.35 with strength (6, 6). The mine itself is switched off directly, not through
        /// RunDestroyAnimation.
        /// </summary>
        public void CreateMineExplosion()
        {
            ProjectileObj explosionProj = this.SourceObj.Game.ProjectileManager.FireProjectile(m_mineProjData, this.SourceObj);
            explosionProj.AnimationSpeed = 1.0f / 26.0f;
            explosionProj.Position = this.Position + new Vector2(0, 40);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_explode", explosionProj);
            if (m_sourceObj != null)
            {
                ArenaScreen arenaScreen = m_sourceObj.Game.ScreenManager.arenaScreen;
                arenaScreen.ShakeScreen(0.35f, new Vector2(6, 6)); //screen shake!
            }

            this.Active = false;
        }

        /// <summary>
        /// Checks run in order, and each return skips every later test: hulls overlapped at spawn,
        /// doppelgangers, item drops, other projectiles, enemy fire touching enemies, then the
        /// source unless canHitSource. Only then is terrain considered.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (m_hasFirstCollObj == true)
            {
                foreach (BrawlerCollHullObj collHull in m_firstCollObjList)
                {
                    if (otherObj == collHull)
                        return;
                }
            }
            if (otherObj is DoppleGangerObj == true)
                return;
            if (otherObj is ItemDropObj == true)
                return;

            ProjectileObj otherProjectile = otherObj as ProjectileObj;
            if (otherProjectile != null)
            {
                // Another projectile destroys this one only when both flags agree and the other
                // has no source or a source of a different runtime type. Otherwise the contact is
                // ignored entirely.
                if (destroyedByProjectiles == true && otherProjectile.destroysProjectiles == true && (otherProjectile.SourceObj == null || otherProjectile.SourceObj.GetType() != this.SourceObj.GetType()))
                    RunDestroyAnimation();
                else
                    return;
            }
            if ((otherObj is EnemyObj ) && (this.SourceObj is EnemyObj))
                return;

            if (otherObj == this.SourceObj && this.canHitSource == false)
                return;

            BrawlerCollHullObj otherCollHull = otherObj as BrawlerCollHullObj;
            // Terrain only stops the projectile on collision hulls that cannot be shot through,
            // and only when collidesWithCollHullTerrainBox is set.
            if (this.collidesWithCollHullTerrainBox == true && otherBox.Type == HitboxType.Terrain && otherCollHull != null)
            {
                if (otherCollHull.canShootThrough == false)
                {
                    CDGRect thisHitboxRect = new CDGRect(thisBox.X, thisBox.Y, thisBox.Width, thisBox.Height);
                    // The hull's terrain box is tested 20 units shorter with its top-left
                    // unchanged, e.g. a 100-tall box is tested as 80 tall. A zero minimum
                    // translation vector means no overlap, so the projectile survives.
                    CDGRect otherHitboxRect = new CDGRect(otherBox.X, otherBox.Y, otherBox.Width, otherBox.Height - 20);

                    Vector2 intersect = CDGMath.RotatedRectIntersectsMTD(thisHitboxRect, thisBox.Rotation, Vector2.Zero, otherHitboxRect, otherBox.Rotation, Vector2.Zero);
                    if (intersect != Vector2.Zero)
                    {
                        this.RunDestroyAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// Starts the looping orb sound only for BlackMask_Orb; other types get no spawn sound
        /// here.
        /// </summary>
        public void OnSpawn()
        {
            switch (this.projectileType)
            {
                case ProjectileType.BlackMask_Orb:
                    m_loopSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_orb_launch", this);
                    break;
            }
        }

        /// <summary>
        /// Runs once per life because of isDying. Mines play their fizzle, which Update turns into
        /// an explosion. Scorpion_Spike plays its grow labels. Other types stop moving, then play
        /// BreakStart to BreakEnd if the sprite has that label (-1 means absent) or deactivate at
        /// once. playDestroySound only silences the sound, not the animation.
        /// </summary>
        public virtual void RunDestroyAnimation()
        {
            if (isDying == false)
            {
                switch (this.projectileType)
                {
                    case ProjectileType.MineRadius_TriggerAll:
                    case ProjectileType.MineRadius_TriggerEnemy:
                    case ProjectileType.MineRadius_TriggerPlayer:
                        if (playDestroySound)
                            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_landmine_activate", this);
                        this.PlayAnimationThenFunction("FizzleStart", "FizzleEnd", this, "DeactivateProjectile");
                        break;
                    case ProjectileType.Scorpion_Spike:
                        if (playDestroySound)
                            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_away", this); //Spit fizzle away sound
                        this.PlayAnimationThenFunction("GrowEnd", "GrowStart", this, "DeactivateProjectile");
                        break;
                    default:
                        CurrentSpeed = 0;
                        if (this.GetFrameFromLabel("BreakStart") != -1)
                        {
                            if (playDestroySound)
                                GameController.soundManager.PlayEvent("event:/SFX/Props/Other/sfx_projectile_fizzle", this);
                            PlayAnimationThenFunction("BreakStart", "BreakEnd", this, "DeactivateProjectile");
                        }
                        else
                            DeactivateProjectile();
                        break;
                }

                // The loop sound is stopped and the dying flag set after the switch for every
                // type, including ones that deactivated immediately.
                GameController.soundManager.StopEvent(m_loopSFX);
                m_isDying = true;
            }
        }
        /// <summary>
        /// Called by name as the string callback of PlayAnimationThenFunction in
        /// RunDestroyAnimation, so renaming it requires changing those strings too.
        /// </summary>
        public void DeactivateProjectile()
        {
            this.disableAutoKill = false;
            this.Active = false;
        }

        /// <summary>
        /// Mines also draw their trigger ellipse in red. Scale is the ellipse diameter over the
        /// texture size. If the large circle would be drawn at under half scale, the small circle
        /// texture is used instead; for example, with a 500-wide large circle, radiusX 100 gives
        /// 0.4.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            switch (this.projectileType)
            {
                case ProjectileType.MineRadius_TriggerAll:
                case ProjectileType.MineRadius_TriggerEnemy:
                case ProjectileType.MineRadius_TriggerPlayer:
                    Vector2 circleScale = new Vector2(this.collisionEllipse.radiusX*2 / GameController.GenericCircle.Width, this.collisionEllipse.radiusY*2 / GameController.GenericCircle.Height);
                    if (circleScale.X < 0.5f)
                    {
                        circleScale = new Vector2(this.collisionEllipse.radiusX * 2 / GameController.GenericCircleSmall.Width, this.collisionEllipse.radiusY * 2 / GameController.GenericCircleSmall.Height);
                        camera.Draw(GameController.GenericCircleSmall, new Vector2(collisionEllipse.x, collisionEllipse.y), null, Color.Red, 0, new Vector2(50, 50), circleScale, SpriteEffects.None, 1); //Offset is (width/2)x(height/2)
                        return;
                    }
                    camera.Draw(GameController.GenericCircle, new Vector2(collisionEllipse.x, collisionEllipse.y), null, Color.Red, 0, new Vector2(250, 250), circleScale, SpriteEffects.None, 1); //Offset is (width/2)x(height/2)
                    break;
            }
        }

        /// <summary>
        /// Stops this object's tweens, then restores defaults for the properties listed. Anything
        /// not set here, such as LifeSpan, damage, RotationSpeed, destroysOnCollision, the trigger
        /// time and the mine data, keeps its last value and must be set again by the next setup.
        /// </summary>
        public virtual void Reset()
        {
            Tween.StopAllContaining(this, false);
            this.projectileType = ProjectileType.None;
            this.Flip = SpriteEffects.None;
            this.Visible = false;
            this.Active = false;
            this.Scale = Vector2.One;
            this.Opacity = 1.0f;
            this.Rotation = 0.0f;
            this.hasShadow = false;
            this.TextureColor = Color.White;
            this.SourceObj = null;
            this.TargetObj = null;
            this.Collidable = true;
            this.lockLayer = false;
            this.knockdownDistanceMod = 1;
            this.knockdownSpeedMod = 1;
            this.FollowOrientation = false;
            this.collidesWithCharacterTerrainBox = false;
            this.StopAnimation();
            this.givenStatusEffect = StatusEffect.None;
            this.givenStatusEffectDuration = 0;
            this.canStun = true;
            this.forceKnockdown = false;
            this.checkForSameTypes = true;
            this.canReflect = false;
            this.destroyedByProjectiles = false;
            this.destroysProjectiles = false;
            this.CollisionID = 1; //Should collide with player projectiles.
            this.Tag = "";
            this.canHitDowned = false;
            this.canHitAir = false;

            this.jumpAnchorOffset = Vector2.Zero;
            this.jumpDistance = 0;
            this.fakeWeighted = false;
            this.CurrentSpeed = 0;
            this.Acceleration = Vector2.Zero;
            this.fakeAcceleration = Vector2.Zero;

            this.masteryEquipSlot = null;
            this.DisableHitboxRotation = true;

            m_firstCollObjList.Clear();
            m_hasFirstCollObj = false;

            this.playDestroySound = true;

            this.applyTransparency = false;

            m_lockLayerCounter = 0.1f; //Make sure this is high enough to not experience weird bugs with interlayers not locking.

            m_isDying = false;
            m_elapsedLifeSpan = 0;
            // Stops any looping sound left from the previous use so it does not carry over.
            GameController.soundManager.StopEvent(m_loopSFX);
        }

        /// <summary>
        /// Sets the upward start value so the fake arc fits the flight time. Airtime is
        /// jumpDistance over CurrentSpeed, so both must be set first; the result is startY /
        /// airtime minus half of Gravity.Y times airtime. For example, offset 0, distance 300 and
        /// speed 600 give airtime 0.5, and with Gravity.Y 1000 the result is -250. Without a
        /// PhysicsManager nothing changes.
        /// </summary>
        public void CalculateFakeAccelerationY()
        {
            if (PhysicsManager != null)
            {
                float startY = this.jumpAnchorOffsetY;
                float gravity = this.PhysicsManager.Gravity.Y * 0.5f;

                float airtime = this.jumpDistance / this.CurrentSpeed;
                this.fakeAccelerationY = startY / airtime - gravity * airtime;
            }
        }

        /// <summary>
        /// The IsDisposed guard makes repeat calls harmless. References and the spawn-overlap list
        /// are released and the loop sound stopped before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_sourceObj = null;
                m_targetObj = null;

                m_firstCollObjList.Clear();
                m_firstCollObjList = null;

                GameController.soundManager.StopEvent(m_loopSFX);
                m_loopSFX = null;
                base.Dispose();
            }
        }
    }
}
