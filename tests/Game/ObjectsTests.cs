using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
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

        // On the title screen, a host on the keyboard, whom the enemies target, with the second class that the character
        // select gives a single player.
        public ObjectsTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            m_boot.ToTitle();
            m_player = m_game.PlayerManager.ActivatePlayer(0);
            m_player.isHost = true;
            m_player.useKeyboard = true;
            m_player.secondSwappableClassType = ClassType.Tank;
        }

        // Back to the title, which lets the players go.
        public void Dispose()
        {
            GameInput.Release();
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
        public void SpawnEnemy_OverridingTheSpawnLimitTwice_SpawnsBoth()
        {
            LoadArena("Level_ObjectsTest_SpawnOverrideTwice", "SpawnEnemy(Enemy_Dummy_Basic, 0, true); SpawnEnemy(Enemy_Dummy_Basic, 1, true);");
            EnemyObj first = DummyAt(300), second = DummyAt(200);

            Assert.True(Within(() => first.Active && second.Active));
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

        // Holds the key until the condition holds, for so many frames at most, then lets it go; whether it held.
        private bool Hold(Keys key, Func<bool> condition, int frames = 600)
        {
            GameInput.Hold(key, true);
            bool held = Within(condition, frames);
            GameInput.Hold(key, false);
            return held;
        }

        // Balloons popped by the player's blows spill their coins, which fly to the player standing there and are picked up.
        [Fact]
        public void PoppedBalloonsCoins_ArePickedUpByThePlayerStandingThere()
        {
            LoadArena("Level_ObjectsTest_Coins", "", string.Concat(Enumerable.Range(0, 4).Select(i => "<Enemy type='Breakable_BalloonBlue_Basic' X='" + (500 + i * 60) + "' Y='400'/>")));
            EnemyObj[] balloons = m_game.ScreenManager.arenaScreen.currentAndGlobalEnemyArray.data.Take(4).ToArray();
            int gold = m_player.goldCollected;

            Assert.True(GameInput.FightUntil(m_game, m_player, () => balloons.FirstOrDefault(b => !b.IsKilled), () => balloons.All(b => b.IsKilled), 1200));
            Assert.True(Within(() => m_game.ItemDropManager.numActiveCoins == 0));
            Assert.True(m_player.goldCollected > gold);
        }

        // Each monolith is read from in front of it: the player walks up to it until it stops them, and the swap key (Tab)
        // reads it (its dialogue or its find is shown) rather than swapping the class.
        [Theory]
        [InlineData("Monolith_1", "W01_PromNote_01")]
        [InlineData("Monolith_2", "W01_PromNote_02")]
        [InlineData("Monolith_3", "W02_PromNote_03")]
        [InlineData("Monolith_4", "W03_PromClue_02")]
        public void AMonolith_IsReadWithTheSwapKeyFromInFrontOfIt(string type, string tag)
        {
            LoadArena("Level_ObjectsTest_" + type, "", "<Enemy type='" + type + "' X='600' Y='330' Tag='" + tag + "'/>");
            PlayerClassObj playerClass = m_player.currentPlayerClass;
            Assert.True(Within(() => playerClass.Active && playerClass.State == CharacterState.Idle));

            Assert.True(Hold(Keys.A, () => playerClass.X < 605));
            Assert.False(Hold(Keys.W, () => playerClass.Y < 300, 60));
            Hold(Keys.Tab, () => false, 3);

            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType is ScreenType.Dialogue or ScreenType.GetItem));
            Assert.Same(playerClass, m_player.currentPlayerClass);
        }

        // Cronus keeps the players inside the ring around him: fought with the mouse, he stands where he was spawned, the
        // player stays within the ring, and his health falls to the blows.
        [Fact]
        public void Cronus_IsFoughtInsideHisRing()
        {
            LoadArena("Level_ObjectsTest_Cronus", "SpawnEnemy(Boss_Cronus, 0);");
            EnemyObj cronus = m_game.ScreenManager.arenaScreen.currentAndGlobalEnemyArray[0];
            float health = cronus.CurrentHealth;
            bool inRing = true;

            Assert.True(GameInput.FightUntil(m_game, m_player, () => cronus, () =>
            {
                inRing &= Vector2.Distance(m_player.currentPlayerClass.Position, cronus.Position) < 1000;
                return cronus.CurrentHealth < health;
            }, 1800));
            Assert.True(inRing);
            Assert.Equal(new Vector2(300, 400), cronus.Position);
        }
    }
}
