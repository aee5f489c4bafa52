using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class ObjectsTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_player;
        private string m_dir = Directory.CreateTempSubdirectory().FullName;

        // On the title screen, a host on the first gamepad, whom the enemies target, with the second class that the
        // character select gives a single player.
        public ObjectsTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            m_boot.ToTitle();
            m_player = m_game.PlayerManager.ActivatePlayer(1);
            m_player.isHost = true;
            m_player.secondSwappableClassType = ClassType.Tank;
        }

        // Back to the title, which lets the players go.
        public void Dispose()
        {
            m_game.ScreenManager.LoadScreen(ScreenType.Title);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 3000));
            Directory.Delete(m_dir, true);
        }

        // Loads a level into an arena as the loading screen loads any level, and enters it: the host starts at the right,
        // markers 0, 1, 2 stand at the left, the global zone runs the script when entered.
        private ArenaScreen LoadArena(string name, string script, string enemies = "")
        {
            string file = Path.Combine(m_dir, name + ".xml");
            File.WriteAllText(file, @"<Level>
  <Start X='800' Y='400'/>
  <Layer layerName='Game' gameLayer='true'/>
  <GlobalZone X='0' Y='0' Width='960' Height='540'>" + script + @"</GlobalZone>
  <Marker Name='0' X='300' Y='400'/>
  <Marker Name='1' X='200' Y='400'/>
  <Marker Name='2' X='100' Y='400'/>
" + enemies + @"
</Level>");
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == file, 3000));
            return (ArenaScreen)m_game.ScreenManager.CurrentScreen;
        }

        // Runs the game until the condition holds, for so many frames (ten seconds of play) at most; whether it held.
        private bool Within(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        // The dummies among the enemies of the arena's current and global zones.
        private Enemy_Dummy_Basic[] Dummies()
        {
            ArenaScreen arena = m_game.ScreenManager.arenaScreen;
            return arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).OfType<Enemy_Dummy_Basic>().ToArray();
        }

        private EnemyObj DummyAt(float x)
        {
            return Dummies().Single(e => e.X == x);
        }

        [Fact]
        public void DummyBasicStands_WhileTheAdvancedComesToAttackItsTarget()
        {
            LoadArena("Level_ObjectsTest_Dummies", "", @"
  <Enemy type='Enemy_Dummy_Basic' X='100' Y='400'/>
  <Enemy type='Enemy_Dummy_Advanced' X='200' Y='300'/>");
            EnemyObj basic = DummyAt(100), advanced = Dummies().OfType<Enemy_Dummy_Advanced>().Single();

            Assert.True(Within(() => advanced.State == CharacterState.Walking && advanced.X > 200));
            Assert.Equal(CharacterState.Idle, basic.State);
            Assert.Equal(new Vector2(100, 400), basic.Position);
        }

        [Fact]
        public void ALevelScriptsSpawnEnemy_PutsItsEnemyIntoTheArenaAtItsMarker()
        {
            LoadArena("Level_ObjectsTest_Spawn", "SpawnEnemy(Enemy_Dummy_Basic, 0);");
            EnemyObj dummy = Dummies().Single();

            Assert.True(Within(() => dummy.Active));
            Assert.Equal(new Vector2(300, 400), dummy.Position);
            Assert.True(m_game.PhysicsManager.Contains(dummy));
        }

        [Fact]
        public void SpawnEnemy_WaitsForRoomUnderTheSpawnLimit_UnlessItOverridesIt()
        {
            // Room for one dummy (0.1) and not two; the limit the game had is given back for the other tests
            FieldInfo limitField = typeof(EnemyManager).GetField("m_enemySpawnLimit", BindingFlags.NonPublic | BindingFlags.Instance);
            object limit = limitField.GetValue(m_game.EnemyManager);
            m_game.EnemyManager.SetEnemySpawnLimit(new[] { 0.15f, 0.15f, 0.15f, 0.15f });
            try
            {
                LoadArena("Level_ObjectsTest_SpawnLimit", "SpawnEnemy(Enemy_Dummy_Basic, 0); SpawnEnemy(Enemy_Dummy_Basic, 1, true); SpawnEnemy(Enemy_Dummy_Basic, 2);");
                EnemyObj first = DummyAt(300), overriding = DummyAt(200), waiting = DummyAt(100);

                Assert.True(Within(() => first.Active && overriding.Active));
                Assert.False(Within(() => waiting.Active || waiting.isSpawning, 120));

                m_game.EnemyManager.KillEnemy(first);
                m_game.EnemyManager.KillEnemy(overriding);
                Assert.True(Within(() => waiting.Active));
            }
            finally
            {
                limitField.SetValue(m_game.EnemyManager, limit);
            }
        }

        [Fact]
        public void End_Stage_EndsTheStageWithTheWrapUp_OnceTheScriptReachesIt()
        {
            LoadArena("Level_ObjectsTest_End", "SpawnEnemy(Enemy_Dummy_Basic, 0); WaitUntilKillAll(); End_Stage();");
            EnemyObj dummy = Dummies().Single();
            Assert.True(Within(() => dummy.Active));
            Assert.False(Within(() => m_game.ScreenManager.CurrentScreenType != ScreenType.Arena, 120));

            m_game.EnemyManager.KillEnemy(dummy);

            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp));
        }
    }
}
