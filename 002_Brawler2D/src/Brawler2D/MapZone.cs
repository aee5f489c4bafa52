/*
 * Represents one node on the map screen: a rectangle with a position, a tag, an optional stage
 * name and links to neighbouring zones above, left, right and below. Each zone keeps deduplicated
 * lists of level names and tags to unlock, along with flags for locking directions until beaten,
 * warping and teleporting to another tag. The stage state it reports is derived from the
 * force-lock flag and the stage name rather than read straight from the stored value. Dispose
 * drops the screen and neighbour references and empties the lists, and a flag turns repeat calls
 * into no-ops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class MapZone : IDisposableObj
    {
        private MapScreen m_mapScreen;
        private CDGRect m_zoneRect;

        private bool m_isWarpZone;

        private string m_tag;

        /// <summary>
        /// Neighbour links are plain references and may be null where no zone lies in that
        /// direction; Dispose clears them but does not dispose the neighbours.
        /// </summary>
        private MapZone m_upZone;
        private MapZone m_leftZone;
        private MapZone m_rightZone;
        private MapZone m_downZone;

        private string m_stageName = "";
        private StageState m_stageState;

        private List<string> m_levelsToUnlockList;
        private List<string> m_tagsToUnlockList;

        private string m_tagToTeleportTo = "";
        private bool m_forceLockNode;
        private bool m_animationPlayed;

        private string m_displayName = "";

        private bool m_isDisposed;

        #region Properties
        public string stageFakeName { get { return m_displayName; } set { m_displayName = value; } }
        public string teleportToTag { get { return m_tagToTeleportTo; } set { m_tagToTeleportTo = value; } }
        public bool animationPlayed { get { return m_animationPlayed; } set { m_animationPlayed = value; } }
        public bool forceLockNode { get { return m_forceLockNode; } set { m_forceLockNode = value; } }
        /// <summary>
        /// A zone with no stage, whether its name is empty or null, counts as a linker.
        /// </summary>
        public bool isLinker { get { return stageName == "" || stageName == null; } }
        public List<string> tagsToUnlockList { get { return m_tagsToUnlockList; } }
        public List<string> levelsToUnlockList { get { return m_levelsToUnlockList; } }
        public bool lockLeftUntilBeaten { get; set; }
        public bool lockRightUntilBeaten { get; set; }
        public bool lockUpUntilBeaten { get; set; }
        public bool lockDownUntilBeaten { get; set; }

        public string stageToForceLoad { get; set; }

        public string stageName { get { return m_stageName; } set { m_stageName = value; } }
        public StageState stageState {
            
            get 
            {
                // Force-lock overrides everything, and otherwise an empty stage name reads as
                // Unlocked; a null name is not caught here, unlike in isLinker, and falls through
                // to the stored state.
                if (forceLockNode)
                    return StageState.Locked;
                else if (stageName == "")
                    return StageState.Unlocked;
                else return m_stageState; 
            } 
            
            set 
            { 
                // Only the backing value changes, so a forced lock or an empty stage name still
                // masks it on read.
                m_stageState = value; 
            } 
            
        }
        public float x { get { return m_zoneRect.X; } set { m_zoneRect.X = value; } }
        public float y { get { return m_zoneRect.Y; } set { m_zoneRect.Y = value; } }
        /// <summary>
        /// Reads and writes the rectangle's X and Y, the same values exposed by x and y.
        /// </summary>
        public Vector2 position { get { return new Vector2(m_zoneRect.X, m_zoneRect.Y); } set { m_zoneRect.X = value.X; m_zoneRect.Y = value.Y; } }
        public MapZone upZone { get { return m_upZone; } set { m_upZone = value; } }
        public MapZone leftZone { get { return m_leftZone; } set { m_leftZone = value; } }
        public MapZone rightZone { get { return m_rightZone; } set { m_rightZone = value; } }
        public MapZone downZone { get { return m_downZone; } set { m_downZone = value; } }
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool isWarpZone { get { return m_isWarpZone; } set { m_isWarpZone = value; } }
        public CDGRect zoneRect { get { return m_zoneRect; } set { m_zoneRect = value; } }
        public bool IsDisposed { get { return m_isDisposed; } }
        #endregion

        public MapZone(MapScreen mapScreen)
        {   
            m_mapScreen = mapScreen;

            m_levelsToUnlockList = new List<string>();
            m_tagsToUnlockList = new List<string>();
        }

        public void Initialize()
        {
        }

        public void AddLevelToUnlockList(string name)
        {
            // The Contains check keeps the list free of duplicates, so adding the same name twice
            // leaves one entry.
            if (!m_levelsToUnlockList.Contains(name))
                m_levelsToUnlockList.Add(name);
        }

        public void AddTagToUnlockList(string tag)
        {
            if (!m_tagsToUnlockList.Contains(tag))
                m_tagsToUnlockList.Add(tag);
        }

        public void Dispose()
        {
            // The flag turns every call after the first into a no-op.
            if (!IsDisposed)
            {
                m_mapScreen = null;

                m_upZone = null;
                m_leftZone = null;
                m_rightZone = null;
                m_downZone = null;

                m_levelsToUnlockList.Clear();
                // After disposal the list properties return null rather than an empty list.
                m_levelsToUnlockList = null;
                m_tagsToUnlockList.Clear();
                m_tagsToUnlockList = null;

                m_isDisposed = true;
            }
        }
    }
}
