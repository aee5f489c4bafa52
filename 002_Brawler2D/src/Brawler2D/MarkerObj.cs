using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// A named point of a level (a spawn point, a boss's waypoint, where a cutscene stands); unseen, it belongs to the
    /// zone it lies in, which finds it by name.
    /// </summary>
    public class MarkerObj : GameObj
    {
        public override CDGRect Bounds { get { return new CDGRect(0, 0, 1, 1); } }
        public override CDGRect AbsBounds { get { return new CDGRect(AbsX, AbsY, 1, 1); } }
        public override SpriteSystem2.Hitbox[] HitboxesArray { get { return null; } }
        public override int HitboxesCount { get { return 0; } }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
        }

        public override GameObj CreateClone()
        {
            MarkerObj clone = new MarkerObj();
            PopulateClone(clone);
            return clone;
        }
    }
}
