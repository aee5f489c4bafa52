/*
 * Configures the gate screen with its symbol answer, crystal shard skill and achievement, with no
 * default song, no mastery points and no checkpoints.
 */
using JalmeVik;

namespace Brawler2D
{
    class PrometheusGate_W99_01: PromGateScreen
    {
        public PrometheusGate_W99_01(GameController game) : base(game)
        {
            m_symbolAnswer = "ATGACGAG";
            m_defaultSongType = SongType.None;
            m_shardSkillType = SkillType.CrystalShard_W01_02;
            givesMasteryPoints = false;
            m_achievementType = AchievementType.COMPUTER_META_W1;
            disableCheckpoints = true;
        }
    }
}
