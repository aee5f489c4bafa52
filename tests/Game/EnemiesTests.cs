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

        // The attacker's hits of so much damage, a quarter of a second apart as the hit list lets them land (one that
        // dodges, is knocked down or is in an action that a hit cannot interrupt takes none), until the condition holds.
        private bool Hits(EnemyObj enemy, PlayerClassObj attacker, Func<float> damage, Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
            {
                if (i % 16 == 0)
                {
                    enemy.HitCharacter(attacker, enemy.Position, damage());
                }
                m_game.RunOneFrame();
            }
            return condition();
        }

        // Each type in a stage of its own, spawned by the stage's script at marker 0 with the host at the right: it
        // spawns, acts for four seconds with no name, label or child missing, and takes the host's hits through the
        // damage entry that a player's weapon box reaches (EnemyObj.CollisionResponse): an enemy loses health and a hit
        // of the rest kills it; allies, hazards and props (isNotEnemy) take the hit by their own rules.
        [Fact]
        public void EveryOrdinaryEnemy_SpawnsActsTakesDamageAndDies()
        {
            List<string> failures = new List<string>();
            foreach (EnemyType type in OrdinaryTypes)
            {
                try
                {
                    failures.AddRange(Walk(type).Select(failure => type + ": " + failure));
                }
                catch (Exception e)
                {
                    failures.Add(type + ": " + e.GetType().Name + ": " + e.Message + " at " + string.Join(" / ", e.StackTrace.Split('\n').Take(3).Select(line => line.Trim())));
                }
            }
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        private IEnumerable<string> Walk(EnemyType type)
        {
            string file = Path.Combine(m_dir, "Level_EnemiesTest_" + type + ".xml");
            File.WriteAllText(file, @"<Level>
  <Start X='800' Y='400'/>
  <Layer layerName='Game' gameLayer='true'/>
  <GlobalZone X='0' Y='0' Width='960' Height='540'>SpawnEnemy(" + type + @", 0);</GlobalZone>
  <Marker Name='0' X='300' Y='400'/>
</Level>");
            m_game.PlayerManager.ResetAllPlayerStates(true);
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
            if (!Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == file, 3000))
            {
                return new[] { "its stage does not load" };
            }
            ArenaScreen stage = m_game.ScreenManager.arenaScreen;
            EnemyObj enemy = stage.currentAndGlobalEnemyArray.data.Take(stage.currentAndGlobalEnemyArray_count).Single(e => e.objType == (int)type);
            if (!Within(() => enemy.Active && !enemy.isSpawning))
            {
                return new[] { "it does not spawn" };
            }

            // From its spawn on, any sprite or container asked for and missing is a failure (while it is made, a
            // subclass's base constructor asks for the base's container before the subclass changes to its own).
            List<string> failures = new List<string>();
            ConsoleLines().Clear();
            Within(() => false, 240);
            if (enemy.NumChildren == 0)
            {
                failures.Add("it has no sprite");
            }

            PlayerClassObj attacker = m_player.currentPlayerClass;
            if (enemy.isNotEnemy)
            {
                enemy.HitCharacter(attacker, enemy.Position, (float)Math.Ceiling(enemy.MaxHealth / 3f));
                Within(() => false, 60);
            }
            else
            {
                // Invincible (the BlackMask miniboss for its first 32 seconds, an Expert by its commander effect for
                // 10), it takes none of a hit; its invincibility is then ended as its running out would end it.
                if (enemy.hasStatusEffect(StatusEffect.Invincible))
                {
                    float before = enemy.CurrentHealth;
                    enemy.HitCharacter(attacker, enemy.Position, (float)Math.Ceiling(enemy.MaxHealth / 3f));
                    if (enemy.CurrentHealth < before)
                    {
                        failures.Add("it takes damage while invincible");
                    }
                    enemy.RemoveStatusEffect(StatusEffect.Invincible, true);
                }
                float health = enemy.CurrentHealth;
                if (!Hits(enemy, attacker, () => (float)Math.Ceiling(enemy.MaxHealth / 3f), () => enemy.CurrentHealth < health))
                {
                    failures.Add("it takes no damage");
                }
                if (!Hits(enemy, attacker, () => (float)Math.Ceiling(enemy.CurrentHealth), () => enemy.CurrentHealth <= 0) || !Within(() => enemy.IsKilled && !enemy.Active))
                {
                    failures.Add("it does not die");
                }
            }
            failures.AddRange(ConsoleLines().Where(line => line.StartsWith("Failed to change")));
            return failures.Distinct();
        }
    }
}
