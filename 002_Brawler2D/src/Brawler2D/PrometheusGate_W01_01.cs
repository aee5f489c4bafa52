/*
 * Sets up a gate screen with a fixed symbol answer, shard skill, no default song and checkpoints
 * disabled.
 */
namespace Brawler2D
{
	internal class PrometheusGate_W01_01 : PromGateScreen
	{
		public PrometheusGate_W01_01(GameController game) : base(game)
		{
			m_symbolAnswer = "AGCTGCTA";
			this.m_defaultSongType = SongType.None;
			m_shardSkillType = SkillType.CrystalShard_W01_01;
			disableCheckpoints = true;
		}
	}
}
