/*
 * Static switches for trailer capture, each flipped by its own Toggle method and read through
 * getters that return false whenever GlobalEV.CREATE_RETAIL_VERSION is true. The player, enemy and
 * magenta toggles also apply the change at once by setting hasShadow on active players' classes or
 * on enemies. The UI, input icon and debug toggles only flip their flag for other code to read.
 */
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    // Holds onto all the event variables for toggling the trailer-specific visual cheats.
    internal class TrailerEV
    {
        private static bool m_hidePlayers;
        private static bool m_hideEnemies;
        private static bool m_magentaBG;
        private static bool m_hideGameUI;
        private static bool m_hideInputIcons;
        private static bool m_displayDebug;

        /// <summary>
        /// The private flag keeps its toggled value even in a retail build; only the getter masks
        /// it, so retail code paths always see false.
        /// </summary>
        public static bool hidePlayers { get { return GlobalEV.CREATE_RETAIL_VERSION == false && m_hidePlayers == true; } }
        public static bool hideEnemies { get { return GlobalEV.CREATE_RETAIL_VERSION == false && m_hideEnemies == true; } }
        public static bool displayMagentaBG { get { return GlobalEV.CREATE_RETAIL_VERSION == false && m_magentaBG == true; } }
        public static bool hideGameUI { get { return GlobalEV.CREATE_RETAIL_VERSION == false && m_hideGameUI == true; } }
        public static bool hideInputIcons { get { return GlobalEV.CREATE_RETAIL_VERSION == false && m_hideInputIcons == true; } }
        public static bool displayDebug { get { return GlobalEV.CREATE_RETAIL_VERSION == false && m_displayDebug == true; } }

        # region Event Functions
        public static void TogglePlayerVisibility(GameController game)
        {
            m_hidePlayers = !m_hidePlayers;

            PlayerManager playerManager = game.PlayerManager;
            int playerCount = playerManager.activePlayerArray_count;
            // Only the first activePlayerArray_count entries are visited, so players added later
            // are not updated until the next toggle.
            for (int i = 0; i < playerCount; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                // The loop bound of 5 means class types 1 through 4 are set; hiding is expressed
                // by clearing hasShadow.
                for (int j = 1; j < 5; j++) // Starts j at 1 because classType None is not hidden.
                {
                    player.GetClass((ClassType)j).hasShadow = !m_hidePlayers;
                }
            }
        }
        public static void ToggleEnemyVisibility(GameController game)
        {
            m_hideEnemies = !m_hideEnemies;

            EnemyManager enemyManager = game.EnemyManager;
            int enemyCount = enemyManager.enemyArray_count;
            // Computed once outside the loop because every enemy receives the same value.
            bool setVisible = !m_hideEnemies;
            for (int i = 0; i < enemyCount; i++)
            {
                enemyManager.enemyArray[i].hasShadow = setVisible;
            }
        }
        public static void ToggleMagentaBG(GameController game)
        {
            m_magentaBG = !m_magentaBG;

            // Turning magenta on clears hasShadow on all players, but turning it off restores it
            // only if players are not separately hidden. For example, with m_hidePlayers true,
            // switching magenta off leaves players hidden.
            if (m_magentaBG == true || (m_magentaBG == false && hidePlayers == false))
            {
                PlayerManager playerManager = game.PlayerManager;
                int playerCount = playerManager.activePlayerArray_count;
                for (int i = 0; i < playerCount; i++)
                {
                    PlayerObj player = playerManager.activePlayerArray[i];
                    for (int j = 1; j < 5; j++) // Starts j at 1 because classType None is not hidden.
                    {
                        player.GetClass((ClassType)j).hasShadow = !m_magentaBG;
                    }
                }
            }
            // Same rule as for players, so an active enemy-hide toggle survives the magenta
            // background being switched off.
            if (m_magentaBG == true || (m_magentaBG == false && hideEnemies == false))
            {
                EnemyManager enemyManager = game.EnemyManager;
                int enemyCount = enemyManager.enemyArray_count;
                bool setVisible = !m_magentaBG;
                for (int i = 0; i < enemyCount; i++)
                {
                    enemyManager.enemyArray[i].hasShadow = setVisible;
                }
            }
        }
        /// <summary>
        /// Unlike the visibility toggles, this only flips the flag; the effect appears wherever
        /// hideGameUI is next read.
        /// </summary>
        public static void ToggleGameUI()
        {
            m_hideGameUI = !m_hideGameUI;
        }
        public static void ToggleInputIcons()
        {
            m_hideInputIcons = !m_hideInputIcons;
        }
        public static void ToggleDebugUI()
        {
            m_displayDebug = !m_displayDebug;
        }
        # endregion
    }
}
