/*
 * A night-time arena level with the world-one main song that flags its cutout sprite during
 * initialization.
 */
using JalmeVik;

namespace Brawler2D
{
    class Level_W01_04 : ArenaScreen
    {
        public Level_W01_04(GameController game) : base(game)
        {
            timeOfDay = TimeOfDay.Night;

            m_defaultSongType = SongType.World1_Main;

            disableForceDrawLayerObjs = true;
        }

        public override void Initialize()
        {
            // Mark cutout as a pixel sprite so it updates.
            BrawlerSpriteObj cutout = GetObjByName("Cutout") as BrawlerSpriteObj;
            // The level must contain a BrawlerSpriteObj named "Cutout"; otherwise the as-cast
            // yields null and this line throws.
            cutout.isPixelSprite = true;

            // The flag is set before base initialization runs.
            base.Initialize();
        }
    }
}
