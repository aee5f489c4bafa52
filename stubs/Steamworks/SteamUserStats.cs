// Stand-in for Steamworks.NET's SteamUserStats: the user's stats and achievements, kept in memory for the run.
// Like Steam, every call fails before SteamAPI.Init; requesting and storing post their results for RunCallbacks.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static Dictionary<string, int> s_statDict = new Dictionary<string, int>();
        private static HashSet<string> s_achievedSet = new HashSet<string>();
        private static List<string> s_unstoredAchievementList = new List<string>();

        private static ulong GameID
        {
            get { return new CGameID(SteamUtils.GetAppID()).m_GameID; }
        }

        public static bool RequestCurrentStats()
        {
            if (!SteamAPI.IsInitialized)
                return false;

            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = GameID, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool GetStat(string name, out int data)
        {
            s_statDict.TryGetValue(name, out data);
            return SteamAPI.IsInitialized;
        }

        public static bool SetStat(string name, int data)
        {
            if (!SteamAPI.IsInitialized)
                return false;

            s_statDict[name] = data;
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = s_achievedSet.Contains(name);
            return SteamAPI.IsInitialized;
        }

        public static bool SetAchievement(string name)
        {
            if (!SteamAPI.IsInitialized)
                return false;

            if (s_achievedSet.Add(name))
                s_unstoredAchievementList.Add(name);
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamAPI.IsInitialized)
                return false;

            SteamAPI.Post(new UserStatsStored_t { m_nGameID = GameID, m_eResult = EResult.k_EResultOK });
            foreach (string name in s_unstoredAchievementList)
                SteamAPI.Post(new UserAchievementStored_t { m_nGameID = GameID, m_rgchAchievementName = name });
            s_unstoredAchievementList.Clear();
            return true;
        }
    }
}
