/*
 * Represents the player on the world map as a looping sprite that holds a reference to its
 * PlayerObj, and keeps itself out of terrain through its collision response.
 */
using System;
using Microsoft.Xna.Framework;
using SpriteSystem2;

using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// the World Map version of the PlayerObj
    /// </summary>
    public class PlayerMapObj : BrawlerSpriteObj
    {
        private const float SPEED = 200.0f;
        private PlayerObj m_player;

        public override CDGRect Bounds
        {
            // Collision bounds are taken from the sprite bounds.
            get { return SpriteBounds; }
        }

        public PlayerObj player
        {
            get { return m_player; }
        }

        public PlayerMapObj(PlayerObj player)
            : base("Icon_Truck_Sprite")
        {
            m_player = player;
            PlayAnimation(true, false);
            AnimationSpeed = 1.0f / 20.0f; // do a quick loop through the idle anim
            Collidable = true;
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (otherBox.Type == HitboxType.Terrain)
            {
                // Only terrain hits push it: adding the minimum translation vector moves it out of
                // the overlap before the base response runs.
                Position += mtd;
            }
            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        #region Draw
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
        }
        #endregion
    }
}
