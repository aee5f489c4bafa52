/*
 * Configures the gate screen with its symbol answer, crystal shard skill and achievement, with no
 * default song and no checkpoints, then marks five named objects as pixel sprites.
 */
using JalmeVik;

namespace Brawler2D
{
    class PrometheusGate_W99_06: PromGateScreen
    {
        public PrometheusGate_W99_06(GameController game) : base(game)
        {
            m_symbolAnswer = "ACGTGCAT";
            m_defaultSongType = SongType.None;
            m_shardSkillType = SkillType.CrystalShard_W99_01;
            m_achievementType = AchievementType.COMPUTER_META_W99;
            disableCheckpoints = true;
        }

        /// <summary>
        /// Runs after base.Initialize so the named objects can be looked up. Each name must resolve
        /// to a BrawlerContainerObj, because the result of the as cast is used without a check.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            (GetObjByName("Triss") as BrawlerContainerObj).isPixelSprite = true;
            (GetObjByName("Alex") as BrawlerContainerObj).isPixelSprite = true;
            (GetObjByName("Erin") as BrawlerContainerObj).isPixelSprite = true;
            (GetObjByName("Meg") as BrawlerContainerObj).isPixelSprite = true;
            (GetObjByName("GoCat") as BrawlerContainerObj).isPixelSprite = true;
        }
    }
}
