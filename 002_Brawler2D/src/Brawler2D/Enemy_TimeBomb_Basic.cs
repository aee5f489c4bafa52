/*
 * Drives a bouncing time-bomb enemy. While alive it slides along its Heading at CurrentSpeed,
 * reflects off the camera edges and terrain, and counts m_explosionDuration down, beeping whenever
 * the whole-second part changes. When the count reaches zero, Explode marks it as exploding and,
 * on the lobby master only, runs m_explodeLB. That block's logic set plays a red wind-up, fires a
 * ground shockwave through StompGround and spawns three explosion sprites, then either kills the
 * enemy or calls ResetExplodeState to restart the count. Player hits push it away at a boosted
 * speed that Update decays back to Speed, and each hit it takes does a fixed amount set by the
 * attacker's class, zeroed by a mismatched shield.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_TimeBomb_Basic : EnemyObj
    {
        /// <summary>
        /// Logic block handed to ExecuteLB when the countdown ends; it holds m_explodeAttack here,
        /// and the miniboss subclasses replace it.
        /// </summary>
        protected LogicBlock m_explodeLB;
        /// <summary>
        /// Wind-up, shockwave and explosions ending with EnemyManager.KillEnemy, so the bomb dies
        /// in its own blast.
        /// </summary>
        protected LogicSet m_explodeAttack;
        /// <summary>
        /// Same sequence as m_explodeAttack but ending with ResetExplodeState, so the bomb survives
        /// and starts a new countdown of m_repeatExplodeDuration seconds.
        /// </summary>
        protected LogicSet m_explodeAttackNoDeath;
        protected float m_attemptDuration_Override = 15.0f;

        protected LogicSet m_explodeRepeater;

        /// <summary>
        /// Animation speed, blast delay and shockwave scale are copied into the logic sets when
        /// InitializeLogic builds them.
        /// </summary>
        protected float m_explodeAnimationSpeed = 0.125f;
        protected float m_explodeStartDelay = 0.5f;
        protected float m_explodeExitDelay = 0.75f;
        protected float m_explodeScale = 10;
        protected float m_explodeCD = 5;
        /// <summary>
        /// Length of the Invincible effect applied in OnSpawn; zero here.
        /// </summary>
        protected float m_invulnDuration = 0;
        /// <summary>
        /// Countdown in seconds until Explode; Update lowers it each frame while the bomb is alive
        /// and not exploding.
        /// </summary>
        protected float m_explosionDuration = 10;
        /// <summary>
        /// Fixed damage the bomb takes per hit, chosen by attacker class in GetTotalDamageDealt:
        /// pistol for engineers, melee for fighters and tanks, sniper for snipers.
        /// </summary>
        protected float m_pistolDamage = 2;
        protected float m_meleeDamage = 3;
        protected float m_sniperDamage = 6;
        /// <summary>
        /// Countdown restored by ResetExplodeState after a non-lethal explosion.
        /// </summary>
        protected float m_repeatExplodeDuration = 6f;

        protected Vector2 m_randomHeading;

        /// <summary>
        /// Initial countdown captured in Initialize and restored by Reset when the death state is
        /// cleared.
        /// </summary>
        private float m_storedExplosionDuration = 0;
        /// <summary>
        /// Countdown value from the previous frame; Update compares its truncated whole seconds
        /// with the current value's to decide when to beep.
        /// </summary>
        private float m_previousExplosionDuration = 0;

        /// <summary>
        /// Extra speed given on spawn and added to Speed on a player hit; Update then bleeds the
        /// excess off toward Speed.
        /// </summary>
        public float m_hitSpeed = 250;
        /// <summary>
        /// Decay rate as a multiple of Speed per second: with Speed 100 the excess drops by 250
        /// each second, so a 250 boost from a hit is gone after one second.
        /// </summary>
        protected float m_speedReduc = 2.5f;

        /// <summary>
        /// When true, OnSpawn gives the bomb a random heading and m_hitSpeed.
        /// </summary>
        protected bool m_moveOnSpawn = true;

        /// <summary>
        /// Reads and writes m_currentTimeBombSpeed instead of deferring to the base implementation.
        /// </summary>
        public override float CurrentSpeed
        {
            get { return m_currentTimeBombSpeed; }
            set { m_currentTimeBombSpeed = value; }
        }

        /// <summary>
        /// While alive the bomb always reports being grounded; only after death does the base
        /// in-air state apply.
        /// </summary>
        public override bool inAir
        {
            get
            {
                if (CurrentHealth > 0)
                {
                    return false;
                }

                return base.inAir;
            }
        }

        /// <summary>
        /// While alive the anchor sits 18 units lower than the base value, and after death the base
        /// anchor is used; AnchorY below keeps the same offset, and both setters pass straight to
        /// the base.
        /// </summary>
        public override Vector2 Anchor
        {
            get
            {
                if (CurrentHealth > 0)
                {
                    return new Vector2(base.Anchor.X, base.Anchor.Y + 18);
                }

                return base.Anchor;
            }
            set
            {
                base.Anchor = value;
            }
        }

        public override float AnchorY
        {
            get
            {
                if (CurrentHealth > 0)
                {
                    return base.AnchorY + 18;
                }

                return base.AnchorY;
            }
            set
            {
                base.AnchorY = value;
            }
        }

        /// <summary>
        /// Easy mode on the host player scales health to 72.5%, so a base of 200 becomes 145; with
        /// no player manager or no host player the full value is returned.
        /// </summary>
        public override float MaxHealth
        {
            get
            {
                float difficultyHealthScaling = 1;
                if (Game.PlayerManager != null)
                {
                    PlayerObj player = Game.PlayerManager.hostPlayer;
                    if (player != null && player.enableEasyMode == true)
                    {
                        difficultyHealthScaling = 0.725f;
                    }
                }

                return m_maxHealth * difficultyHealthScaling;
            }
            set { m_maxHealth = value; }
        }

        /// <summary>
        /// Terrain hitbox of the sprite in local coordinates, found in the constructor;
        /// UpdateBounceBounds offsets it by the current position to test against the camera.
        /// </summary>
        private CDGRect m_terrainBox;
        /// <summary>
        /// Set by Explode and cleared by ResetExplodeState or a death-state Reset; while true,
        /// Update stops moving and counting and the countdown label is hidden.
        /// </summary>
        private bool m_exploding = false;

        /// <summary>
        /// Countdown label created in LoadContent and drawn by DrawCooldownTimers.
        /// </summary>
        private BrawlerTextObj m_spellCDText;

        private float m_currentTimeBombSpeed = 0;

        public Enemy_TimeBomb_Basic(GameController game)
            : base(game, "Enemy_TimeBomb_Basic")
        {
            Name = "TimeBomb_Basic";
            m_objType = (int)EnemyType.Enemy_TimeBomb_Basic;

            // Scans every hitbox; if several are Terrain the last one wins, and with none
            // m_terrainBox keeps its default value.
            SpriteSystem2.Hitbox[] hitboxes = HitboxesArray;
            for (int hitboxCount = HitboxesCount, i = 0; i < hitboxCount; i++)
            {
                SpriteSystem2.Hitbox otherHitbox = hitboxes[i];
                if (otherHitbox.Type == SpriteSystem2.HitboxType.Terrain)
                {
                    m_terrainBox = new CDGRect(otherHitbox.Left, otherHitbox.Top, otherHitbox.Width, otherHitbox.Height);
                }
            }

            armorSFXStrength = 3;

            landSize = 2;

            scaleHPOffNumPlayers = false;
        }

        /// <summary>
        /// Initialize assigns shadowWidth, collisionEllipseWidth and shadowYOffset again with
        /// different values, so whichever of the two runs last decides them.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 40;
            collisionEllipseWidth = 30;
            shadowYOffset = 20;
            disableBlinking = true;

            spawnAnimType = EnemySpawnAnimType.Teleport;

            m_idleDuration = new Vector2(.2f, .9f);

            m_dodgeAnimationSpeed = 30.0f;
        }

        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            // Steps through the base loader, yielding once per base step so loading stays
            // incremental, before the countdown label is created.
            foreach (object loadObj in base.LoadContent())
            {
                yield return null;
            }

            m_spellCDText = new BrawlerTextObj("Banger35");
            m_spellCDText.TextAlign = TextAlign.Center;
            m_spellCDText.WidthAnchorAlign = WidthAlign.Left;
            m_spellCDText.HeightAnchorAlign = HeightAlign.Bottom;
            m_spellCDText.forceDraw = true;
            m_spellCDText.FontSize = 8;
            m_spellCDText.outlineWidth = 1;
            m_spellCDText.outlineColour = new Color(50, 50, 50);
        }

        public override void Initialize()
        {
            base.Initialize();

            PlayAnimation("RunStart", "RunEnd", true, false);

            shadowWidth = 45;
            collisionEllipseWidth = 45;
            shadowYOffset = 60;

            spawnAnimType = EnemySpawnAnimType.Teleport;

            // Records the countdown so Reset can restore it; whatever m_explosionDuration holds at
            // this point becomes the restored value.
            m_storedExplosionDuration = m_explosionDuration;

            immuneToStopAndDizzy = true;
        }

        /// <summary>
        /// Builds three logic sets with the same wind-up: pulse on, Attacking state, slowed
        /// animation, red tint over 0.1 s, a wait of m_explodeStartDelay, knockdown settings, one
        /// StompGround shockwave, three DeathExplosion sprites and pulse off. Only the last step
        /// differs. Field values are passed by value here, so m_explodeScale and the timing fields
        /// must be set before this runs to take effect.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_explodeAttack = new LogicSet(GetType().ToString() + ":m_explodeAttack");
            LogicSet.Begin(m_explodeAttack);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_explodeAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_explodeStartDelay), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "StompGround", m_explodeScale), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial); 
            // Lethal ending: the enemy manager removes the bomb after its blast.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this), SequenceType.Serial);
            LogicSet.End();

            m_explodeAttackNoDeath = new LogicSet(GetType().ToString() + ":m_explodeAttackNoDeath");
            LogicSet.Begin(m_explodeAttackNoDeath);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_explodeAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_explodeStartDelay), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "StompGround", m_explodeScale), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial);
            // Non-lethal ending: clears m_exploding and restarts the countdown.
            LogicSet.Add(new RunFunctionAction(this, "ResetExplodeState"), SequenceType.Serial);
            LogicSet.End();

            m_explodeRepeater = new LogicSet(GetType().ToString() + ":m_explodeRepeater");
            LogicSet.Begin(m_explodeRepeater);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_explodeAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_explodeStartDelay), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "StompGround", m_explodeScale), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DeathExplosion"), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "ResetExplodeState"), SequenceType.Serial);
            LogicSet.End();

            // Only the lethal set goes into the block, so a basic bomb dies the first time it
            // explodes.
            m_explodeLB = new LogicBlock(m_rng);
            m_explodeLB.AddLogicSet(m_explodeAttack);
        }

        /// <summary>
        /// Burn is dropped entirely; every other effect goes to the base.
        /// </summary>
        public override void ApplyStatusEffect(CharacterObj source, StatusEffect effect, float duration, bool playSound = true)
        {
            if (effect == StatusEffect.Burn)
            {
                return;
            }

            base.ApplyStatusEffect(source, effect, duration, playSound);
        }

        /// <summary>
        /// Fires one shockwave projectile at the shadow position, squashed vertically: a scale of
        /// 10 gives 10 by about 3.77, and 20 gives 20 by about 7.55. It deals this enemy's damage
        /// value, knocks down with the same modifiers the logic sets put on the bomb, and plays a
        /// landing sound tied to the projectile.
        /// </summary>
        public void StompGround(float scale)
        {
            ProjectileData data = new ProjectileData();

            data.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            data.canStun = true;
            data.destroyOnAnimationEnd = true;
            data.Scale = new Vector2(scale, scale / 2.65f);
            data.Damage = damage;
            data.checkForSameTypes = true;
            data.collidesWithCharacterTerrainBox = true;

            ProjectileObj projectile = Game.ProjectileManager.FireProjectile(data, this);
            projectile.Position = shadowPosition;
            projectile.Layer = 0;
            projectile.AnimationSpeed = 2.0f / 30f;
            projectile.lockLayer = true;
            projectile.applyTransparency = true;
            projectile.forceKnockdown = true;
            projectile.knockdownSpeedMod = 0.935f;
            projectile.knockdownDistanceMod = 1.1f;
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_land", projectile);
        }

        /// <summary>
        /// The base update always runs first; movement, bounce and countdown then run only while
        /// the bomb is alive and not exploding.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            base.Update(elapsedSeconds);

            if (CurrentHealth > 0 && m_exploding == false)
            {
                // A speed below Speed is raised at once, while any boost above it decays linearly;
                // a decay step can dip below Speed, and the next frame's raise corrects it.
                if (CurrentSpeed < Speed)
                {
                    CurrentSpeed = Speed;
                }
                else if (CurrentSpeed > Speed)
                {
                    CurrentSpeed -= Speed * m_speedReduc * elapsedSeconds;
                }

                // A zero heading means no movement, so the edge check is skipped.
                if (Heading != Vector2.Zero)
                {
                    UpdateBounceBounds();
                }

                if (m_explosionDuration > 0)
                {
                    m_explosionDuration -= elapsedSeconds;

                    // Beeps when the truncated whole seconds change: going from 3.01 to 2.99 turns
                    // 3 into 2 and plays the high beep. The low beep plays only when such a change
                    // lands at or below zero, and since casts truncate toward zero, every value
                    // between -1 and 1 counts as 0.
                    if ((int)m_explosionDuration != (int)m_previousExplosionDuration)
                    {
                        if (m_explosionDuration <= 0)
                        {
                            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_beep_low", this);
                        }
                        else
                        {
                            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_beep_high", this);
                        }
                    }
                    m_previousExplosionDuration = m_explosionDuration;

                    if (m_explosionDuration <= 0)
                    {
                        // Explode sets m_exploding, so this call happens once per countdown.
                        Explode();
                    }
                }
            }
        }

        /// <summary>
        /// Every instance stops counting and moving by setting m_exploding, but only the lobby
        /// master stops its current actions and runs the explosion block.
        /// </summary>
        public void Explode()
        {
            m_exploding = true;

            if (BlitNet.Lobby.IsMaster == false)
            {
                return;
            }

            this.StopAllActions();
            this.ExecuteLB(m_explodeLB, 100);
        }

        public void DeathExplosion()
        {
            // Places a one-shot explosion sprite at a random point inside this enemy's sprite
            // bounds, just above its layer so it draws on top.
            CDGRect rect = this.AbsSpriteBounds;
            BrawlerSpriteObj explosion = Game.SpriteManager.GetLayeredSprite("Projectile_SniperShot_Explosion");
            explosion.Layer = Layer + 0.0001f;
            explosion.Scale = new Vector2(3);
            explosion.lockLayer = true;
            explosion.AnimationSpeed = 3.0f / 60f;
            explosion.PlayAnimation(false);

            explosion.Position = new Vector2(cs.Blit.RNG.get(450).RandomFloat(rect.Left, rect.Right), cs.Blit.RNG.get(451).RandomFloat(rect.Top, rect.Bottom));
        }

        /// <summary>
        /// Left empty so no camera clamp is applied here; UpdateBounceBounds keeps the bomb on
        /// screen and reflects its heading instead.
        /// </summary>
        public override void ConstrainToCamera(float elapsedSeconds)
        {
            //do nothing...
        }

        /// <summary>
        /// Offsets the local terrain box by the position, then on each axis pushes the bomb back by
        /// its overshoot past the camera bounds and reverses that heading component. A box right
        /// edge at 1290 against a camera right edge of 1280 moves X left by 10 and flips HeadingX.
        /// Only one side per axis is handled per call.
        /// </summary>
        public void UpdateBounceBounds()
        {
            CDGRect terrainBox = m_terrainBox;
            CDGRect screenBounds = Game.Camera.RelBounds;

            terrainBox.X += X;
            terrainBox.Y += Y;

            if (terrainBox.Right > screenBounds.Right)
            {
                X -= terrainBox.Right - screenBounds.Right;
                HeadingX = -HeadingX;
            }
            else if (terrainBox.Left < screenBounds.Left)
            {
                X += screenBounds.Left - terrainBox.Left;
                HeadingX = -HeadingX;
            }

            if (terrainBox.Bottom > screenBounds.Bottom)
            {
                Y -= terrainBox.Bottom - screenBounds.Bottom;
                HeadingY = -HeadingY;
            }
            else if (terrainBox.Top < screenBounds.Top)
            {
                Y += screenBounds.Top - terrainBox.Top;
                HeadingY = -HeadingY;
            }
        }

        /// <summary>
        /// After the base response, terrain contacts while alive reflect the heading on each axis
        /// whose separation vector is nonzero; characters, item drops and projectiles never change
        /// direction here.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);

            if (otherObj is CharacterObj || otherObj is ItemDropObj || otherObj is ProjectileObj)
            {
                return;
            }

            if (otherBox.Type == SpriteSystem2.HitboxType.Terrain)
            {
                if (CurrentHealth > 0)
                {
                    if (mtd.X != 0)
                    {
                        HeadingX = -HeadingX;
                    }

                    if (mtd.Y != 0)
                    {
                        HeadingY = -HeadingY;
                    }
                }
            }

        }

        /// <summary>
        /// A hit that passes both the local and the network check is applied by the base. If it
        /// came from a PlayerClassObj and the bomb survives, the bomb is sent along the angle from
        /// that player's position to its own, at Speed plus m_hitSpeed. Hits from any other kind of
        /// source only deal damage.
        /// </summary>
        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            bool acceptHit = AcceptHit(damageObj, forceHit);

            if (acceptHit)
            {
                if (NetAcceptHit(damageObj) == false)
                {
                    return;
                }

                base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);

                if (damageObj is PlayerClassObj)
                {
                    if (CurrentHealth > 0)
                    {
                        float angle = CDGMath.AngleBetweenPts(new Vector2(damageObj.X, damageObj.Y), Position);
                        Heading = CDGMath.AngleToVector(angle);

                        // Skips normalizing a zero vector, which in XNA yields NaN components.
                        if (Heading != Vector2.Zero)
                        {
                            Heading.Normalize();
                        }

                        CurrentSpeed = Speed + m_hitSpeed;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores the incoming damage value and returns a fixed amount by the attacking player's
        /// class; a projectile is traced back to its SourceObj, and anything else is used directly.
        /// A tank or fighter gives m_meleeDamage (3), a sniper m_sniperDamage (6), an engineer
        /// m_pistolDamage (2), and a non-player source 0.
        /// </summary>
        public override float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            float totalDamageDealt = 0;

            PlayerClassObj_Fighter fighter = null;
            PlayerClassObj_Sniper sniper = null;
            PlayerClassObj_Tank tank = null;
            PlayerClassObj_Engineer engineer = null;

            PlayerClassObj player = null;

            ProjectileObj projectileObj = damageObj as ProjectileObj;
            if (projectileObj != null)
            {
                player = projectileObj.SourceObj as PlayerClassObj;
            }
            else
            {
                player = damageObj as PlayerClassObj;
            }

            if (player != null)
            {
                fighter = player as PlayerClassObj_Fighter;
                sniper = player as PlayerClassObj_Sniper;
                tank = player as PlayerClassObj_Tank;
                engineer = player as PlayerClassObj_Engineer;
            }

            // This console variable returns 99999 before the shield check, so it also bypasses
            // shields.
            if (CDGCore.CVarSystem.GetCVarBool("set_str_int_max"))
            {
                return 99999;
            }

            if (tank != null || fighter != null)
            {
                totalDamageDealt = m_meleeDamage;
            }
            else if (sniper != null)
            {
                totalDamageDealt = m_sniperDamage;
            }
            else if (engineer != null)
            {
                totalDamageDealt = m_pistolDamage;
            }

            // Any active class shield that does not match the attacker's class zeroes the hit:
            // with Shield_Sniper on, a fighter does 0 while a sniper still does 6, unless a shield
            // of another class is also active.
            if (hasStatusEffect(StatusEffect.Shield_Fighter) && fighter == null ||
                hasStatusEffect(StatusEffect.Shield_Engineer) && engineer == null ||
                hasStatusEffect(StatusEffect.Shield_Sniper) && sniper == null ||
                hasStatusEffect(StatusEffect.Shield_Tank) && tank == null)
            {
                return totalDamageDealt * 0;
            }

            return totalDamageDealt;
        }

        /// <summary>
        /// Projects the world position to the screen: it adds inAirOffset, subtracts the camera
        /// corner and the scaled anchor, applies zoom, then lifts the result by hudYOffset plus 10
        /// zoomed units and 10 more screen units. The countdown is drawn even when the health bar
        /// is hidden.
        /// </summary>
        public override void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
            m_enemyHUD.Position = ((Position + inAirOffset) - camera.RelTopLeftCorner - (Anchor * Scale));
            m_enemyHUD.Position *= camera.Zoom;
            m_enemyHUD.Y -= (hudYOffset + 10) * camera.Zoom;
            m_enemyHUD.Y -= 10;

            if (showHealthBar == true)
            {
                m_enemyHUD.Draw(camera, elapsedSeconds);
            }

            DrawCooldownTimers(camera, elapsedSeconds);
        }

        /// <summary>
        /// The countdown shows only on a live, active bomb that is still counting; it turns red at
        /// 3 seconds or less and is formatted with at most two decimals. The debug branch only sets
        /// the debug text and its position.
        /// </summary>
        public override void DrawCooldownTimers(Camera2D camera, float elapsedSeconds)
        {
            if (m_exploding == false && Active == true && CurrentHealth > 0)
            {
                m_spellCDText.TextureColor = Color.White;
                if (m_explosionDuration <= 3)
                {
                    m_spellCDText.TextureColor = new Color(255, 50, 50);
                }

                // Positioned from the HUD position computed in DrawUIs, so that must be set
                // earlier in the same frame, as DrawUIs does before calling this.
                m_spellCDText.Position = m_enemyHUD.Position + inAirOffset;
                m_spellCDText.X -= 20 * camera.Zoom;
                m_spellCDText.Y -= 10 * camera.Zoom;
                m_spellCDText.Y -= 20;

                m_spellCDBG.Position = m_spellCDText.Position + inAirOffset;
                m_spellCDBG.Draw(camera, elapsedSeconds);

                m_spellCDText.Text = BrawlerHelper.BlitSingleFormatHelper(m_explosionDuration, "0.##");
                m_spellCDText.Draw(camera, elapsedSeconds);
            }

            if (m_cooldownDebugCounter > 0 && TrailerEV.displayDebug)
            {
                m_debugCDText.Text = BrawlerHelper.BlitSingleFormatHelper(m_cooldownDebugCounter, "0.##");

                m_debugCDText.Position = ((shadowPosition + inAirOffset) - camera.RelTopLeftCorner + new Vector2(-20, 10)) * camera.Zoom;
                m_debugCDText.Y += 7;
            }
        }

        /// <summary>
        /// Ends a non-lethal explosion; movement and the countdown resume on the next Update,
        /// starting from m_repeatExplodeDuration.
        /// </summary>
        public void ResetExplodeState()
        {
            m_exploding = false;

            m_explosionDuration = m_repeatExplodeDuration;
        }

        /// <summary>
        /// Launches in a random direction built from components in -1..1, normalized unless both
        /// are zero, at m_hitSpeed. It then grants invincibility for m_invulnDuration before the
        /// base spawn handling runs.
        /// </summary>
        public override void OnSpawn()
        {
            if (m_moveOnSpawn == true)
            {
                CurrentSpeed = m_hitSpeed;
                Heading = new Vector2(m_rng.RandomFloat(-1, 1), m_rng.RandomFloat(-1, 1));
                if (Heading != Vector2.Zero)
                {
                    Heading.Normalize();
                }
            }

            ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnDuration);

            base.OnSpawn();
        }

        /// <summary>
        /// A death-state reset restores the countdown captured in Initialize, clears the exploding
        /// flag and stops movement. Speed is set to m_hitSpeed after the base reset, so that value
        /// is in effect when this returns.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            if (resetDeathState == true)
            {
                m_explosionDuration = m_storedExplosionDuration;
                m_exploding = false;

                Heading = Vector2.Zero;
            }

            base.Reset(resetDeathState, stopAllTweens);

            CurrentSpeed = m_hitSpeed;
        }

        /// <summary>
        /// Guarded by IsDisposed so a second call does nothing; each logic set and the label are
        /// released and nulled before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                DisposeHelper(m_explodeLB);
                m_explodeLB = null;

                DisposeHelper(m_explodeAttack);
                m_explodeAttack = null;

                DisposeHelper(m_explodeAttackNoDeath);
                m_explodeAttackNoDeath = null;

                DisposeHelper(m_explodeRepeater);
                m_explodeRepeater = null;

                DisposeHelper(m_spellCDText);
                m_spellCDText = null;

                base.Dispose();
            }
        }
    }
}
