/*
 * Night interlude arena with checkpoints off and SongType.None as its default song; OnEnter passes
 * that song to PlayMusic after the base entry logic runs.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class Level_W01_Interlude_01 : ArenaScreen
    {
        public Level_W01_Interlude_01(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            isInterlude = true;
            m_defaultSongType = SongType.None;
            disableCheckpoints = true;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            PlayMusic(m_defaultSongType);
        }
    }
}
