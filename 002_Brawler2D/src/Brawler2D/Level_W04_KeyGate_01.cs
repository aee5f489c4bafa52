/*
 * A Stygian arena with the Flex_Subboss song and end zoom off, whose CheckForAct picks the next
 * stage from the host player's act4Seen flag.
 */
namespace Brawler2D
{
    internal class Level_W04_KeyGate_01 : StygianArenaScreen
    {
        public Level_W04_KeyGate_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Flex_Subboss;
            disableEndZoom = true;
        }

        public void CheckForAct()
        {
            PlayerObj host = Game.PlayerManager.hostPlayer;
            // A missing host player goes to Camp, as does one who has already seen act 4.
            if (host != null && !host.act4Seen)
            {
                host.loadLevelFromAct = true;
                stageToLoad = "Cutscene_Act4";
            }
            else
                stageToLoad = "Camp";
        }
    }
}
