// Stand-in for Steamworks.NET's SteamAPI. The Steam client is absent, so this stand-in plays its part for the run:
// Init succeeds (the licence is BlitNet.DRM's business, not Steam's), stats and achievements live in memory, and the
// results that Steam posts (stats received, stats stored, achievement stored) wait for RunCallbacks, as with Steam.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        private static bool s_initialized;
        private static Queue<Action> s_pendingCallbacks = new Queue<Action>();

        internal static bool IsInitialized
        {
            get { return s_initialized; }
        }

        public static bool Init()
        {
            s_initialized = true;
            return true;
        }

        public static void Shutdown()
        {
            s_initialized = false;
            s_pendingCallbacks.Clear();
        }

        public static void RunCallbacks()
        {
            while (s_pendingCallbacks.Count > 0)
                s_pendingCallbacks.Dequeue()();
        }

        /// <summary>Queues a result for the callbacks registered for its type, which RunCallbacks calls.</summary>
        internal static void Post<T>(T result)
        {
            s_pendingCallbacks.Enqueue(() => Callback<T>.Dispatch(result));
        }
    }
}
