using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Brawler2D;
using Xunit;

namespace Tests.Brawler
{
    // The game behind the licence gate, one for all the game's tests (the "Game" collection): Program.Main sets up the
    // retail start and stops at the gate; then GameController is constructed as Main constructs it once the licence
    // allows, and run a frame at a time until its data is loaded (Game.Run would delete the GL contexts of the games
    // that other tests disposed, which crashes). Config and saves go to a temporary HOME.
    public class GameBoot : IDisposable
    {
        public const int MaxFrames = 50000;

        public GameController Game;
        public string Home;
        private string m_storedHome;

        public GameBoot()
        {
            m_storedHome = Environment.GetEnvironmentVariable("HOME");
            Home = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("HOME", Home);

            typeof(GameController).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            // The test command keeps Mesa's software renderer on the calling thread (LP_NUM_THREADS=0), as its worker
            // threads can deadlock the close of a game's display; this game, which runs many frames, draws with a worker
            // a core (the renderer reads the variable when the window's display opens).
            string threads = Environment.GetEnvironmentVariable("LP_NUM_THREADS");
            setenv("LP_NUM_THREADS", Environment.ProcessorCount.ToString(), 1);
            Game = new GameController(new string[0]);
            // Each frame is one step of the game's clock of 1/30 s, its longest (MinimumFPS), however fast the renderer
            // draws: the clock waits for a quicker frame and drops the time of a slower one.
            Game.IsFixedTimeStep = true;
            Game.TargetElapsedTime = TimeSpan.FromSeconds(1 / 30.0);
            Game.MaxElapsedTime = Game.TargetElapsedTime;
            RunUntil(() => Game.gameLoaded);
            if (threads == null)
                unsetenv("LP_NUM_THREADS");
            else
                setenv("LP_NUM_THREADS", threads, 1);
        }

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        // The renderer's workers are left with nothing in flight when the display closes (a frame still being drawn then
        // deadlocks them).
        [DllImport("libGL.so.1")]
        private static extern void glFinish();

        public void RunUntil(Func<bool> condition, int maxFrames = MaxFrames)
        {
            for (int frame = 0; !condition(); frame++)
            {
                if (frame >= maxFrames)
                    throw new TimeoutException("not reached within " + maxFrames + " frames");
                Game.RunOneFrame();
            }
        }

        // To the title screen: the boot's last screen, where a test that left the game in a level (or on the loading
        // screen of a level that failed to load) goes back to. A load that threw never finishes: its coroutine is gone,
        // the screen manager stays loading and only defers the title, so the test lets that load go first.
        public void ToTitle()
        {
            if (Game.ScreenManager.IsLoading())
            {
                try { Game.RunOneFrame(); } // drops a coroutine that threw, or throws again for the previous test's load
                catch (Exception) { }
            }
            var loads = (System.Collections.ICollection)typeof(LoadingScreen).GetField("currentLoadingCoroutines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (Game.ScreenManager.IsLoading() && loads.Count == 0 && Game.ScreenManager.CurrentScreen is LoadingScreen loading
                && !(bool)typeof(LoadingScreen).GetField("m_loadingComplete", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loading))
                typeof(BrawlerScreenManager).GetField("m_screenIsLoading", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game.ScreenManager, false);
            if (Game.ScreenManager.CurrentScreenType != ScreenType.Title)
                Game.ScreenManager.LoadScreen(ScreenType.Title);
            RunUntil(() => Game.ScreenManager.CurrentScreenType == ScreenType.Title, 5000);
        }

        public void Dispose()
        {
            glFinish();
            Game.Dispose();
            GameController.g_game = null;
            BlitNet.enabled = false; // the title screen turns networking on; a new game starts with it off
            Environment.SetEnvironmentVariable("HOME", m_storedHome);
            Directory.Delete(Home, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameBoot>
    {
    }
}
