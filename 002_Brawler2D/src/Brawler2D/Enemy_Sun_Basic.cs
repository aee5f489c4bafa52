/*
 * Builds a large, non-hostile "Sun" object from tiled sprite children and gives it a body hitbox
 * and a weapon hitbox that are rebuilt from cached bounds each time they are read. LoadContent
 * tiles the sprites, scales the container by 3, then fills the hitbox store. Every scale setter
 * refreshes m_storedBounds, which HitboxesArray uses to size and place both boxes around X and Y
 * by flip and a rotation of -90 or 90. Projectiles and rigid bodies get no collision response, and
 * camera constraint is skipped.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using SpriteSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Enemy_Sun_Basic : EnemyObj
    {
        /// <summary>
        /// Fixed store of 256 slots; only the first m_staticHBArray_count entries are live and
        /// returned by HitboxesArray.
        /// </summary>
        private Hitbox[] m_staticHBArray;
        private int m_staticHBArray_count;
        /// <summary>
        /// Snapshot of Bounds taken on each scale change, so hitbox reads reuse it instead of
        /// recomputing bounds.
        /// </summary>
        private CDGRect m_storedBounds;

        public override Vector2 Scale
        {
            get { return base.Scale; }
            set { base.Scale = value; m_storedBounds = Bounds; }
        }

        public override float ScaleX
        {
            get { return base.ScaleX; }
            set { base.ScaleX = value; m_storedBounds = Bounds; }
        }

        public override float ScaleY
        {
            get { return base.ScaleY; }
            set { base.ScaleY = value; m_storedBounds = Bounds; }
        }

        public override int HitboxesCount
        {
            get
            {
                return m_staticHBArray_count;
            }
        }

        public override Hitbox[] HitboxesArray
        {
            get
            {
                // Every live box, body and weapon alike, is resized to the stored bounds, so both
                // end up with the same size.
                for (int i = 0; i < m_staticHBArray_count; i++)
                {
                    Hitbox hb = m_staticHBArray[i];

                    hb.Width = m_storedBounds.Width;
                    hb.Height = m_storedBounds.Height;
                    if (Flip == SpriteEffects.None)
                    {
                        // The cast truncates the angle, so only rotations whose whole part is -90
                        // or 90 swap width and height. For example, 300x100 bounds at rotation 90
                        // give a box 100 wide and 300 tall with X moved left by 100.
                        switch ((int)Rotation)
                        {
                            case -90:
                                hb.Width = m_storedBounds.Height;
                                hb.Height = m_storedBounds.Width;
                                hb.X = X;
                                hb.Y = Y - m_storedBounds.Width;
                                break;
                            case 90:
                                hb.Width = m_storedBounds.Height;
                                hb.Height = m_storedBounds.Width;
                                hb.X = X - m_storedBounds.Height;
                                hb.Y = Y;
                                break;
                            default:
                                hb.X = X;
                                hb.Y = Y;
                                break;
                        }
                    }
                    else
                    {
                        // When flipped, rotation is ignored and the box extends leftward from X.
                        hb.X = X - hb.Width;
                        hb.Y = Y;
                    }

                    // The modified hb is written back so the returned array holds the updated
                    // values.
                    m_staticHBArray[i] = hb;
                }

                return m_staticHBArray;
            }
        }

        public override bool isCameraShy
        {
            // The getter always reports true whatever was assigned through the setter.
            get { return true; }
            set { base.isCameraShy = value; }
        }

        public Enemy_Sun_Basic(GameController game)
            : base(game, "Sun_Container")
        {
            Name = "Sun";
            m_objType = 101;

            isNotEnemy = true;
            isTargetable = false;
            killCountable = false;
            ellipseCollidable = false;
            showHealthBar = false;
            displayArrowIndicator = false;
            collidesWithCharacterTerrainBox = true;
            weaponCollidable = false;

            LockFlip = true;

            dropsGold = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            Scale = Vector2.One;
            // Tiles are spaced one unit less than the unscaled container width, so neighbours
            // overlap by one unit. With a width of 32, tile 7 sits at (31, 31).
            float parentOffset = Bounds.Width - 1;

            for (int i = 0; i < 60; i++)
            {
                SpriteObj child = new SpriteObj("Sun_Middle_Sprite");
                // i % 6 picks the column and i / 6 the row, giving 6 columns by 10 rows.
                child.Position = new Vector2((i % 6 * parentOffset), (int)(i / 6) * parentOffset);
                AddChild(child);
            }

            // Read after the middle tiles are added, so the edge column starts at the right side
            // of the grid.
            float edgeOffset = Bounds.Right;
            for (int i = 0; i < 10; i++)
            {
                SpriteObj child = new SpriteObj("Sun_Edge_Sprite");
                child.Position = new Vector2(edgeOffset, i * parentOffset);
                AddChild(child);
            }

            // Bounds read from here on reflect the scaled sprite group.
            Scale = new Vector2(3);

            //------------- 

            Hitbox hitbox = new Hitbox();
            hitbox.X = 0;
            hitbox.Y = 0;
            hitbox.Width = Bounds.Width;
            hitbox.Height = Bounds.Height;
            hitbox.Type = HitboxType.Body;

            Hitbox weapHitbox = new Hitbox();
            weapHitbox.X = -1;
            weapHitbox.Y = -1;
            weapHitbox.Width = Bounds.Width + 2;
            weapHitbox.Height = Bounds.Height + 2;
            weapHitbox.Type = HitboxType.Weapon;

            m_staticHBArray = new Hitbox[256];
            m_staticHBArray[0] = hitbox;
            m_staticHBArray[1] = weapHitbox;
            m_staticHBArray_count = 2;

            PlayAnimation(true, false);

            // Drains the base loader, yielding once per base step.
            foreach (var item in base.LoadContent()) { yield return null; }
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Reapplies the scale of 3, which also refreshes m_storedBounds.
            Scale = new Vector2(3f);
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            base.Reset(resetDeathState, stopAllTweens);
            // Reset runs after the base reset so these locks stay set.
            LockFlip = true;
            lockLayer = true;
        }

        public override void ConstrainToCamera(float elapsedSeconds)
        {
            //Shouldn't be constrained to the camera seeing as it takes up so much space
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (otherObj is ProjectileObj) //Untargetble
            {
                return;
            }

            if (otherObj.rigidBody) //Immovable
            {
                return;
            }

            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        public override void Dispose()
        {
            // The IsDisposed check makes repeated Dispose calls do nothing.
            if (!IsDisposed)
            {
                m_staticHBArray = null;
                m_staticHBArray_count = 0;

                base.Dispose();
            }
        }
    }
}
