using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brawler2D;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // A new game's path: the intro, the first stage and its wrap-up into the camp, and the world map, from a profile made
    // as a new player makes it.
    [Collection("Game")]
    public class StoryTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_host;

        public StoryTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
        }

        // Back to the title, which lets the players go, and the profile's slot empty again.
        public void Dispose()
        {
            GameInput.Release();
            m_boot.ToTitle();
            File.Delete(GameKeys.ProfileFile(m_boot, 1));
        }

        // Runs the game until the condition holds, for so many frames at most; whether it held.
        private bool Within(Func<bool> condition, int frames = 200)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        private void Press(Keys key)
        {
            GameKeys.Press(m_game, key);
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

        [Fact]
        public void ANewGamePlaysTheIntroToItsEnd_AndGoesOnToTheFirstStage()
        {
            m_host = GameInput.NewProfile(m_boot, "HOST", skipIntro: false);
            CutsceneScreen intro = (CutsceneScreen)m_game.ScreenManager.CurrentScreen;

            // Scene one: the black fades off the falling crown
            Assert.True(Within(() => intro.GetObjByName("BlackBG").Opacity == 0));
            Assert.True(intro.GetObjByName("Crown").Y > 270);

            Assert.True(Within(() => On("Level_W01_01"), 4000));
            Assert.True(m_host.newGameIntroComplete);
            Assert.Equal("Level_W01_01", m_host.currentStage);
        }

        // A new profile (its intro skipped from the pause menu) on the first stage: its class's opening (the Minotaur runs
        // past, then leaves), then the script's two waves, each after its tutorials. The first class (the sniper, which
        // shoots from afar) kills the leeches with its attack, then the minitaurs, which come only once the leeches are
        // dying; the stage wraps up and Enter goes on to the camp.
        [Fact]
        public void TheFirstStage_OnceItsEnemiesAreBeaten_WrapsUpAndGoesOnToTheCamp()
        {
            m_host = GameInput.NewProfile(m_boot, "HOST", ClassType.Sniper, ClassType.Tank);
            ArenaScreen stage = (ArenaScreen)m_game.ScreenManager.CurrentScreen;
            List<EnemyObj> enemies = stage.globalZoneList.Single().enemyList;
            EnemyObj minotaur = enemies.Single(e => e.Tag == "NPC");
            EnemyObj[] leeches = enemies.OfType<Enemy_Leech_Basic>().ToArray(), minitaurs = enemies.OfType<Enemy_Minitaur_Basic>().ToArray();
            Assert.Equal((2, 2, 5), (leeches.Length, minitaurs.Length, enemies.Count));
            Func<EnemyObj> nearest = () => GameInput.NearestEnemy(m_game, m_host);

            Assert.True(GameInput.FightUntil(m_game, m_host, nearest, () => minitaurs.Any(e => e.Active || e.isSpawning), 1500));
            Assert.True(minotaur is Boss_Minotaur && minotaur.IsKilled);
            Assert.True(leeches.All(e => e.CurrentHealth <= 0));

            Assert.True(GameInput.FightUntil(m_game, m_host, nearest, () => m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp, 2000));
            Assert.True(minitaurs.All(e => e.IsKilled));
            Assert.Equal(ClassType.Sniper, m_host.currentClassType);
            Assert.Equal(StageState.Beaten, m_host.GetStageState("Level_W01_01"));

            Assert.True(PressUntil(Keys.Enter, () => m_game.ScreenManager.CurrentScreenType != ScreenType.WrapUp, 40));
            Assert.True(Within(() => On("Camp_W01"), 200));
        }

        // Lelantos's arena, entered as the map enters it and won by the Sniper and the Engineer, who shoot the nearest of
        // the scorpions and the enemies they summon: the second scorpion comes out only at half the first's health, and
        // the wrap-up leads on to the Act 6 card, which Enter takes on to the camp.
        [Fact]
        public void TheScorpionsArena_Won_WrapsUpIntoTheAct6Card_AndEnterGoesOnToTheCamp()
        {
            m_host = GameInput.NewProfile(m_boot, "HOST", ClassType.Sniper, ClassType.Engineer);
            GameInput.TakeEasyMode(m_game);
            Net.Master.MapLoadLevel("Level_W03_TitanBoss_01", 0);
            m_game.ScreenManager.LoadScreen("Level_W03_TitanBoss_01", 0);
            Assert.True(Within(() => m_game.ScreenManager.arenaScreen?.GetType().Name == "Level_W03_TitanBoss_01" && !m_game.ScreenManager.IsLoading(), 600));
            ArenaScreen arena = m_game.ScreenManager.arenaScreen;
            EnemyObj[] scorpions = arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).Where(e => e is Boss_Scorpion).ToArray();
            float firstsHealth = 0; // the first's share of its health when the second comes out
            Assert.True(GameInput.Fight(m_game, m_host, () =>
            {
                if (firstsHealth == 0 && scorpions[1].Active) { firstsHealth = scorpions[0].CurrentHealth / scorpions[0].MaxHealth; }
                return m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp;
            }, 24000));
            Assert.InRange(firstsHealth, 0.3f, 0.5f);
            Assert.True(scorpions.All(e => e.IsKilled || e.State == CharacterState.Dying)); // dead or dying, as the arena counts them

            Assert.True(PressUntil(Keys.Enter, () => On("Cutscene_Act6") && !m_game.ScreenManager.IsLoading(), 80));
            Assert.True(PressUntil(Keys.Enter, () => On("Camp_W01"), 80));
        }

        [Fact]
        public void TheWorldMap_MovesItsCursorBetweenOpenStages_AndEnterLoadsTheChosenOne()
        {
            m_host = GameInput.NewProfile(m_boot, "HOST");
            m_host.SetStageState("Level_W01_01", StageState.Beaten, false, false, false); // as the stage's end sets it (above)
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
            m_host = GameInput.NewProfile(m_boot, "HOST");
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
