using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;
using Xunit;

namespace Tests.Brawler
{
    // The bosses in their arenas, loaded by name as the map loads them: each boss spawns from its arena's script, runs
    // its attacks, takes a player's blows and its defeat ends the level with the wrap-up.
    [Collection("Game")]
    public class BossTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_player;
        private List<Keys> m_keysDown = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        // On the title screen, a host on the keyboard, whom the bosses target.
        public BossTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            m_boot.ToTitle();
            m_player = m_game.PlayerManager.ActivatePlayer(0);
            m_player.isHost = true;
            m_player.secondSwappableClassType = ClassType.Tank;
        }

        // Back to the title, which lets the players go.
        public void Dispose()
        {
            m_keysDown.Remove(Keys.Enter);
            m_game.ScreenManager.LoadScreen(ScreenType.Title);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 60));
        }

        // Runs the game until the condition holds, for so many frames at most, reading each dialogue that opens on the
        // way with Enter as the player does (and picking the coins up, which the end of a stage waits for); whether it held.
        private bool Within(Func<bool> condition, int frames = 600, bool collectCoins = false)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                if (collectCoins && m_game.ItemDropManager.numActiveCoins > 0)
                    m_game.ItemDropManager.PickUpAllItemDrops(true);
                if (m_game.ScreenManager.CurrentScreenType == ScreenType.Dialogue && i % 2 == 0 && !m_keysDown.Contains(Keys.Enter))
                    m_keysDown.Add(Keys.Enter);
                else
                    m_keysDown.Remove(Keys.Enter);
                m_game.RunOneFrame();
            }
            m_keysDown.Remove(Keys.Enter);
            return condition();
        }

        // Loads the level as the map loads a stage, by its name (or a file by its path), into its class's screen (a plain
        // arena when it has none), and has the player play the Tank, whose blows land on enemies (the Engineer's melee box
        // hurts nobody: its shots do).
        private void LoadArena(string name)
        {
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, name);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == name
                && (arena.GetType().Name == Path.GetFileNameWithoutExtension(name) || arena.GetType() == typeof(ArenaScreen)), 240));
            if (m_player.currentClassType != ClassType.Tank)
                m_player.SwapClass(PlayerSpawnAnimType.Instant, ClassType.Tank);
        }

        private EnemyObj Boss(EnemyType type)
        {
            ArenaScreen arena = m_game.ScreenManager.arenaScreen;
            return arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).FirstOrDefault(e => e.objType == (int)type);
        }

        // A blow of the player's class on the boss's body, as the physics hands a player's weapon box to the enemy it
        // overlaps; the shields a boss raises against the other classes are taken off first.
        private void Hit(EnemyObj boss)
        {
            boss.RemoveAllPlayerShields(true);
            Hitbox body = boss.HitboxesArray.Take(boss.HitboxesCount).First(h => h.Type == HitboxType.Body);
            Hitbox weapon = body;
            weapon.Type = HitboxType.Weapon;
            boss.CollisionResponse(m_player.currentPlayerClass, Vector2.Zero, body, weapon);
        }

        // Whether the boss is in one of its attacks: attacking, firing, or running a logic set of its that has a cooldown.
        private bool Attacking(EnemyObj boss)
        {
            return boss.State == CharacterState.Attacking || m_game.ProjectileManager.getFirstProjBySource(boss) != null
                || (boss.m_currentLB != null && boss.m_currentLB.IsActive && (boss.m_currentLB.ActiveLS.Tag ?? "").StartsWith("Tag_CD"));
        }

        // Hits the boss until a blow lands and hurts it, then brings it down to its last point and strikes it down (at
        // which Prometheus turns invincible a while in his next phase).
        private void Defeat(EnemyObj boss)
        {
            float health = boss.CurrentHealth;
            Assert.True(Within(() => { Hit(boss); return boss.CurrentHealth < health; }, 300));
            boss.CurrentHealth = 1;
            Assert.True(Within(() => { if (boss.State != CharacterState.Dying) { Hit(boss); } return boss.State == CharacterState.Dying || boss.IsKilled; }, 800));
        }

        // Whether the arena's script has come to its RunStageEndScript and past the check that no enemy is left: its
        // closing logic set runs (the delays before the stage is set beaten and the wrap-up), the same for every arena.
        private bool StageEnding()
        {
            RunLogicSetAction end = m_game.ScreenManager.arenaScreen.globalZoneList[0].objectiveLS.ActiveLogicAction as RunLogicSetAction;
            return end != null && end.logicSet.ActiveLogicAction is DelayAction;
        }

        // Each boss's defeat (its death sequence, which answers the script's WaitForExternalCall) brings its arena's script to
        // its RunStageEndScript; the rest of that script, on to the wrap-up, is the Scorpions' arena's below.
        [Theory]
        [InlineData("Level_W01_TitanBoss_01", EnemyType.Boss_Minotaur)]
        [InlineData("Level_W02_TitanBoss_01", EnemyType.Boss_Turtle)]
        [InlineData("Level_W02_TitanBoss_02", EnemyType.Boss_Turtle_Advanced)]
        [InlineData("Level_W04_TitanBoss_01", EnemyType.Boss_Charon)]
        [InlineData("Level_W05_TitanBoss_01", EnemyType.Boss_Cronus)]
        [InlineData("Level_W99_TitanBoss_01", EnemyType.Boss_Prometheus)]
        public void ABossSpawnsInItsArena_AttacksTakesDamage_AndItsDefeatEndsTheLevel(string level, EnemyType type)
        {
            LoadArena(level);
            EnemyObj boss = null;
            Assert.True(Within(() => (boss = Boss(type)) != null && boss.Active, 60));
            Assert.True(Within(() => Attacking(boss), 500));

            Defeat(boss);

            Assert.True(Within(StageEnding, 1500));
            Assert.True(Within(() => boss.IsKilled, 120));
        }

        // Lelantos's arena holds two scorpions (the second digs out by the players once the first is down to half its
        // health): the first one's defeat leaves the second, whose defeat ends the level.
        [Fact]
        public void TheScorpionsArena_EndsWhenBothScorpionsAreDefeated()
        {
            LoadArena("Level_W03_TitanBoss_01");
            EnemyObj first = null, second = null;
            Assert.True(Within(() => (first = Boss(EnemyType.Boss_Scorpion)) != null && (second = Boss(EnemyType.Boss_Scorpion_Advanced)) != null
                && first.Active && second.Active, 60));
            Assert.True(Within(() => Attacking(first), 500));

            Defeat(first);
            Assert.True(Within(() => first.IsKilled, 800));
            Assert.False(StageEnding());

            Defeat(second);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp, 900, true));
        }

        // The bosses that no arena names (the red Menoetius, the expert Coeus, Charon's clones) and the enemies tied to the
        // bosses, spawned by a level's script in a plain arena: each stands in its sprite, its logic runs a while, a blow
        // hurts those that blows reach, and each dies.
        [Fact]
        public void TheBossVariantsAndTheBossesEnemies_SpawnFromALevelScript_RunAndDie()
        {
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
            foreach (EnemyObj enemy in enemies.Where(e => e.weaponCollidable && !e.isNotEnemy))
            {
                float health = enemy.CurrentHealth;
                Assert.True(Within(() => { Hit(enemy); return enemy.CurrentHealth < health; }, 60), enemy.GetType().Name);
            }

            foreach (EnemyObj enemy in enemies)
                m_game.EnemyManager.KillEnemy(enemy);
            Assert.True(Within(() => enemies.All(e => e.IsKilled), 60));
            Directory.Delete(dir, true);
        }
    }
}
