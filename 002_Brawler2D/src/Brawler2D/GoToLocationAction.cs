/*
 * A logic action that steers a source character toward an end point near a target it looks up by
 * target type. Execute resolves the target, fixes the end point, and picks the first seek
 * position; Update then turns the source toward that position each frame, moves on to the next
 * waypoint when one is reached, and ends the action on arrival or when the countdown runs out. The
 * end point is either a spot at the melee or projectile range of an enemy, from the range-state
 * constructor, or a random spot inside an offset rectangle beside the target, from the offset
 * constructor. Waypoints are padded corners of obstacles that block the straight line to the end
 * point. ExecuteNext either advances the parent logic set or, for an enemy that stopped short,
 * idles it instead.
 */
using Microsoft.Xna.Framework;
using SpriteSystem2;
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using cs.Blit;

namespace Brawler2D
{
    class GoToLocationAction : LogicAction, MNetUpdateMaster, IRandomizableObj
    {
        /// <summary>
        /// Radius within which a seek point counts as reached. It is also how much farther the
        /// target may drift from the end point before a chasing action recomputes that end point.
        /// </summary>
        const int ACCEPTED_DISTANCE_BUFFER = 20;
        /// <summary>
        /// Padding added on every side of an obstacle's bounds before its corners become waypoints,
        /// so a 100x40 box yields corners of a 200x140 box.
        /// </summary>
        const int COLL_OFFSET = 50;

        CharacterObj m_source;
        CharacterObj m_target;
        TargetType m_targetType;
        float m_attemptDuration;
        /// <summary>
        /// Counts down from m_attemptDuration by elapsed seconds in Update and is reset in Execute;
        /// at zero or below the action ends.
        /// </summary>
        float m_attemptDurationCounter;
        /// <summary>
        /// Scratch list reused for the four corner candidates of each blocking obstacle.
        /// </summary>
        List<Vector2> m_waypointHelper = new List<Vector2>();
        /// <summary>
        /// Waypoints already reached during this run; cleared in Execute so FindNextWaypoint never
        /// offers the same corner twice in one run.
        /// </summary>
        List<Vector2> m_waypointsVisited = new List<Vector2>();

        Vector2 m_seekPosition;
        /// <summary>
        /// Current point the source turns toward: either an obstacle corner or m_endPt itself,
        /// which Update detects by exact equality to know it is on the final leg.
        /// </summary>
        Vector2 seekPosition
        {
            get { return m_seekPosition; }
            set
            {
                m_seekPosition = value;
            }
        }

        /// <summary>
        /// X holds the minimum and Y the maximum offset from the target on each axis, as used to
        /// build the end-point rectangle.
        /// </summary>
        Vector2 m_xOffsets;
        Vector2 m_yOffsets;
        bool m_considerPos;
        bool m_chase;
        bool m_pathFind;
        bool m_useRangeState;
        bool m_useTargetRange;
        /// <summary>
        /// Attack range chosen in FindAcceptableEndPos; with towards-only, coming within this
        /// distance of the seek point counts as arrival.
        /// </summary>
        float m_rangeDistance;
        EnemyObj.RangeState m_rangeState;
        Vector2 m_endPt;
        bool m_ifFailedStopLogic;
        bool m_towardsOnly;
        /// <summary>
        /// Distance from the end point to the target when the end point was picked; Update measures
        /// the target's drift against it.
        /// </summary>
        float m_endPtDistance;
        public RNG RNG { get; set; }

        /// <summary>
        /// Offset mode: the end point is random inside the offset rectangle, and both range flags
        /// are off.
        /// </summary>
        public GoToLocationAction(CharacterObj source, TargetType targetType, Vector2 xOffsets, Vector2 yOffsets, float totalAttemptDuration, RNG rng,
            bool considerPosition = true, bool chase = true, bool pathFind = true, bool ifFailedStopLogic = false)
            : base("Go To Location Action")
        {
            m_source = source;
            m_targetType = targetType;
            m_attemptDuration = totalAttemptDuration;
            m_xOffsets = xOffsets;
            m_yOffsets = yOffsets;
            m_considerPos = considerPosition;
            m_chase = chase;
            m_pathFind = pathFind;
            m_ifFailedStopLogic = ifFailedStopLogic;
            m_useRangeState = false;
            m_useTargetRange = false;
            RNG = rng;
        }

        /// <summary>
        /// Range mode: the end point sits at attack range from the target; position awareness and
        /// chasing are forced on.
        /// </summary>
        public GoToLocationAction(CharacterObj source, TargetType targetType, EnemyObj.RangeState rangeState, float attemptDuration, bool useTargetRange, RNG rng,
            bool pathFind = true, bool ifFailedStopLogic = false, bool towardsOnly = false)
            : base("Go To Location Action")
        {
            m_source = source;
            m_targetType = targetType;
            m_attemptDuration = attemptDuration;
            m_considerPos = true;
            m_chase = true;
            m_pathFind = pathFind;
            m_rangeState = rangeState;
            m_useTargetRange = useTargetRange;
            m_useRangeState = true;
            m_ifFailedStopLogic = ifFailedStopLogic;
            m_towardsOnly = towardsOnly;
            RNG = rng;
        }

        /// <summary>
        /// Target null ends the action at once without touching any position. The counter is reset
        /// before FindAcceptableEndPos because that call may zero it, and m_endPt must be set
        /// before FindNextWaypoint, which reads it.
        /// </summary>
        protected override void Execute()
        {
            m_target = m_source.getTarget(m_targetType);
            m_waypointsVisited.Clear();

            if (m_target == null)
            {
                this.ExecuteNext();
                return;
            }

            m_attemptDurationCounter = m_attemptDuration;
            m_endPt = FindAcceptableEndPos();
            seekPosition = FindNextWaypoint();
        }

        /// <summary>
        /// With ifFailedStopLogic, an enemy source more than 20 units from the end point is sent to
        /// idle and the parent logic set is not advanced; a non-enemy source, or one within 20
        /// units, advances as usual.
        /// </summary>
        public override void ExecuteNext()
        {
            if (m_ifFailedStopLogic && m_target != null)
            {
                bool reachedEndPt = false;
                float distToTarget = CDGMath.DistanceBetweenPts(m_source.shadowPosition, m_endPt);
                if (distToTarget <= ACCEPTED_DISTANCE_BUFFER)
                {
                    reachedEndPt = true;
                }

                EnemyObj asEnemy = m_source as EnemyObj;
                if (asEnemy != null && !reachedEndPt)
                {
                    asEnemy.ExecuteIdleLB();
                    return;
                }
                this.ParentLogicSet.ExecuteNext(this, false);
                return;
            }
            this.ParentLogicSet.ExecuteNext(this, false);
        }

        //The easiest way to do keep all the "next waypoint" logic unified is to just "start" path finding.
        //For chase, just don't stop. If the ending point is changed at all, go there.
        //For waypoints, we can't have an end-point that changes, but can use the end point as our end-point for sure.
        public override void Update(float elapsedSeconds)
        {
            // Only growth in distance counts: an end point picked 100 units from the target is
            // redone once the target is 121 or more units from it, while a target moving closer
            // never triggers a recompute.
            float distFromTargetToEndPt = CDGMath.DistanceBetweenPts(m_endPt, m_target.shadowPosition);
            if (m_chase && distFromTargetToEndPt - m_endPtDistance > ACCEPTED_DISTANCE_BUFFER)
            {
                m_endPt = FindAcceptableEndPos();
            }
            // A timed-out action still falls through to the decrement and base.Update below.
            if (m_attemptDurationCounter <= 0)
            {
                //Out of time, end? Or execute next? Or look for another spot? Will probably depend...for now end.
                this.ExecuteNext();
            }
            else
            {
                var seekPos = this.seekPosition;
                float distance = CDGMath.DistanceBetweenPts(seekPos, m_source.shadowPosition);
                // Arrival means within 20 units, or, for towards-only range mode, anywhere within
                // attack range of the seek point.
                if (distance <= ACCEPTED_DISTANCE_BUFFER || (m_useRangeState && m_towardsOnly && distance <= m_rangeDistance))
                {
                    if (m_seekPosition == m_endPt)
                    {
                        this.ExecuteNext();
                    }
                    else
                    {
                        // The reached corner is recorded before the next search so
                        // FindNextWaypoint rejects it.
                        m_waypointsVisited.Add(seekPosition);
                        seekPosition = FindNextWaypoint();
                    }
                }
                else
                {
                    // Not there yet: rotate the source toward the seek point, scaled by the frame
                    // time.
                    BrawlerHelper.TurnToFace(m_source, seekPos, elapsedSeconds);
                }
            }
            m_attemptDurationCounter -= elapsedSeconds;
            base.Update(elapsedSeconds);
        }

        //Find a vector2 at the minimum X distance away from target to look towards
        //If considering position and target is to the right of source, flip.
        Vector2 FindAcceptableEndPos()
        {
            // Stays zero and is returned as the end point when range mode finds no enemy to take a
            // range from.
            Vector2 acceptablePos = Vector2.Zero;
            var sourceScreen = m_source.Game.ScreenManager.arenaScreen;
            NavMeshObj navMesh = sourceScreen.currentZone.navMesh;

            Vector2 targetPos = m_target.shadowPosition;

            //Figure out the relationship between source and target.

            if (m_useRangeState)
            {
                EnemyObj sAsE = m_source as EnemyObj;
                EnemyObj tAsE = m_target as EnemyObj;
                EnemyObj enemy = null;

                // useTargetRange takes the target's ranges, otherwise the source's; a side that is
                // not an EnemyObj leaves enemy null.
                if (!m_useTargetRange && sAsE != null)
                {
                    enemy = sAsE;
                }
                else if (m_useTargetRange && tAsE != null)
                {
                    enemy = tAsE;
                }

                if (enemy != null)
                {
                    float attackRange = 0;
                    // Any other range state leaves the range at 0, putting the end point on the
                    // target's own position.
                    switch (m_rangeState)
                    {
                        case EnemyObj.RangeState.Melee: attackRange = enemy.meleeRange; break;
                        case EnemyObj.RangeState.Projectile: attackRange = enemy.projectileRange; break;
                    }
                    m_rangeDistance = attackRange;

                    // Already inside attack range in towards-only mode: zeroing the countdown
                    // makes the next Update end the action.
                    if (m_towardsOnly && attackRange > CDGMath.DistanceBetweenPts(m_source.shadowPosition, m_target.shadowPosition))
                    {
                        m_attemptDurationCounter = 0;
                    }

                    // Unit direction from target to source scaled by range, so the end point lies
                    // on the source's side; source (300,0), target (0,0), melee 80 gives (80,0).
                    Vector2 sourceTo = m_source.shadowPosition - m_target.shadowPosition;
                    // Normalizing a zero vector would yield NaN, so a source standing on the
                    // target keeps a zero offset.
                    if (sourceTo != Vector2.Zero)
                        sourceTo.Normalize();
                    sourceTo *= attackRange;

                    Vector2 gotoV2 = sourceTo;
                    int counter = 0;
                    acceptablePos = m_target.shadowPosition + sourceTo;
                    // Sweeps the offset around the target in 30 steps of 360/30 = 12, one full
                    // turn, until a point lands on the navmesh.
                    while (!navMesh.Contains(acceptablePos) && counter < 30)
                    {
                        counter++;
                        sourceTo = CDGMath.RotatedPoint(sourceTo, 360 / 30);
                        acceptablePos = m_target.shadowPosition + sourceTo;
                    }
                    // No step landed on the navmesh, so the unrotated offset is used even though
                    // it is off the mesh.
                    if (counter >= 30)
                    {
                        acceptablePos = m_target.shadowPosition + gotoV2;
                        System.Console.WriteLine("Could not find valid point on navmesh because counter hit 30.  Just using the original angle vector.");
                    }
                }
            }

            else
            {
                // Rectangle to the right of the target: with xOffsets (100,200) and target X 500
                // it spans X 600 to 700; the Y range is built the same way.
                CDGRect spawnRangeRect = new CDGRect(targetPos.X + m_xOffsets.X, targetPos.Y + m_yOffsets.X,
                                                      m_xOffsets.Y - m_xOffsets.X, m_yOffsets.Y - m_yOffsets.X);

                // Target right of source mirrors the rectangle to the left: 500 - (100 + 100) =
                // 300, spanning 300 to 400, keeping it on the source's side.
                if (m_considerPos && m_target.X > m_source.X)
                {
                    spawnRangeRect.X = targetPos.X - (m_xOffsets.X + (m_xOffsets.Y - m_xOffsets.X));
                }

                //Re-adust to compensate for source being in a corner.
                //If space offset travel on the opposite side of x-offset.
                if (!navMesh.Intersects(spawnRangeRect))
                {
                    // The rectangle misses the navmesh entirely, so it is moved to the opposite
                    // side of the target.
                    if (spawnRangeRect.X < targetPos.X)
                    {
                        spawnRangeRect.X = targetPos.X + m_xOffsets.X;
                    }
                    else
                    {
                        spawnRangeRect.X = targetPos.X - (m_xOffsets.X + (m_xOffsets.Y - m_xOffsets.X));
                    }
                }


                // Rejection sampling: up to 30 resamples inside the rectangle, after which the
                // last sample is kept even if it is off the mesh.
                if (navMesh.Intersects(spawnRangeRect))
                {
                    int counter = 0;
                    acceptablePos = new Vector2(RNG.RandomFloat(spawnRangeRect.Left, spawnRangeRect.Right), RNG.RandomFloat(spawnRangeRect.Top, spawnRangeRect.Bottom));
                    while (!navMesh.Contains(acceptablePos) && counter < 30)
                    {
                        counter++;
                        acceptablePos = new Vector2(RNG.RandomFloat(spawnRangeRect.Left, spawnRangeRect.Right), RNG.RandomFloat(spawnRangeRect.Top, spawnRangeRect.Bottom));
                    }
                    if (counter >= 30)
                    {
                        System.Console.WriteLine("Could not find valid point on navmesh because counter hit 30.  Just finding a random one.");
                    }
                }
                else
                {
                    // Neither side touches the navmesh, yet a random point in the rectangle is
                    // still returned.
                    System.Console.WriteLine("Could not find valid point on navmesh because offset rect does not lie on navmesh.  Just finding a random one.");
                    acceptablePos = new Vector2(RNG.RandomFloat(spawnRangeRect.Left, spawnRangeRect.Right), RNG.RandomFloat(spawnRangeRect.Top, spawnRangeRect.Bottom));
                }
            }

            // Stored for the chase drift check in Update.
            m_endPtDistance = CDGMath.DistanceBetweenPts(acceptablePos, m_target.shadowPosition);
            return acceptablePos;
        }

        /// <summary>
        /// Returns the nearest usable padded obstacle corner when the straight path is blocked,
        /// otherwise the end point.
        /// </summary>
        Vector2 FindNextWaypoint()
        {
            // Without path finding the source heads straight for the end point.
            if (!m_pathFind)
            {
                return m_endPt;
            }
            Vector2 seekPt = Vector2.Zero;
            Vector2 sourcePos = m_source.shadowPosition;
            var viewHelper = m_source.Game.Camera.RelBounds;

            float distanceToEnd = CDGMath.DistanceBetweenPts(sourcePos, m_endPt);

            // A 4-unit-tall strip as long as the path, rotated by the path angle in the
            // intersection test, stands in for the straight line to the end point.
            CDGRect lineToEndPt = new CDGRect(sourcePos.X, sourcePos.Y - 2, distanceToEnd, 4);
            float angle = CDGMath.VectorToAngle(m_endPt - sourcePos);

            var screen = (m_source.Game.ScreenManager.arenaScreen);
            NavMeshObj navMesh = screen.currentZone.navMesh;


            float shortestDistance = float.MaxValue;
            // Checks every active, collidable rigid body; the shortest distance is kept across all
            // obstacles, so the winning corner is the nearest of any blocking object.
            foreach (GameObj obj in m_source.Game.PhysicsManager.objList)
            {
                if (obj.rigidBody && obj.Active && obj.Collidable)
                {
                    BrawlerCollHullObj objAsBCHO = obj as BrawlerCollHullObj;
                    // Hulls that only players collide with do not block this character.
                    if (objAsBCHO != null && objAsBCHO.onlyPlayersCollide)
                    {
                        continue; 
                    }
                    var absBounds = obj.AbsBounds;
                    CDGRect objRect = new CDGRect(absBounds.X - COLL_OFFSET, absBounds.Y - COLL_OFFSET, absBounds.Width + COLL_OFFSET * 2, absBounds.Height + COLL_OFFSET * 2);
                    // The hit test uses the unpadded bounds; only the corners use the padded
                    // rectangle.
                    if (CDGMath.RotatedRectIntersects(lineToEndPt, angle, Vector2.Zero, absBounds, 0, Vector2.Zero))
                    {
                        //In here. Want to figure out which way to go.
                        m_waypointHelper.Clear();
                        //Figure out which point is closest.
                        m_waypointHelper.Add(new Vector2(objRect.Left, objRect.Top));
                        m_waypointHelper.Add(new Vector2(objRect.Right, objRect.Top));
                        m_waypointHelper.Add(new Vector2(objRect.Left, objRect.Bottom));
                        m_waypointHelper.Add(new Vector2(objRect.Right, objRect.Bottom));

                        for (int i = 0; i < m_waypointHelper.Count; i++)
                        {
                            Vector2 newWaypoint = m_waypointHelper[i];
                            // A corner qualifies only if unvisited, on the navmesh, and inside the
                            // camera's relative bounds.
                            if (!m_waypointsVisited.Contains(newWaypoint) && navMesh.Contains(newWaypoint) && viewHelper.Contains(newWaypoint))
                            {
                                //Line to scan so small, only need one point to check (slope doesn't matter).
                                //However, need to check for whether "only player collides" or not.
                                bool lineCollWithOtherObj = false;
                                //We want to skip this object.
                                foreach (GameObj whatever in m_source.Game.PhysicsManager.objList)
                                {
                                    // Rejects the corner if it falls inside any terrain hitbox of
                                    // another blocking object.
                                    if (whatever.rigidBody && whatever.Active && whatever.Collidable && obj != whatever)
                                    {

                                        BrawlerCollHullObj whateverAsBCHO = whatever as BrawlerCollHullObj;
                                        if (whateverAsBCHO != null && whateverAsBCHO.onlyPlayersCollide)
                                        {
                                            continue;
                                        }
                                        var hitboxes = whatever.HitboxesArray;
                                        int count = whatever.HitboxesCount;
                                        for (int j = 0; j < count; j++)
                                        {
                                            Hitbox hbox = hitboxes[j];
                                            if (hbox.Type == HitboxType.Terrain)
                                            {
                                                Vector2 newV2 = newWaypoint;
                                                if (hbox.Rotation != 0)
                                                {
                                                    // Rotated hitboxes are tested by rotating the point
                                                    // about the hitbox's X,Y so an axis-aligned
                                                    // rectangle check can be used.
                                                    newV2 = CDGMath.RotatedPoint(newV2, new Vector2(hbox.X, hbox.Y), hbox.Rotation);
                                                }
                                                // Coordinates are truncated to integers for the
                                                // rectangle test.
                                                if (hbox.ToRect().Contains((int)newV2.X, (int)newV2.Y))
                                                {
                                                    lineCollWithOtherObj = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (lineCollWithOtherObj)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (!lineCollWithOtherObj)
                                {
                                    float dist = CDGMath.DistanceBetweenPts(newWaypoint, m_source.shadowPosition);
                                    if (dist < shortestDistance)
                                    {
                                        shortestDistance = dist;
                                        seekPt = newWaypoint;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Zero marks that no corner was chosen, so the path goes straight to the end point.
            if (seekPt == Vector2.Zero)
            {
                seekPt = m_endPt;
            }

            return seekPt;
        }

        /// <summary>
        /// Rebuilds from constructor arguments, sharing source and RNG; target, countdown, end
        /// point and visited list are not carried over.
        /// </summary>
        public override object Clone()
        {
            if (m_useRangeState)
            {
                return new GoToLocationAction(m_source, m_targetType, m_rangeState, m_attemptDuration, m_useTargetRange, RNG, m_pathFind, m_ifFailedStopLogic, m_towardsOnly);
            }
            else
            {
                return new GoToLocationAction(m_source, m_targetType, m_xOffsets, m_yOffsets, m_attemptDuration, RNG, m_considerPos, m_chase, m_pathFind, m_ifFailedStopLogic);
            }
        }

        /// <summary>
        /// The IsDisposed guard makes repeated calls harmless; afterward the lists are null and the
        /// action must not be executed or updated again.
        /// </summary>
        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                m_target = null;
                m_source = null;
                m_waypointHelper.Clear();
                m_waypointHelper = null;
                m_waypointsVisited.Clear();
                m_waypointsVisited = null;

                base.Dispose();
            }
        }
    }
}
