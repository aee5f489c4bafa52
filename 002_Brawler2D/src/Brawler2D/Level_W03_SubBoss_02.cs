/*
 * Desert arena stage that differs from the base only by setting no default song.
 */
namespace Brawler2D
{
    internal class Level_W03_SubBoss_02 : DesertArenaScreen
    {
        public Level_W03_SubBoss_02(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.None;
        }
    }
}
