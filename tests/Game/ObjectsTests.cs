using System;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests.Brawler
{
    public class ObjectsTests : IClassFixture<ObjectsTests.Boot>, IDisposable
    {
        // The game as Program starts it behind the licence gate, run until it has loaded.
        public class Boot : IDisposable
        {
            public GameController Game;

            public Boot()
            {
                Game = new GameController();
                for (int i = 0; i < 2000 && !Game.gameLoaded; i++) { Game.RunOneFrame(); }
            }

            public void Dispose()
            {
                Game.Dispose();
            }
        }

        private GameController m_game;
        private PlayerObj m_player;

        // A host on the first gamepad, whom the enemies target.
        public ObjectsTests(Boot boot)
        {
            m_game = boot.Game;
            m_player = m_game.PlayerManager.ActivatePlayer(1);
            m_player.isHost = true;
        }

        public void Dispose()
        {
            m_game.PlayerManager.DeactivatePlayer(m_player);
        }

        private EnemyObj Preload(EnemyType type, Vector2 position)
        {
            return m_game.EnemyManager.enemyArray[m_game.EnemyManager.PreloadEnemy(type, position)];
        }

        private static void Run(LogicAction action)
        {
            LogicSet logicSet = new LogicSet("ObjectsTests");
            LogicSet.Begin(logicSet);
            LogicSet.Add(action);
            LogicSet.End();
            logicSet.Execute();
        }

        [Fact]
        public void DummyBasicStands_WhileTheAdvancedComesToAttackItsTarget()
        {
            m_player.currentPlayerClass.Position = new Vector2(1500, 400);
            EnemyObj basic = Preload(EnemyType.Enemy_Dummy_Basic, new Vector2(100, 400));
            EnemyObj advanced = Preload(EnemyType.Enemy_Dummy_Advanced, new Vector2(100, 400));
            foreach (EnemyObj dummy in new[] { basic, advanced })
            {
                dummy.Active = true;
                dummy.currentTarget = m_player.currentPlayerClass;
                for (int i = 0; i < 5; i++) { dummy.Update(1 / 60f); }
            }

            Assert.Equal(CharacterState.Idle, basic.State);
            Assert.Equal(0, basic.CurrentSpeed);
            Assert.Equal(CharacterState.Walking, advanced.State);
            Assert.True(advanced.CurrentSpeed > 0);
        }

        [Fact]
        public void SpawnEnemyAction_LoadsItsEnemyInactive_AndSpawnsItIntoTheArenaWhenRun()
        {
            ArenaScreen arena = new ArenaScreen(m_game);
            SpawnEnemyAction action = new SpawnEnemyAction(m_game.EnemyManager, arena, EnemyType.Enemy_Dummy_Basic, new Vector2(300, 400), 4, true);
            EnemyObj enemy = action.enemyCreated;
            enemy.spawnAnimType = EnemySpawnAnimType.None;
            Assert.False(enemy.Active);
            Assert.Equal(4, enemy.level);

            Run(action);

            Assert.True(enemy.Active);
            Assert.Equal(new Vector2(300, 400), enemy.Position);
            bool inArena = false;
            for (int i = 0; i < arena.currentAndGlobalEnemyArray_count; i++) { inArena |= arena.currentAndGlobalEnemyArray[i] == enemy; }
            Assert.True(inArena);
            Assert.True(m_game.PhysicsManager.Contains(enemy));
        }

        [Fact]
        public void LevelEndAction_PassingTheStage_ShowsTheWrapUp()
        {
            ArenaScreen arena = new ArenaScreen(m_game);
            arena.AddLayer("31|Game", 1, 1, 0, 0, true, Color.White, false, false, true);
            arena.gameLayerIndex = 0;
            arena.Initialize();

            Run(new LevelEndAction(arena, true));

            Assert.Equal(ScreenType.WrapUp, m_game.ScreenManager.CurrentScreenType);
        }
    }
}
