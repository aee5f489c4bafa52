/*
 * Reuses CreditsScreen unchanged, apart from registering under the SpecialCredits screen type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class SpecialCreditsScreen : CreditsScreen
    {
        public SpecialCreditsScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.SpecialCredits;
        }
    }
}
