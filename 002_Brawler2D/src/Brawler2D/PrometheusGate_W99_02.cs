/*
 * Configures the gate screen with its symbol answer, crystal shard skill and achievement, with no
 * default song and no checkpoints.
 */
using JalmeVik;

namespace Brawler2D
{
    class PrometheusGate_W99_02: PromGateScreen
    {
        public PrometheusGate_W99_02(GameController game) : base(game)
        {
            m_symbolAnswer = "GTCAACTG";
            m_defaultSongType = SongType.None;
            m_shardSkillType = SkillType.CrystalShard_W02_02;
            m_achievementType = AchievementType.COMPUTER_META_W2;
            disableCheckpoints = true;
        }
    }
}
