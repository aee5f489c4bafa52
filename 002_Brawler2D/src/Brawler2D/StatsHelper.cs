using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public static class StatsHelper
    {
        static readonly public string MAX_LEVEL = "MAX_0";
        static readonly public string MAX_MASTERY = "MAX_1";
        static readonly public string SUM_ENEMIES = "SUM_2";
        static readonly public string SUM_GOLD = "SUM_3";
        static readonly public string MAX_AIR_CRIT_COMBO = "MAX_4";
        static readonly public string SUM_REVIVES = "SUM_5";
        static readonly public string MAX_CRYSTALS = "MAX_6";
        static readonly public string MAX_PROGRESS = "MAX_7";

        static bool m_statsValid = false;
        static bool m_storeStats;
        static bool m_requestedStats = false;

        static Dictionary<string, float> m_PT_counter;
        static Dictionary<string, int> m_PT, m_levelStart, m_levelQuit, m_levelFail;

        static string[] m_languageCodes = { "EN", "FR", "DE", "RU", "ZH", "PT", "ES" };

        static StatsHelper()
        {

            m_PT_counter = new Dictionary<string, float>();
            m_PT = new Dictionary<string, int>();

            for ( int i = 0; i < 7; ++i )
            {
                m_PT_counter.Add("L_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LL_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LO_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LLL_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LLO_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LOO_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LLLL_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LLLO_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LLOO_" + m_languageCodes[i], 0);
                m_PT_counter.Add("LOOO_" + m_languageCodes[i], 0);

                m_PT.Add("L_" + m_languageCodes[i], 0);
                m_PT.Add("LL_" + m_languageCodes[i], 0);
                m_PT.Add("LO_" + m_languageCodes[i], 0);
                m_PT.Add("LLL_" + m_languageCodes[i], 0);
                m_PT.Add("LLO_" + m_languageCodes[i], 0);
                m_PT.Add("LOO_" + m_languageCodes[i], 0);
                m_PT.Add("LLLL_" + m_languageCodes[i], 0);
                m_PT.Add("LLLO_" + m_languageCodes[i], 0);
                m_PT.Add("LLOO_" + m_languageCodes[i], 0);
                m_PT.Add("LOOO_" + m_languageCodes[i], 0);
            }

            m_levelStart = new Dictionary<string, int>();
            m_levelStart.Add("W01", 0);
            m_levelStart.Add("W02", 0);
            m_levelStart.Add("W03", 0);
            m_levelStart.Add("W04", 0);
            m_levelStart.Add("W05", 0);
            m_levelStart.Add("W99", 0);

            m_levelQuit = new Dictionary<string, int>();
            m_levelQuit.Add("W01", 0);
            m_levelQuit.Add("W02", 0);
            m_levelQuit.Add("W03", 0);
            m_levelQuit.Add("W04", 0);
            m_levelQuit.Add("W05", 0);
            m_levelQuit.Add("W99", 0);

            m_levelFail = new Dictionary<string, int>();
            m_levelFail.Add("W01", 0);
            m_levelFail.Add("W02", 0);
            m_levelFail.Add("W03", 0);
            m_levelFail.Add("W04", 0);
            m_levelFail.Add("W05", 0);
            m_levelFail.Add("W99", 0);
        }

        /////////////////////////////////
        //// Interface
        /////////////////////////////////

        public static void OnUserStatsReceived( Steamworks.UserStatsReceived_t pCallback )
        {
            System.Console.WriteLine("OnUserStatsReceived: - " + pCallback.m_nGameID + " -- " + pCallback.m_eResult + ", current gameID: " + SteamManager.GameID );

            if ( (ulong)pCallback.m_nGameID == SteamManager.GameID )
            {
                if ( pCallback.m_eResult == Steamworks.EResult.k_EResultOK )
                {
                    bool success;
                    int value;

                    for (int i = 0; i < 7; ++i)
                    {
                        success = Steamworks.SteamUserStats.GetStat("PT_L_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["L_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LL_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LL_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LO_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LO_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LLL_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LLL_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LLO_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LLO_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LOO_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LOO_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LLLL_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LLLL_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LLLO_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LLLO_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LLOO_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LLOO_" + m_languageCodes[i]] = value;
                        success = Steamworks.SteamUserStats.GetStat("PT_LOOO_" + m_languageCodes[i], out value);
                        if (success == true)
                            m_PT["LOOO_" + m_languageCodes[i]] = value;
                    }

                    success = Steamworks.SteamUserStats.GetStat("W01_START", out value);
                    if (success == true)
                        m_levelStart["W01"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W02_START", out value);
                    if ( success == true )
                        m_levelStart["W02"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W03_START", out value);
                    if (success == true)
                        m_levelStart["W03"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W04_START", out value);
                    if (success == true)
                        m_levelStart["W04"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W05_START", out value);
                    if (success == true)
                        m_levelStart["W05"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W99_START", out value);
                    if (success == true)
                        m_levelStart["W99"] = value;

                    success = Steamworks.SteamUserStats.GetStat("W01_QUIT", out value);
                    if (success == true)
                        m_levelQuit["W01"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W02_QUIT", out value);
                    if (success == true)
                        m_levelQuit["W02"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W03_QUIT", out value);
                    if (success == true)
                        m_levelQuit["W03"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W04_QUIT", out value);
                    if (success == true)
                        m_levelQuit["W04"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W05_QUIT", out value);
                    if (success == true)
                        m_levelQuit["W05"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W99_QUIT", out value);
                    if (success == true)
                        m_levelQuit["W99"] = value;

                    success = Steamworks.SteamUserStats.GetStat("W01_FAIL", out value);
                    if (success == true)
                        m_levelFail["W01"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W02_FAIL", out value);
                    if (success == true)
                        m_levelFail["W02"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W03_FAIL", out value);
                    if (success == true)
                        m_levelFail["W03"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W04_FAIL", out value);
                    if (success == true)
                        m_levelFail["W04"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W05_FAIL", out value);
                    if (success == true)
                        m_levelFail["W05"] = value;
                    success = Steamworks.SteamUserStats.GetStat("W99_FAIL", out value);
                    if (success == true)
                        m_levelFail["W99"] = value;

                    m_statsValid = true;
                }
            }
        }

        public static void OnUserStatsStored( Steamworks.UserStatsStored_t pCallback )
        {
            System.Console.WriteLine("OnUserStatsStored: - " + pCallback.m_nGameID + " -- " + pCallback.m_eResult + ", current gameID: " + SteamManager.GameID);

            if ( (ulong)pCallback.m_nGameID == SteamManager.GameID )
            {
                if ( pCallback.m_eResult == Steamworks.EResult.k_EResultOK )
                {
                    // Superfluous - Which is great
                }
                else if ( pCallback.m_eResult == Steamworks.EResult.k_EResultInvalidParam )
                {
                    Console.WriteLine("StoreStats failed due to invalid parameter(s), reverting stats.");
                    m_statsValid = false;
                    OnUserStatsReceived(new Steamworks.UserStatsReceived_t() { m_eResult = Steamworks.EResult.k_EResultOK, m_nGameID = SteamManager.GameID });
                }
            }
        }

        public static void Update( float elapsedSeconds )
        {
            if ( !SteamManager.Initialized )
            {
                return;
            }

            if ( m_requestedStats == false )
            {
                bool success = Steamworks.SteamUserStats.RequestCurrentStats();
                m_requestedStats = success;
            }

            if ( !m_statsValid )
            {
                return;
            }

            if ( m_storeStats == true )
            {
                // Store Stats!
                for (int i = 0; i < 7; ++i)
                {
                    Steamworks.SteamUserStats.SetStat("PT_L_" + m_languageCodes[i], m_PT["L_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LL_" + m_languageCodes[i], m_PT["LL_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LO_" + m_languageCodes[i], m_PT["LO_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LLL_" + m_languageCodes[i], m_PT["LLL_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LLO_" + m_languageCodes[i], m_PT["LLO_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LOO_" + m_languageCodes[i], m_PT["LOO_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LLLL_" + m_languageCodes[i], m_PT["LLLL_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LLLO_" + m_languageCodes[i], m_PT["LLLO_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LLOO_" + m_languageCodes[i], m_PT["LLOO_" + m_languageCodes[i]]);
                    Steamworks.SteamUserStats.SetStat("PT_LOOO_" + m_languageCodes[i], m_PT["LOOO_" + m_languageCodes[i]]);
                }

                Steamworks.SteamUserStats.SetStat("W01_START", m_levelStart["W01"]);
                Steamworks.SteamUserStats.SetStat("W02_START", m_levelStart["W02"]);
                Steamworks.SteamUserStats.SetStat("W03_START", m_levelStart["W03"]);
                Steamworks.SteamUserStats.SetStat("W04_START", m_levelStart["W04"]);
                Steamworks.SteamUserStats.SetStat("W05_START", m_levelStart["W05"]);
                Steamworks.SteamUserStats.SetStat("W99_START", m_levelStart["W99"]);

                Steamworks.SteamUserStats.SetStat("W01_QUIT", m_levelQuit["W01"]);
                Steamworks.SteamUserStats.SetStat("W02_QUIT", m_levelQuit["W02"]);
                Steamworks.SteamUserStats.SetStat("W03_QUIT", m_levelQuit["W03"]);
                Steamworks.SteamUserStats.SetStat("W04_QUIT", m_levelQuit["W04"]);
                Steamworks.SteamUserStats.SetStat("W05_QUIT", m_levelQuit["W05"]);
                Steamworks.SteamUserStats.SetStat("W99_QUIT", m_levelQuit["W99"]);

                Steamworks.SteamUserStats.SetStat("W01_FAIL", m_levelFail["W01"]);
                Steamworks.SteamUserStats.SetStat("W02_FAIL", m_levelFail["W02"]);
                Steamworks.SteamUserStats.SetStat("W03_FAIL", m_levelFail["W03"]);
                Steamworks.SteamUserStats.SetStat("W04_FAIL", m_levelFail["W04"]);
                Steamworks.SteamUserStats.SetStat("W05_FAIL", m_levelFail["W05"]);
                Steamworks.SteamUserStats.SetStat("W99_FAIL", m_levelFail["W99"]);

                bool success = Steamworks.SteamUserStats.StoreStats();
                System.Console.WriteLine("StoreStats success: " + success);
                m_storeStats = !success;
            }
        }

        // Gather Stats!

        public static PlayerObj[] HeroPlayer()
        {
            for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = Net.pm.activePlayerArray[i];

                if (playerObj.IsLocal())
                    return new PlayerObj[] { playerObj };
            }
            return new PlayerObj[0];
        }

        public static void UpdateHeroStats()
        {
            foreach (PlayerObj hero in HeroPlayer())
            {
                int masteryLevel = 0;
                for (int i = 1; i < 65; ++i)
                {
                    masteryLevel += hero.GetCurrentMasteryLevel((EquipmentType)i);
                }

                uP2P.stat_imax(MAX_LEVEL, hero.GetTotalSkillLevel());
                uP2P.stat_imax(MAX_MASTERY, masteryLevel);
                uP2P.stat_fmax(MAX_PROGRESS, hero.GetStoryProgress() * 100);
                uP2P.stat_imax(MAX_CRYSTALS, hero.GetNumCrystalShards());
            }
        }

        public static void RevivedSomeone()
        {
            uP2P.stat_iadd(SUM_REVIVES, 1);
        }

        public static void GotGold( int amount )
        {
            uP2P.stat_iadd(SUM_GOLD, amount);
        }

        public static void KilledEnemy()
        {
            uP2P.stat_iadd(SUM_ENEMIES, 1);
        }

        public static void MaxAirCritCombo( int value )
        {
            uP2P.stat_imax(MAX_AIR_CRIT_COMBO, value);
        }

        public static void Flush()
        {
            if (!BlitNet.enabled)
                return;

            UpdateHeroStats();
            uP2P.stat_save();
        }

        ///////////////
        /// Play Time 
        ///////////////

        public static void UpdatePlaytimeStat(string squadConfig, float time)
        {
            if (!m_statsValid)
                return;

            string language = "_" + StatsHelper.m_languageCodes[(int)LocaleBuilder.languageType];

            m_PT_counter[squadConfig + language] += time;

            if (m_PT_counter[squadConfig + language] > 60)
            {
                ++m_PT[squadConfig + language];
                m_PT_counter[squadConfig + language] = 0;
                m_storeStats = true;

                System.Console.WriteLine("SquadConfig \"" + squadConfig + language + "\" logged 1 minute of play time, storing PT_" + squadConfig + language + " = " + m_PT[squadConfig + language]);
            }
        }

        public static void LevelStarted(string world)
        {
            if (!m_statsValid)
                return;

            ++m_levelStart[world];
            System.Console.WriteLine("Level start in world " + world + ", storing " + world + "_START = " + m_levelStart[world]);

            m_storeStats = true;
        }

        public static void CheckLevelQuit( ArenaScreen arenaScreen )
        {
            if ( arenaScreen == null )
                return;

            if ( arenaScreen.stageOver == false && BlitNet.Lobby.IsMaster == true )
            {
                string stageName = arenaScreen.stageName;

                if ( stageName.Contains( "Level_W01" ) )
                {
                    LevelQuit("W01");
                }
                else if ( stageName.Contains( "Level_W02" ) )
                {
                    LevelQuit("W02");
                }
                else if ( stageName.Contains( "Level_W03" ) )
                {
                    LevelQuit("W03");
                }
                else if ( stageName.Contains( "Level_W04" ) )
                {
                    LevelQuit("W04");
                }
                else if ( stageName.Contains( "Level_W05" ) )
                {
                    LevelQuit("W05");
                }
                else if ( stageName.Contains( "Level_W99" ) )
                {
                    LevelQuit("W99");
                }
            }
        }

        private static void LevelQuit( string world )
        {
            if (!m_statsValid)
                return;

            ++m_levelQuit[world];
            System.Console.WriteLine("Level quit in world " + world + ", storing " + world + "_QUIT = " + m_levelQuit[world]);

            m_storeStats = true;
        }

        public static void LevelFailed(string world)
        {
            if (!m_statsValid)
                return;

            ++m_levelFail[world];
            System.Console.WriteLine("Level fail in world " + world + ", storing " + world + "_FAIL = " + m_levelFail[world]);

            m_storeStats = true;
        }

    }
}
