/*
 * Lazily creates a single SteamManager the first time Instance, Initialized or GameID is read. Its
 * constructor runs the Steamworks setup: the version checks (which only log), SteamAPI.Init,
 * reading the app id, and registering the stats and achievement callbacks handled by StatsHelper
 * and AchievementHelper. Update pumps SteamAPI.RunCallbacks, which is what makes those handlers
 * fire, but only when initialization succeeded. Because Update reads Initialized, the first Update
 * call is itself enough to bring Steam up.
 */
using System;
using Steamworks;

namespace Brawler2D
{
    public class SteamManager
    {
        static SteamManager instance = null;
        public static SteamManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new SteamManager();
                return instance;
            }
        }

        bool initialized = false;
		/// <summary>
		/// Reading this goes through Instance, so the first read constructs the manager and
		/// attempts Steam initialization.
		/// </summary>
		public static bool Initialized
		{
			get { return SteamManager.Instance.initialized; }
		}

        CGameID gameID;
        public static ulong GameID
        {
            get
            {
                // If initialization failed, gameID was never assigned, so this returns the default
                // CGameID value.
                return SteamManager.Instance.gameID.m_GameID;
            }
        }

        /// <summary>
        /// The handles are kept in fields so the registrations stay reachable for the manager's
        /// lifetime.
        /// </summary>
        Callback<UserStatsReceived_t> OnUserStatsReceivedCallback;
        Callback<UserStatsStored_t> OnUserStatsStoredCallback;

        Callback<UserAchievementStored_t> OnUserAchievementStoredCallback;

        private SteamManager()
        {
            Initialize();
        }

        void Initialize()
        {
            // Neither check stops setup; a failure is only logged, and Init is attempted
            // regardless.
            if (!Packsize.Test())
            {
                Console.WriteLine("Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.");
            }

            if (!DllCheck.Test())
            {
                Console.WriteLine("DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.");
            }

            initialized = SteamAPI.Init();
            if (!initialized)
            {
                Console.WriteLine("SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.");
                // On failure the method returns before gameID and the callbacks are set, leaving
                // Update as a no-op.
                SteamAPI.Shutdown();
                return;
            }

            gameID = new CGameID(SteamUtils.GetAppID());

            OnUserStatsReceivedCallback = Callback<UserStatsReceived_t>.Create(StatsHelper.OnUserStatsReceived);
            OnUserStatsStoredCallback = Callback<UserStatsStored_t>.Create(StatsHelper.OnUserStatsStored);
            OnUserAchievementStoredCallback = Callback<UserAchievementStored_t>.Create(AchievementHelper.OnUserAchievementStored);
        }

        public static void Update(float elapsedSeconds)
        {
            if (!SteamManager.Initialized)
                return;

            // Dispatches pending Steam callbacks on the calling thread, which invokes the
            // StatsHelper and AchievementHelper handlers registered in Initialize.
            SteamAPI.RunCallbacks();
        }
    }
}
