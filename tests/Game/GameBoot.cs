using System;
using System.IO;
using Brawler2D;

namespace Tests.Brawler
{
    // The game behind the licence gate, as a class fixture: Program.Main sets up the retail start and stops at the gate;
    // then GameController is constructed as Main constructs it once the licence allows, and run a frame at a time until
    // its data is loaded (Game.Run would delete the GL contexts of the games that earlier tests disposed, which crashes).
    // Config and saves go to a temporary HOME.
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
            Game = new GameController(new string[0]);
            RunUntil(() => Game.gameLoaded);
        }

        public void RunUntil(Func<bool> condition)
        {
            for (int frame = 0; !condition(); frame++)
            {
                if (frame >= MaxFrames)
                    throw new TimeoutException("not reached within " + MaxFrames + " frames");
                Game.RunOneFrame();
            }
        }

        public void Dispose()
        {
            Game.Dispose();
            GameController.g_game = null;
            BlitNet.enabled = false; // the title screen turns networking on; a new game starts with it off
            Environment.SetEnvironmentVariable("HOME", m_storedHome);
            Directory.Delete(Home, true);
        }
    }
}
