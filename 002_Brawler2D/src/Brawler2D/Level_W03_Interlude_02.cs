/*
 * Interlude desert stage, with checkpoints off, whose exit result depends on the host player's
 * level in the skill of the stage's monolith. Initialize records the skill type of the first
 * Monolith_1 enemy. OnExit checks that skill's level and, for all players, sets the stage to
 * Unlocked (removing its stage animation state) or to Beaten. If the host then has the stage
 * Beaten, every active player gets W03_PromNote_02 at level 0.
 */
namespace Brawler2D
{
    internal class Level_W03_Interlude_02 : DesertArenaScreen
    {
        private SkillType m_monolithType;

        public Level_W03_Interlude_02(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Flex_Weirdstrings;
            this.isInterlude = true;
            this.disableCheckpoints = true;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Takes the first monolith found; if there is none, m_monolithType keeps the enum's
            // default value.
            for (int i = 0; i < this.Game.EnemyManager.enemyArray_count; i++)
            {
                EnemyObj enemy = this.Game.EnemyManager.enemyArray[i];
                Monolith_1 monolith = enemy as Monolith_1;
                if (monolith != null)
                {
                    m_monolithType = monolith.monolithSkillType;
                    break;
                }
            }
        }

        public override void OnExit()
        {
            PlayerObj player = this.Game.PlayerManager.hostPlayer;
            string className = this.ToString().Replace("Brawler2D.", "");
            if (player != null)
            {
                // A level at or below −1 leaves the stage Unlocked; any higher level marks it
                // Beaten.
                if (player.GetSkillLevel(m_monolithType) <= -1)
                {
                    this.Game.PlayerManager.SetAllPlayerStageState(className, StageState.Unlocked, true, true, false);
                    this.Game.ScreenManager.RemoveStageAnimationState(className);
                }
                else
                {
                    this.Game.PlayerManager.SetAllPlayerStageState(className, StageState.Beaten, false, true, true);
                }

                if (player.GetStageState(this.stageName) == StageState.Beaten)
                {
                    for (int i = 0; i < player.game.PlayerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj p = player.game.PlayerManager.activePlayerArray[i];
                        p.SetSkillLevel(SkillType.W03_PromNote_02, 0);
                    }
                }
            }

            base.OnExit();
        }
    }
}
