/*
 * Desert stage set at sunrise with checkpoints off; on exit, if the host player has it marked
 * Beaten, every active player gets W03_PromNote_04 at level 0 before the base exit runs.
 */
namespace Brawler2D
{
    internal class Level_W03_Special_02 : DesertArenaScreen
    {
        public Level_W03_Special_02(GameController game)
            : base(game)
        {
            this.timeOfDay = TimeOfDay.Sunrise;
            m_defaultSongType = SongType.WorldNexus1_Map;
            this.disableCheckpoints = true;
        }

        public override void OnExit()
        {
            PlayerObj player = this.Game.PlayerManager.hostPlayer;
            // Without a host player, no note is granted.
            if (player != null)
            {
                if (player.GetStageState(this.stageName) == StageState.Beaten)
                {
                    for (int i = 0; i < player.game.PlayerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj p = player.game.PlayerManager.activePlayerArray[i];
                        p.SetSkillLevel(SkillType.W03_PromNote_04, 0);
                    }
                }
            }

            base.OnExit();
        }
    }
}
