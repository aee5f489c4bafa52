using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brawler2D;
using CDGCore;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class EnemiesTests : IDisposable
    {
        // Every type that EnemyManager.CreateEnemyObj makes, but the bosses and the parts of their fights (BossTests) and
        // the dummies (PlayerObjTests, ObjectsTests).
        private static readonly EnemyType[] OrdinaryTypes =
        {
            EnemyType.Enemy_Leech_Basic, EnemyType.Enemy_Leech_Advanced, EnemyType.Enemy_Leech_Expert, EnemyType.Enemy_Leech_Miniboss, EnemyType.Enemy_BigLeech,
            EnemyType.Enemy_BlackMask_Basic, EnemyType.Enemy_BlackMask_Advanced, EnemyType.Enemy_BlackMask_Expert, EnemyType.Enemy_BlackMask_Miniboss,
            EnemyType.Enemy_Hoplite_Basic, EnemyType.Enemy_Hoplite_Advanced, EnemyType.Enemy_Hoplite_Expert, EnemyType.Enemy_Hoplite_Miniboss, EnemyType.Enemy_Hoplite_Miniboss2, EnemyType.Enemy_Hoplite_Friendly,
            EnemyType.Enemy_Artillerist_Basic, EnemyType.Enemy_Artillerist_Advanced, EnemyType.Enemy_Artillerist_Expert, EnemyType.Enemy_Artillerist_Miniboss, EnemyType.Enemy_Artillerist_Friendly,
            EnemyType.Enemy_Minitaur_Basic, EnemyType.Enemy_Minitaur_Advanced, EnemyType.Enemy_Minitaur_Expert, EnemyType.Enemy_Minitaur_Miniboss, EnemyType.Enemy_Minitaur_Friendly,
            EnemyType.Enemy_ShieldKnight_Basic, EnemyType.Enemy_ShieldKnight_Advanced, EnemyType.Enemy_ShieldKnight_Expert, EnemyType.Enemy_ShieldKnight_Miniboss,
            EnemyType.Enemy_MGTurret_Basic, EnemyType.Enemy_MGTurret_Advanced, EnemyType.Enemy_MGTurret_Expert, EnemyType.Enemy_MGTurret_Miniboss,
            EnemyType.Enemy_Buffer_Basic, EnemyType.Enemy_Buffer_Advanced, EnemyType.Enemy_Buffer_Expert, EnemyType.Enemy_Buffer_Miniboss,
            EnemyType.Enemy_Sniper_Basic, EnemyType.Enemy_Sniper_Advanced, EnemyType.Enemy_Sniper_Expert, EnemyType.Enemy_Sniper_Miniboss,
            EnemyType.Enemy_GiantBrute_Basic, EnemyType.Enemy_GiantBrute_Advanced, EnemyType.Enemy_GiantBrute_Expert, EnemyType.Enemy_GiantBrute_Miniboss,
            EnemyType.Enemy_Spinner_Basic, EnemyType.Enemy_Spinner_Advanced, EnemyType.Enemy_Spinner_Expert, EnemyType.Enemy_Spinner_Miniboss,
            EnemyType.Enemy_Sparker_Basic, EnemyType.Enemy_Sparker_Advanced, EnemyType.Enemy_Sparker_Expert, EnemyType.Enemy_Sparker_Miniboss,
            EnemyType.Enemy_Grenadier_Basic, EnemyType.Enemy_Grenadier_Advanced, EnemyType.Enemy_Grenadier_Expert, EnemyType.Enemy_Grenadier_Miniboss,
            EnemyType.Enemy_Lycaon_Basic, EnemyType.Enemy_Lycaon_Advanced, EnemyType.Enemy_Lycaon_Expert, EnemyType.Enemy_Lycaon_Miniboss, EnemyType.Enemy_Lycaon_Miniboss2,
            EnemyType.Enemy_WallCannon_Basic, EnemyType.Enemy_WallCannon_Advanced, EnemyType.Enemy_WallCannon_Expert, EnemyType.Enemy_WallCannon_Miniboss,
            EnemyType.Enemy_TimeBomb_Basic, EnemyType.Enemy_TimeBomb_Advanced, EnemyType.Enemy_TimeBomb_Expert, EnemyType.Enemy_TimeBomb_Miniboss, EnemyType.Enemy_TimeBomb_Miniboss2,
            EnemyType.Enemy_Hexxer_Basic, EnemyType.Enemy_Hexxer_Advanced, EnemyType.Enemy_Hexxer_Expert, EnemyType.Enemy_Hexxer_Miniboss,
            EnemyType.Enemy_Key_1, EnemyType.Enemy_Key_2, EnemyType.Enemy_Key_3, EnemyType.Enemy_Key_4,
            EnemyType.Enemy_Key_Small_Hoplite, EnemyType.Enemy_Key_Small_Sparker, EnemyType.Enemy_Key_Small_Artillerist, EnemyType.Enemy_Key_Small_Minitaur,
            EnemyType.Enemy_Key_Small_Leech, EnemyType.Enemy_Key_Small_Grenadier, EnemyType.Enemy_Key_Small_Lycaon, EnemyType.Enemy_Key_Small_Spinner,
            EnemyType.Enemy_Landmine_Basic, EnemyType.Enemy_Landmine_Advanced, EnemyType.Enemy_Landmine_Expert,
            EnemyType.Enemy_Signpost_Basic, EnemyType.Enemy_Signpost_Tiny,
            EnemyType.Hazard_Spike_Floor, EnemyType.Hazard_Spike_Block, EnemyType.Hazard_Acid, EnemyType.Hazard_FloorTrap_Basic,
            EnemyType.Enemy_Cat_Basic, EnemyType.Enemy_Cat_Flying, EnemyType.Enemy_Dog_Basic,
            EnemyType.Chest_Basic, EnemyType.Chest_Advanced, EnemyType.Chest_Expert, EnemyType.Chest_ExpertDud, EnemyType.Chest_Special,
            EnemyType.Breakable_Grass_Basic, EnemyType.Breakable_Grass2_Basic, EnemyType.Breakable_Grass3_Basic, EnemyType.Breakable_Grass4_Basic,
            EnemyType.Breakable_Debris_Basic, EnemyType.Breakable_Bag_Basic, EnemyType.Breakable_SnowMound_Basic, EnemyType.Breakable_Campfire_Basic,
            EnemyType.Breakable_ElectricFan_Basic, EnemyType.Breakable_Barrel_Basic, EnemyType.Breakable_BalloonBlue_Basic, EnemyType.Breakable_BalloonRed_Basic,
            EnemyType.Breakable_BalloonYellow_Basic, EnemyType.Breakable_BalloonGreen_Basic, EnemyType.Breakable_TreeTrunk_Basic, EnemyType.Breakable_ForceWallTile_Basic,
            EnemyType.Breakable_WallTile_Basic, EnemyType.Breakable_WallTile2_Basic, EnemyType.Breakable_WallTile3_Basic,
            EnemyType.Breakable_WallTileTown_Basic, EnemyType.Breakable_WallTileTown2_Basic, EnemyType.Breakable_WallTileTown3_Basic,
            EnemyType.Breakable_WallTileForest_Basic, EnemyType.Breakable_WallTileForest2_Basic, EnemyType.Breakable_WallTileForest3_Basic,
            EnemyType.Breakable_WallTileDesert_Basic, EnemyType.Breakable_WallTileDesert2_Basic, EnemyType.Breakable_WallTileDesert3_Basic,
            EnemyType.Breakable_WallTileCrystalBlue_Basic, EnemyType.Breakable_WallTileCrystalRed_Basic, EnemyType.Breakable_WallTileCrystalGreen_Basic, EnemyType.Breakable_WallTileCrystalYellow_Basic,
            EnemyType.Monolith_1, EnemyType.Monolith_2, EnemyType.Monolith_3, EnemyType.Monolith_4,
        };

        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_player;
        private string m_dir = Directory.CreateTempSubdirectory().FullName;

        // On the title screen, a host on the first gamepad, whom the enemies target.
        public EnemiesTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            ToTitleWithHost();
        }

        private void ToTitleWithHost()
        {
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

        private bool Within(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        // The lines the console got: a sprite or container that is asked for and not loaded is logged there.
        private static List<string> ConsoleLines()
        {
            return (List<string>)typeof(CDConsole).GetField("m_lines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // The types a batch of 16 at a time, each batch in a stage of its own, spawned together by the stage's script
        // (with room under the spawn limit for all) at markers 0, 1, 2... on both sides of the host, whom the script
        // makes invincible (as a boss arena's script may) once the arena's own three seconds of it are over, so that a
        // batch cannot down him: each spawns, acts for four
        // seconds (most come to attack him) with no name, label or child missing, and takes the host's hits through the
        // damage entry that a player's weapon box reaches (EnemyObj.CollisionResponse): an enemy loses health and a hit
        // of the rest kills it; allies, hazards and props (isNotEnemy) take the hit by their own rules. A batch that
        // throws is walked again a type at a time, which names the type.
        [Fact]
        public void EveryOrdinaryEnemy_SpawnsActsTakesDamageAndDies()
        {
            List<string> failures = new List<string>();
            for (int i = 0; i < OrdinaryTypes.Length; i += BatchSize)
            {
                EnemyType[] batch = OrdinaryTypes.Skip(i).Take(BatchSize).ToArray();
                try
                {
                    failures.AddRange(Walk(batch));
                }
                catch (Exception)
                {
                    foreach (EnemyType type in batch)
                    {
                        ToTitleWithHost();
                        try
                        {
                            failures.AddRange(Walk(new[] { type }));
                        }
                        catch (Exception e)
                        {
                            failures.Add(type + ": " + e.GetType().Name + ": " + e.Message + " at " + string.Join(" / ", e.StackTrace.Split('\n').Take(3).Select(line => line.Trim())));
                        }
                    }
                }
            }
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        private const int BatchSize = 16;

        private IEnumerable<string> Walk(EnemyType[] types)
        {
            string file = Path.Combine(m_dir, "Level_EnemiesTest_" + types[0] + ".xml");
            File.WriteAllText(file, @"<Level>
  <Start X='520' Y='370'/>
  <Layer layerName='Game' gameLayer='true'/>
  <GlobalZone X='0' Y='0' Width='960' Height='540'>SetGlobalEnemySpawnLimit(100); Wait(3.2); MakePlayersInvincible(true); "
                + string.Concat(types.Select((type, i) => "SpawnEnemy(" + type + ", " + i + "); ")) + @"</GlobalZone>
" + string.Concat(types.Select((type, i) => "  <Marker Name='" + i + "' X='" + (180 + i / 4 * 140 + i / 8 * 260) + "' Y='" + (250 + i % 4 * 80) + "'/>\n")) + @"</Level>");
            m_game.PlayerManager.ResetAllPlayerStates(true);
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
            if (!Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == file, 600))
            {
                return new[] { string.Join(", ", types) + ": their stage does not load" };
            }
            ArenaScreen stage = m_game.ScreenManager.arenaScreen;
            // Each type's enemy: the one of its class, else (a type made as another's class) the one of its number.
            List<EnemyObj> made = stage.currentAndGlobalEnemyArray.data.Take(stage.currentAndGlobalEnemyArray_count).ToList();
            EnemyObj[] enemies = types.Select(type => made.FirstOrDefault(e => e.GetType().Name == type.ToString())).ToArray();
            made.RemoveAll(e => enemies.Contains(e));
            for (int i = 0; i < types.Length; i++)
            {
                if (enemies[i] == null)
                {
                    enemies[i] = made.First(e => e.objType == (int)types[i]);
                    made.Remove(enemies[i]);
                }
            }
            List<string> failures = new List<string>();
            Within(() => enemies.All(e => e.Active && !e.isSpawning), 450);
            List<int> subjects = new List<int>();
            for (int i = 0; i < types.Length; i++)
            {
                if (enemies[i].Active && !enemies[i].isSpawning)
                {
                    subjects.Add(i);
                }
                else
                {
                    failures.Add(types[i] + ": it does not spawn");
                }
            }

            // From their spawn on, any sprite or container asked for and missing is a failure (while one is made, a
            // subclass's base constructor asks for the base's container before the subclass changes to its own). They
            // act for four seconds.
            ConsoleLines().Clear();
            Within(() => false, 120);
            foreach (int i in subjects.Where(i => enemies[i].NumChildren == 0))
            {
                failures.Add(types[i] + ": it has no sprite");
            }

            // A sign shows the text of its tag, which a stage's end script gives it (RunStageEndScript's fourth argument).
            foreach (Enemy_Signpost_Basic sign in enemies.OfType<Enemy_Signpost_Basic>())
            {
                sign.Tag = "Sign_" + sign.GetType().Name;
            }

            // The host's hits, a quarter of a second apart as the hit list lets them land (one that dodges, is knocked
            // down or is in an action that a hit cannot interrupt takes none): a third of its health until it loses
            // some, then the rest until it dies. Invincible (the BlackMask miniboss for its first 32 seconds, an Expert
            // by its commander effect for 10), it takes none of a hit; its invincibility is then ended as its running
            // out would end it. One that is not an enemy takes one hit and goes on for two seconds.
            PlayerClassObj attacker = m_player.currentPlayerClass;
            Dictionary<int, float> healthBefore = subjects.ToDictionary(i => i, i => enemies[i].CurrentHealth);
            HashSet<int> damaged = new HashSet<int>(), done = new HashSet<int>();
            for (int frame = 0; frame < 900 && done.Count < subjects.Count; frame++)
            {
                foreach (int i in subjects.Where(i => !done.Contains(i)))
                {
                    EnemyObj enemy = enemies[i];
                    if (enemy.isNotEnemy)
                    {
                        if (frame == 0)
                        {
                            enemy.HitCharacter(attacker, enemy.Position, (float)Math.Ceiling(enemy.MaxHealth / 3f));
                        }
                        else if (frame >= 60)
                        {
                            done.Add(i);
                        }
                        continue;
                    }
                    if (enemy.CurrentHealth < healthBefore[i])
                    {
                        damaged.Add(i);
                    }
                    if (enemy.IsKilled && !enemy.Active)
                    {
                        done.Add(i);
                    }
                    else if (frame % 16 == 0 && enemy.CurrentHealth > 0)
                    {
                        if (enemy.hasStatusEffect(StatusEffect.Invincible))
                        {
                            float before = enemy.CurrentHealth;
                            enemy.HitCharacter(attacker, enemy.Position, (float)Math.Ceiling(enemy.MaxHealth / 3f));
                            if (enemy.CurrentHealth < before)
                            {
                                failures.Add(types[i] + ": it takes damage while invincible");
                            }
                            enemy.RemoveStatusEffect(StatusEffect.Invincible, true);
                        }
                        enemy.HitCharacter(attacker, enemy.Position, (float)Math.Ceiling(damaged.Contains(i) ? enemy.CurrentHealth : enemy.MaxHealth / 3f));
                    }
                }
                m_game.RunOneFrame();
            }
            failures.AddRange(subjects.Where(i => !enemies[i].isNotEnemy && !damaged.Contains(i)).Select(i => types[i] + ": it takes no damage"));
            failures.AddRange(subjects.Where(i => damaged.Contains(i) && !done.Contains(i)).Select(i => types[i] + ": it does not die"));
            failures.AddRange(ConsoleLines().Where(line => line.StartsWith("Failed to change")).Distinct().Select(line => string.Join(", ", types) + ": " + line));
            return failures;
        }

        // The grenadier miniboss, spawned by a stage's script beside the host, both throws grenades and lays mines (its
        // projectiles that a player triggers) within thirty seconds, as its logic blocks choose among them.
        [Fact]
        public void GrenadierMiniboss_ThrowsGrenadesAndLaysMines()
        {
            string file = Path.Combine(m_dir, "Level_EnemiesTest_GrenadierMiniboss.xml");
            File.WriteAllText(file, @"<Level>
  <Start X='520' Y='370'/>
  <Layer layerName='Game' gameLayer='true'/>
  <GlobalZone X='0' Y='0' Width='960' Height='540'>Wait(3.2); MakePlayersInvincible(true); SpawnEnemy(Enemy_Grenadier_Miniboss, 0); </GlobalZone>
  <Marker Name='0' X='220' Y='370'/>
</Level>");
            m_game.PlayerManager.ResetAllPlayerStates(true);
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == file));
            int grenade = SpriteSystem2.SpriteLibrary.GetIndexFromSpriteName("Projectile_Grenade_Sprite");
            bool grenades = false, mines = false;
            Within(() =>
            {
                foreach (ProjectileObj shot in m_game.ProjectileManager.activeObjList.Where(shot => shot.SourceObj is Enemy_Grenadier_Miniboss))
                {
                    grenades |= shot.objType == grenade;
                    mines |= shot.projectileType == ProjectileType.MineRadius_TriggerPlayer;
                }
                return grenades && mines;
            }, 60 * 30);
            Assert.True(grenades, "it throws no grenade");
            Assert.True(mines, "it lays no mine");
        }
    }
}
