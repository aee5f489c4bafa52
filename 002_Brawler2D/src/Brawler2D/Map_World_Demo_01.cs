/*
 * A demo world map screen with its own enemy spawn limits, starting enemy level and map song.
 */
using JalmeVik;

namespace Brawler2D
{
    class Map_World_Demo_01 : MapScreen
    {
        public Map_World_Demo_01(GameController game) : base(game)
        {
            // Four spawn-limit values rising from 3.5 to 4.5, with enemies starting at level 0.
            m_enemySpawnLimit = new float[] { 3.5f, 4f, 4f, 4.5f };
            m_enemyStartLevel = 0;

            m_defaultSongType = SongType.World1_Map;
        }
    }
}
