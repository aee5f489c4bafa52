/*
 * Night desert arena whose enemies start out dormant and are woken by a call. Initialize zeroes
 * every zone's activation radius, adds ordinary enemies of the global zones as light sources,
 * activates chests at once, and puts enemies tagged Sleeping in a knocked-down pose three levels
 * higher. ActivateArenaEnemies makes each ordinary enemy get up and then calls ActivateEnemy;
 * Update drops the light of killed enemies.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class Level_W03_02 : DesertArenaScreen
    {
        public Level_W03_02(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.World2_MainA;
        }

        public override void Initialize()
        {
            base.Initialize();

            foreach (ArenaZone zone in m_arenaZones)
            {
                zone.enemyActivationRadius = 0;
            }

            foreach (ArenaZone zone in m_globalZones)
            {
                zone.enemyActivationRadius = 0;

                foreach (EnemyObj enemy in zone.enemyList)
                {
                    // Chests are left out of lighting and activated right away instead.
                    if (enemy.isScripted == false && enemy.isNotEnemy == false && !(enemy is Chest_Basic))
                    {
                        zone.AddLightSource(enemy);
                    }

                    if (enemy is Chest_Basic)
                    {
                        ActivateEnemy(enemy as EnemyObj);
                    }
                }
            }

            EnemyObj enemy2;
            for (int i = 0; i < globalEnemyArray_count; i++)
            {
                enemy2 = globalEnemyArray[i];
                if (enemy2.Tag == "Sleeping")
                {
                    enemy2.PlayAnimation("KODownStart", "KODownEnd", true, false);
                    // Each sleeping enemy gains three levels on top of its placed level.
                    enemy2.level += 3;
                }

                if (enemy2.isNotEnemy)
                {
                    // Non-enemies skip their spawn animation and are finished at once.
                    EnemySpawnAnimator.AnimationComplete(enemy2);
                }
            }
        }

        public void ActivateArenaEnemies()
        {
            foreach (EnemyObj enemy in currentZone.enemyList)
            {
                if (enemy.isScripted == false && enemy.isNotEnemy == false && !(enemy is Chest_Basic))
                {
                    enemy.PlayAnimationThenFunction("KOGetUpStart", "KOGetUpEnd", this, "ActivateEnemy", enemy);
                    // Marked scripted after scheduling, so a second call skips enemies already
                    // getting up.
                    enemy.isScripted = true;
                }
            }
        }

        public void ActivateEnemy(EnemyObj enemy)
        {
            if (enemy.isNotEnemy == false && !(enemy is Chest_Basic))
            {
                // Only real, non-chest enemies are held to camera bounds.
                enemy.forceCameraBounds = true;
            }
            Game.EnemyManager.ActivateEnemy(enemy, false);
        }

        public override void Update(float elapsedSeconds)
        {
            // Runs before base.Update and checks currentGlobalZone only, so a killed enemy's light
            // is removed on the frame its death is seen.
            foreach (EnemyObj enemy in currentGlobalZone.enemyList)
            {
                if (enemy.IsKilled && enemy.isNotEnemy == false)
                {
                    currentGlobalZone.RemoveLightSource(enemy);
                }
            }
            base.Update(elapsedSeconds);
        }
    }
}
