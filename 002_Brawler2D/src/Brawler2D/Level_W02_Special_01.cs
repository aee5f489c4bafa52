/*
 * An arena level with no default song and forest night ambience that gives every collision hull
 * one shared collision ID.
 */
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class Level_W02_Special_01 : ArenaScreen
    {
        public Level_W02_Special_01(GameController game) : base(game)
        {
            m_defaultSongType = SongType.None;
            m_ambienceEventName = "event:/SFX/Environments/Forest/sfx_env_forest_night";

            disableForceDrawLayerObjs = true;
        }

        public override void Initialize()
        {
            // Each hull in the global list gets collision ID 1 before base initialization runs.
            foreach (BrawlerCollHullObj hullObj in m_globalHullList)
            {
                hullObj.CollisionID = 1;
            }

            base.Initialize();
        }

        /// <summary>
        /// Forwards the song type unchanged to the base implementation.
        /// </summary>
        public override void PlayMusic(SongType songType)
        {
            base.PlayMusic(songType);
        }
    }
}
