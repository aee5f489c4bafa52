/*
 * Camp scene that picks its default song in the constructor and, once the base camp content has
 * loaded, gives the warmonger a generic hint dialogue.
 */
using static BlitNet;
using System.Collections.Generic;

namespace Brawler2D
{
    class Camp_W99 : Camp_Base
    {
        public Camp_W99(GameController game)
            : base(game)
        {
            m_defaultSongType = Brawler2D.SongType.World6_BaseCamp;
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (var load in base.LoadContent())
            {
                // Yields null once per base loading step, discarding the base's yielded value.
                yield return null;
            }

            // Runs only after every base step is done.
            m_warmongerGenericDialogue = new Dialogue_HintAllCampsNoClue_01();
        }
    }
}
