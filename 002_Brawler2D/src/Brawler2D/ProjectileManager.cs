/*
 * Keeps a pool of ProjectileObj instances and runs every projectile that sits in the pool's active
 * list. FireProjectile checks one out, growing the pool when none is free, configures it from
 * ProjectileData, and registers it with the physics manager. UpdateProjectile instead syncs a
 * projectile from a GameObjState by GUID. Update ticks active projectiles and returns inactive
 * ones through DestroyProjectileNode, which removes them from physics and either checks them back
 * in or, for ones added by FireNonPooledProjectile, drops them from the list. Dispose nulls the
 * pool and game, so no other member should be called after it.
 */
using JalmeVik;
using CDGCore;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using cs.Blit;

namespace Brawler2D
{
    public class ProjectileManager : IDisposableObj
    {
        private CDGPool<ProjectileObj> m_projectilePool;
        /// <summary>
        /// Count of pooled projectiles created, starting at the constructor's poolSize and raised
        /// by one each time a checkout finds the pool empty.
        /// </summary>
        private int m_poolSize;
        private GameController m_game;
        private bool m_isDisposed;
        private List<ProjectileObj> m_nonPooledObjs;
        private bool m_isPaused;

        public bool isPaused { get { return m_isPaused; } }

        public LinkedList<ProjectileObj> activeObjList { get { return m_projectilePool.ActiveObjList; } }
        public int NumActiveProjectiles { get { return m_projectilePool.NumActiveObjs; } }
        /// <summary>
        /// Non-pooled projectiles also sit in the active list, so they are counted in
        /// NumActiveProjectiles but not in the pool size.
        /// </summary>
        public int TotalPoolSize { get { return m_poolSize; } } // private member that gets incremented when new obj gets created
        public int CurrentPoolSize { get { return TotalPoolSize - NumActiveProjectiles; } }
        public GameController Game { get { return m_game; } }
        public int PoolSize { get { return m_poolSize; } }
        public bool IsDisposed { get { return m_isDisposed; } }

        /// <summary>
        /// Walks the active list in order and returns the first projectile whose SourceObj compares
        /// equal with ==, or null when none matches.
        /// </summary>
        public ProjectileObj getFirstProjBySource(GameObj source)
        {
            foreach (var proj in m_projectilePool.ActiveObjList)
            {
                if (proj.SourceObj == source)
                    return proj;
            }

            return null;
        }

        /// <summary>
        /// Returns a new list each call, so callers may change it without touching the active list;
        /// it is empty when nothing matches.
        /// </summary>
        public List<ProjectileObj> getProjListBySource(GameObj source)
        {
            var returnList = new List<ProjectileObj>();
            foreach (var proj in m_projectilePool.ActiveObjList)
            {
                if (proj.SourceObj == source)
                    returnList.Add(proj);
            }

            return returnList;
        }

        /// <summary>
        /// Fills the pool up front so early fires can reuse objects; a poolSize of zero leaves the
        /// pool empty and every first fire grows it.
        /// </summary>
        public ProjectileManager(GameController game, int poolSize)
        {
            m_game = game;
            m_poolSize = poolSize;
            m_projectilePool = new CDGPool<ProjectileObj>();
            m_nonPooledObjs = new List<ProjectileObj>();

            for (int i = 0; i < PoolSize; i++)
            {
                ProjectileObj projectile = CreateNewProjectile();
                m_projectilePool.AddToPool(projectile);
            }
        }

        /// <summary>
        /// Fresh projectiles start hidden and inactive and are marked isResourcePooled, which later
        /// routes their destruction back into the pool.
        /// </summary>
        private ProjectileObj CreateNewProjectile()
        {
            var projectile = new ProjectileObj("")
            {
                isPixelSprite = true,
                Visible = false,
                Active = false,
                isResourcePooled = true,
                Collidable = true,
                hasShadow = true
            };

            return projectile;
        }

        /// <summary>
        /// Matches state.guid against active projectiles; bit 1 of state.flags sets Active and bit
        /// 2 sets Visible. If the matched projectile is now inactive it is destroyed and null is
        /// returned. Otherwise the match, or a newly checked-out projectile when no GUID matched,
        /// is reset and given the state's fields. For example flags 3 keeps it active and visible,
        /// while flags 2 destroys it.
        /// </summary>
        public ProjectileObj UpdateProjectile(ref GameObjState state)
        {
            ProjectileObj projectile = null;

            // The loop keeps scanning after a match, so with duplicate GUIDs the last match wins
            // unless an earlier one is destroyed first.
            for (var itr = m_projectilePool.ActiveObjList.First; itr != null; itr = itr.Next)
            {
                if (itr.Value.GUID == state.guid)
                {
                    projectile = itr.Value;
                    projectile.Active = (state.flags & 1) > 0;
                    projectile.Visible = (state.flags & 2) > 0;

                    if (!projectile.Active)
                    {
                        DestroyProjectileNode(itr);
                        return null;
                    }
                }
            }

            // Same growth step as FireProjectile: when CheckOutReturnNull yields null a new
            // projectile is created, added, counted in m_poolSize, then checked out.
            if (projectile == null)
            {
                //Not found, this is a new projectile
                projectile = m_projectilePool.CheckOutReturnNull();
                if (projectile == null)
                {
                    var projectileClone = CreateNewProjectile();
                    m_projectilePool.AddToPool(projectileClone);
                    m_poolSize++;
                    projectile = m_projectilePool.CheckOut();
                }
            }

            // Reset runs before the state's fields are applied, so nothing from an earlier use
            // carries over; LifeSpan is fixed at 10 here.
            ResetProjectile(projectile);
            projectile.Visible = (state.flags & 2) > 0;
            projectile.Active = true;
            projectile.LifeSpan = 10;
            projectile.GUID = (uint)state.guid;
            projectile.objType = state.type;
            projectile.X = state.x;
            projectile.Y = state.y;
            projectile.Rotation = state.rotation;
            projectile.Flip = (SpriteEffects)state.flip;
            projectile.ChangeSprite(state.sprite);
            // The frame is set both before and after PlayAnimation, so the animation starts from
            // the synced frame instead of frame zero.
            projectile.GoToFrameAndAdvance(state.frame, 0);
            projectile.HeadingX = state.state;
            projectile.HeadingY = state.health;
            projectile.Speed = state.speed;
            projectile.CurrentSpeed = state.speed;
            projectile.PlayAnimation(true, false);
            projectile.GoToFrameAndAdvance(state.frame, 0);


            return projectile;
        }

        /// <summary>
        /// The projectile goes straight onto the active list, so Update, Draw, UpdateLayers and the
        /// lookups treat it like a pooled one, while its cleared isResourcePooled flag sends
        /// destruction to DestroyNonPooledProjectile.
        /// </summary>
        public void FireNonPooledProjectile(ProjectileObj projectile)
        {
            projectile.isResourcePooled = false;
            m_projectilePool.ActiveObjList.AddLast(projectile);
            this.Game.PhysicsManager.AddObj(projectile);
        }

        /// <summary>
        /// Turret projectiles get their sound stopped with a fade-out before leaving the active
        /// list.
        /// </summary>
        public void DestroyNonPooledProjectile(ProjectileObj projectile)
        {
            var floatingTurretProjectileObj = projectile as FloatingTurretProjectileObj;
            if (floatingTurretProjectileObj != null)
                floatingTurretProjectileObj.StopTurretSFX(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

            m_projectilePool.ActiveObjList.Remove(projectile);
        }

        /// <summary>
        /// Needs a non-null source. Defaults are written back into projData: a zero Scale becomes
        /// one and a Lifespan of zero or less becomes 10.
        /// </summary>
        public ProjectileObj FireProjectile(ProjectileData projData, CharacterObj sourceObj, bool isSpell = false, GameObj targetObj = null)
        {
            if (sourceObj == null)
                throw new Exception("Cannot fire projectile without source object");

            if (projData.Scale == Vector2.Zero)
                projData.Scale = Vector2.One;

            if (projData.Lifespan <= 0)
                projData.Lifespan = 10;

            ProjectileObj projectile = null;

            projectile = m_projectilePool.CheckOutReturnNull();

            if (projectile == null)
            {
                var projectileClone = CreateNewProjectile();
                m_projectilePool.AddToPool(projectileClone);
                m_poolSize++;
                projectile = m_projectilePool.CheckOut();
            }

            // A non-pooled projectile reaching a checkout would mean one leaked into the pool's
            // free set, so this is treated as an error.
            if (!projectile.isResourcePooled)
                throw new Exception("Checked out a non resource pooled projectile.  This shouldn't be possible. It means a non-resource pooled obj was not disposed properly");

            // Reset clears the previous use before every field below is copied from projData.
            ResetProjectile(projectile);

            projectile.ChangeSprite(projData.SpriteName);
            projectile.Visible = true;
            projectile.Active = true;
            projectile.SourceObj = sourceObj;
            projectile.TargetObj = targetObj;
            projectile.Scale = projData.Scale;
            projectile.LifeSpan = projData.Lifespan;
            projectile.TurnSpeed = projData.TurnSpeed;
            projectile.RotationSpeed = projData.RotationSpeed;
            projectile.Weighted = projData.Weighted;
            projectile.objType = SpriteLibrary.GetIndexFromSpriteName(projData.SpriteName);
            projectile.Rotation = projData.StartingRotation;
            projectile.collidesWithCollHullTerrainBox = projData.collidesWithCollHullTerrainBox;
            projectile.destroysOnCollision = projData.DestroyOnCollision;
            projectile.damage = projData.Damage;
            projectile.canStun = projData.canStun;
            projectile.destroyOnAnimationEnd = projData.destroyOnAnimationEnd;
            projectile.givenStatusEffect = projData.statusEffect;
            projectile.stunStr = projData.stunStr;
            projectile.knockdownStr = projData.knockdownStr;
            projectile.aggroRaise = projData.aggroRaise;
            projectile.forceKnockdown = projData.forceKnockdown;
            projectile.checkForSameTypes = projData.checkForSameTypes;
            projectile.hasShadow = projData.hasShadow;
            projectile.shadowOffset = projData.shadowOffset;
            projectile.collidesWithCharacterTerrainBox = projData.collidesWithCharacterTerrainBox;
            projectile.FollowOrientation = projData.followOrientation;
            projectile.collidesWithCharacterTerrainBox = projData.collidesWithCharacterTerrainBox;
            projectile.destroyedByProjectiles = projData.destroyedByProjectiles;
            projectile.canReflect = projData.canReflect;
            projectile.isResourcePooled = true;

            if (projData.followFlipOrientation)
                projectile.Flip = sourceObj.Flip;

            // Registered with physics before speed and angle are chosen; the destroy methods
            // remove it again.
            this.Game.PhysicsManager.AddObj(projectile);

            //Choose/Create Projectile Start Speed
            float startSpeed = projData.Speed.X;
            // A Speed range whose ends differ draws a random start speed between them; equal ends
            // give a fixed speed.
            if (projData.Speed.X != projData.Speed.Y)
            {
                startSpeed = RNG.get(579).RandomFloat(projData.Speed.X, projData.Speed.Y);

            }
            projectile.Speed = startSpeed;
            projectile.CurrentSpeed = startSpeed;

            //Choose/Create Projectile Angle

            float projAngle = 0;
            // With a target, the angle aims from the anchored spawn point to the target. Example:
            // target 100 right and 50 below the source, anchor (10, 0), not flipped: xLineDiff is
            // 90 and yLineDiff 50, giving about 29.1 degrees plus AngleOffset. Flipped, xLineDiff
            // becomes 110, giving about 24.4 degrees minus AngleOffset.
            if (targetObj != null)
            {
                float xLineDiff = targetObj.X - sourceObj.X;
                float yLineDiff = targetObj.Y - sourceObj.Y - projData.SourceAnchor.Y;
                if (sourceObj.Flip == SpriteEffects.FlipHorizontally)
                {
                    projAngle = 180.0f - projAngle;
                    xLineDiff += projData.SourceAnchor.X;
                    projAngle = MathHelper.ToDegrees((float)Math.Atan2((float)yLineDiff, (float)xLineDiff));
                    projAngle -= projData.AngleOffset;
                }
                else
                {
                    xLineDiff -= projData.SourceAnchor.X;
                    projAngle = MathHelper.ToDegrees((float)Math.Atan2((float)yLineDiff, (float)xLineDiff));
                    projAngle += projData.AngleOffset;
                }
            }
            else
            {
                //Pick random angle in range
                projAngle = projData.Angle.X + projData.AngleOffset;
                if (projData.Angle.X != projData.Angle.Y)
                    projAngle = RNG.get(580).RandomFloat(projData.Angle.X, projData.Angle.Y) + projData.AngleOffset;

                if (projectile.FollowOrientation)
                {
                    if (sourceObj.Flip != SpriteEffects.None && sourceObj.Rotation != 0)
                        projAngle -= 180;
                    else if (sourceObj.Flip != SpriteEffects.None && sourceObj.Rotation == 0)
                        projAngle = 180 - projAngle;
                }
            }

            // Everything above works in degrees; Orientation and the Cos and Sin headings below
            // expect radians.
            projAngle = MathHelper.ToRadians(projAngle);

            //Handle Source Anchor, (Location offset) and Angle offset
            if (sourceObj.Flip != SpriteEffects.None)
            {
                projectile.X = sourceObj.AbsX - projData.SourceAnchor.X;
            }
            else
            {
                projectile.X = sourceObj.AbsX + projData.SourceAnchor.X;
            }

            projectile.Y = sourceObj.AbsY + projData.SourceAnchor.Y;

            projectile.Orientation = projAngle;
            projectile.HeadingX = (float)Math.Cos(projectile.Orientation);
            projectile.HeadingY = (float)Math.Sin(projectile.Orientation);

            projectile.shadowWidth = projectile.SpriteBounds.Width;

            // Holds 0 when the sprite has an AttackLoopStart label and -1 when it does not.
            int hasAttackLoop = projectile.GetFrameFromLabel("AttackLoopStart") != -1 ? 0 : -1;
            // destroyOnAnimationEnd plays the animation (or its attack loop section) once;
            // otherwise it loops.
            if (projectile.destroyOnAnimationEnd)
            {
                if (hasAttackLoop != -1)
                {
                    projectile.PlayAnimation("AttackLoopStart", "AttackLoopEnd", false);
                }
                else
                {
                    projectile.PlayAnimation(false);
                }
            }
            else
            {
                if (hasAttackLoop != -1)
                {
                    projectile.PlayAnimation("AttackLoopStart", "AttackLoopEnd", true);
                }
                else
                {
                    projectile.PlayAnimation(true);
                }
            }

            // Unless projData disables it, the projectile checks for collisions right at its spawn
            // point.
            if (!projData.disableOnSpawnCollisionCheck)
                projectile.OnSpawnCollisionCheck(this.Game);

            return projectile;
        }


        /// <summary>
        /// Inactive projectiles are destroyed unless disableAutoKill is set. In that case they keep
        /// being updated while inactive.
        /// </summary>
        public void Update(float elapsedSeconds)
        {
            var itr = m_projectilePool.ActiveObjList.First;
            while (itr != null)
            {
                var projectile = itr.Value;
                if (!projectile.Active && projectile.disableAutoKill == false)
                {
                    // Next is read first because destroying hands the node back to the pool or
                    // takes it out of the list.
                    var cachedNext = itr.Next;
                    DestroyProjectileNode(itr);
                    itr = cachedNext;
                    continue;
                }
                else
                {
                    projectile.Update(elapsedSeconds);    //Update projectile movement and status
                }
                itr = itr.Next;
            }
        }

        /// <summary>
        /// Sets draw layer from the vertical position between the screen's top and bottom points.
        /// Example: top 100, bottom 500, Y plus shadowYOffset 400 gives 1 - 100/400 = 0.75, so
        /// lower projectiles draw on a higher layer. Locked layers are left alone.
        /// </summary>
        public void UpdateLayers(BrawlerGameScreen gameScreen)
        {
            var screenCollHull = gameScreen.bottomMostYPt - gameScreen.topMostYPt;

            foreach (var itr in m_projectilePool.ActiveObjList)
            {
                if (!itr.lockLayer && !itr.internalLockLayer)
                {
                    var yPos = itr.Y + itr.shadowYOffset;
                    var cachedYCalced = gameScreen.bottomMostYPt - yPos;
                    itr.Layer = 1f - (cachedYCalced / screenCollHull);
                }
            }
        }

        /// <summary>
        /// Node version of DestroyProjectile, used while walking the list; it skips the physics
        /// removal when the game or physics manager is null.
        /// </summary>
        public void DestroyProjectileNode(LinkedListNode<ProjectileObj> node)
        {
            if (this.Game != null && this.Game.PhysicsManager != null)
                this.Game.PhysicsManager.RemoveObj(node.Value);

            if (node.Value.isResourcePooled)
            {
                ResetProjectile(node.Value);
                m_projectilePool.CheckInNode(node);

            }
            else
            {
                DestroyNonPooledProjectile(node.Value);
            }
        }

        /// <summary>
        /// Pooled projectiles are reset before check-in so a later checkout starts clean;
        /// non-pooled ones just leave the active list.
        /// </summary>
        public void DestroyProjectile(ProjectileObj projectile)
        {
            this.Game.PhysicsManager.RemoveObj(projectile);

            if (projectile.isResourcePooled)
            {
                ResetProjectile(projectile);
                m_projectilePool.CheckIn(projectile);
            }
            else
            {
                DestroyNonPooledProjectile(projectile);
            }

        }

        /// <summary>
        /// Next is cached before each node is destroyed for the same reason as in Update.
        /// </summary>
        public void DestroyAllProjectiles()
        {
            var itr = m_projectilePool.ActiveObjList.First;
            LinkedListNode<ProjectileObj> nextNode;
            while (itr != null)
            {
                nextNode = itr.Next;
                DestroyProjectileNode(itr);
                itr = nextNode;
            }
        }

        /// <summary>
        /// Only marks matches inactive. The next Update destroys them, which keeps the foreach from
        /// changing the list it walks.
        /// </summary>
        public void DestroyAllProjectilesByTag(string tag)
        {
            foreach (var itr in m_projectilePool.ActiveObjList)
            {
                if (itr.Tag == tag)
                    itr.Active = false;
            }
        }

        public void ResetProjectile(ProjectileObj projectile)
        {
            projectile.Reset();
        }

        /// <summary>
        /// Only animations are paused here; m_isPaused is exposed through isPaused.
        /// </summary>
        public void PauseAll()
        {
            m_isPaused = true;
            foreach (var projectile in this.activeObjList)
            {
                projectile.PauseAnimation();
            }

        }

        public void ResumeAll()
        {
            m_isPaused = false;
            foreach (var projectile in this.activeObjList)
            {
                projectile.ResumeAnimation();
            }

        }

        public void Draw(Camera2D camera, float elapsedSeconds)
        {
            foreach (var itr in m_projectilePool.ActiveObjList)
            {
                itr.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// The flag makes repeat calls do nothing; after the first call the pool is null, so
        /// members that use it will throw.
        /// </summary>
        public void Dispose()
        {
            if (!IsDisposed)
            {
                m_isDisposed = true;
                m_projectilePool.Dispose();
                m_projectilePool = null;
                m_game = null;
            }
        }
    }
}
