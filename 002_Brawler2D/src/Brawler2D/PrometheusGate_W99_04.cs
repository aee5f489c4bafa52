/*
 * Configures the gate screen with its symbol answer, crystal shard skill and achievement, with no
 * default song and no checkpoints.
 */
using JalmeVik;

namespace Brawler2D
{
    class PrometheusGate_W99_04: PromGateScreen
    {
        public PrometheusGate_W99_04(GameController game) : base(game)
        {
            m_symbolAnswer = "TCTAAGTC";
            m_defaultSongType = SongType.None;
            m_shardSkillType = SkillType.CrystalShard_W04_02;
            m_achievementType = AchievementType.COMPUTER_META_W4;
            disableCheckpoints = true;
        }
    }
}
