/*
 * Collision hull with flags for which side collides and whether shots or jumps pass it, plus a
 * point test against its absolute bounds. Every flag is a plain stored boolean except
 * canShootThrough, which reads false while playerCanShootThrough is set. Disposal clears the node
 * before handing off to the base class.
 */
using System;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class BrawlerCollHullObj : CollHullObj, IJumpOverObj
    {
        private Boolean m_jumpable = false;
        private Boolean m_canShootThrough = false;
        private Boolean m_playerCanShootThrough = false;
        private Boolean m_onlyPlayersCollide = false;
        private Boolean m_onlyEnemiesCollide = false;

        public Boolean Contains(Microsoft.Xna.Framework.Vector2 value)
        {
            CDGRect bounds = this.AbsBounds;

            // All four comparisons are strict, so the edges count as inside: with Right at 100, a
            // point at X 100 is still contained.
            if (value.X < bounds.Left) { return false; }
            if (value.X > bounds.Right) { return false; }
            if (value.Y < bounds.Top) { return false; }
            if (value.Y > bounds.Bottom) { return false; }

            return true;
        }

        public Boolean hidesEngineerUI { get; set; }
        public Boolean onlyEnemiesCollide { get { return m_onlyEnemiesCollide; } set { m_onlyEnemiesCollide = value; } }
        public Boolean onlyPlayersCollide { get { return m_onlyPlayersCollide; } set { m_onlyPlayersCollide = value; } }
        public Boolean playerCanShootThrough { get { return m_playerCanShootThrough; } set { m_playerCanShootThrough = value; } }
        /// <summary>
        /// If both flags are set, this reads false even though the stored value stays true.
        /// </summary>
        public Boolean canShootThrough { get { if (playerCanShootThrough == true) { return false; } return m_canShootThrough; } set { m_canShootThrough = value; } }
        public Boolean jumpable { get { return m_jumpable; } set { m_jumpable = value; } }

        public BrawlerCollHullObj(int width, int height)
            : base(width, height)
        {
        }

        public override void Dispose()
        {
            // Node is cleared and base disposal runs only while IsDisposed is false.
            if (IsDisposed == false)
            {
                this.Node = null;
                base.Dispose();
            }
        }
    }
}
