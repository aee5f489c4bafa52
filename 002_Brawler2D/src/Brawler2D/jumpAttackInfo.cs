/*
 * Groups a position, heading, fake Y acceleration, jump distance and speed into one struct, filled
 * positionally by its constructor.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;

namespace Brawler2D
{
    public struct jumpAttackInfo
    {
        public Vector2 OriginalPosition;
        public Vector2 OriginalHeading;
        public float OriginalFakeAccelerationY;
        public float OriginalJumpDistance;
        public float OriginalCurrentSpeed;

        /// <summary>
        /// Being a struct, each assignment or argument pass copies all five fields, so changing a
        /// copy leaves the others untouched.
        /// </summary>
        public jumpAttackInfo(Vector2 pos, Vector2 heading, float fakeY, float dist, float speed)
        {
            OriginalPosition = pos;
            OriginalHeading = heading;
            OriginalFakeAccelerationY = fakeY;
            OriginalJumpDistance = dist;
            OriginalCurrentSpeed = speed;
        }
    }
}
