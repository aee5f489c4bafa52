using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Brawler2D;
using CDGCore;
using Microsoft.Xna.Framework.Input;
using Steamworks;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class SoloCreditsConsoleTests
    {
        private GameBoot m_boot;
        private GameController m_game;

        public SoloCreditsConsoleTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
        }

        private void RunUntil(Func<bool> condition, int frames = 600)
        {
            GameKeys.RunUntil(m_game, condition, frames);
        }

        private void Type(string text)
        {
            GameKeys.Type(m_game, text);
        }

        // The loadout over the title, where the host has just made a profile: Escape on the character select goes back to
        // the profiles. With the profile chosen again, Enter readies the first class and Enter again plays alone; the
        // teammate's class then cannot be the first class, and another class with Enter becomes the second class. (The
        // loadout is then run as the camp opens it, so that Ready closes it instead of starting the intro cutscene.)
        [Fact]
        public void TheSoloHostGoesBackFromCharacterSelect_ThenPicksATeammateClass()
        {
            object panel = GameKeys.OpenLoadout(m_boot);
            object loadout = m_game.ScreenManager.CurrentScreen;
            PlayerObj host = m_game.PlayerManager.GetPlayerAtPlayerIndex(0);
            ClassType firstClass = host.firstSwappableClassType, secondClass = host.secondSwappableClassType;
            host.secondSwappableClassType = ClassType.None; // as a new player's (other tests give the host a teammate class)
            try
            {
                RunUntil(() => GameKeys.Menu(panel) == MenuType.SelectProfile);
                GameKeys.Press(m_game, Keys.Enter);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.CreateProfile);
                Type("SOLO\n");
                RunUntil(() => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                GameKeys.Press(m_game, Keys.Escape);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.SelectProfile);

                GameKeys.Press(m_game, Keys.Enter);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                foreach (Keys key in new[] { Keys.Enter, Keys.Enter, Keys.Right, Keys.Enter })
                {
                    GameKeys.Press(m_game, key);
                    RunUntil(() => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                }
                Assert.Equal(ClassType.Tank, host.firstSwappableClassType);
                Assert.Equal(ClassType.None, host.secondSwappableClassType);

                GameKeys.Get(loadout, "set_onTitleScreen", false);
                GameKeys.Press(m_game, Keys.Right);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                GameKeys.Press(m_game, Keys.Enter);
                Assert.Equal(ClassType.Engineer, host.secondSwappableClassType);
                RunUntil(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title);
            }
            finally
            {
                GameKeys.BackToTitle(m_boot);
                File.Delete(GameKeys.ProfileFile(m_boot, 1));
                host.firstSwappableClassType = firstClass;
                host.secondSwappableClassType = secondClass;
                host.SwapClass(PlayerSpawnAnimType.None, firstClass);
            }
        }

        // A player alone in an arena with no second class: every frame the arena and the player manager ask for its other
        // class, which is then its own class.
        [Fact]
        public void ASoloStageRunsWithoutASecondClass()
        {
            m_boot.ToTitle();
            PlayerObj player = m_game.PlayerManager.ActivatePlayer(1);
            player.isHost = true;
            player.firstSwappableClassType = player.currentClassType; // the player object may have played another first class before
            player.secondSwappableClassType = ClassType.None;
            string dir = Directory.CreateTempSubdirectory().FullName;
            string file = Path.Combine(dir, "Level_SoloTest.xml");
            File.WriteAllText(file, "<Level><Start X='480' Y='400'/><Layer layerName='Game' gameLayer='true'/><GlobalZone X='0' Y='0' Width='960' Height='540'/></Level>");
            try
            {
                m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
                RunUntil(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == file, 3000);
                for (int i = 0; i < 60; i++) { m_game.RunOneFrame(); }
                Assert.Same(player.currentPlayerClass, player.GetOtherClass());
                Assert.Equal(0, m_game.PlayerManager.numDownedPlayers);
            }
            finally
            {
                GameKeys.BackToTitle(m_boot);
                Directory.Delete(dir, true);
            }
        }

        // Extras > Credits from the title: the credits roll (Enter held runs them five times as fast) to their end and
        // go back to the title. Opened again, Escape asks whether to skip them: No goes on, Yes ends them.
        [Fact]
        public void CreditsRunToTheirEnd_OrAreSkipped_BackToTheTitle()
        {
            GameKeys.ChooseOnTitle(m_boot, 1, false);
            RunUntil(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Credits, 3000);
            GameKeys.Hold(Keys.Enter, true);
            try
            {
                RunUntil(() => m_game.ScreenManager.CurrentScreenType != ScreenType.Credits, 30000);
            }
            finally
            {
                GameKeys.Hold(Keys.Enter, false);
            }
            RunUntil(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 3000);

            GameKeys.ChooseOnTitle(m_boot, 1, false);
            RunUntil(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Credits, 3000);
            object credits = m_game.ScreenManager.CurrentScreen;
            GameKeys.Press(m_game, Keys.Escape);
            Assert.True((bool)GameKeys.Get(credits, "m_displaySkipCutscene"));
            GameKeys.Press(m_game, Keys.Enter);
            Assert.False((bool)GameKeys.Get(credits, "m_displaySkipCutscene"));
            Assert.Equal(ScreenType.Credits, m_game.ScreenManager.CurrentScreenType);
            GameKeys.Press(m_game, Keys.Escape);
            GameKeys.Press(m_game, Keys.Left);
            GameKeys.Press(m_game, Keys.Enter);
            RunUntil(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 3000);
        }

        // The special credits at the end of the game, for its host: they roll (with the history pictures and the team's
        // portraits) to their end, where the band's picture comes up and waits for Enter to leave for the camp.
        [Fact]
        public void SpecialCreditsRunToTheirEnd()
        {
            m_boot.ToTitle();
            PlayerObj host = m_game.PlayerManager.ActivatePlayer(0);
            host.isHost = true;
            m_game.ScreenManager.LoadScreen(ScreenType.SpecialCredits);
            try
            {
                RunUntil(() => m_game.ScreenManager.CurrentScreenType == ScreenType.SpecialCredits, 3000);
                object credits = m_game.ScreenManager.CurrentScreen;
                GameKeys.Hold(Keys.Enter, true);
                try
                {
                    RunUntil(() => (bool)GameKeys.Get(credits, "m_creditsEnding"), 30000);
                }
                finally
                {
                    GameKeys.Hold(Keys.Enter, false);
                }
                RunUntil(() => ((JalmeVik.SpriteObj)GameKeys.Get(credits, "m_bandPic")).Opacity >= 0.9f);
                Assert.Same(credits, m_game.ScreenManager.CurrentScreen);
            }
            finally
            {
                GameKeys.BackToTitle(m_boot);
            }
        }

        // The console (backtick) over the title: in the retail setting the game never shows it, so backtick leaves it shut
        // and the title answers its keys. With the debug display on, backtick opens it, drawn; the line typed there shows
        // in its buffer and runs (unlock_ach reaches Steam), and neither the letters nor Enter reach the title's menu (Enter
        // would open Play's submenu); the display turned off again closes it.
        [Fact]
        public void TheConsoleOpensOnlyUnderTheDebugDisplay_AndRunsItsCommands()
        {
            m_boot.ToTitle();
            object title = m_game.ScreenManager.CurrentScreen;
            m_boot.RunUntil(() => !(bool)GameKeys.Get(title, "m_isAnimating"));
            List<string> lines = (List<string>)typeof(CDConsole).GetField("m_lines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object selection = GameKeys.Get(title, "m_currentSelectionIndex");
            GameKeys.Press(m_game, Keys.OemTilde);
            Assert.False(m_game.console.isActive);
            GameKeys.Press(m_game, Keys.Right);
            Assert.NotEqual(selection, GameKeys.Get(title, "m_currentSelectionIndex"));
            GameKeys.Press(m_game, Keys.Left);

            MethodInfo toggleDebugUI = typeof(GameController).Assembly.GetType("Brawler2D.TrailerEV").GetMethod("ToggleDebugUI");
            GlobalEV.CREATE_RETAIL_VERSION = false;
            toggleDebugUI.Invoke(null, null);
            try
            {
                m_game.RunOneFrame();
                GameKeys.Press(m_game, Keys.OemTilde);
                Assert.True(m_game.console.isActive);
                Type("unlock_ach achievement_end_two\n");
                Assert.True(m_game.console.isActive);
            }
            finally
            {
                toggleDebugUI.Invoke(null, null);
                GlobalEV.CREATE_RETAIL_VERSION = true;
            }

            RunUntil(() => !m_game.console.isActive, 2);
            Assert.Equal("> unlock_ach achievement_end_two", lines[lines.Count - 1]);
            bool achieved;
            SteamUserStats.GetAchievement("ACHIEVEMENT_END_TWO", out achieved);
            Assert.True(achieved);
            Assert.Same(title, m_game.ScreenManager.CurrentScreen);
            Assert.False((bool)GameKeys.Get(title, "m_suboptionSelected"));
            Assert.Equal(selection, GameKeys.Get(title, "m_currentSelectionIndex"));
        }
    }
}
