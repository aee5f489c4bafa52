/*
 * Runs the Prometheus boss's per-frame behaviour and the helpers its attack logic calls: jump
 * landing indicators and shockwaves, teleporting, a chained "dragon" of bullets fired from a
 * teleporter sprite, summoned walls and minions, and screen fades. Update counts down the shared
 * fireball, symbol-cast, spell-cast and dragon timers and ends each effect when its counter
 * crosses zero, then hands off to the base class. Several fields tie these together:
 * m_changingStates is set by a gold drop and read by the damage calculation, m_teleporterSprite
 * must exist for the dragon chain to fire, and wounded changes teleporting, damage taken and
 * camera constraint. Knockdown, Reset and Dispose tear down whatever effects are still running.
 */
using System;
using System.Linq;
using static BlitNet;
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;

namespace Brawler2D
{
    public partial class Boss_Prometheus : Occlusion_EnemyObj, IGoldDropEnemyObj, IDodgableObj
    {
        /// <summary>
        /// Symbols the boss can cast; None is listed first so it is the default value 0.
        /// </summary>
        public enum SymbolType
        {
            None, ANO, TOH, GO, CEYO
        }
        /// <summary>
        /// Spell kinds; None is the default value 0, and Dragon corresponds to the teleporter-fed
        /// bullet chain driven from Update.
        /// </summary>
        public enum SpellType
        {
            None, Spread, Dragon, Wall
        }

        /// <summary>
        /// Any earlier indicator is removed first, so at most one is held in m_jumpIndicator.
        /// </summary>
        public void DisplayJumpIndicator()
        {
            DestroyJumpIndicator();
            m_jumpIndicator = Game.SpriteManager.GetLayeredSprite("Landing_Indicator");
            m_jumpIndicator.Scale = Vector2.One;
            // Scales the sprite so its width matches the shadow; for example, a shadow 120 wide
            // and a sprite 60 wide give a uniform scale of 2.
            m_jumpIndicator.Scale = new Vector2(this.shadowWidth / m_jumpIndicator.Bounds.Width);
            m_jumpIndicator.Layer = 0;
            m_jumpIndicator.lockLayer = true;
            m_jumpIndicator.TextureColor = Color.Red;
            m_jumpIndicator.Position = this.shadowPosition;
            // With auto-kill disabled the sprite stays alive until DestroyJumpIndicator
            // deactivates it.
            m_jumpIndicator.disableAutoKill = true;
            m_jumpIndicator.AnimationSpeed = 0.05f;
            // The tag is what DestroyJumpIndicator checks before stopping tweens on and
            // deactivating this sprite.
            m_jumpIndicator.Tag = "JumpIndicator";
            m_jumpIndicator.Opacity = 0;

            // Starts fully transparent and fades in over a quarter second; Update later keeps it
            // under the shadow and starts its animation once the boss falls.
            Tweener.Tween.To(m_jumpIndicator, 0.25f, Tweener.Tween.EaseNone, "Opacity", 1);
        }

        public void DestroyJumpIndicator()
        {
            // Only a sprite still carrying the indicator tag is stopped and deactivated; the
            // reference is cleared in every case.
            if (m_jumpIndicator != null && m_jumpIndicator.Tag == "JumpIndicator")
            {
                Tweener.Tween.StopAllContaining(m_jumpIndicator, false);
                m_jumpIndicator.Active = false;
            }
            m_jumpIndicator = null;
        }

        /// <summary>
        /// Fires a ground shockwave at the boss's feet; size sets both axes, with the height
        /// flattened by 2.65, so size 2 gives a scale of (2, about 0.755).
        /// </summary>
        public void CreateShockwave(float size, bool jumping)
        {
            ProjectileData projectileData = new ProjectileData();
            projectileData.collidesWithCollHullTerrainBox = true;
            projectileData.Damage = this.damage;
            projectileData.DestroyOnCollision = true;
            projectileData.Lifespan = 10;
            projectileData.Scale = new Vector2(size, size / 2.65f);
            projectileData.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            projectileData.canStun = true;
            projectileData.hasShadow = false;
            projectileData.destroyOnAnimationEnd = true;
            // These later assignments are the ones in effect: the shockwave survives collisions,
            // ends when its animation ends, and tests character terrain boxes rather than
            // collision-hull terrain boxes.
            projectileData.DestroyOnCollision = false;
            projectileData.collidesWithCharacterTerrainBox = true;
            projectileData.collidesWithCollHullTerrainBox = false;

            ProjectileObj spawnedProj = Game.ProjectileManager.FireProjectile(projectileData, this);
            spawnedProj.PlayAnimation(false);
            spawnedProj.lockLayer = true;
            // Placed at the boss position pushed down by the shadow offset so it appears on the
            // ground, on a locked layer just above 0.
            spawnedProj.Position = this.Position;
            spawnedProj.Y += this.shadowYOffset;
            spawnedProj.Layer = 0.001f;
            spawnedProj.AnimationSpeed = 0.05f;
            // Hits always knock the target down, with slightly reduced knockdown speed and
            // slightly increased distance.
            spawnedProj.forceKnockdown = true;
            spawnedProj.knockdownSpeedMod = 0.935f;
            spawnedProj.knockdownDistanceMod = 1.1f;

            ((Game.ScreenManager.CurrentScreen as BrawlerScreen)).ShakeScreen(0.25f, new Vector2(3, 3));
            // The landing sound is positioned at the spawned shockwave rather than at the boss.
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_jump_land", spawnedProj as IPositionalObj);
        }

        /// <summary>
        /// ToList takes a separate snapshot of the current durations before every effect is
        /// removed, so RestoreAllStatusEffects can reapply them later.
        /// </summary>
        public void StoreAndRemoveAllStatusEffects()
        {
            m_storedStatusEffects = m_statusEffectDurations.ToList();
            this.RemoveAllStatusEffects();
        }

        /// <summary>
        /// Each list index is cast to a StatusEffect value and reapplied with the stored entry at
        /// that index; index 0 is skipped.
        /// </summary>
        public void RestoreAllStatusEffects()
        {
            for (int i = 0; i < m_storedStatusEffects.Count; i++)
            {
                if (i > 0)
                {
                    this.ApplyStatusEffect(this, (StatusEffect)i, m_storedStatusEffects[i]);
                }
            }
        }

        /// <summary>
        /// Runs only on the master client, which then sends the final position to the others
        /// through Net.Master.Teleport.
        /// </summary>
        public void Teleport()
        {
            if (Lobby.IsMaster == false)
            {
                return;
            }
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                // A wounded boss always goes to the centre of the current zone instead of near its
                // target.
                if (wounded == true)
                {
                    this.Position = arenaScreen.currentZone.zoneRect.Center;
                }
                else
                {
                    NavMeshObj navMesh = arenaScreen.currentZone.navMesh;
                    if (navMesh != null && currentTarget != null)
                    {
                        CDGRect navRect = navMesh.Bounds;

                        // Picks a distance between the X and Y of m_teleportRadius and a start
                        // angle between -180 and 180, then offsets from the target's shadow.
                        float teleportRadiusX = cs.Blit.RNG.get(223).RandomFloat(m_teleportRadius.X, m_teleportRadius.Y);
                        float radius = teleportRadiusX;
                        float rotation = m_rng.RandomInt(-180, 180);
                        Vector2 offsetFromTarget = CDGMath.AngleToVector(rotation) * radius;
                        Vector2 newPos = currentTarget.shadowPosition + offsetFromTarget;
                        int tryCount = 0;
                        // Rotates the candidate point around the target by 10 per try until it
                        // falls inside the navmesh; 36 tries of 10 make a full turn of 360.
                        while (!navMesh.Contains(newPos))
                        {
                            tryCount++;
                            rotation += 10;
                            offsetFromTarget = CDGMath.AngleToVector(rotation) * radius;
                            newPos = currentTarget.shadowPosition + offsetFromTarget;
                            // After 36 tries the angle is back where it started (a start of 35
                            // ends at 395), so on failure the boss is placed at the first,
                            // off-mesh point.
                            if (tryCount >= 36)
                            {
                                System.Console.WriteLine("Cannot teleport.  No valid safe teleport position could be found");
                                break;
                            }
                        }
                        // Subtracting shadowOffset puts the boss's shadow, not its origin, on the
                        // chosen point.
                        this.Position = newPos - shadowOffset;
                    }
                    else
                    {
                        System.Console.WriteLine("Cannot teleport. No navmesh detected in current arena.");
                    }
                }
            }
            else
            {
                System.Console.WriteLine("Cannot teleport. No arena detected.");
            }
            // The position is sent even when no arena or navmesh was found, in which case it is
            // unchanged.
            Net.Master.Teleport(this, this.Position);
        }

        /// <summary>
        /// While floating the base physics step is skipped entirely, so the boss holds its position
        /// in the air.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            if (this.floating == false)
            {
                base.UpdatePhysics(elapsedSeconds);
            }
        }

        public override void Update(float elapsedSeconds)
        {
            m_stickSlamFrameSound.Update(elapsedSeconds);
            // The dummy target follows the camera every frame.
            m_dummyTarget.Position = Game.Camera.Position;

            // The fireball loop sound gets progress from 0 to 1; with a timer of 2 and 0.5 seconds
            // left, 1 - 0.5/2 gives 0.75.
            if (m_fireballLoopCounter > 0)
            {
                m_fireballLoopCounter -= elapsedSeconds;
                if (m_fireballLoopSFX != null)
                {
                    float amountCompleted = 1 - (m_fireballLoopCounter / m_fireballLoopTimer);
                    m_fireballLoopSFX.setParameterValue("fireball_duration", amountCompleted);
                }
            }

            // The positive guard means each casting flag is cleared only once, on the frame its
            // counter crosses zero.
            if (m_symbolCastCounter > 0)
            {
                m_symbolCastCounter -= elapsedSeconds;
                if (m_symbolCastCounter <= 0)
                {
                    this.castingSymbol = false;
                }
            }

            if (m_spellCastCounter > 0)
            {
                m_spellCastCounter -= elapsedSeconds;
                if (m_spellCastCounter <= 0)
                {
                    this.castingSpell = false;
                }
            }

            // Each time the delay counter runs out it is reloaded with m_dragonBulletDelay and one
            // segment of the dragon is fired from the teleporter, until m_dragonBulletCounter
            // reaches zero.
            if (m_dragonBulletCounter > 0)
            {
                m_dragonBulletDelayCounter -= elapsedSeconds;
                if (m_dragonBulletDelayCounter <= 0)
                {
                    m_dragonBulletDelayCounter = m_dragonBulletDelay;
                    m_dragonBulletCounter--;
                    if (m_teleporterSprite != null)
                    {
                        // The first segment is the head: it aims at the current target's shadow
                        // and homes on that target.
                        if (m_previousDragonBullet == null)
                        {
                            float angle = CDGMath.AngleBetweenPts(m_teleporterSprite.Position, this.currentTarget.shadowPosition);
                            m_previousDragonBullet = this.FireBullet(m_dragonBulletProjData, m_teleporterSprite.Position, angle, this.currentTarget);
                            m_previousDragonBullet.Layer = m_teleporterSprite.Layer + 0.001f;
                            // With super Ceyo the head uses the alternate sprite and restarts the
                            // visibility count at 1.
                            if (this.m_superCeyoActivated == true)
                            {
                                m_superDragonInvisCounter = 1;
                                m_previousDragonBullet.ChangeSprite("Projectile_SnakeHead2_Bullet");
                            }
                            else
                            {
                                m_previousDragonBullet.ChangeSprite("Projectile_SnakeHead_Bullet");
                            }
                            m_previousDragonBullet.PlayAnimation("AttackLoopStart", "AttackLoopEnd", true);
                            m_previousDragonBullet.Tag = "DragonBullet";
                        }
                        else
                        {
                            // Every later segment aims at and homes on the segment fired before
                            // it, so the bullets trail the head as a chain.
                            float angle = CDGMath.AngleBetweenPts(m_teleporterSprite.Position, m_previousDragonBullet.Position);
                            m_previousDragonBullet = this.FireBullet(m_dragonBulletProjData, m_teleporterSprite.Position, angle, m_previousDragonBullet);
                            m_previousDragonBullet.Layer = m_teleporterSprite.Layer + 0.001f;
                            m_previousDragonBullet.Tag = "DragonBullet";
                            if (this.m_superCeyoActivated == true)
                            {
                                m_superDragonInvisCounter += 1;
                                // Under super Ceyo only every sixth segment can be seen or hit:
                                // counts 2 to 5 are hidden and non-collidable, 6 is shown, 7 to 11
                                // hidden, 12 shown.
                                if (m_superDragonInvisCounter % 6 != 0)
                                {
                                    m_previousDragonBullet.Visible = false;
                                    m_previousDragonBullet.Collidable = false;
                                }
                                else
                                {
                                    m_previousDragonBullet.Visible = true;
                                    m_previousDragonBullet.Collidable = true;
                                }
                                // Super Ceyo segments animate at 0.6/18, about 0.033, twice the
                                // normal 0.6/36, about 0.017.
                                m_previousDragonBullet.AnimationSpeed = 0.600f / 18f;
                            }
                            else
                            {
                                m_previousDragonBullet.AnimationSpeed = 0.6f / 36f;
                            }
                        }

                        // The teleporter is removed once the last segment has been fired.
                        if (m_dragonBulletCounter <= 0)
                        {
                            this.DestroyTeleporter();
                        }
                    }
                    else
                    {
                        // Without a teleporter the chain cannot fire, so its remaining count is
                        // cleared.
                        System.Console.WriteLine("Could not find teleporter for dragon. Ending dragon logic");
                        m_dragonBulletCounter = 0;
                    }
                }
            }

            // Adds the distance moved this frame to the dodge total and ends the dodge once the
            // total reaches m_dodgeDistance.
            if (this.State == CharacterState.Dodging)
            {
                var moveVector = this.Heading * this.CurrentSpeed * elapsedSeconds;
                var dist = Math.Abs(moveVector.Length());
                m_dodgeDistanceCounter += dist;
                if (m_dodgeDistanceCounter >= m_dodgeDistance)
                {
                    this.isDodging = false;
                }
            }

            if (m_jumpIndicator != null)
            {
                m_jumpIndicator.Position = this.shadowPosition;
                // The indicator starts animating once the boss is falling, that is when
                // fakeAccelerationY is positive.
                if (m_jumpIndicator.IsAnimating == false && this.fakeAccelerationY > 0)
                {
                    m_jumpIndicator.PlayAnimation(true);
                }
            }

            if (this.inAir == true && this.State != CharacterState.KnockedDown)
            {
                if (this.fakeAccelerationY > 0)
                {
                    // The leap loop is restarted only when the current frame is outside its label
                    // range, so the looping animation is not reset every frame.
                    if (this.CurrentFrame < this.GetFrameFromLabel("LeapFallingStart") ||
                        this.CurrentFrame > this.GetFrameFromLabel("LeapFallingEnd"))
                    {
                        this.PlayAnimation("LeapFallingStart", "LeapFallingEnd", true);
                    }
                }
                else
                {
                    if (this.CurrentFrame < this.GetFrameFromLabel("LeapRisingStart") ||
                        this.CurrentFrame > this.GetFrameFromLabel("LeapRisingEnd"))
                    {
                        this.PlayAnimation("LeapRisingStart", "LeapRisingEnd", true);
                    }
                }
            }

            // The base update runs after all boss-specific timers and animations.
            base.Update(elapsedSeconds);
        }

        public void DestroyDragonBullet()
        {
            Game.ProjectileManager.DestroyAllProjectilesByTag("DragonBullet");
        }

        /// <summary>
        /// Walls are stored as indices into the enemy manager's array; only ones still active,
        /// alive and with a physics manager get their death animation.
        /// </summary>
        public void DestroyAllSummonedWalls(bool playDestroySound)
        {
            bool wasDestroyed = false;
            for (int i = 0; i < m_wallsList.Count; i++)
            {
                EnemyObj wall = Game.EnemyManager.enemyArray[m_wallsList[i]];
                if (wall.Active == true && wall.IsKilled == false && wall.PhysicsManager != null)
                {
                    wall.NotifyRunDeathAnimation(this);
                    wasDestroyed = true;
                }
            }

            // The end sound plays only when requested and when at least one wall was actually
            // destroyed.
            if (playDestroySound == true)
            {
                if (wasDestroyed == true)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_blocks_end", this);
                }
            }
        }

        public void SummonMinions()
        {
            // Spawns five minions from the current summon list, placed between the minimum and
            // maximum summon distances from the boss.
            Game.EnemyManager.SpawnRPEnemies(this.m_summonListIndex, this, m_summonValueAmount, m_summonLevelDifference,
                                             new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.Switch,
                                             animType: EnemySpawnAnimType.Summon, rpSpawnAmount: 5);
        }

        /// <summary>
        /// A successful gold drop sets m_changingStates, which GetTotalDamageDealt then uses to cut
        /// incoming damage.
        /// </summary>
        public override bool PerformGoldDropCheck()
        {
            bool dropGold = base.PerformGoldDropCheck();
            if (dropGold == true)
            {
                m_changingStates = true;
            }
            return dropGold;
        }

        public override float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            // A wounded boss takes no damage at all.
            if (this.wounded == true)
            {
                return 0;
            }

            var damage = base.GetTotalDamageDealt(damageObj, dmgOverride);
            // While changing states incoming damage is quartered; 40 becomes 10.
            if (m_changingStates == true)
            {
                return damage * 0.25f;
            }
            return base.GetTotalDamageDealt(damageObj, dmgOverride);
        }

        /// <summary>
        /// Any knockdown removes the teleporter; if the boss is dead, the dragon chain, fireball
        /// loop, summoned walls and music are also stopped.
        /// </summary>
        public override void Knockdown(IDamageObj attacker)
        {
            base.Knockdown(attacker);
            if (m_teleporterSprite != null)
            {
                this.DestroyTeleporter();
            }

            if (this.CurrentHealth <= 0)
            {
                this.m_dragonBulletCounter = 0;
                this.StopFireballLoop();
                this.DestroyAllSummonedWalls(true);
                this.StopMusic();
            }
        }

        /// <summary>
        /// Sets the fade colour to white before fading; FadeFromWhite does not set a colour, so it
        /// relies on this having run first.
        /// </summary>
        public void FadeToWhite()
        {
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            arenaScreen.globalFadeColour = Color.White;
            arenaScreen.FadeScreen(1, 0, 1);
        }

        public void FadeFromWhite()
        {
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            arenaScreen.FadeScreen(1, 1, 0);
        }

        public void StopMusic()
        {
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).StopMusic();
        }

        public void ExecuteExternalResumeCall()
        {
            Game.ScreenManager.arenaScreen.currentZone.ExecuteExternalResumeCall();
        }

        public void PauseScreen() { Game.ScreenManager.CurrentScreen.PauseScreen(); }
        public void UnpauseScreen() { Game.ScreenManager.CurrentScreen.UnpauseScreen(); }

        /// <summary>
        /// Camera constraint is skipped while wounded, the same state in which Teleport moves the
        /// boss to the zone centre.
        /// </summary>
        public override void ConstrainToCamera(float elapsedSeconds)
        {
            if (this.wounded == false)
            {
                base.ConstrainToCamera(elapsedSeconds);
            }
        }

        /// <summary>
        /// Breakable enemies touched by the boss are knocked down before normal collision handling.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            BreakableEnemyObj otherEnemy = otherObj as BreakableEnemyObj;
            if (otherEnemy != null)
            {
                otherEnemy.Knockdown(this);
            }

            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // A floating boss is put back on the ground by clearing floating and its jump anchor
            // offset.
            if (this.floating == true)
            {
                this.floating = false;
                this.jumpAnchorOffsetY = 0;
            }

            // The teleporter is kept while dragon segments remain to be fired, since the chain
            // fires from it.
            if (m_teleporterSprite != null && m_dragonBulletCounter <= 0)
            {
                this.DestroyTeleporter();
            }

            this.castingSymbol = false;
            this.castingSpell = false;
            this.Scale = new Vector2(m_storedScale);
            this.applyWeakness = false;
            this.wounded = false;
            this.DestroyJumpIndicator();
            this.Collidable = true;

            // Knockdown and stun defence return to their stored values.
            this.knockdownDefense = m_storedKnockdownDef;
            this.stunDefense = m_storedStunDef;

            base.Reset(resetDeathState, stopAllTweens);

            // The fireball loop is stopped after the base reset has run.
            this.StopFireballLoop();
        }

        /// <summary>
        /// The IsDisposed guard makes repeated calls do nothing; each logic block is disposed if
        /// present and its field cleared.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                if (m_knockdownLB != null)
                {
                    m_knockdownLB.Dispose();
                }
                m_knockdownLB = null;
                if (m_switchLogicLB != null)
                {
                    m_switchLogicLB.Dispose();
                }
                m_switchLogicLB = null;
                if (m_castFourSymbolLogicLB != null)
                {
                    m_castFourSymbolLogicLB.Dispose();
                }
                m_castFourSymbolLogicLB = null;
                if (m_meleeLB != null)
                {
                    m_meleeLB.Dispose();
                }
                m_meleeLB = null;
                if (m_melee2LB != null)
                {
                    m_melee2LB.Dispose();
                }
                m_melee2LB = null;
                if (m_projectileLB != null)
                {
                    m_projectileLB.Dispose();
                }
                m_projectileLB = null;
                if (m_projectile2LB != null)
                {
                    m_projectile2LB.Dispose();
                }
                m_projectile2LB = null;
                if (m_wanderLB != null)
                {
                    m_wanderLB.Dispose();
                }
                m_wanderLB = null;
                if (m_wander2LB != null)
                {
                    m_wander2LB.Dispose();
                }
                m_wander2LB = null;
                if (m_cooldownLB != null)
                {
                    m_cooldownLB.Dispose();
                }
                m_cooldownLB = null;
                if (m_summonShieldLogic != null)
                {
                    m_summonShieldLogic.Dispose();
                }
                m_summonShieldLogic = null;
                if (m_comboAttack1Logic != null)
                {
                    m_comboAttack1Logic.Dispose();
                }
                m_comboAttack1Logic = null;
                if (m_comboAttack2Logic != null)
                {
                    m_comboAttack2Logic.Dispose();
                }
                m_comboAttack2Logic = null;
                if (m_comboAttack3Logic != null)
                {
                    m_comboAttack3Logic.Dispose();
                }
                m_comboAttack3Logic = null;
                if (m_attackTell != null)
                {
                    m_attackTell.Dispose();
                }
                m_attackTell = null;
                if (m_attackExit != null)
                {
                    m_attackExit.Dispose();
                }
                m_attackExit = null;
                if (m_attack1 != null)
                {
                    m_attack1.Dispose();
                }
                m_attack1 = null;
                if (m_attack2 != null)
                {
                    m_attack2.Dispose();
                }
                m_attack2 = null;
                if (m_attack3 != null)
                {
                    m_attack3.Dispose();
                }
                m_attack3 = null;
                if (m_dashAttackLogic != null)
                {
                    m_dashAttackLogic.Dispose();
                }
                m_dashAttackLogic = null;
                if (m_jumpAttackLogic != null)
                {
                    m_jumpAttackLogic.Dispose();
                }
                m_jumpAttackLogic = null;
                if (m_teleSlashLogic != null)
                {
                    m_teleSlashLogic.Dispose();
                }
                m_teleSlashLogic = null;
                if (m_genericDashAttackLogic != null)
                {
                    m_genericDashAttackLogic.Dispose();
                }
                m_genericDashAttackLogic = null;
                if (m_getUpTeleSlashLogic != null)
                {
                    m_getUpTeleSlashLogic.Dispose();
                }
                m_getUpTeleSlashLogic = null;
                if (m_woundedLogic != null)
                {
                    m_woundedLogic.Dispose();
                }
                m_woundedLogic = null;
                if (m_genericTeleportLogic != null)
                {
                    m_genericTeleportLogic.Dispose();
                }
                m_genericTeleportLogic = null;
                if (m_simpleTeleportLogic != null)
                {
                    m_simpleTeleportLogic.Dispose();
                }
                m_simpleTeleportLogic = null;
                if (m_tapGroundLogic != null)
                {
                    m_tapGroundLogic.Dispose();
                }
                m_tapGroundLogic = null;
                if (m_explodeLogic != null)
                {
                    m_explodeLogic.Dispose();
                }
                m_explodeLogic = null;

                if (m_castSymbolTellLogic != null)
                {
                    m_castSymbolTellLogic.Dispose();
                }
                m_castSymbolTellLogic = null;
                if (m_castSymbolAnoLogic != null)
                {
                    m_castSymbolAnoLogic.Dispose();
                }
                m_castSymbolAnoLogic = null;
                if (m_castOneSymbolLogic != null)
                {
                    m_castOneSymbolLogic.Dispose();
                }
                m_castOneSymbolLogic = null;
                if (m_castTwoSymbolLogic != null)
                {
                    m_castTwoSymbolLogic.Dispose();
                }
                m_castTwoSymbolLogic = null;
                if (m_castThreeSymbolLogic != null)
                {
                    m_castThreeSymbolLogic.Dispose();
                }
                m_castThreeSymbolLogic = null;
                if (m_castFourSymbolLogic != null)
                {
                    m_castFourSymbolLogic.Dispose();
                }
                m_castFourSymbolLogic = null;
                if (m_castSymbolExitLogic != null)
                {
                    m_castSymbolExitLogic.Dispose();
                }
                m_castSymbolExitLogic = null;

                if (m_castSpellTellLogic != null)
                {
                    m_castSpellTellLogic.Dispose();
                }
                m_castSpellTellLogic = null;
                if (m_castSpellWallLogic != null)
                {
                    m_castSpellWallLogic.Dispose();
                }
                m_castSpellWallLogic = null;
                if (m_castSpellSpreadLogic != null)
                {
                    m_castSpellSpreadLogic.Dispose();
                }
                m_castSpellSpreadLogic = null;
                if (m_castSpellExitLogic != null)
                {
                    m_castSpellExitLogic.Dispose();
                }
                m_castSpellExitLogic = null;
                if (m_summonEnemiesLS != null)
                {
                    m_summonEnemiesLS.Dispose();
                }
                m_summonEnemiesLS = null;

                // Collections and arrays are emptied before their fields are cleared.
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;
                Array.Clear(m_attackLoops, 0, m_attackLoops.Length);
                m_attackLoops = null;
                Array.Clear(m_explosionScaleSets, 0, m_explosionScaleSets.Length);
                m_explosionScaleSets = null;
                Array.Clear(m_healthLBMod, 0, m_healthLBMod.Length);
                m_healthLBMod = null;

                m_jumpIndicator = null;
                m_teleporterSprite = null;

                if (m_storedStatusEffects != null)
                {
                    m_storedStatusEffects.Clear();
                }
                m_storedStatusEffects = null;

                // Lightning and fireball sounds are stopped immediately rather than left to fade
                // out.
                GameController.soundManager.StopEvent(m_lightningSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_lightningSFX = null;
                GameController.soundManager.StopEvent(m_lightningMarkSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_lightningMarkSFX = null;

                this.StopFireballLoop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_fireballLoopSFX = null;

                m_previousDragonBullet = null;
                if (m_wallsList != null)
                {
                    m_wallsList.Clear();
                }
                m_wallsList = null;

                m_stickSlamFrameSound.Dispose();
                m_stickSlamFrameSound = null;


                // The base class is disposed last, after all boss-owned resources.
                base.Dispose();
            }
        }
    }
}
