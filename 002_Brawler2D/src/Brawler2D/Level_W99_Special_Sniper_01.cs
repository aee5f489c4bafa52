/*
 * Sets up a challenge arena level that plays the Flex_Subboss song and gives no mastery points.
 */
using Microsoft.Xna.Framework;

namespace Brawler2D
{
	class Level_W99_Special_Sniper_01 : ChallengeArenaScreen
	{
		public Level_W99_Special_Sniper_01(GameController game)
			: base(game)
		{
			m_defaultSongType = SongType.Flex_Subboss;
			givesMasteryPoints = false;
		}
	}
}
