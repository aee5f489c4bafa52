using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Brawler2D;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class BootTests
    {
        private GameBoot m_boot;

        public BootTests(GameBoot boot)
        {
            m_boot = boot;
        }

        [Fact]
        public void TheGameBootsToTheTitleScreenWhoseMenuOpensOnAKeyPress()
        {
            GameController game = m_boot.Game;
            m_boot.ToTitle();

            // The menu sweeps in over a second and a half, then Enter (Menu_Confirm) on Play opens its submenu.
            // RunOneFrame pumps no window events, so the key goes where SDL's key-down puts it: the key list
            // that MonoGame's Keyboard reads, and the game's InputManager with it.
            for (int frame = 0; frame < 60; frame++)
            {
                game.RunOneFrame();
            }
            List<Keys> keysDown = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keysDown.Add(Keys.Enter);
            game.RunOneFrame();
            keysDown.Remove(Keys.Enter);

            object title = game.ScreenManager.CurrentScreen;
            Assert.True((bool)title.GetType().GetField("m_suboptionSelected", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(title));

            string saveRoot = Path.Combine(m_boot.Home, "Documents", "BraroFen", "Full Metal Furies");
            Assert.True(File.Exists(Path.Combine(saveRoot, "GameConfig.ini")));
            Assert.True(Directory.Exists(Path.Combine(saveRoot, "Saves")));
        }
    }
}
