/*
 * Night arena level that, besides the base arena content, loads two video players and exposes them
 * read-only for other code to play. Loading is stepwise: the base loader runs first, then each
 * video loads with a yield after it. Disposal releases the players before the base screen is
 * disposed.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;
using System.IO;
using System.Collections.Generic;
using cs.Blit;

namespace Brawler2D
{
    class Level_W01_02 : ArenaScreen
    {
        VideoPlayer m_interruptsVideo;
        public VideoPlayer interruptsVideo
        {
            get { return m_interruptsVideo; }
        }

        VideoPlayer m_comboVideo;
        public VideoPlayer comboVideo
        {
            get { return m_comboVideo; }
        }

        public Level_W01_02(GameController game)
            : base(game)
        {
            RNG.get(783).RandomInt(0, 1);

            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.Night_A;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Yields once per base step so the caller can spread loading over frames; the videos
            // load only after all base content is done.
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }

            m_interruptsVideo = LoadVideo(Path.Combine("Video", "Interrupts"));
            yield return null;

            m_comboVideo = LoadVideo(Path.Combine("Video", "Combos"));
            yield return null;
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // The players are disposed only when DirectShow video is enabled; otherwise the
                // references are just dropped.
                if (GlobalEV.USE_DIRECTSHOW_VIDEO == true)
                {
                    m_interruptsVideo.Dispose();
                    m_comboVideo.Dispose();
                }

                m_interruptsVideo = null;
                m_comboVideo = null;


                base.Dispose();
            }
        }
    }
}
