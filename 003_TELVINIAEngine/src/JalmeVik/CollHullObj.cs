using Microsoft.Xna.Framework;
using SpriteSystem2;

namespace JalmeVik
{
    /// <summary>
    /// A collision hull of the level: an unseen, unmoving rectangle (top-left at its position, turned by its rotation)
    /// whose one terrain hitbox keeps the objects that collide with terrain out of it.
    /// </summary>
    public class CollHullObj : GameObj
    {
        int m_width;
        int m_height;
        Hitbox[] m_hitboxArray;

        public CollHullObj(int width, int height)
        {
            m_width = width;
            m_height = height;
            m_hitboxArray = new Hitbox[1];
            m_hitboxArray[0].Type = HitboxType.Terrain;
            rigidBody = true;
        }

        public override CDGRect Bounds
        {
            get { return new CDGRect(0, 0, m_width * ScaleX, m_height * ScaleY); }
        }

        public override CDGRect AbsBounds
        {
            get { return new CDGRect(AbsX, AbsY, m_width * ScaleX, m_height * ScaleY); }
        }

        public override Hitbox[] HitboxesArray { get { return m_hitboxArray; } }
        public override int HitboxesCount { get { return 1; } }

        public override void UpdateHitboxes()
        {
            CDGRect bounds = AbsBounds;
            m_hitboxArray[0].X = bounds.X;
            m_hitboxArray[0].Y = bounds.Y;
            m_hitboxArray[0].Width = bounds.Width;
            m_hitboxArray[0].Height = bounds.Height;
            m_hitboxArray[0].Rotation = AbsRotation;
            HitboxesCalculated = true;
        }

        // Hulls do not move: what collides with them moves out by its own response.
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox) { }

        // Hulls are not drawn; PhysicsManager.DrawHitbox shows them.
        public override void Draw(Camera2D camera, float elapsedSeconds) { }

        public override GameObj CreateClone()
        {
            CollHullObj clone = new CollHullObj(m_width, m_height);
            PopulateClone(clone);
            return clone;
        }
    }
}
