/*
 * Sets up a challenge arena whose default song is the sub-boss flex track and which gives no
 * mastery points.
 */
using InputSystem2;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class Level_W99_Special_Tank_01 : ChallengeArenaScreen
    {
        public Level_W99_Special_Tank_01(GameController game) : base(game)
        {
            m_defaultSongType = SongType.Flex_Subboss;
            givesMasteryPoints = false;
        }
    }
}
