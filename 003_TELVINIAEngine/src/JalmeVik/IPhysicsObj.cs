using System.Collections.Generic;
using Microsoft.Xna.Framework;
using SpriteSystem2;

namespace JalmeVik
{
    /// <summary>
    /// An object that the PhysicsManager moves and collides: its absolute hitboxes, what they may collide with, and
    /// the response to a collision (mtd: the distance that moves this object out of the other one).
    /// </summary>
    public interface IPhysicsObj
    {
        // the node of this object in the PhysicsManager's list, kept to remove it without a search
        LinkedListNode<IPhysicsObj> Node { get; set; }
        PhysicsManager PhysicsManager { get; set; }

        bool Active { get; }
        bool Collidable { get; set; }
        bool rigidBody { get; }
        bool terrainCollidable { get; }
        bool weaponCollidable { get; }
        int CollisionID { get; }

        CDGRect AbsBounds { get; }
        float AbsY { get; }
        float Rotation { get; }

        Hitbox[] HitboxesArray { get; }
        int HitboxesCount { get; }
        void UpdateHitboxes();

        void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox);
    }
}
