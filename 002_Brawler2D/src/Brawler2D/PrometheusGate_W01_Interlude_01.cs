/*
 * Sets up an interlude arena screen with checkpoints switched off.
 */
using JalmeVik;

namespace Brawler2D
{
    class PrometheusGate_W01_Interlude_01 : ArenaScreen
    {
        public PrometheusGate_W01_Interlude_01(GameController game) : base(game)
        {
            isInterlude = true;
            disableCheckpoints = true;
        }
    }
}
