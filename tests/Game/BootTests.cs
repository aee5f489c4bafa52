using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Brawler2D;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // Behind the licence gate: Program.Main sets the retail start up and stops at the gate; then GameController is
    // constructed as Main constructs it once the licence allows, and run a frame at a time (Game.Run would delete the
    // GL contexts of the games that earlier tests disposed, which crashes).
    public class BootTests
    {
        private const int MaxFrames = 50000;

        [Fact]
        public void TheGameBootsToTheTitleScreenWhoseMenuOpensOnAKeyPress()
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            string testHome = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("HOME", testHome);
            try
            {
                typeof(GameController).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                using (GameController game = new GameController(new string[0]))
                {
                    for (int frame = 0; game.ScreenManager?.CurrentScreenType != ScreenType.Title; frame++)
                    {
                        Assert.True(frame < MaxFrames, "no title screen within " + MaxFrames + " frames");
                        game.RunOneFrame();
                    }

                    // The menu sweeps in over a second and a half, then Enter (Menu_Confirm) on Play opens its submenu.
                    // RunOneFrame pumps no window events, so the key goes where SDL's key-down puts it: the key list
                    // that MonoGame's Keyboard reads, and the game's InputManager with it.
                    Stopwatch shown = Stopwatch.StartNew();
                    while (shown.Elapsed < TimeSpan.FromSeconds(3))
                    {
                        game.RunOneFrame();
                    }
                    List<Keys> keysDown = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    keysDown.Add(Keys.Enter);
                    game.RunOneFrame();
                    keysDown.Remove(Keys.Enter);

                    object title = game.ScreenManager.CurrentScreen;
                    Assert.True((bool)title.GetType().GetField("m_suboptionSelected", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(title));
                }

                string saveRoot = Path.Combine(testHome, "Documents", "BraroFen", "Full Metal Furies");
                Assert.True(File.Exists(Path.Combine(saveRoot, "GameConfig.ini")));
                Assert.True(Directory.Exists(Path.Combine(saveRoot, "Saves")));
            }
            finally
            {
                GameController.g_game = null;
                Environment.SetEnvironmentVariable("HOME", home);
                Directory.Delete(testHome, true);
            }
        }
    }
}
