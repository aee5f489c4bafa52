/*
 * Night-time arena level with a world-three map song that adds no loading steps of its own.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class Level_W99_PrometheusTest : ArenaScreen
    {
        public Level_W99_PrometheusTest(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            this.m_defaultSongType = SongType.World3_Map;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Drains the base loader so each of its steps still runs, yielding null in place of
            // every value it returns.
            foreach (object o in base.LoadContent())
                yield return null;
        }
    }
}
