/*
 * Sub-boss arena with no default song that shows a localized stage name instead of the real one.
 */
using JalmeVik;
using Microsoft.Xna.Framework.Audio;
using SpriteSystem2;

namespace Brawler2D
{
    class Level_W02_SubBoss_01 : ArenaScreen
    {
        public Level_W02_SubBoss_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.None;
        }

        public override void OnEnter()
        {
            // Set before base.OnEnter, so the replacement name is already in place when the base
            // entry logic runs.
            Game.ScreenManager.stageFakeName = "LOC_ID_LEVEL_NAME_W02_SubBoss_01";

            base.OnEnter();
        }
    }
}
