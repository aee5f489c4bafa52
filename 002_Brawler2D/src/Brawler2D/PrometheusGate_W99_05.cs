/*
 * Configures the gate screen with its symbol answer, crystal shard skill and achievement, with no
 * default song and no checkpoints.
 */
using JalmeVik;

namespace Brawler2D
{
    class PrometheusGate_W99_05: PromGateScreen
    {
        public PrometheusGate_W99_05(GameController game) : base(game)
        {
            m_symbolAnswer = "GTGAACTA";
            m_defaultSongType = SongType.None;
            m_shardSkillType = SkillType.CrystalShard_W05_02;
            m_achievementType = AchievementType.COMPUTER_META_W5;
            disableCheckpoints = true;
        }
    }
}
