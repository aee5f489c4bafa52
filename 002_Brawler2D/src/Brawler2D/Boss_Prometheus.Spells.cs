/*
 * Drives a boss's scripted death, its health-gated phase changes and its three spells. ChooseLogic
 * runs only on the lobby master. It compares current health against fractions of max health stored
 * in m_healthLBMod and calls ApplyPhase. ApplyPhase clears walls and the dragon bullet, retunes
 * the range logic blocks, grants timed invincibility and advances m_healthModIndex. CastSpell
 * routes to CastSpread, a delayed CastDragon or CastWall; spread and walls return early on
 * non-master peers unless the matching RPC is executing. Wall rings come from pooled enemies in
 * m_wallsList, split into 22-entry blocks per player slot, which CastWall and CastWallNetwork
 * index identically.
 */
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public partial class Boss_Prometheus : Occlusion_EnemyObj, IGoldDropEnemyObj, IDodgableObj
    {
        /// <summary>
        /// Rebuilds the death sequence as one LogicSet whose actions run in the order added, with
        /// DelayAction entries spacing them. The fight is cleaned up first (walls, dragon bullet,
        /// other enemies, speed set to zero) before any animation. KillEnemy on this boss comes
        /// last, after the fade cycle, the second resume call and the second gold drop.
        /// </summary>
        public void InitializeDeathAnimationLogic()
        {
            var ls = new JalmeVik.LogicSet(base.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(ls);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "CheckForNGAchievement"), 0);

            LogicSet.Add(new TriggerAchievementAction(AchievementType.BOSS_PROMETHEUS), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "StopMusic"), 0);

            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "DestroyAllSummonedWalls", new object[] { true }), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "DestroyDragonBullet"), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(Game.EnemyManager, "KillAllEnemies", new object[] { false }), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", new object[] { m_summonListIndex, 5 }), 0);
            LogicSet.Add(new JalmeVik.ChangePropertyAction(this, "CurrentSpeed", 0), 0);
            LogicSet.Add(new JalmeVik.PlayAnimationAction(this, "KODownStart", "KODownEnd", true, false, false), 0);

            LogicSet.Add(new JalmeVik.DelayAction(1f), 0);
            LogicSet.Add(new JalmeVik.PlayAnimationAction(this, "KOGetUpStart", "KOGetUpEnd", false, false, false), 0);
            LogicSet.Add(new JalmeVik.PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), 0);
            LogicSet.Add(new JalmeVik.DelayAction(0.25f), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "ScreamShake", new object[] { 5.5f, 2f }), 0);
            // runDeathExplosions stays true through the kneel and the fade to white, and is
            // switched off only after the second knockdown below.
            LogicSet.Add(new JalmeVik.ChangePropertyAction(this, "runDeathExplosions", true), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "DropGold", new object[] { true, 0, true }), 0);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Front End/BossFight/sfx_fe_boss_generic_explosion", this, false, false), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "PlayVocals", new object[] { "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_injured", false }), 0);
            LogicSet.Add(new JalmeVik.PlayAnimationAction(this, "KneelStart", "KneelEnd", false, false, false), 0);

            // Timing from here: 4 s of kneeling, fade to white, 2 s, first resume call, 1 s, then
            // the knockdown.
            LogicSet.Add(new JalmeVik.DelayAction(4f), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "FadeToWhite"), 0);
            LogicSet.Add(new JalmeVik.DelayAction(2f), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "ExecuteExternalResumeCall"), 0);
            LogicSet.Add(new JalmeVik.DelayAction(1f), 0);


            LogicSet.Add(new JalmeVik.PlayAnimationAction(this, "KODownStart", "KODownEnd", true, false, false), 0);
            LogicSet.Add(new JalmeVik.ChangePropertyAction(this, "runDeathExplosions", false), 0);

            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "FadeFromWhite"), 0);
            LogicSet.Add(new JalmeVik.DelayAction(2f), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "Blink", new object[] { 0.2f, 1.5f, 0.05f }), 0);
            LogicSet.Add(new JalmeVik.DelayAction(0.65f), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "ExecuteExternalResumeCall"), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(this, "DropGold", new object[] { true, 0, true }), 0);
            LogicSet.Add(new JalmeVik.RunFunctionAction(Game.EnemyManager, "KillEnemy", new object[] { this }), 0);
            LogicSet.End();

            // The previous block is disposed before it is replaced, so calling this again swaps in
            // a fresh block rather than keeping the old one alive.
            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new JalmeVik.LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(ls);
        }

        /// <summary>
        /// Applies phase x once health has crossed its threshold. Every phase clears summoned walls
        /// and the dragon bullet, runs a transition logic block, sets the explosion scale,
        /// reweights the range logic blocks and starts an invincible shield for
        /// m_invulnShieldDuration. attackCooldown drops from 0.9 to 0.8 to 0.7 s across phases 0 to
        /// 2.
        /// </summary>
        public override void ApplyPhase(int x)
        {
            base.ApplyPhase(x);
            // ChooseLogic resets m_cooldownDebugCounter only while this flag is set, so clearing
            // it here leaves that counter running.
            m_changingStates = false;

            switch (x)
            {
                case 0:
                    DestroyAllSummonedWalls(true);
                    DestroyDragonBullet();
                    ExecuteLB(m_switchLogicLB, 100);
                    m_explosionScale = m_explosionScaleSets[1];

                    SetKnockdownResponseLBNoDispose(m_knockdownLB, 10, 90, 0);
                    SetWanderRangeLogicNoDispose(m_wanderLB, 0, 5, 10, 10, 0, 0, 0, 0, 9, 16, 0, 10, 10, 0, 30, 0);
                    SetProjectileRangeLogicNoDispose(m_projectileLB, 0, 5, 10, 0, 0, 10, 0, 5, 4, 11, 5, 10, 10, 0, 30, 0);
                    SetMeleeRangeLogicNoDispose(m_meleeLB, 0, 0, 5, 5, 0, 15, 0, 4, 4, 7, 10, 10, 10, 0, 30, 0);

                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    attackCooldown = 0.9f;
                    break;
                // Phase 1 keeps the knockdown response set in phase 0 and only reweights the range
                // blocks, moving several weights one slot to the right; for example, the final
                // pair 30, 0 becomes 0, 30.
                case 1:
                    DestroyAllSummonedWalls(true);
                    DestroyDragonBullet();
                    ExecuteLB(m_switchLogicLB, 100);
                    m_explosionScale = m_explosionScaleSets[1];

                    SetWanderRangeLogicNoDispose(m_wanderLB, 0, 5, 10, 10, 0, 0, 0, 0, 9, 16, 0, 10, 10, 0, 0, 30);
                    SetProjectileRangeLogicNoDispose(m_projectileLB, 0, 5, 10, 0, 0, 0, 10, 5, 4, 11, 5, 10, 10, 0, 0, 30);
                    SetMeleeRangeLogicNoDispose(m_meleeLB, 0, 0, 5, 5, 0, 0, 15, 4, 4, 7, 10, 10, 10, 0, 0, 30);

                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    attackCooldown = 0.8f;
                    break;
                case 2:
                    DestroyAllSummonedWalls(true);
                    DestroyDragonBullet();
                    // Phase 2 runs the four-symbol cast in place of the switch block. It also sets
                    // m_superCeyoActivated, which makes later CastDragon calls overwrite the
                    // dragon data with the super settings.
                    ExecuteLB(m_castFourSymbolLogicLB, 100);
                    m_superCeyoActivated = true;
                    m_explosionScale = m_explosionScaleSets[1];

                    SetKnockdownResponseLBNoDispose(m_knockdownLB, 10, 90, 0);
                    SetWanderRangeLogicNoDispose(m_wanderLB, 0, 10, 15, 10, 0, 0, 0, 20, 0, 25, 0, 20, 0, 0, 0, 0);
                    SetProjectileRangeLogicNoDispose(m_projectileLB, 0, 10, 15, 10, 10, 0, 0, 15, 0, 15, 10, 15, 0, 0, 0, 0);
                    SetMeleeRangeLogicNoDispose(m_meleeLB, 0, 0, 20, 5, 0, 0, 20, 13, 0, 13, 14, 15, 0, 0, 0, 0);
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    attackCooldown = 0.7f;
                    break;
            }
            // Points ChooseLogic at the next threshold; x = 0 moves it to index 1, so each phase
            // is applied at most once.
            m_healthModIndex = x + 1;
        }
        /// <summary>
        /// Per-tick logic choice on the master. While m_cooldownDebugCounter is running, base logic
        /// is used unchanged. Otherwise the next health threshold is checked, and either a phase is
        /// applied or base logic runs.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds)
        {
            // Only the lobby master chooses logic; other peers return without running base logic
            // either.
            if (!BlitNet.Lobby.IsMaster)
                return;

            // Fixing a bug where fleeing/repositioning may never run
            if (m_cooldownDebugCounter > 0f && m_changingStates)
            {
                m_changingStates = false;
                m_cooldownDebugCounter = 0;
            }

            // While the counter runs, health thresholds are not checked, so a phase change waits
            // until the counter reaches zero.
            if (m_cooldownDebugCounter > 0f)
            {
                base.ChooseLogic(elapsedSeconds);
                return;
            }

            if (m_healthModIndex < m_healthLBMod.Length)
            {
                // Example: an entry of 0.5 with MaxHealth 2000 gives 1000, and once CurrentHealth
                // drops below 1000 the phase at this index is applied. If one hit crosses two
                // thresholds, the two phases are applied on successive calls, because each call
                // advances the index by one.
                float HPToReach = m_healthLBMod[m_healthModIndex] * base.MaxHealth;
                if (CurrentHealth < HPToReach)
                {
                    // Base logic is skipped on the tick a phase is applied.
                    ApplyPhase(m_healthModIndex);
                    return;
                }
                else
                    base.ChooseLogic(elapsedSeconds);
            }
            else
                base.ChooseLogic(elapsedSeconds);
        }

        /// <summary>
        /// Defers the colour change by delay seconds through the tweener, which calls
        /// ChangeBGColour by name with the colour as its single argument.
        /// </summary>
        public void ChangeBGColourDelay(float delay, Color colour)
        {
            Tweener.Tween.RunFunction(delay, this, "ChangeBGColour", new object[] { colour });
        }

        public void ChangeBGColour(Color colour)
        {
            ChangeBGColour(colour.R, colour.G, colour.B);
        }

        /// <summary>
        /// Changes the background only when the arena screen is a Level_W99_TitanBoss_01; with no
        /// screen, or any other screen, nothing happens.
        /// </summary>
        public void ChangeBGColour(byte r, byte g, byte b)
        {
            var screen = Game.ScreenManager.arenaScreen;
            Level_W99_TitanBoss_01 level = null;
            if (screen != null)
            {
                level = screen as Level_W99_TitanBoss_01;
                if (level != null)
                    level.ChangeBGColour(r, g, b);
            }
        }

        /// <summary>
        /// Only the host's newGamePlusCount decides the unlock. When it is above zero, every active
        /// player gets END_TWO set, not only the host, and the achievement is triggered once.
        /// </summary>
        public void CheckForNGAchievement()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            if (player != null && player.newGamePlusCount > 0)
            {
                var pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                {
                    pm.activePlayerArray[i].END_TWO = true;
                }
                AchievementHelper.TriggerAchievement(AchievementType.END_TWO);
            }
        }

        /// <summary>
        /// Sets castingSpell and sets m_spellCastCounter to the spell's duration, then starts the
        /// cast. A SpellType not listed only sets castingSpell and leaves the counter unchanged.
        /// </summary>
        public void CastSpell(SpellType spell)
        {
            castingSpell = true;
            switch (spell)
            {
                default:
                    break;
                case SpellType.Spread:
                    m_spellCastCounter = m_spellSpreadDuration;
                    CastSpread();
                    break;
                case SpellType.Dragon:
                    {
                        m_spellCastCounter = m_spellDragonDuration;

                        JalmeVik.CDGRect rect = new JalmeVik.CDGRect(X - m_dragonSpawnBoxSize.X / 2, Y - m_dragonSpawnBoxSize.Y / 2, m_dragonSpawnBoxSize.X, m_dragonSpawnBoxSize.X);
                        JalmeVik.CDGRect zone = Game.ScreenManager.arenaScreen.currentZone.zoneRect.ToCDGRect();

                        // Random points in the box around the boss are retried up to 30 more times
                        // until one falls inside the current zone's rectangle. If none does, the
                        // last sample is used anyway and a message is logged.
                        Vector2 spawnPoint = new Vector2((float)m_rng.RandomFloat(rect.Left, rect.Right), (float)m_rng.RandomFloat(rect.Top, rect.Bottom));
                        int index = 0;
                        while (!zone.Contains(spawnPoint) && index < 30)
                        {
                            index++;
                            spawnPoint = new Vector2((float)m_rng.RandomFloat(rect.Left, rect.Right), (float)m_rng.RandomFloat(rect.Top, rect.Bottom));
                        }

                        if (index >= 30)
                            System.Console.WriteLine("Could not find valid spot to spawn dragon spell. Just spawning him anywhere.");

                        // The teleporter appears at once, and CastDragon runs 1 s later by name
                        // through the tweener; it does nothing if the boss has no target by then.
                        CreateTeleporter(spawnPoint);

                        Tweener.Tween.RunFunction(1f, this, "CastDragon");
                        break;
                    }
                case SpellType.Wall:
                    m_spellCastCounter = m_spellWallDuration;
                    CastWall();
                    break;
            }
        }

        /// <summary>
        /// Fires a rotating cross of bullets: 10 waves 0.165 s apart (the last at 1.485 s), each
        /// with four bullets 90 degrees apart.
        /// </summary>
        public void CastSpread()
        {
            // Non-master peers run this only while handling the CastSpread RPC; the master falls
            // through and sends the cast out.
            if (!BlitNet.Lobby.IsMaster && Net.CurrentRPC != RPC.CastSpread)
                return;

            Net.Master.CastSpread(this);

            ProjectileData spreadProjData = new ProjectileData()
            {
                collidesWithCollHullTerrainBox = false,
                collidesWithCharacterTerrainBox = true,
                Damage = damage,
                DestroyOnCollision = false,
                Lifespan = 10f,
                Scale = new Vector2(1f, 1f),
                SourceAnchor = new Vector2(0f),
                Speed = new Vector2(245f),
                SpriteName = "Projectile_SunSpot_Bullet",
                canStun = true,
                forceKnockdown = true,
                hasShadow = true,
                shadowOffset = new Vector2(0f, 30f),
                followOrientation = false,
                canReflect = true,
                destroyedByProjectiles = true
            };

            float xOffsetAngle = 0f;

            float currentAngle = 0f;
            float customDelay = 0.165f;
            float amplitude = 180f;
            float revolution = 20f;
            for (int i = 0; i < 10; i++)
            {
                // currentAngle grows by 20/180 ≈ 0.111 rad per wave, and its cosine scaled by 180
                // becomes a degree offset. Wave 0: cos(0.111) ≈ 0.994, giving an offset of about
                // 178.9°. Wave 9: cos(1.111) ≈ 0.444, giving about 79.9°. The cross therefore
                // turns about 99° over the volley.
                currentAngle += revolution / amplitude;
                xOffsetAngle = (float)(amplitude * System.Math.Cos(currentAngle));

                // Position is a Vector2 struct copied into the argument array now, so every wave
                // fires from where the boss stood at cast time. All 40 bullets share
                // spreadProjData.
                Tweener.Tween.RunFunction(i * customDelay, this, "FireBullet", new object[] { spreadProjData, Position, 0 + xOffsetAngle });
                Tweener.Tween.RunFunction(i * customDelay, this, "FireBullet", new object[] { spreadProjData, Position, -90 + xOffsetAngle });
                Tweener.Tween.RunFunction(i * customDelay, this, "FireBullet", new object[] { spreadProjData, Position, 90 + xOffsetAngle });
                Tweener.Tween.RunFunction(i * customDelay, this, "FireBullet", new object[] { spreadProjData, Position, -180 + xOffsetAngle });
            }

        }

        /// <summary>
        /// Starts the looping fireball cast sound and sets m_fireballLoopTimer and
        /// m_fireballLoopCounter to duration. StopFireballLoop runs first with its default fade-out
        /// mode, so restarting a running loop also plays the cast-end sound.
        /// </summary>
        public void PlayFireballLoop(float duration)
        {
            StopFireballLoop();

            m_fireballLoopTimer = duration;
            m_fireballLoopCounter = duration;

            m_fireballLoopSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_fireball_cast_loop", null, false);
        }

        /// <summary>
        /// Zeroes both fireball-loop timers, stops the loop event and drops its handle, then plays
        /// the cast-end sound unless the stop mode is IMMEDIATE.
        /// </summary>
        public void StopFireballLoop(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            m_fireballLoopTimer = 0f;
            m_fireballLoopCounter = 0f;

            GameController.soundManager.StopEvent(m_fireballLoopSFX, stopMode);
            m_fireballLoopSFX = null;
            if (stopMode != FMOD.Studio.STOP_MODE.IMMEDIATE)
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_fireball_cast_end", null, false);
        }

        /// <summary>
        /// Prepares the dragon bullet data and resets its chain state: m_dragonBulletCounter,
        /// m_dragonBulletDelay and m_previousDragonBullet.
        /// </summary>
        public void CastDragon()
        {
            if (currentTarget == null) // If he doesn't have a target (another player got it) the cast will do nothing.
                return;

            // A Damage of 0 marks the data as not yet built, so it is filled in on the first cast
            // and reused on later ones.
            if (m_dragonBulletProjData.Damage == 0)
            {
                m_dragonBulletProjData = new ProjectileData()
                {
                    collidesWithCollHullTerrainBox = false,
                    collidesWithCharacterTerrainBox = false,
                    Damage = damage,
                    DestroyOnCollision = false,
                    Lifespan = m_dragonBulletLifeSpan,
                    Scale = new Vector2(m_dragonBulletScale, m_dragonBulletScale),
                    SourceAnchor = new Vector2(0, 0),
                    Speed = new Vector2(m_dragonBulletSpeed),
                    SpriteName = "Projectile_SnakeBody_Bullet",
                    canStun = true,
                    hasShadow = true,
                    shadowOffset = new Vector2(0, 30),
                    followOrientation = true,
                    TurnSpeed = m_dragonBulletTurnSpeed,
                    destroyedByProjectiles = false,
                    canReflect = false
                };
            }
            m_dragonBulletCounter = m_dragonBulletActualCounter;
            m_dragonBulletDelay = m_dragonBulletActualDelay;
            m_previousDragonBullet = null;

            // In the super phase the stored data is overwritten with the super lifespan, scale,
            // speed, sprite and turn speed. The data is rebuilt only while Damage is 0, so these
            // values stay in m_dragonBulletProjData after this cast.
            if (m_superCeyoActivated)
            {
                m_dragonBulletProjData.Lifespan = m_superDragonBulletLifeSpan;
                m_dragonBulletProjData.Scale = new Vector2(m_superDragonBulletScale, m_superDragonBulletScale);
                m_dragonBulletProjData.Speed = new Vector2(m_superDragonBulletSpeed);
                m_dragonBulletProjData.SpriteName = "Projectile_SnakeBody2_Bullet";
                m_dragonBulletProjData.TurnSpeed = m_superDragonBulletTurnSpeed;
                m_dragonBulletCounter = m_superDragonBulletActualCounter;
                m_dragonBulletDelay = m_superDragonBulletActualDelay;
                m_previousDragonBullet = null;
            }

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_dragon_fireball_cast", this, false);

        }

        /// <summary>
        /// Overload that fires with a null target.
        /// </summary>
        public ProjectileObj FireBullet(ProjectileData data, Vector2 pos, float angle)
        {
            return FireBullet(data, pos, angle, null);
        }

        /// <summary>
        /// Fires one projectile from the projectile manager at pos, heading along angle given in
        /// degrees.
        /// </summary>
        public ProjectileObj FireBullet(ProjectileData data, Vector2 pos, float angle, JalmeVik.GameObj target)
        {
            float layer = Game.ScreenManager.arenaScreen.getLayerValue(pos.Y);

            ProjectileObj p = Game.ProjectileManager.FireProjectile(data, this, false, target);
            p.Position = pos;
            // Layer is looked up from pos.Y and raised by 0.001, placing the bullet just above the
            // layer value for that height.
            p.Layer = layer + 0.001f;
            // Orientation and heading are in radians while Rotation keeps degrees; an angle of 90
            // gives an Orientation of about 1.571 and a heading of (0, 1).
            p.Orientation = Microsoft.Xna.Framework.MathHelper.ToRadians(angle);
            p.HeadingX = (float)System.Math.Cos(p.Orientation);
            p.HeadingY = (float)System.Math.Sin(p.Orientation);
            p.Rotation = angle;
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_fireball_shoot", p, false);
            return p;
        }

        /// <summary>
        /// Spawns a ring of wall enemies around each local player and sends the ring centres to
        /// other peers. A ring is the border of a 6-by-7 grid with 55-unit spacing, offset (-180,
        /// -120) from the player's shadow. It spans -180 to 150 in X and -120 to 155 in Y.
        /// </summary>
        public void CastWall()
        {
            if (!BlitNet.Lobby.IsMaster && Net.CurrentRPC != RPC.CastWallsStart)
                return;

            Net.Master.CastWallsStart(this);

            // Three slots hold each local player's index and ring centre for the CastWalls
            // message; arrayIndex counts how many are filled.
            Vector2[] playerPositionArray = new Vector2[3];
            byte[] playerIndexArray = new byte[3];

            byte arrayIndex = 0;
            int startIndex = 0;
            float xOffset, yOffset;
            xOffset = -180;
            yOffset = -120;

            JalmeVik.CDGRect bounds = Game.ScreenManager.arenaScreen.currentZone.navMesh.AbsBounds;

            NavMeshObj mesh = Game.ScreenManager.arenaScreen.currentZone.navMesh;
            // Earlier walls are removed first, because the same pooled enemies are reused for the
            // new rings.
            DestroyAllSummonedWalls(false);
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];

                // A non-local player's block of 22 walls is skipped, so player i's walls always
                // start at m_wallsList index i × 22; CastWallNetwork relies on the same layout.
                if (!player.IsLocal())
                {
                    startIndex += 22;
                    continue;
                }

                playerIndexArray[arrayIndex] = (byte)i;
                PlayerClassObj playerClass = player.currentPlayerClass;

                // Each player caught by the cast is stopped for 0.25 s.
                playerClass.ApplyStatusEffect(this, StatusEffect.Stop, 0.25f);

                playerPositionArray[arrayIndex] = playerClass.shadowPosition;

                Vector2 posOffset = Vector2.Zero;

                int tempStartIndex = startIndex;

                for (int xsquare = 0; xsquare < 6; xsquare++)
                {
                    for (int ysquare = 0; ysquare < 7; ysquare++)
                    {
                        // Only border cells take a wall. The 20 inner cells (xsquare 1–4, ysquare
                        // 1–5) are skipped, leaving 42 − 20 = 22, one per pool entry in the
                        // player's block. Note that ysquare steps along X and xsquare along Y.
                        if (xsquare <= 0 || xsquare >= 5 || ysquare <= 0 || ysquare >= 6)
                        {
                            EnemyObj e = Game.EnemyManager.enemyArray[m_wallsList[startIndex]];
                            bool run = true;
                            Vector2 projVec = playerPositionArray[arrayIndex] + new Vector2(xOffset, yOffset) + new Vector2(ysquare * 55, xsquare * 55);

                            // A cell off the nav mesh is dropped when it lies beyond the bounds'
                            // margin: 30 on the left and top, 40 on the right, 60 at the bottom.
                            // Otherwise posOffset becomes the shift that would put this cell 30
                            // past the left, right or top edge, or 60 past the bottom. Example:
                            // Left 100 and cell X 90 give 100 − 30 − 90 = −20. The last such cell
                            // on each axis sets the value used for the whole ring.
                            if (!mesh.Contains(projVec))
                            {
                                if (projVec.X < bounds.Left - 30 || projVec.X > bounds.Right + 40 || projVec.Y < bounds.Top - 30 || projVec.Y > bounds.Bottom + 60)
                                    run = false;
                                else
                                {
                                    if (projVec.X < bounds.Left)
                                        posOffset.X = bounds.Left - 30 - projVec.X;
                                    else if (projVec.X > bounds.Right)
                                        posOffset.X = bounds.Right + 30 - projVec.X;

                                    if (projVec.Y < bounds.Top)
                                        posOffset.Y = bounds.Top - 30 - projVec.Y;
                                    else if (projVec.Y > bounds.Bottom)
                                        posOffset.Y = bounds.Bottom + 60 - projVec.Y;
                                }
                            }
                            if (run)
                            {
                                // The wall is reset and placed with no collision and no rigid
                                // body. Its registration with the zone, screen, enemy manager and
                                // physics is queued through the tweener at zero delay.
                                // ConvertToRigidBody is queued last, so collision is switched on
                                // after those steps.
                                e.spawnAnimType = EnemySpawnAnimType.Grow;
                                e.Reset(true, true);
                                e.isSpawning = true;
                                e.killCountable = false;
                                e.isScripted = false;
                                e.rigidBody = false;
                                e.Collidable = false;
                                e.Position = projVec;
                                e.level = this.level + m_summonedWallLevelDifference;
                                Tweener.Tween.RunFunction(0, e, "UpdateHitboxes");
                                Tweener.Tween.RunFunction(0, Game.ScreenManager.arenaScreen.currentZone, "AddToEnemyList", new object[] { e });
                                Tweener.Tween.RunFunction(0, Game.ScreenManager.arenaScreen, "AddToCurrentEnemyList", new object[] { e });
                                Tweener.Tween.RunFunction(0, Game.EnemyManager, "ActivateEnemyLocal", new object[] { e, true });
                                Tweener.Tween.RunFunction(0, Game.EnemyManager, "AddToPhysicsManager", new object[] { e });
                                Tweener.Tween.RunFunction(0, this, "ConvertToRigidBody", new object[] { e });
                            }

                            // The index advances for every border cell, spawned or dropped, so the
                            // block stays 22 entries long.
                            startIndex++;
                        }
                    }
                }
                // posOffset is applied to all 22 walls of the block after they are placed,
                // shifting the ring as a whole.
                for (int j = tempStartIndex; j < startIndex; j++)
                {
                    EnemyObj e = Game.EnemyManager.enemyArray[m_wallsList[j]];
                    e.Position += posOffset;
                }

                arrayIndex++;
            }
            // Sends only the filled slots: arrayIndex player indices and their ring centres.
            Net.Master.CastWalls(this, arrayIndex, playerIndexArray, playerPositionArray);
        }


        /// <summary>
        /// Peer-side spawn from a CastWalls message, using the same ring layout and edge handling
        /// as CastWall but centred on the received wallCenters instead of local shadows.
        /// </summary>
        public void CastWallNetwork(byte numWalls, byte[] playerIDs, Vector2[] wallCenters)
        {
            int startIndex = 0;
            float xOffset, yOffset;
            xOffset = -180;
            yOffset = -120;

            JalmeVik.CDGRect bounds = Game.ScreenManager.arenaScreen.currentZone.navMesh.AbsBounds;

            NavMeshObj mesh = Game.ScreenManager.arenaScreen.currentZone.navMesh;
            // Null arrays end the call before any wall is touched.
            if (playerIDs == null || wallCenters == null)
                return;

            // The loop count is capped by the smallest of numWalls and the two array lengths, so a
            // short array limits how many rings spawn; player ids past the active count are
            // skipped.
            int wallCount = System.Math.Min((int)numWalls, System.Math.Min(playerIDs.Length, wallCenters.Length));
            for (int i = 0; i < wallCount; i++)
            {
                if (playerIDs[i] >= Game.PlayerManager.activePlayerArray_count)
                    continue;

                // Uses the same i × 22 block offset as CastWall, so both peers move the same pool
                // entries for a given player.
                startIndex = playerIDs[i] * 22;                

                PlayerObj player = Game.PlayerManager.activePlayerArray[playerIDs[i]];

                PlayerClassObj playerClass = player.currentPlayerClass;

                playerClass.ApplyStatusEffect(this, StatusEffect.Stop, 0.25f);

                Vector2 posOffset = Vector2.Zero;

                int tempStartIndex = startIndex;

                for (int xsquare = 0; xsquare < 6; xsquare++)
                {
                    for (int ysquare = 0; ysquare < 7; ysquare++)
                    {
                        if (xsquare <= 0 || xsquare >= 5 || ysquare <= 0 || ysquare >= 6)
                        {
                            EnemyObj e = Game.EnemyManager.enemyArray[m_wallsList[startIndex]];
                            bool run = true;
                            Vector2 projVec = wallCenters[i] + new Vector2(xOffset, yOffset) + new Vector2(ysquare * 55, xsquare * 55);

                            if (!mesh.Contains(projVec))
                            {
                                // An out-of-margin cell still advances startIndex before being
                                // skipped, keeping the block 22 entries long as in CastWall.
                                if (projVec.X < bounds.Left - 30 || projVec.X > bounds.Right + 40 || projVec.Y < bounds.Top - 30 || projVec.Y > bounds.Bottom + 60)
                                {
                                    run = false;
                                    startIndex++;
                                    continue;
                                }
                                else
                                {
                                    if (projVec.X < bounds.Left)
                                        posOffset.X = bounds.Left - 30 - projVec.X;
                                    else if (projVec.X > bounds.Right)
                                        posOffset.X = bounds.Right + 30 - projVec.X;

                                    if (projVec.Y < bounds.Top)
                                        posOffset.Y = bounds.Top - 30 - projVec.Y;
                                    else if (projVec.Y > bounds.Bottom)
                                        posOffset.Y = bounds.Bottom + 60 - projVec.Y;
                                }
                            }
                            if (run)
                            {
                                e.spawnAnimType = EnemySpawnAnimType.Grow;
                                e.Reset(true, true);
                                e.isSpawning = true;
                                e.killCountable = false;
                                e.isScripted = false;
                                e.rigidBody = false;
                                e.Collidable = false;
                                e.Position = projVec;
                                e.level = this.level + m_summonedWallLevelDifference;
                                Tweener.Tween.RunFunction(0, e, "UpdateHitboxes");
                                Tweener.Tween.RunFunction(0, Game.ScreenManager.arenaScreen.currentZone, "AddToEnemyList", new object[] { e });
                                Tweener.Tween.RunFunction(0, Game.ScreenManager.arenaScreen, "AddToCurrentEnemyList", new object[] { e });
                                Tweener.Tween.RunFunction(0, Game.EnemyManager, "ActivateEnemyLocal", new object[] { e, true });
                                Tweener.Tween.RunFunction(0, Game.EnemyManager, "AddToPhysicsManager", new object[] { e });
                                Tweener.Tween.RunFunction(0, this, "ConvertToRigidBody", new object[] { e });
                            }

                            startIndex++;
                        }
                    }
                }
                for (int j = tempStartIndex; j < startIndex; j++)
                {
                    EnemyObj e = Game.EnemyManager.enemyArray[m_wallsList[j]];
                    e.Position += posOffset;
                }
            }
        }

        /// <summary>
        /// Queued last after a wall is spawned; turns on the rigid body and collision that the
        /// spawn step had left off.
        /// </summary>
        public void ConvertToRigidBody(EnemyObj wall)
        {
            wall.rigidBody = true;
            wall.Collidable = true;
        }
    }
}
