/*
 * Defines an enemy that lobs arcing grenades and mines at its target, dodges sideways, and can
 * raise a shield and summon pooled leech enemies. LoadContent prepares the summon pool, and
 * InitializeLogic builds LogicSets (ordered action sequences) and LogicBlocks that pick among them
 * by weight for each range band. During the grenade attack, ThrowGrenade runs once per grenade: it
 * fires the projectile, schedules CreateGrenadeExplosion for the landing time and calls
 * DisplayReticle. ThrowGrenade and DisplayReticle share m_grenadeDistance. Update measures dodge
 * travel and clears isDodging after m_dodgeDistance units; Dispose tears the logic and the
 * explosion sound down.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;

namespace Brawler2D
{
    /// <summary>
    /// Dodge state is exposed through isDodging and the two Dodge overloads; the dodge itself is
    /// measured in Update, which ends it once m_dodgeDistance units have been covered.
    /// </summary>
    public class Enemy_Grenadier_Basic : EnemyObj, IDodgableObj
    {
        /// <summary>
        /// Serves as the summon pool size in LoadContent and SummonMinions, and is also passed as a
        /// weight to SetCooldownResponseLB and SetWanderRangeLogic, so changing it also shifts
        /// those weights.
        /// </summary>
        protected const int LEECH_RESOURCE_POOL_SIZE = 20;
        protected const int STANDARD_TRIGGER = 5;
        /// <summary>
        /// Passed to SpawnRPEnemies as the level difference of summoned enemies.
        /// </summary>
        protected const int m_summonedEnemyLevelDifference = 5;
        protected float m_summonAnimationSpeed = 1f / 16f;
        protected float m_summonTellDelay = 1.0f;
        protected float m_summonExitDelay = 2.0f;
        private float SQUAD_SUMMONAMT = .5f;
        /// <summary>
        /// Copied into maxRPEnemySummonValue by InitializeData.
        /// </summary>
        private float m_maxEnemySummonValue = 1.5f;
        /// <summary>
        /// Both bounds are packed into one Vector2 range for SpawnRPEnemies.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 300.0f;
        private const float MAX_SUMMON_DISTANCE = 300.0f;
        protected LogicSet m_summonSupport;
        protected float m_summonMoveCD;
        /// <summary>
        /// Pool index returned by GenerateRPEnemies in LoadContent; SummonMinions needs it, so
        /// LoadContent must run before any summon.
        /// </summary>
        private int m_summonListIndex;
        /// <summary>
        /// Enemy types that can be summoned; their sprite sheets and pool are built from this list
        /// in LoadContent, and Dispose clears and nulls it.
        /// </summary>
        private List<EnemyType> SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Leech_Advanced };

        /// <summary>
        /// Dodge sets the current speed to this value; at a constant 300 the 150-unit
        /// m_dodgeDistance takes 150 / 300 = 0.5 s.
        /// </summary>
        protected float m_dodgeSpeed = 300;
        protected float m_dodgeDistance = 150;

        #region Logic Blocks
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicBlock m_knockdownLB;
        protected LogicSet m_grenadeAttackLogic;
        protected LogicSet m_mineAttackLogic;
        protected LogicSet m_bossDodge;
        #endregion
        #region logic block logic
        public bool isDodging { get { return m_isDodging; } set { m_isDodging = value; } }
        protected bool m_isDodging;
        /// <summary>
        /// Movement summed by Update since the last Dodge call, which resets it to 0.
        /// </summary>
        protected float m_dodgeDistanceCounter = 0;
        #endregion 

        #region Grenade Logic
        /// <summary>
        /// Distance rolled by the latest ThrowGrenade; DisplayReticle reads it, so each of the
        /// m_grenadeAmount throws overwrites it before placing its own reticle.
        /// </summary>
        protected float m_grenadeDistance;
        protected float m_grenadeAttackDelay = .1f;
        protected float m_grenadeReticleWidth = 100.0f; 
        protected float m_grenadeSpeed = 225.0f;
        /// <summary>
        /// X is the minimum and Y the maximum throw distance; at m_grenadeSpeed 225 the flight
        /// lasts from 130 / 225 ≈ 0.58 s to 250 / 225 ≈ 1.11 s.
        /// </summary>
        protected Vector2 m_grenadeDistanceRandom = new Vector2(130, 250);
        protected int m_grenadeAmount = 2;
        protected float m_grenadeExplosionSize = 2.5f;
        #endregion 
        #region Mine Logic
        /// <summary>
        /// Handed to SetMineProjData as the mine's trigger delay.
        /// </summary>
        protected float m_mineTriggerDelay;
        protected float m_mineAttackDelay = .25f;
        protected float m_mineLifeSpan = 12.5f;
        /// <summary>
        /// X and Y bound each random mine distance rolled in ThrowMine.
        /// </summary>
        protected Vector2 m_mineDistanceRandom = new Vector2(150.0f, 275.0f);
        protected float m_mineSpeed = 200.0f;
        protected float m_mineExplosionSize = 4.0f;
        protected int m_mineAmount = 1;
        /// <summary>
        /// Handed to SetMineProjData as the trigger radius.
        /// </summary>
        protected float m_mineTriggerRadiusX = 90;
        #endregion

        #region Summon Shield
        protected LogicSet m_summonShield;
        protected float m_summonShieldCD;
        protected float m_summonShieldDelay;
        /// <summary>
        /// Passed as the shield amount to ApplyShield by m_summonShield.
        /// </summary>
        protected float m_summonShieldHP = .05f;
        #endregion

        /// <summary>
        /// Keeps only the most recent explosion sound instance, so Dispose can stop it immediately.
        /// </summary>
        private FMOD.Studio.EventInstance m_grenadeSFX = null;

        /// <summary>
        /// The base receives the asset name, while Name is set separately; the two event paths are
        /// the hit and death vocalizations.
        /// </summary>
        public Enemy_Grenadier_Basic(GameController game)
             : base(game, "Enemy_Grenadier_Basic")
        {
            this.Name = "Grenadier_Basic";
            m_objType = 51;
            m_hitEvent = "event:/Vocalizations/Enemies/Mobs/Grenadier/vox_enemy_gren_hit";
            m_killEvent = "event:/Vocalizations/Enemies/Mobs/Grenadier/vox_enemy_gren_killed";
        }

        #region Loading Methods
        /// <summary>
        /// Iterator that yields null after each step of the nested loaders so the caller can drive
        /// loading in pieces; the summon sprite sheets load before the pool is generated, and base
        /// content loads last.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // The wet footstep sound and water ripple both fire on animation frames 18 and 21.
            m_waterFrameSound = new FrameSound(this, new int[] { 18, 21 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet", false);
            m_waterFrameFunction = new FrameFunction(this, new int[] { 18, 21 }, this, "RunWaterRippleEffect");

            foreach (var null2 in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST)) 
                yield return null;
            // Creates a pool of LEECH_RESOURCE_POOL_SIZE (20) summonable enemies and keeps its
            // index for SummonMinions.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(this.SUMMON_LIST, LEECH_RESOURCE_POOL_SIZE);

            foreach (var null3 in base.LoadContent())
                yield return null;
        }

        /// <summary>
        /// The base runs first, so the values set after it replace its defaults; the collision
        /// ellipse is as wide as the 50-unit shadow.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 50f;
            collisionEllipseWidth = shadowWidth;

            shadowYOffset = 30;

            m_dodgeAnimationSpeed = 30.0f;
            // Adjusts the summon cooldown with ApplySummonCDMod before InitializeLogic reads it
            // into m_summonSupport.
            m_summonMoveCD = ApplySummonCDMod(m_summonMoveCD);

            maxRPEnemySummonValue = m_maxEnemySummonValue;
        }

        protected override void InitializeLogic()
        {
            // The base runs first; inherited sets such as m_idleLogic, m_dodgeLogic and
            // m_getUpLogic are used below but not built here.
            base.InitializeLogic();

            #region m_grenadeAttackLogic
            // Sequence: show the indicator, enter Attacking and stop, play the tell, wait, play
            // the throw animation, face the target, lock flip, play the throw sound, throw, then
            // finish the animation and return to Idle.
            m_grenadeAttackLogic = new LogicSet(this.GetType().ToString() + ":m_grenadeAttackLogic");
            LogicSet.Begin(m_grenadeAttackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, true));
            LogicSet.Add(new DelayAction(m_grenadeAttackDelay));
            // Stops two frames before the end label so the throws happen between this clip and the
            // last frames played after them.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd") - 2, false, false, false));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));

            // Flip stays locked while the throws run, so the facing set just above also fixes each
            // projectile's heading.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_throw", this));
            // One ThrowGrenade action is added per grenade when the set is built, so changing
            // m_grenadeAmount after InitializeLogic has no effect; the throws share a heading but
            // roll their own distances.
            for (int i = 0; i < m_grenadeAmount; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "ThrowGrenade"));
            }

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionEnd") - 1, GetFrameFromLabel("Attack1ActionEnd"), false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            // The tag is set before CallCooldownAction is appended at the end of the sequence.
            m_grenadeAttackLogic.Tag = "Tag_CD_Grenade_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_mineAttackLogic
            // Same sequence as the grenade attack, but with a longer wind-up delay and ThrowMine
            // actions.
            m_mineAttackLogic = new LogicSet(this.GetType().ToString() + ":m_mineAttackLogic");
            LogicSet.Begin(m_mineAttackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, true));
            LogicSet.Add(new DelayAction(m_mineAttackDelay));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd") - 2, false, false, false));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_throw", this));

            for (int i = 0; i < m_mineAmount; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "ThrowMine"));
            }
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionEnd") - 1, GetFrameFromLabel("Attack1ActionEnd"), false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            m_mineAttackLogic.Tag = "Tag_CD_Mine_UNBREAKABLE";
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region M_summon_Shield_Logic
            // Waits, applies a randomly rotated shield, registers this set's cooldown, then waits
            // again; the delay and cooldown values are read when the set is built.
            m_summonShield = new LogicSet(this.GetType().ToString() + ":m_summonShield");
            LogicSet.Begin(m_summonShield);
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            LogicSet.Add(new RunFunctionAction(this, "ApplyShield", ShieldRotationType.Random, m_summonShieldHP, true));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonShieldCD, m_summonShield));
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            m_summonShield.Tag = "Tag_CD_SummonShield";
            LogicSet.End();
            #endregion

            #region M_summon_Support_Logic
            // Summons minions with SQUAD_SUMMONAMT (0.5) as the amount, then registers the summon
            // cooldown before the general cooldown call.
            m_summonSupport = new LogicSet(this.GetType().ToString() + ":m_summonSupport");
            LogicSet.Begin(m_summonSupport);
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport));
            m_summonSupport.Tag = "Tag_CD_Summon";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            #endregion

            #region bossDodgeLogic
            // Chains the inherited dodge, the shield and the summon in that order; none of the
            // blocks below include this set.
            m_bossDodge = new LogicSet(this.GetType().ToString() + ":m_bossDodge");
            LogicSet.Begin(m_bossDodge);
            LogicSet.Add(new RunLogicSetAction(m_dodgeLogic));
            LogicSet.Add(new RunLogicSetAction(m_summonShield));
            LogicSet.Add(new RunLogicSetAction(m_summonSupport));
            LogicSet.End();
            #endregion

            // After a knockdown, the enemy gets up normally with weight 70 or gets up and dodges
            // with weight 30.
            m_knockdownLB = new LogicBlock(m_rng);
            m_knockdownLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            SetKnockdownResponseLB(m_knockdownLB, 70, 30);

            // Weights follow the set order: idle 10, walk to melee 5, walk to projectile 20, dodge
            // 25, grenade 40, for 100 in total.
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic);
            SetCooldownResponseLB(m_cooldownLB, 10, 5, LEECH_RESOURCE_POOL_SIZE, 25, 40);

            // In the wander band: idle 10, walk to melee 20, walk to projectile 70; dodge and
            // grenade have weight 0.
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic);
            SetWanderRangeLogic(m_wanderLB, 10, LEECH_RESOURCE_POOL_SIZE, 70, 0, 0);


            // At projectile range, dodge (30) and grenade (45) carry most of the 100 total.
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic);
            SetProjectileRangeLogic(m_projectileLB, 5, 5, 15, 30, 45);

            // At melee range the enemy never idles or approaches; it walks away (5), dodges (30)
            // or throws a grenade (65).
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic);
            SetMeleeRangeLogic(m_meleeLB, 0, 0, 5, 30, 65);
        }
        #endregion

        /// <summary>
        /// The grenade flies along the current heading at m_grenadeSpeed with a fake arc over a
        /// random jump distance, and its LifeSpan equals the flight time; at a distance of 225 that
        /// is 225 / 225 = 1 s.
        /// </summary>
        public void ThrowGrenade()
        {
            ProjectileData data = new ProjectileData();
            data.SpriteName = "Projectile_Grenade_Sprite";
            data.canStun = true;
            data.Scale = new Vector2(2.0f, 2.0f);
            data.Damage = this.damage;
            data.checkForSameTypes = true;
            data.collidesWithCharacterTerrainBox = false;
            data.followOrientation = false;
            data.hasShadow = true;
            data.shadowOffset = new Vector2(0, 5);
            data.followFlipOrientation = true;

            ProjectileObj projectile = Game.ProjectileManager.FireProjectile(data, this);
            projectile.Heading = this.Heading;
            // Normalizing a zero vector in XNA yields NaN, so the zero heading is left unchanged.
            if (projectile.Heading != Vector2.Zero) projectile.Heading.Normalize();
            projectile.CurrentSpeed = m_grenadeSpeed;
            projectile.fakeWeighted = true;

            m_grenadeDistance = cs.Blit.RNG.get(365).RandomFloat(m_grenadeDistanceRandom.X, m_grenadeDistanceRandom.Y);
            projectile.jumpDistance = m_grenadeDistance;
            projectile.CalculateFakeAccelerationY();
            projectile.LifeSpan = m_grenadeDistance / m_grenadeSpeed;

            // Landing point from the enemy's position: with heading (1, 0) and distance 200, it
            // lands 200 units to the right.
            Vector2 finalPos = this.Position + (projectile.Heading * m_grenadeDistance);

            ArenaZone currentArena = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMesh = currentArena.navMesh;
            // The explosion and reticle are set up only when projectiles are not bound to the nav
            // mesh, when there is no mesh, or when the buffered mesh contains the landing point;
            // otherwise the grenade flies with no explosion.
            if (!currentArena.hookProjectilesToNavMesh || navMesh == null || (currentArena.hookProjectilesToNavMesh && navMesh.BufferedContains(finalPos)))
            {
                // The delay equals the projectile's LifeSpan, so the explosion appears at finalPos
                // when the grenade expires.
                Tweener.Tween.RunFunction(m_grenadeDistance / m_grenadeSpeed, this, "CreateGrenadeExplosion", finalPos);
                DisplayReticle();
            }
        }

        /// <summary>
        /// Spawns a terrain-colliding blast that destroys itself at the end of its animation,
        /// scatters debris, forces a knockdown, shakes the screen and plays the explosion sound.
        /// </summary>
        public virtual void CreateGrenadeExplosion(Vector2 pos)
        {
            ProjectileData data = new ProjectileData();
            data.SpriteName = "Projectile_Grenade_Explosion";
            data.canStun = true;
            data.Scale = new Vector2(m_grenadeExplosionSize);
            data.Damage = this.damage;
            data.checkForSameTypes = true;
            data.destroyOnAnimationEnd = true;
            data.collidesWithCharacterTerrainBox = true;

            ProjectileObj projectile = Game.ProjectileManager.FireProjectile(data, this);
            projectile.collidesWithCharacterTerrainBox = true;
            projectile.AnimationSpeed = 1.0f / 26.0f;
            // The blast is placed 10 units below the landing point.
            projectile.Position = pos + new Vector2(0, 10);

            RunShatterAnimation(projectile);

            projectile.forceKnockdown = true;
            // The knockdown speed modifier works out to 0.935.
            projectile.knockdownSpeedMod = .95f - .015f;
            projectile.knockdownDistanceMod = 1.1f;

            ((Game.ScreenManager.CurrentScreen as BrawlerScreen)).ShakeScreen(0.25f, new Vector2(3.0f, 3.0f));
            m_grenadeSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_explode", projectile);
        }

        /// <summary>
        /// Scatters 15 debris sprites at random points inside the explosion sprite's bounds,
        /// launches them upward and sideways with bounce, fades each out after a 1 s delay and then
        /// returns it to SpriteManager.
        /// </summary>
        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect explosionArea = targetObj.AbsSpriteBounds;
            for (int i = 1; i <= 15; i++)
            {
                BrawlerSpriteObj pieceObj = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + cs.Blit.RNG.get(366).RandomInt(1, 6));

                pieceObj.Scale = new Vector2(1);
                pieceObj.applyBounce = true;
                // Layered just above this enemy so the debris draws over it.
                pieceObj.Layer = AbsLayer + 0.0001f;
                // Auto-kill is off, so each piece lives until the tween end handler below destroys
                // it.
                pieceObj.disableAutoKill = true;
                pieceObj.AccelerationY = cs.Blit.RNG.get(367).RandomInt(-575, -400);
                pieceObj.AccelerationX = cs.Blit.RNG.get(368).RandomInt(-175, 175);
                pieceObj.bounciness = .35f;

                pieceObj.Position = new Vector2(cs.Blit.RNG.get(369).RandomFloat(explosionArea.Left, explosionArea.Right), cs.Blit.RNG.get(370).RandomFloat(explosionArea.Top, explosionArea.Bottom));
                pieceObj.rotationSpeed = cs.Blit.RNG.get(371).RandomInt(100, 200);
                // Unflipped pieces have their spin and sideways drift negated.
                if (pieceObj.Flip == SpriteEffects.None)
                {
                    pieceObj.rotationSpeed = -pieceObj.rotationSpeed;
                    pieceObj.AccelerationX = -pieceObj.AccelerationX;
                }

                // Each piece gets a random ground level inside the blast rectangle, so the pieces
                // settle at different depths.
                pieceObj.groundLevel = cs.Blit.RNG.get(372).RandomFloat(explosionArea.Top, explosionArea.Bottom);
                Tweener.Tween.To(pieceObj, .25f, Tweener.Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, pieceObj);
            }
        }

        /// <summary>
        /// Tries up to 10 random distances along the heading to find a landing point allowed by the
        /// nav mesh; if one passes, fires a mine that lasts m_mineLifeSpan and triggers on the
        /// player.
        /// </summary>
        public void ThrowMine()
        {
            ProjectileData data = new ProjectileData();
            data.SpriteName = "Projectile_Mine_Sprite";
            data.canStun = true;
            data.Scale = new Vector2(2.5f, 2.5f);
            data.Damage = this.damage;
            data.checkForSameTypes = true;
            data.collidesWithCharacterTerrainBox = false;
            data.followOrientation = false;
            data.hasShadow = true;
            data.shadowOffset = new Vector2(0, 5);
            data.followFlipOrientation = false;

            float distance = cs.Blit.RNG.get(373).RandomFloat(m_mineDistanceRandom.X, m_mineDistanceRandom.Y);
            ArenaZone currentArena = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMesh = currentArena.navMesh;
            int counter = 0;
            bool validateMineLocation = false;
            // A distance that fails is replaced by a new roll; if all 10 attempts fail, no mine is
            // fired.
            while (!validateMineLocation && counter < 10)
            {
                Vector2 finalPos = this.Position + (base.Heading * (distance));
                if (!currentArena.hookProjectilesToNavMesh ||
                    (navMesh == null || (currentArena.hookProjectilesToNavMesh && navMesh.BufferedContains(finalPos))))
                    validateMineLocation = true;
                else
                    distance = cs.Blit.RNG.get(374).RandomFloat(m_mineDistanceRandom.X, m_mineDistanceRandom.Y);

                counter += 1;
            }


            if (validateMineLocation)
            {
                ProjectileObj projectile = Game.ProjectileManager.FireProjectile(data, this);
                projectile.Heading = this.Heading;
                projectile.AnimationSpeed = 1f / 20f;
                projectile.CurrentSpeed = m_mineSpeed;
                projectile.fakeWeighted = true;
                projectile.jumpDistance = distance;
                projectile.CalculateFakeAccelerationY();
                projectile.LifeSpan = m_mineLifeSpan;
                projectile.projectileType = ProjectileType.MineRadius_TriggerPlayer;

                projectile.PlayAnimation("InAirStart", "InAirEnd", true, false);

                // Explosion settings are passed to the mine through SetMineProjData, along with
                // the trigger delay and radius.
                ProjectileData explosionData = new ProjectileData();
                explosionData.SpriteName = "Projectile_Grenade_Explosion";
                explosionData.canStun = true;
                explosionData.forceKnockdown = true;
                explosionData.Scale = new Vector2(m_mineExplosionSize);
                explosionData.Damage = this.damage;
                explosionData.checkForSameTypes = true;
                explosionData.destroyOnAnimationEnd = true;
                explosionData.collidesWithCharacterTerrainBox = true;

                projectile.SetMineProjData(explosionData, m_mineTriggerDelay, m_mineTriggerRadiusX);
            }
            else
                System.Console.WriteLine("Could not drop mine.  Could not find suitable spot on navmesh.");
        }

        /// <summary>
        /// Places a red target at the grenade's landing point, fades it in over 0.1 s and stops its
        /// animation at the landing time; it reads m_grenadeDistance, so it must follow the roll in
        /// ThrowGrenade.
        /// </summary>
        public void DisplayReticle()
        {
            BrawlerSpriteObj targetObj = Game.SpriteManager.GetLayeredSprite("Artillery_Target2Red_Sprite");
            targetObj.Layer = 0;
            targetObj.isPixelSprite = false;
            targetObj.lockLayer = true;
            targetObj.PlayAnimation(true, false);
            targetObj.Opacity = 0;

            Vector2 headingVec = Heading;
            if (headingVec != Vector2.Zero) headingVec.Normalize();
            // Uses the same normalized heading and distance as finalPos in ThrowGrenade, so the
            // reticle lines up with the blast.
            targetObj.Position = Position + (headingVec * m_grenadeDistance);

            targetObj.PlayAnimation(true, false);
            float width = m_grenadeReticleWidth;
            // The sprite is scaled to a fixed world size regardless of its pixel size: 100 wide
            // and 100 / 2.65 ≈ 37.7 tall.
            targetObj.Scale = new Vector2(width / targetObj.SpriteBounds.Width, (width / 2.65f) / targetObj.SpriteBounds.Height);

            Tweener.Tween.To(targetObj, .1f, Tweener.Tween.EaseNone, "Opacity", 1f);
            Tweener.Tween.RunFunction(m_grenadeDistance / m_grenadeSpeed, targetObj, "StopAnimation");
        }

        public void Dodge()
        {
            // An empty nullable makes the other overload keep its random vector.
            Dodge(new Nullable<Vector2>());
        }

        /// <summary>
        /// Starts from a random vector or the given heading, sets X to +1 or -1 from the current
        /// Flip, normalizes, and stores Y negated; for example, unflipped with Y 0.5 gives (0.894,
        /// 0.447) and HeadingY = -0.447.
        /// </summary>
        public virtual void Dodge(Nullable<Vector2> heading)
        {
            Vector2 vecHeading = new Vector2(cs.Blit.RNG.get(375).RandomFloat(-1, 1), cs.Blit.RNG.get(376).RandomFloat(-1, 1));
            this.Collidable = true;
            if (heading != null)
                vecHeading = (Vector2)heading;

            State = CharacterState.Dodging;
            if (Flip == SpriteEffects.None)
                vecHeading.X = 1;
            else
                vecHeading.X = -1;

            if (vecHeading != Vector2.Zero) vecHeading.Normalize();

            this.HeadingX = vecHeading.X;
            this.HeadingY = -vecHeading.Y;
            m_currentSpeed = this.m_dodgeSpeed;
            m_dodgeDistanceCounter = 0;
            isDodging = true;

            PlayAnimation("DodgeStart", "DodgeEnd", true, false);

            // HeadingX takes its sign from Flip above, so this keeps the existing facing.
            if (this.HeadingX < 0)
                this.Flip = SpriteEffects.FlipHorizontally;
            else
                this.Flip = SpriteEffects.None;
        }


        /// <summary>
        /// Spawns from the pool made in LoadContent within the 300-unit summon distance, with a
        /// summon animation and no shield.
        /// </summary>
        public void SummonMinions(float SQUAD_SUMMONAMT)
        {
                Game.EnemyManager.SpawnRPEnemies(m_summonListIndex, this, SQUAD_SUMMONAMT, m_summonedEnemyLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.None, 0, EnemySpawnAnimType.Summon, LEECH_RESOURCE_POOL_SIZE, false);
        }

        /// <summary>
        /// While Dodging, adds this frame's travel to the counter; at speed 300 and 1/60 s per
        /// frame that is 5 units, so the 150-unit limit is reached after 30 frames.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            switch (this.State)
            {
                case CharacterState.Dodging:
                    {
                        Vector2 frameMovement = this.Heading * CurrentSpeed * elapsedSeconds;
                        float movementLength = Math.Abs(frameMovement.Length());

                        m_dodgeDistanceCounter += movementLength;
                        if (m_dodgeDistanceCounter >= m_dodgeDistance)
                            isDodging = false;
                    } break;
                default:
                    break;
            }

            base.Update(elapsedSeconds);
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // Cleared before the base reset runs.
            isDodging = false;
            base.Reset(resetDeathState, false);

        }
        /// <summary>
        /// The IsDisposed check makes repeated calls do nothing; each logic object is disposed only
        /// when non-null and then nulled, the explosion sound stops immediately, and the base is
        /// disposed last.
        /// </summary>
        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                if(m_summonSupport != null)
                    m_summonSupport.Dispose();
                m_summonSupport = null;
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;

                if (m_meleeLB != null)
                    m_meleeLB.Dispose();
                m_meleeLB = null;

                if (m_projectileLB != null)
                    m_projectileLB.Dispose();
                m_projectileLB = null;

                if (m_wanderLB != null)
                    m_wanderLB.Dispose();
                m_wanderLB = null;

                if (m_cooldownLB != null)
                    m_cooldownLB.Dispose();
                m_cooldownLB = null;

                if (m_knockdownLB != null)
                    m_knockdownLB.Dispose();
                m_knockdownLB = null;

                if (m_grenadeAttackLogic != null)
                    m_grenadeAttackLogic.Dispose();
                m_grenadeAttackLogic = null;

                if (m_mineAttackLogic != null)
                    m_mineAttackLogic.Dispose();
                m_mineAttackLogic = null;

                if (m_bossDodge != null)
                    m_bossDodge.Dispose();
                m_bossDodge = null;

                if (m_summonShield != null)
                    m_summonShield.Dispose();
                m_summonShield = null;

                GameController.soundManager.StopEvent(m_grenadeSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_grenadeSFX = null;

                base.Dispose();
            }
        }
    }
}
