using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Brawler2D;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // A new game's path: the intro, the first stage and its wrap-up into the camp, and the world map.
    [Collection("Game")]
    public class StoryTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_host;
        private List<Keys> m_keysDown = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        // On the title screen, a new profile's host on the keyboard, with the second class that the character select
        // gives a single player.
        public StoryTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            m_boot.ToTitle();
            m_host = m_game.PlayerManager.ActivatePlayer(0);
            m_host.isHost = true;
            m_host.secondSwappableClassType = ClassType.Tank;
            SaveManager.ResetStats(m_host);
            m_host.playerName = "Host";
        }

        // Back to the title, which lets the players go, with the host's progress cleared again.
        public void Dispose()
        {
            m_keysDown.Clear();
            m_game.ScreenManager.LoadScreen(ScreenType.Title);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 100));
            m_host.ResetAllStageStates();
            m_host.ClearDialoguesSeen();
            SaveManager.ResetStats(m_host);
        }

        // Runs the game until the condition holds, for so many frames at most; whether it held.
        private bool Within(Func<bool> condition, int frames = 200)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        private void Press(Keys key)
        {
            m_keysDown.Add(key);
            m_game.RunOneFrame();
            m_keysDown.Remove(key);
            m_game.RunOneFrame();
        }

        // Runs the game until the condition holds, as a player who goes through each line of dialogue with Enter (a
        // press every other frame).
        private bool ReadingDialoguesWithin(Func<bool> condition, int frames)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                if (m_game.ScreenManager.CurrentScreenType == ScreenType.Dialogue)
                    Press(Keys.Enter);
                else
                    m_game.RunOneFrame();
            }
            return condition();
        }

        // Presses the key until the condition holds (the screen may still be busy with the last move).
        private bool PressUntil(Keys key, Func<bool> condition, int tries = 60)
        {
            for (int i = 0; i < tries && !condition(); i++)
            {
                Press(key);
                for (int j = 0; j < 5 && !condition(); j++) { m_game.RunOneFrame(); }
            }
            return condition();
        }

        private bool On(string screenClass)
        {
            return m_game.ScreenManager.CurrentScreen.GetType().Name == screenClass;
        }

        // The loadout screen's next step once the players are ready, as it takes it when opened from the title.
        private void StartNewGame()
        {
            m_game.ScreenManager.DisplayScreen(ScreenType.Loadout, 0);
            m_game.RunOneFrame();
            object loadout = m_game.ScreenManager.CurrentScreen;
            loadout.GetType().GetMethod("LoadNextScreen").Invoke(loadout, null);
            Assert.True(Within(() => On("Cutscene_W01_GameIntro_01")));
        }

        [Fact]
        public void ANewGamePlaysTheIntroToItsEnd_AndGoesOnToTheFirstStage()
        {
            StartNewGame();
            CutsceneScreen intro = (CutsceneScreen)m_game.ScreenManager.CurrentScreen;

            // Scene one: the black fades off the falling crown
            Assert.True(Within(() => intro.GetObjByName("BlackBG").Opacity == 0));
            Assert.True(intro.GetObjByName("Crown").Y > 270);

            Assert.True(Within(() => On("Level_W01_01"), 4000));
            Assert.True(m_host.newGameIntroComplete);
            Assert.Equal("Level_W01_01", m_host.currentStage);
        }

        [Fact]
        public void TheIntroSkippedFromThePauseMenu_GoesStraightToTheFirstStage()
        {
            StartNewGame();
            for (int i = 0; i < 60; i++) { m_game.RunOneFrame(); }

            Press(Keys.Escape);
            Assert.Equal(ScreenType.Options, m_game.ScreenManager.CurrentScreenType);
            Press(Keys.A);
            Press(Keys.Enter);

            Assert.True(Within(() => On("Level_W01_01")));
            Assert.True(m_host.newGameIntroComplete);
        }

        [Fact]
        public void TheFirstStage_OnceItsEnemiesAreBeaten_WrapsUpAndGoesOnToTheCamp()
        {
            m_host.newGameIntroComplete = true;
            m_host.currentStage = "Level_W01_01";
            m_game.ScreenManager.LoadScreen("Level_W01_01", 0);
            Assert.True(Within(() => On("Level_W01_01")));
            ArenaScreen stage = (ArenaScreen)m_game.ScreenManager.CurrentScreen;

            // Its class's opening (the Minotaur runs past, then leaves), then the script's two waves, each after its tutorials
            List<EnemyObj> enemies = stage.globalZoneList.Single().enemyList;
            EnemyObj minotaur = enemies.Single(e => e.Tag == "NPC");
            EnemyObj[] leeches = enemies.OfType<Enemy_Leech_Basic>().ToArray(), minitaurs = enemies.OfType<Enemy_Minitaur_Basic>().ToArray();
            Assert.Equal((2, 2, 5), (leeches.Length, minitaurs.Length, enemies.Count));
            Assert.True(ReadingDialoguesWithin(() => leeches.All(e => e.Active), 1100));
            Assert.True(minotaur is Boss_Minotaur && minotaur.IsKilled);
            Assert.False(ReadingDialoguesWithin(() => minitaurs.Any(e => e.Active || e.isSpawning), 60));

            foreach (EnemyObj leech in leeches) { m_game.EnemyManager.KillEnemy(leech); }
            Assert.True(ReadingDialoguesWithin(() => minitaurs.All(e => e.Active), 550));
            Assert.Equal(ScreenType.Arena, m_game.ScreenManager.CurrentScreenType);

            foreach (EnemyObj minitaur in minitaurs) { m_game.EnemyManager.KillEnemy(minitaur); }
            Assert.True(ReadingDialoguesWithin(() => m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp, 360));
            Assert.Equal(StageState.Beaten, m_host.GetStageState("Level_W01_01"));

            Assert.True(PressUntil(Keys.Enter, () => m_game.ScreenManager.CurrentScreenType != ScreenType.WrapUp, 40));
            Assert.True(Within(() => On("Camp_W01"), 200));
        }

        [Fact]
        public void TheWorldMap_MovesItsCursorBetweenOpenStages_AndEnterLoadsTheChosenOne()
        {
            m_host.newGameIntroComplete = true;
            m_host.currentStage = "Level_W01_01";
            m_host.SetStageState("Level_W01_01", StageState.Beaten, false, false, false);
            m_game.ScreenManager.LoadScreen(m_host.currentMap, 0);
            Assert.True(Within(() => On("Map_World_01")));
            MapScreen map = (MapScreen)m_game.ScreenManager.CurrentScreen;
            Assert.Equal("Level_W01_01", map.m_currentMapZone.stageName);

            // Beating the first stage opened the next one and the camp's zone below it
            Assert.True(PressUntil(Keys.D, () => map.m_currentMapZone.stageName == "PrometheusGate_W01_Interlude_01"));
            Assert.True(PressUntil(Keys.A, () => map.m_currentMapZone.stageName == "Level_W01_01"));
            Assert.True(PressUntil(Keys.S, () => map.m_currentMapZone.stageName == "Camp_W01"));
            Assert.True(PressUntil(Keys.W, () => map.m_currentMapZone.stageName == "Level_W01_01"));

            // The intro's zone to the left is not open (the intro is not a stage that is beaten): the cursor stays
            Press(Keys.A);
            Assert.False(Within(() => map.m_currentMapZone.stageName != "Level_W01_01", 60));

            Press(Keys.Enter);
            Assert.True(Within(() => On("Level_W01_01"), 200));
        }

        [Fact]
        public void EveryOtherMapThatTheCodeNames_OpensWithTheCursorOnItsStartingZone()
        {
            string[] maps = { "Map_World_01a", "Map_World_02", "Map_World_03", "Map_World_04", "Map_World_05", "Map_Nexus_01", "Map_Nexus_02",
                "Map_Nexus_03", "Map_W01_PromGate_01", "Map_W02_PromGate_01", "Map_W03_PromGate_01", "Map_W04_PromGate_01", "Map_W05_PromGate_01" };
            foreach (string name in maps)
            {
                m_game.ScreenManager.LoadScreen(name, 0);
                Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is MapScreen map && map.stageName == name));
                MapScreen opened = (MapScreen)m_game.ScreenManager.CurrentScreen;
                Assert.Same(opened.startingMapZone, opened.m_currentMapZone);
                Assert.Equal(name, m_host.currentMap);
            }
        }
    }
}
