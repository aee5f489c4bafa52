/*
 * Configures a map screen that takes all loading, drawing and disposal from MapScreen, and sets
 * only its own enemy spawn limits and default song.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Brawler2D
{
    class Map_W05_PromGate_01 : MapScreen
    {
        //--------------------------------------------------------------
        #region Public Constructors and Finalizers
        //--------------------------------------------------------------

        public Map_W05_PromGate_01(GameController game)
            : base(game)
        {
            m_enemySpawnLimit = new float[] { 4, 5, 6, 7 };

            m_defaultSongType = SongType.CharSelect;
        }
        #endregion
    }
}
