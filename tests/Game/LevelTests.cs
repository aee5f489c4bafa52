using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brawler2D;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class LevelTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_player;

        // On the title screen, a host on the keyboard (controller 0), who moves the dialogues on with Enter, and whose
        // map (where a stage left through its exit goes back to) is the first world's.
        public LevelTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            m_boot.ToTitle();
            m_player = m_game.PlayerManager.ActivatePlayer(0);
            m_player.isHost = true;
            m_player.secondSwappableClassType = ClassType.Tank;
            m_player.currentMap = "Map_World_01";
        }

        // Back to the title, which lets the players go; the stages beaten, the dialogues seen and the first gate's
        // crystal shard are taken back.
        public void Dispose()
        {
            m_player.ResetAllStageStates();
            m_player.ClearDialoguesSeen();
            m_player.SetSkillLevel(SkillType.CrystalShard_W01_01, -1);
            m_player.SetSkillLevel(SkillType.Crystal_All, -1);
            m_boot.ToTitle();
        }

        private static readonly FieldInfo s_accumulatedElapsedTime = typeof(Microsoft.Xna.Framework.Game).GetField("_accumulatedElapsedTime", BindingFlags.NonPublic | BindingFlags.Instance);

        // One frame of the game, its clock's step of 1/30 s, run as soon as the last one is done: the fixed clock is
        // given its step at once rather than waiting for it on the wall clock (a frame the loading screen only waits
        // through then costs little); drawn or not
        private void RunOneFrame(bool draw = true)
        {
            s_accumulatedElapsedTime.SetValue(m_game, m_game.TargetElapsedTime);
            if (!draw) { m_game.SuppressDraw(); }
            m_game.RunOneFrame();
        }

        // Runs the game until the condition holds, for so many frames at most; whether it held.
        private bool Within(Func<bool> condition, int frames = 600, bool draw = true)
        {
            for (int i = 0; i < frames && !condition(); i++) { RunOneFrame(draw); }
            return condition();
        }

        // Runs the game until the condition holds, pressing Enter every tenth frame while a dialogue or an item screen
        // is up; whether it held.
        private bool WithinPressingOn(Func<bool> condition, int frames)
        {
            List<Keys> keysDown = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            for (int i = 0; i < frames && !condition(); i++)
            {
                ScreenType current = m_game.ScreenManager.CurrentScreenType;
                bool press = (current == ScreenType.Dialogue || current == ScreenType.GetItem) && i % 10 == 0;
                if (press) { keysDown.Add(Keys.Enter); }
                RunOneFrame();
                if (press) { keysDown.Remove(Keys.Enter); }
            }
            return condition();
        }

        // Loads the level by its name, as the map and the camp load a level, and waits until the loading screen has gone
        // from over its screen (about 80 frames for a stage, 20 for a cutscene; a dialogue the level opens at once may
        // be over it). The loading screen is not drawn.
        private BrawlerGameScreen LoadLevel(string name)
        {
            m_game.ScreenManager.LoadScreen(name, 0);
            Func<BrawlerGameScreen> loaded = () => m_game.ScreenManager.GetScreens().Any(s => s is LoadingScreen) ? null
                : m_game.ScreenManager.GetScreens().OfType<BrawlerGameScreen>().FirstOrDefault(s => s.stageName == name);
            Assert.True(Within(() => loaded() != null, 200, false), name + " did not load");
            return loaded();
        }

        // The arena's enemies, but the Go cat that every arena keeps
        private IEnumerable<EnemyObj> ArenaEnemies(ArenaScreen arena)
        {
            return arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).Where(e => !(e is Enemy_Cat_Flying));
        }

        [Fact]
        public void EveryLevelFile_LoadsByItsNameIntoItsScreen_AndRuns()
        {
            // Title_World01 is the title screen's own backdrop, which no level name loads
            string folder = Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "Compiled");
            string[] names = Directory.GetFiles(folder, "*.xml").Select(Path.GetFileNameWithoutExtension).Where(n => n != "Title_World01").OrderBy(n => n).ToArray();
            Assert.Contains("PrometheusGate_W01_01", names);

            foreach (string name in names)
            {
                try
                {
                    BrawlerGameScreen screen = LoadLevel(name);
                    Type levelClass = typeof(GameController).Assembly.GetType("Brawler2D." + name);
                    Assert.Equal(levelClass ?? screen.GetType(), screen.GetType());
                    for (int i = 0; i < 60; i++) { RunOneFrame(); }
                }
                catch (Exception e)
                {
                    throw new Exception(name + ": " + e.Message, e);
                }
            }
        }

        [Fact]
        public void APrometheusGate_TakesItsAnswerAtItsComputers_GivesTheShard_AndGoesBackToTheMap()
        {
            // The world map's art must be there; without it the map would not load
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "Content", "Art", "levels", "OW01_spritesheet.xml")), "Art/levels/OW01_spritesheet.xml is not there");
            PromGateScreen gate = (PromGateScreen)LoadLevel("PrometheusGate_W01_01");
            Assert.True(Within(() => ArenaEnemies(gate).OfType<Enemy_Prometheus_Computer>().Count() == 4, 300));
            Dictionary<string, Enemy_Prometheus_Computer> computers = ArenaEnemies(gate).OfType<Enemy_Prometheus_Computer>().ToDictionary(c => c.Tag);

            // A wrong answer is taken back; the right one, symbol by symbol, completes the gate
            foreach (char symbol in "AAAAAAAA")
            {
                computers[symbol.ToString()].TriggerSymbol();
                RunOneFrame();
            }
            Assert.False(Within(() => m_player.GetSkillLevel(SkillType.CrystalShard_W01_01) > -1, 300));
            foreach (char symbol in "AGCTGCTA")
            {
                computers[symbol.ToString()].TriggerSymbol();
                RunOneFrame();
            }
            Assert.Equal(1, m_player.GetSkillLevel(SkillType.CrystalShard_W01_01));
            Assert.Equal(StageState.Beaten, m_player.GetStageState("PrometheusGate_W01_01"));

            // The shard's animation and its item screen, then the zone's script leaves through the exit, to the host's map
            Assert.True(WithinPressingOn(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Map && m_game.ScreenManager.currentLevelName == "Map_World_01", 6000));
        }
    }
}
