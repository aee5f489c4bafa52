using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using static BlitNet;

namespace Brawler2D
{
    /// <summary>
    /// A doorway between the global zones of an arena. A zone that players leave by (LeavesLeft, ...) leads to the zone
    /// of the same Tag that they arrive by (ArrivesRight, ...); once every standing player is inside it, the host
    /// starts the screen's zone transition there. A leaving zone with no partner ends the stage (its Tag says how).
    /// </summary>
    public class TransitionZone : GameObj
    {
        public ushort n_id; //DO NOT MODIFY

        private int m_width;
        private int m_height;
        private bool m_triggered;
        private TransitionZone m_destination;

        public TransitionType transitionType { get; set; }
        public bool isJumpTransition { get; set; }
        public ArenaZone linkedArenaZone { get; set; }

        public bool isLeavingZone { get { return (int)transitionType % 2 == 0 && transitionType != TransitionType.None; } }

        public override CDGRect Bounds { get { return new CDGRect(X, Y, m_width, m_height); } }
        public override CDGRect AbsBounds { get { return Bounds; } }
        public override SpriteSystem2.Hitbox[] HitboxesArray { get { return null; } }
        public override int HitboxesCount { get { return 0; } }

        public TransitionZone(int width, int height)
        {
            m_width = width;
            m_height = height;
            n_id = g_id++;
            n_dict[n_id] = this;
        }

        #region NETWORK
        public static TransitionZone Get(ushort id)
        {
            TransitionZone result;
            if (n_dict.TryGetValue(id, out result) && !result.IsDisposed)
                return result;
            return null;
        }
        private static Dictionary<ushort, TransitionZone> n_dict = new Dictionary<ushort, TransitionZone>();
        private static ushort g_id = 0;

        public static void NetReset()
        {
            g_id = 0;
            n_dict.Clear();
        }
        #endregion

        /// <summary>Finds the zone this one leads to, once every zone of the screen is in place.</summary>
        public void Initialize()
        {
            m_destination = null;
            ArenaScreen screen = linkedArenaZone.brawlerScreen as ArenaScreen;
            if (!isLeavingZone || screen == null)
                return;

            foreach (ArenaZone zone in screen.globalZoneList)
            {
                foreach (TransitionZone other in zone.transitionZoneList)
                {
                    if (other != this && other.Tag == Tag && !other.isLeavingZone)
                        m_destination = other;
                }
            }
        }

        public void Update(float elapsedSeconds)
        {
            if (m_triggered || !isLeavingZone || !Lobby.IsMaster || ArenaScreen.n_transitioning)
                return;
            ArenaScreen screen = linkedArenaZone.brawlerScreen as ArenaScreen;
            if (screen == null || screen.disableTransitions)
                return;

            int playersInside = 0;
            PlayerManager pm = screen.Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerClassObj playerClass = pm.activePlayerArray[i].currentPlayerClass;
                if (playerClass == null || playerClass.IsKilled)
                    continue;
                if (!Bounds.Contains(playerClass.shadowPosition))
                    return;
                playersInside++;
            }

            if (playersInside > 0)
            {
                Net.Master.ExecuteTransition(n_id);
                ExecuteTransition(this);
            }
        }

        public static void ExecuteTransition(TransitionZone zone)
        {
            zone.m_triggered = true;
            (zone.linkedArenaZone.brawlerScreen as ArenaScreen).StartZoneTransition(zone, zone.m_destination);
        }

        public void ResetTransition()
        {
            m_triggered = false;
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
        }

        public override GameObj CreateClone()
        {
            TransitionZone clone = new TransitionZone(m_width, m_height);
            PopulateClone(clone);
            clone.transitionType = transitionType;
            clone.isJumpTransition = isJumpTransition;
            return clone;
        }
    }
}
