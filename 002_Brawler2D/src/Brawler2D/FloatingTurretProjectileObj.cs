/*
 * Runs the Engineer's deployable turret. After it is dropped, UpdatePhysics calls ActivateTurret
 * once the object is grounded, which sets its damage, starts a looping sound and raises its
 * anchor. Each Update then gathers targetable enemies inside an elliptical range. With MultiDrone
 * or AirDrone equipped every such enemy is hit per shot, otherwise only the nearest one, with a
 * fire delay between shots. Equipped equipment also changes range, sprite, damage, stun strength
 * and knockdown through overridden properties. Draw sways the turret around a stored position,
 * while the destroy methods and Reset tear a deployment down and stop its looping sound.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using FMOD;
using Tweener;
using System;
using System.Collections.Generic;
using System.Linq;
using InputSystem2;
using SpriteSystem2;
using System.Resources;

namespace Brawler2D
{
    public class FloatingTurretProjectileObj : ProjectileObj
    {
        PlayerClassObj_Engineer m_engineerObj;
        BaseAttackData m_attackData;
        CharacterObj m_target;

        /// <summary>
        /// Centre of the horizontal sway in Draw; updated on activation and whenever terrain pushes
        /// the turret.
        /// </summary>
        Vector2 m_storedPosition;
        /// <summary>
        /// Seconds of sway accumulated in Draw, reset to zero on activation.
        /// </summary>
        float m_totalElapsedTime;
        bool m_triggered;
        /// <summary>
        /// Tween target addressed by name; Draw adds it to the bob it writes into
        /// jumpAnchorOffsetY.
        /// </summary>
        float m_storedJumpAnchorYOffset;

        CDGEllipse m_attackEllipse;
        List<CharacterObj> m_targetsToHit;

        float m_fireDelayCounter;

        BrawlerSpriteObj m_attackRadiusSprite;
        public BrawlerSpriteObj attackRadiusSprite
        {
            get { return m_attackRadiusSprite; }
        }

        public CDGEllipse attackEllipse
        {
            get { return m_attackEllipse; }
        }

        public float storedJumpAnchorYOffset
        {
            get { return m_storedJumpAnchorYOffset; }
            set { m_storedJumpAnchorYOffset = value; }
        }

        public Vector2 storedPos
        {
            get { return m_storedPosition; }
            set { m_storedPosition = value; }
        }

        /// <summary>
        /// Scale saved in Initialize and restored by Reset.
        /// </summary>
        Vector2 m_storedScale;

        FMOD.Studio.EventInstance m_shotSFX;
        /// <summary>
        /// Looping enabled sound, stopped by RunDestroyAnimation, ForceDestroyTurret, StopTurretSFX
        /// and Reset.
        /// </summary>
        FMOD.Studio.EventInstance m_turretActiveSFX;

        /// <summary>
        /// With AirDrone equipped, knockdown distance and speed are cut to 40% of the base, e.g.
        /// 100 becomes 40; the setters store the unscaled base.
        /// </summary>
        public override float knockdownDistanceMod
        {
            get
            {
                if (m_engineerObj != null && m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                    return base.knockdownDistanceMod * 0.4f;

                return base.knockdownDistanceMod;
            }
            set
            {
                base.knockdownDistanceMod = value;
            }
        }

        public override float knockdownSpeedMod
        {
            get
            {
                if (m_engineerObj != null && m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                    return base.knockdownSpeedMod * 0.4f;

                return base.knockdownSpeedMod;
            }
            set
            {
                base.knockdownSpeedMod = value;
            }
        }

        /// <summary>
        /// Last enemy hit and the count of consecutive shots on it; both are maintained only with
        /// StunDrone and read by the damage getter.
        /// </summary>
        CharacterObj m_lastTargetHit;
        float m_timesHitTarget;
        /// <summary>
        /// The getter scales the stored base damage by 0.30 for StunDrone (halved to 0.15 once
        /// m_timesHitTarget reaches 15), 0.30 for MultiDrone, or 1.0 otherwise; StunDrone wins if
        /// several are equipped. The result is never below 1: base 20 gives 20 * 0.3 * 0.5 = 3
        /// after the fall-off, and base 2 gives 0.6, which becomes 1.
        /// </summary>
        public override float damage
        {
            get
            {
                float mod = 1.0f;
                if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                {
                    mod = 0.30f;

                    if (m_timesHitTarget >= 15.0f)
                        mod *= 0.5f;
                }
                else if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_MultiDrone) == true)
                    mod = 0.30f;
                else if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                    mod = 1.0f;

                float dmg = base.damage * mod;

                if (dmg < 1)
                    dmg = 1;

                return dmg;
            }
            set
            {
                base.damage = value;
            }
        }

        /// <summary>
        /// StunDrone adds 11 to the base stun strength on every read; the setter stores the base
        /// unchanged.
        /// </summary>
        public override int stunStr
        {
            get
            {
                int str = 0;
                if(m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                    str = 11;
                return base.stunStr + str;
            }
            set
            {
                base.stunStr = value;
            }
        }

        /// <summary>
        /// canStun and the ButtonB mastery slot are set once here, and Reset puts the slot back;
        /// Initialize must run before activation because ActivateTurret reads m_attackData.
        /// </summary>
        public FloatingTurretProjectileObj(PlayerClassObj_Engineer source)
            : base("PlayerEngineer_Drone")
        {
            m_engineerObj = source;

            m_targetsToHit = new List<CharacterObj>();

            m_attackRadiusSprite = new BrawlerSpriteObj("CircleRadius_Sprite");
            m_attackRadiusSprite.Layer = 0f;

            isPixelSprite = true;

            canStun = true;
            this.masteryEquipSlot = EquipmentSlotType.ButtonB;
            this.lockLayerDuration = 0.0f;
        }

        public void Initialize(string attackDataName)
        {
            m_attackData = AttackEV.BaseAttackData[attackDataName];
            // These assignments go through the overridden setters, so the stored stunStr is the
            // raw attack value and StunDrone's +11 is added only when it is read.
            this.stunStr = m_attackData.stunStr;
            this.knockdownStr = m_attackData.knockdownStr;
            this.aggroRaise = m_attackData.aggroRaise;

            Scale = new Vector2(2.50f, 2.50f);
            // Saved so Reset can restore the 2.5 scale.
            m_storedScale = Scale;

            InitializeAttackRadius();
        }

        /// <summary>
        /// Range is 62 * (1 + Eng_Turret_Range skill), multiplied by 1.25 for StunDrone, 1.25 for
        /// MultiDrone and 1.5 for AirDrone, each applied if equipped; the ellipse is 2.5 * 1.06 =
        /// 2.65 times wider than tall. Example: skill 0.2 with AirDrone gives 62 * 1.2 * 1.5 =
        /// 111.6, so radii of 295.74 by 111.6. Each call replaces the ellipse.
        /// </summary>
        public void InitializeAttackRadius()
        {
            attackRadiusSprite.Scale = new Vector2(1.0f, 1.0f);
            float intelligenceSkillAdd = 1.0f + m_engineerObj.player.GetSkillAmount(SkillType.Eng_Turret_Range);
            float radius = (62f) * intelligenceSkillAdd;
            if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                radius = radius * 1.25f;
            if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_MultiDrone) == true)
                radius = radius * 1.25f;
            if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                radius = radius * 1.50f;
            m_attackEllipse = new CDGEllipse(0.0f, 0.0f, (2.50f * 1.06f) * radius, 1.0f * radius);
            attackRadiusSprite.Scale = new Vector2((m_attackEllipse.radiusX * 2.0f) / m_attackRadiusSprite.Bounds.Width, (m_attackEllipse.radiusY * 2.0f) / m_attackRadiusSprite.Bounds.Height);
            attackRadiusSprite.Opacity = 1.0f;
        }

        /// <summary>
        /// Updates the sprite to show the equipped equipment.
        /// </summary>
        public void UpdateSprite()
        {
            // MultiDrone is checked first, so it decides the sprite when more than one of these
            // types is equipped.
            if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_MultiDrone) == true)
                this.ChangeSprite("PlayerEngineer_DroneLockDown");
            else if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                this.ChangeSprite("PlayerEngineer_DroneMachineGun");
            else if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                this.ChangeSprite("PlayerEngineer_DroneAntiAir");
            else
                this.ChangeSprite("PlayerEngineer_Drone");
        }

        public void PlayActivateSound()
        {
            m_turretActiveSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Turret/sfx_char_eng_b_turret_enabled_loop", this, false, false);
        }

        /// <summary>
        /// Runs once per deployment when the turret lands. The turret stays non-collidable, and the
        /// StunDrone hit counter and the sway clock restart at zero.
        /// </summary>
        public void ActivateTurret()
        {
            PlayActivateSound();

            m_timesHitTarget = 0.0f;
            m_lastTargetHit = null;
            m_totalElapsedTime = 0.0f;
            fakeWeighted = false;
            m_triggered = true;
            m_storedPosition = this.Position;

            // Owner's damage for the attack's type times damageMod, stored through the setter as
            // the base before equipment scaling.
            damage = m_engineerObj.getDamageFromType(m_attackData.damageType) * m_attackData.damageMod;

            SourceObj = m_engineerObj;
            this.collidesWithCollHullTerrainBox = true;
            this.Collidable = false;

            this.shadowYOffset = 3f*4f;
            this.shadowWidth = 7.5f*4f;
            this.hasShadow = true;
            this.AnimationSpeed = 1f/30f;
            this.PlayAnimation("StandStart", "StandEnd", true);

            Tween.To(this, 0.5f, Tween.EaseNone, "storedJumpAnchorYOffset", 40f);
        }

        public override void Update(float elapsedSeconds)
        {
            // Targeting and firing run only while deployed and not dying; before landing and
            // during the destroy tween only the heading updates.
            if (m_isDying == false && m_triggered == true)
            {
                if (m_fireDelayCounter > 0)
                    m_fireDelayCounter -= elapsedSeconds;

                // Rebuilds m_targetsToHit and m_target from scratch every frame.
                CheckEnemyEllipseCollision();

                if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_MultiDrone) == true ||
                    m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                {
                    // Area mode: each shot hits every enemy in range, every 0.2 seconds, or every
                    // 0.15 seconds (0.2 * 0.75) with AirDrone.
                    if (m_fireDelayCounter <= 0 && m_targetsToHit.Count > 0)
                    {
                        m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Turret/sfx_char_eng_b_turret_normal_fire", this, false, false);

                        this.PlayAnimation("AttackStart", "AttackEnd", false);
                        float delayMod = 1.0f;

                        if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_MultiDrone) == true)
                            delayMod = 1.0f;
                        if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                            delayMod = 0.75f;

                        m_fireDelayCounter = 0.20f * delayMod;

                        // CheckEnemyEllipseCollision fills the list only with EnemyObj entries, so
                        // this loop's cast matches every element.
                        foreach (EnemyObj enemyObj in m_targetsToHit)
                        {
                            enemyObj.HitCharacter(this, enemyObj.AbsPosition, -1, false, true);
                        }
                    }
                }
                else
                {
                    // Single-target mode hits only the nearest enemy; with StunDrone it fires
                    // every 0.2 * 0.25 = 0.05 seconds, otherwise every 0.2.
                    if (m_target != null && m_fireDelayCounter <= 0)
                    {
                        m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Turret/sfx_char_eng_b_turret_normal_fire", this, false, false);

                        EnemyObj enemy2 = m_target as EnemyObj;
                        this.PlayAnimation("AttackStart", "AttackEnd", false);

                        if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                        {
                            // Switching target resets the count to 0 and each further shot on the
                            // same enemy adds 1, so the 16th straight shot on one enemy is the
                            // first at halved damage.
                            if (m_lastTargetHit == enemy2)
                                m_timesHitTarget += 1.0f;
                            else
                                m_timesHitTarget = 0.0f;
                            m_lastTargetHit = enemy2;
                        }

                        enemy2.HitCharacter(this, enemy2.AbsPosition, -1, false, true);

                        float delay = 1.0f;
                        if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                            delay = 0.25f;
                        m_fireDelayCounter = 0.20f * delay;
                    }
                }

                // Returns to the idle loop once the one-shot attack animation finishes.
                if (this.IsAnimating == false)
                    this.PlayAnimation("StandStart", "StandEnd", true);

                base.Update(elapsedSeconds);
            }
            else
                UpdateHeading(elapsedSeconds);

            // The ellipse also follows the turret before landing, but it is no longer moved while
            // the destroy animation runs.
            if (m_isDying == false)
                UpdateAttackEllipse();
        }

        private void UpdateAttackEllipse()
        {
            m_attackEllipse.x = this.X;
            // Centred on the shadow point so that range is measured on the ground.
            m_attackEllipse.y = this.Y + shadowYOffset;
            attackRadiusSprite.X = m_attackEllipse.x;
            attackRadiusSprite.Y = m_attackEllipse.y;

            if (m_engineerObj.Game.ScreenManager.CurrentScreenType == ScreenType.Arena)
                (m_engineerObj.Game.ScreenManager.CurrentScreen as ArenaScreen).AddToDrawList(attackRadiusSprite);
        }

        /// <summary>
        /// AirDrone switches the filter from grounded enemies that are not knocked down to airborne
        /// enemies whose AnchorY * ScaleY lies strictly between 65 and 275. Every candidate must
        /// also be targetable, active, alive, finished spawning and neither dying nor dodging.
        /// </summary>
        private void CheckEnemyEllipseCollision()
        {
            bool canHitFlyingEnemy = false;
            if (m_engineerObj.HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                canHitFlyingEnemy = true;

            m_target = null;
            m_targetsToHit.Clear();

            ArenaScreen arenaScreen = m_engineerObj.Game.ScreenManager.arenaScreen;
            
            for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj obj = arenaScreen.currentAndGlobalEnemyArray[i];
                Enemy_TimeBomb_Basic timeBomb = obj as Enemy_TimeBomb_Basic;
                if (obj.isTargetable == true && obj.Active == true && obj.IsKilled == false && obj.isSpawning == false && 
                    obj.State != CharacterState.Dying && obj.State != CharacterState.Dodging)
                {
                    if ((obj.inAir == false && canHitFlyingEnemy == false && obj.State != CharacterState.KnockedDown)
                        || (obj.inAir == true && canHitFlyingEnemy == true && obj.AnchorY * obj.ScaleY > 65 && obj.AnchorY * obj.ScaleY < 275))
                    {
                            SpriteSystem2.Hitbox[] arr = obj.HitboxesArray;
                            for (int j = 0; j < obj.HitboxesCount; j++)
                            {
                                SpriteSystem2.Hitbox theBox = arr[j];
                                // Body hitboxes count for all enemies, while terrain hitboxes
                                // count only for time bombs and the Boss_Minotaur type; after the
                                // first hitbox that meets the ellipse the loop breaks, so each
                                // enemy is added at most once.
                                if (theBox.Type == SpriteSystem2.HitboxType.Body
                                    || (theBox.Type == SpriteSystem2.HitboxType.Terrain && (timeBomb != null || obj.objType == (int)EnemyType.Boss_Minotaur)))
                                {
                                    Rectangle hitRect = theBox.ToRect();
                                    if (this.attackEllipse.Intersects(hitRect))
                                    {
                                        if (m_targetsToHit.Contains(obj))
                                            break;
                                        m_targetsToHit.Add(obj);

                                        // Only one hitbox per object for an ellipse check.
                                        break;
                                    }
                                }
                            }
                    }
                }
            }

            // Now attack the enemy that is closest
            EnemyObj closestEnemyObj = null;
            float closestDistance = float.MaxValue;
            // Nearest by distance between absolute positions; on a tie the earlier entry stays
            // because the comparison is strict.
            foreach (EnemyObj enemyObj in m_targetsToHit)
            {
                float distFromDrone = CDGMath.DistanceBetweenPts(this.AbsPosition, enemyObj.AbsPosition);
                if (distFromDrone < closestDistance)
                {
                    closestDistance = distFromDrone;
                    closestEnemyObj = enemyObj;
                }
            }

            m_target= closestEnemyObj;
        }

        private void CheckPlayerEllipseCollision()
        {
            m_target = null;
            m_targetsToHit.Clear();

            PlayerManager playerManager = m_engineerObj.Game.PlayerManager;
            for (int i = 0; i < playerManager.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = playerManager.activePlayerArray[i];
                PlayerClassObj playerClassObj = playerObj.currentPlayerClass;
                
                if (playerClassObj.IsKilled == false && playerClassObj.State != CharacterState.KnockedDown
                    && playerClassObj.inAir == false && playerClassObj.State != CharacterState.Dodging)
                {
                    if (this.attackEllipse.Intersects(playerClassObj.collisionEllipse))
                    {
                        if (m_targetsToHit.Contains(playerClassObj) == false)
                            m_targetsToHit.Add(playerClassObj);
                    }
                }
            }

            // Now attack the player that is closest
            PlayerClassObj closestPlayerClassObj = null;
            float closestDistance = float.MaxValue;
            foreach (PlayerClassObj playerClassObj in m_targetsToHit)
            {
                float distFromDrone = CDGMath.DistanceBetweenPts(this.AbsPosition, playerClassObj.AbsPosition);
                if (distFromDrone < closestDistance)
                {
                    closestDistance = distFromDrone;
                    closestPlayerClassObj = playerClassObj;
                }
            }

            m_target= closestPlayerClassObj;
        }

        public override void UpdatePhysics(float elapsedSeconds)
        {
            base.UpdatePhysics(elapsedSeconds);

            // Activation happens once per deployment, on the first physics step where the turret
            // is grounded.
            if (inAir == false && m_triggered == false)
            {
                ActivateTurret();
            }
        }

        /// <summary>
        /// Fades out the loop and plays the disabled sound unattached to the turret. Opacity fades
        /// over one second after a one-second delay while the anchor rises to 1000 over two
        /// seconds, and the end handler is attached to that last tween; m_isDying stays true
        /// meanwhile so the turret cannot fire.
        /// </summary>
        public override void RunDestroyAnimation()
        {
            m_isDying = true;
            GameController.soundManager.StopEvent(m_turretActiveSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Turret/sfx_char_eng_b_turret_disabled", null, false, false);
            Tween.To(this, 1.0f, Tween.EaseNone, "delay", 1f, "Opacity", 0f);
            Tween.To(this, 2.0f, Tween.EaseNone, "storedJumpAnchorYOffset", 1000f);
            Tween.AddEndHandlerToLastTween(this, "EndDestroyAnimation");
        }

        /// <summary>
        /// Tween end handler looked up by name; it clears the deployment state, runs Reset and the
        /// base destroy, and only then clears m_isDying.
        /// </summary>
        public void EndDestroyAnimation()
        {
            this.Opacity = 1.0f;
            this.Visible = false;
            m_triggered = false;
            m_storedJumpAnchorYOffset = 0.0f;
            jumpAnchorOffset = Vector2.Zero;

            Reset();
            base.RunDestroyAnimation();
            m_isDying = false;
        }

        /// <summary>
        /// Without animation the turret is cleared at once: Reset, then the loop is stopped
        /// immediately, then the same state reset as EndDestroyAnimation, but the base destroy is
        /// not called.
        /// </summary>
        public void ForceDestroyTurret(bool animate)
        {
            if (animate == false)
            {
                Reset();
                GameController.soundManager.StopEvent(m_turretActiveSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                this.Opacity = 1.0f;
                this.Visible = false;
                m_triggered = false;
                m_storedJumpAnchorYOffset = 0.0f;
                jumpAnchorOffset = Vector2.Zero;
                m_isDying = false;
            }
            else
                RunDestroyAnimation();
        }

        public void StopTurretSFX(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_turretActiveSFX, stopMode);
        }

        /// <summary>
        /// Terrain pushes the turret out by the minimum translation vector. Jumpable hulls block it
        /// only once grounded, an upward push cancels vertical acceleration, and the sway centre
        /// follows the corrected position.
        /// </summary>
        public override void CollisionResponse(JalmeVik.GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
            BrawlerCollHullObj collHullObj = otherObj as BrawlerCollHullObj;
            if (thisBox.Type == SpriteSystem2.HitboxType.Terrain && collHullObj != null)
            {
                if (collHullObj.jumpable == false || (collHullObj.jumpable == true && inAir == false))
                {
                    if (mtd.Y < 0)
                        this.AccelerationY = 0.0f;

                    this.Position += mtd;
                    m_storedPosition = this.Position;
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Sway advances only while the turret is deployed, drawn and not paused. X swings ±10
            // around the stored X with a period of 2π / 0.575 ≈ 10.9 seconds, and the anchor
            // offset bobs ±1 around the tweened offset at twice that rate, about 5.5 seconds.
            if (m_triggered == true && IsAnimationPaused == false)
            {
                m_totalElapsedTime += elapsedSeconds;

                float frequency = 1.15f;
                float magnitude = 10.0f;

                this.X = m_storedPosition.X + ((float)Math.Sin(m_totalElapsedTime * frequency * 0.5f) * magnitude);
                this.jumpAnchorOffsetY = m_storedJumpAnchorYOffset + ((float)Math.Sin(m_totalElapsedTime * frequency) * magnitude * 0.10f);
            }
            base.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// Base reset first, then the saved scale and the mastery slot are restored and the loop
        /// sound is faded out.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            Scale = m_storedScale;
            masteryEquipSlot = EquipmentSlotType.ButtonB;
            GameController.soundManager.StopEvent(m_turretActiveSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
    }
}
