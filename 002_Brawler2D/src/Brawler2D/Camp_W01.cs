/*
 * Sets up the world-one base camp screen: it chooses the camp song, then picks the generic
 * warmonger hint dialogue after base content loads.
 */
using System.Collections.Generic;
using JalmeVik;
using cs.Blit;

namespace Brawler2D
{
    class Camp_W01 : Camp_Base
    {
        public Camp_W01(GameController game) : base(game)
        {
            m_defaultSongType = SongType.World1_BaseCamp;
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }

            // This runs only after the base loader has been fully enumerated, so callers must
            // drain the enumerator for the dialogue to be set.
            m_warmongerGenericDialogue = new Dialogue_HintAllCampsNoClue_01();
        }
    }
}
