using System;
using System.IO;
using System.Linq;
using Brawler2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // The bosses in their arenas, entered as the map enters them, fought by a new profile's player with the keys and the
    // mouse: each boss comes out of its arena's script once its intro is over, and the player's attacks bring it down.
    [Collection("Game")]
    public class BossTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_player;

        public BossTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
        }

        // Back to the title, which lets the player go.
        public void Dispose()
        {
            GameInput.Release();
            m_boot.ToTitle();
        }

        // A new profile made as a new player makes it, with the two classes, and the easy mode taken from the pause menu.
        private void NewPlayer(ClassType first, ClassType second)
        {
            m_player = GameInput.NewProfile(m_boot, "BOSS", first, second);
            GameInput.TakeEasyMode(m_game);
        }

        private bool Within(Func<bool> condition, int frames)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        // Loads the level as the map loads a stage, by its name (or a file by its path), into its class's screen (a plain
        // arena when it has none).
        private void LoadArena(string name)
        {
            m_game.ScreenManager.LoadScreen(name, 0);
            Assert.True(Within(() => !m_game.ScreenManager.IsLoading() && m_game.ScreenManager.arenaScreen is ArenaScreen arena && arena.stageName == name
                && (arena.GetType().Name == Path.GetFileNameWithoutExtension(name) || arena.GetType() == typeof(ArenaScreen)), 600));
        }

        private EnemyObj Boss(EnemyType type)
        {
            ArenaScreen arena = m_game.ScreenManager.arenaScreen;
            return arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).FirstOrDefault(e => e.objType == (int)type);
        }

        // Whether the boss is in one of its attacks: attacking, firing, or running a logic set of its that has a cooldown.
        private bool Attacking(EnemyObj boss)
        {
            return boss.State == CharacterState.Attacking || m_game.ProjectileManager.getFirstProjBySource(boss) != null
                || (boss.m_currentLB != null && boss.m_currentLB.IsActive && (boss.m_currentLB.ActiveLS.Tag ?? "").StartsWith("Tag_CD"));
        }

        // Charon comes out only once his intro is over (he once doomed a class that the intro held, which then never
        // finished dying); the player's attacks bring him down through his dooms, curses and clones (a doomed class lies
        // down, the other fights on and revives it), and his defeat ends the stage in the wrap-up, which leads on to the
        // Styx's end. The Engineer and the Sniper shoot at him, and keep on him through his clones.
        [Fact]
        public void CharonsArena_PlaysHisIntro_ThenIsFoughtAndWon()
        {
            NewPlayer(ClassType.Engineer, ClassType.Sniper);
            LoadArena("Level_W04_TitanBoss_01");
            EnemyObj charon = Boss(EnemyType.Boss_Charon);
            Assert.True(GameInput.Fight(m_game, m_player, () => m_game.ScreenManager.CurrentScreenType == ScreenType.Versus, 900));
            Assert.False(charon.Active);

            Assert.True(GameInput.Fight(m_game, m_player, () => m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp, 15000, charon));
            Assert.True(charon.IsKilled);
            for (int i = 0; i < 40 && m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp; i++)
            {
                GameKeys.Press(m_game, Keys.Enter);
                Within(() => false, 5);
            }
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen.GetType().Name == "Cutscene_W04_StyxEnd_01", 300));
        }

        // The other titans' arenas: the boss comes out of its arena's script (the Turtles only once their intros, which end
        // on the Versus screen, are over), attacks, and loses health to the attacks of the Tank and the Fighter.
        [Theory]
        [InlineData("Level_W01_TitanBoss_01", EnemyType.Boss_Minotaur, false)]
        [InlineData("Level_W02_TitanBoss_01", EnemyType.Boss_Turtle, true)]
        [InlineData("Level_W02_TitanBoss_02", EnemyType.Boss_Turtle_Advanced, true)]
        public void ABossComesOutInItsArena_AttacksAndLosesHealthToThePlayersAttacks(string level, EnemyType type, bool intro)
        {
            NewPlayer(ClassType.Tank, ClassType.Fighter);
            LoadArena(level);
            EnemyObj boss = Boss(type);
            bool versus = false;
            Assert.True(GameInput.Fight(m_game, m_player, () =>
            {
                versus |= m_game.ScreenManager.CurrentScreenType == ScreenType.Versus;
                return boss.Active;
            }, 900));
            Assert.Equal(intro, versus);
            float health = boss.CurrentHealth;
            bool attacked = false;
            Assert.True(GameInput.Fight(m_game, m_player, () => (attacked |= Attacking(boss)) && boss.CurrentHealth < health, 1500, boss));
        }

        // The bosses that no arena names (the red Menoetius, the expert Coeus, Charon's clones) and the enemies tied to the
        // bosses, spawned together by a level's script in a plain arena: each stands in its sprite and its logic runs a
        // while.
        [Fact]
        public void TheBossVariantsAndTheBossesEnemies_SpawnFromALevelScript_AndRun()
        {
            NewPlayer(ClassType.Tank, ClassType.Engineer);
            EnemyType[] types = { EnemyType.Boss_Minotaur_Advanced, EnemyType.Boss_Turtle_Expert, EnemyType.Boss_Charon_Clone, EnemyType.Boss_Charon_Dementia,
                EnemyType.Enemy_Homing_Bomb, EnemyType.Enemy_Landmine_Minotaur, EnemyType.Enemy_Sun_Basic, EnemyType.Enemy_Prometheus_Sitting, EnemyType.Enemy_Prometheus_Computer };
            string dir = Directory.CreateTempSubdirectory().FullName;
            string file = Path.Combine(dir, "Level_BossTests_Tied.xml");
            File.WriteAllText(file, "<Level><Start X='100' Y='700'/><Layer layerName='0|Game' gameLayer='true'/>"
                + "<GlobalZone X='0' Y='0' Width='3000' Height='1080'>SetGlobalEnemySpawnLimit(1000);"
                + string.Concat(types.Select((t, i) => "SpawnEnemy(" + t + ", " + i + ");")) + "</GlobalZone>"
                + string.Concat(types.Select((t, i) => "<Marker Name='" + i + "' X='" + (400 + i * 250) + "' Y='" + (500 + i % 3 * 150) + "'/>")) + "</Level>");
            LoadArena(file);

            EnemyObj[] enemies = null;
            Assert.True(Within(() => (enemies = types.Select(Boss).ToArray()).All(e => e != null && e.Active), 120));
            Within(() => false, 150);
            Assert.All(enemies, e => Assert.True(e.NumChildren > 0 && e.TotalFrames > 1, e.GetType().Name));
            Directory.Delete(dir, true);
        }
    }
}
