/*
 * Night arena with checkpoints disabled and World2_Map as its default song; isInterlude is left at
 * its base value.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class Level_W02_Interlude_01 : ArenaScreen
    {
        public Level_W02_Interlude_01(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.World2_Map;
            disableCheckpoints = true;
        }
    }
}
