/*
 * Steers a character toward a target chosen by target type. It first walks waypoints around the
 * collision object nearest the target, then homes in on a point offset from the target's shadow.
 * Execute picks the target and builds the first path. Update, called each frame, turns the source
 * toward the current seek point and advances when it comes within 10 units or spends a second on
 * one; it switches to chasing when the path runs out or can't be built. The overall attempt
 * countdown ends the action through ExecuteNext, and a per-waypoint timer skips stuck waypoints.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using JalmeVik;

namespace Brawler2D
{
    //This script is for finding a path to an offset range, based off targetType
    public class FindPathAction : LogicAction
    {
        /// <summary>
        /// Seconds allowed to reach a single seek point; the seekPosition setter restarts
        /// m_waypointAttemptDurationCounter to this value.
        /// </summary>
        const float WAYPOINT_ATTEMPT_DURATION = 1.0f;

        CharacterObj m_source;
        CharacterObj m_target;
        TargetType m_targetType;
        /// <summary>
        /// Total seconds the action may run; each Execute copies it into m_attemptDurationCounter,
        /// and Clone passes it on.
        /// </summary>
        float m_attemptDuration;
        float m_attemptDurationCounter;
        /// <summary>
        /// Waypoints from BrawlerHelper.CreatePath, walked by m_pathIndex; Update treats a
        /// Vector2.Zero entry like the end of the array.
        /// </summary>
        Vector2[] m_collObjPtArray;

        Vector2 m_seekPosition;
        /// <summary>
        /// Assigning through this property gives each new seek point a fresh second, while writing
        /// m_seekPosition directly leaves the waypoint timer running.
        /// </summary>
        Vector2 seekPosition
        {
            get { return m_seekPosition; }
            set
            {
                m_seekPosition = value;
                m_waypointAttemptDurationCounter = WAYPOINT_ATTEMPT_DURATION;
            }
        }
        int m_pathIndex;
        GameObj m_closestCollisionObj;
        /// <summary>
        /// True once there is no usable path; Update then refreshes the seek point from the target
        /// every frame and finishes on arrival.
        /// </summary>
        bool m_chasingTarget;
        Vector2 m_offset;
        float m_waypointAttemptDurationCounter;

        public FindPathAction(CharacterObj source, TargetType targetType, Vector2 offset, float attemptDuration)
            : base("Find Path Action")
        {
            m_offset = offset;
            m_source = source;
            m_targetType = targetType;
            m_attemptDuration = attemptDuration;
            m_chasingTarget = false;
        }

        /// <summary>
        /// Looks up the target and restarts the overall countdown; with no target the action hands
        /// off at once.
        /// </summary>
        protected override void Execute()
        {
            m_target = m_source.getTarget(m_targetType);
            m_attemptDurationCounter = m_attemptDuration;

            if (m_target == null) //Player can't be found
            {
                this.ExecuteNext();
                return;
            }

            // The path detours around the collision object closest to the target's shadow; if
            // there is none, or CreatePath returns null, the character chases directly.
            m_closestCollisionObj = BrawlerHelper.GetClosestCollisionObj(m_source, m_target.shadowPosition);
            if (m_closestCollisionObj != null)
            {
                m_collObjPtArray = BrawlerHelper.CreatePath(m_source, m_closestCollisionObj, m_target.shadowPosition);
            }

            if (m_collObjPtArray != null)
            {
                // m_pathIndex is zero after construction or Reset, so this normally seeks the
                // first waypoint.
                this.seekPosition = m_collObjPtArray[m_pathIndex];
                m_waypointAttemptDurationCounter = WAYPOINT_ATTEMPT_DURATION;
            }
            else //No path. Just target enemy.
            {
                m_chasingTarget = true;
                this.seekPosition = this.GetSeekPosWithOffset();
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // Once the overall counter reaches zero the action hands off regardless of progress.
            if (m_attemptDurationCounter <= 0)
            {
                //Done trying. Execute next.
                this.ExecuteNext();
            }
            else
            {
                if (m_chasingTarget) //Recalculate position of target we're chasing to compensate.
                {
                    // Writes the field rather than the property so the moving target doesn't
                    // restart the waypoint timer, so a chase still ends after one second without
                    // arrival.
                    m_seekPosition = GetSeekPosWithOffset();
                }

                BrawlerHelper.TurnToFace(m_source, this.seekPosition, elapsedSeconds);
                float distance = CDGMath.DistanceBetweenPts(this.seekPosition, m_source.shadowPosition);
                //After the time comes up, we have to get out of here and do something else.
                if (distance <= 10 || m_waypointAttemptDurationCounter <= 0)
                {
                    //At the end (if its just the player).
                    //Look through path array, check if it exists and is consistent (may reach spot and find no more
                    //collision objects in the line of sight.
                    if (m_chasingTarget)
                    {
                        this.ExecuteNext();
                    }
                    else if (m_collObjPtArray == null)
                    {
                        this.ExecuteNext();
                    }
                    else
                    {
                        //Find closest CollObj.
                        var sortedColl = BrawlerHelper.GetClosestCollisionObj(m_source, m_target.shadowPosition);
                        // Re-checks the nearest collision object from the target's current
                        // position, since either character may have moved.
                        if (sortedColl != null)
                        {
                            // A different object is now nearest, so the path is rebuilt from index
                            // 0 around it.
                            if (m_closestCollisionObj != sortedColl)
                            {
                                //closest CollObj changed. Go around.
                                m_closestCollisionObj = sortedColl;
                                m_pathIndex = 0;
                                m_collObjPtArray = BrawlerHelper.CreatePath(m_source, m_closestCollisionObj, m_target.shadowPosition);
                                if (m_collObjPtArray != null)
                                {
                                    this.seekPosition = m_collObjPtArray[m_pathIndex];
                                }
                                else
                                {
                                    m_chasingTarget = true;
                                    this.seekPosition = this.GetSeekPosWithOffset();
                                }
                            }
                            else //Go to the next spot, expected path has changed direction or something.
                            {
                                m_pathIndex++;
                                // Running past the last entry or reaching a zero entry ends the
                                // path, and the character then chases the offset point.
                                if (m_pathIndex >= m_collObjPtArray.Length || m_collObjPtArray[m_pathIndex] == Vector2.Zero)
                                {
                                    //No more. We're at the end of this thing, I think.
                                    m_chasingTarget = true;
                                    this.seekPosition = this.GetSeekPosWithOffset();
                                }
                                else
                                {
                                    this.seekPosition = m_collObjPtArray[m_pathIndex];
                                }
                            }
                        }
                        else
                        {
                            m_chasingTarget = true;
                            this.seekPosition = this.GetSeekPosWithOffset();
                        }
                    }
                }
                // The waypoint timer only counts down while the action is still trying.
                m_waypointAttemptDurationCounter -= elapsedSeconds;
            }

            // The overall counter drops on every update, whichever branch ran.
            m_attemptDurationCounter -= elapsedSeconds;
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Returns the point the source should reach: the target's shadow shifted by m_offset
        /// toward the source's side. Example: shadow (200, 300), offset (50, 0) and source X 100
        /// give (150, 300); source X 300 gives (250, 300). With no target it returns Vector2.Zero.
        /// </summary>
        Vector2 GetSeekPosWithOffset()
        {
            if (m_target == null)
            {
                return Vector2.Zero;
            }
            else
            {
                if (m_source.X < m_target.X)
                {
                    return m_target.shadowPosition - m_offset;
                }
                else
                {
                    return m_target.shadowPosition + m_offset;
                }
            }
        }

        /// <summary>
        /// Clears path and chase state so the action can run again; the next Execute sets m_target
        /// and the counters afresh.
        /// </summary>
        public override void Reset()
        {
            m_pathIndex = 0;
            m_chasingTarget = false;
            m_closestCollisionObj = null;
            if (m_collObjPtArray != null)
            {
                Array.Clear(m_collObjPtArray, 0, m_collObjPtArray.Length);
            }
            m_collObjPtArray = null;
            base.Reset();
        }

        public override object Clone()
        {
            // The copy receives only the constructor settings; its target, path and timers are
            // built when it executes.
            return new FindPathAction(m_source, m_targetType, m_offset, m_attemptDuration);
        }

        public override void Dispose()
        {
            // Everything is skipped once IsDisposed is set.
            if (!this.IsDisposed)
            {
                m_target = null;
                m_source = null;
                m_closestCollisionObj = null;
                if (m_collObjPtArray != null)
                {
                    Array.Clear(m_collObjPtArray, 0, m_collObjPtArray.Length);
                }
                m_collObjPtArray = null;

                base.Dispose();
            }
        }
    }
}
