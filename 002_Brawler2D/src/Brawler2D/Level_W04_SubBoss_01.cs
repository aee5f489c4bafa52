/*
 * Sets the Flex_Challenge default song for this Stygian sub-boss arena screen.
 */
namespace Brawler2D
{
    internal class Level_W04_SubBoss_01 : StygianArenaScreen
    {
        public Level_W04_SubBoss_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Flex_Challenge;
        }
    }
}
