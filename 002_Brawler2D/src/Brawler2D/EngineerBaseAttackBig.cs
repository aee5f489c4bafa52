/*
 * Builds the engineer's charged big-shot attack as a scripted logic sequence that locks input,
 * plays a wind-up, fires, recoils and then hands control back. ChangeShot runs inside the sequence
 * and rewrites m_moddedDelay before the sequence reaches that delay, so the wind-up length is
 * chosen fresh for each attack from the equipped big-shot equipment. StartShotEffect and
 * FinishShotEffect bracket that delay through the shared m_shotEffect field, which CancelAttack
 * and Dispose also clear if the attack is cut short. FindEnemyToHit plays the fire sound, either
 * hits directly or spawns an explosion, spends ammo, pushes the player backward and can refill
 * ammo on a kill.
 */
using System;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    class EngineerBaseAttackBig : EngineerBaseAttack
    {
        public EngineerBaseAttackBig(PlayerClassObj_Engineer source, String name)
            : base(source, name)
        {
        }

        /// <summary>
        /// Kept as a field so ChangeShot can set its delayCounter on every run of the sequence.
        /// </summary>
        private DelayAction m_moddedDelay;
        /// <summary>
        /// Charge sprite attached to the player during the wind-up; null when no charge effect is
        /// alive.
        /// </summary>
        private BrawlerSpriteObj m_shotEffect;

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);

            // Every input is locked, then SpellA and SpellB are unlocked so they stay usable
            // during the shot; Attack is unlocked only after the fire animation starts, and all
            // locks are released at the end.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellA, false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellB, false));

            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "ForceUpdateFlip"));
            // ChangeShot must come before the delay below, because it sets that delay's length.
            LogicSet.Add(new RunFunctionAction(this, "ChangeShot"));
            LogicSet.Add(new RunFunctionAction(this, "StartShotEffect"));
            // The 0 is overwritten on every run by ChangeShot before the sequence reaches this
            // delay.
            m_moddedDelay = new DelayAction(0f);
            LogicSet.Add(m_moddedDelay);
            LogicSet.Add(new RunFunctionAction(this, "FinishShotEffect"));
            // ChangeShot may have slowed the source's animation for the wind-up, so the attack
            // speed is set again before firing.
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new RunFunctionAction(this, "FindEnemyToHit", true));
            LogicSet.Add(new RunFunctionAction(source, "PlayVocals", "event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_effort", false));
            LogicSet.Add(new RunFunctionAction(this, "DropBulletShell"));
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameEndLabel)));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.Attack, false));
            LogicSet.Add(new DelayAction(0.08f));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));

            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            // Clears the burn status that FindEnemyToHit may have put on the source, so later
            // attacks do not carry it.
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffect", StatusEffect.None));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffectDuration", 0));

            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false));

            LogicSet.End();
        }

        public void StartShotEffect()
        {
            // Blue is the default; because of the else-if order, splash takes priority over reload
            // and reload over fast when several are equipped.
            BrawlerSpriteObj shotObj = source.Game.SpriteManager.GetLayeredSprite("Engineer_Charge_Blue");

            if (source.HasEquippedEquipment(EquipmentType.ENG_SplashBigShot) == true)
            {
                shotObj.ChangeSprite("Engineer_Charge_Red");
            }
            else if (source.HasEquippedEquipment(EquipmentType.ENG_ReloadBigShot) == true)
            {
                shotObj.ChangeSprite("Engineer_Charge_Yellow");
            }
            else if (source.HasEquippedEquipment(EquipmentType.ENG_FastBigShot) == true)
            {
                shotObj.ChangeSprite("Engineer_Charge_Yellow");
                // Fast shot reuses the yellow charge sprite, tinted green.
                shotObj.TextureColor = Color.LawnGreen;
            }
            shotObj.Tag = "ShotEffect";
            shotObj.isPixelSprite = true;
            shotObj.AnimationSpeed = 1f / 40f;
            // Frames 1 to 8 are the charge; FinishShotEffect plays frames 9 to 11.
            shotObj.PlayAnimation(1, 8, false, false);
            // Keeps the sprite alive until FinishShotEffect, CancelAttack or Dispose removes it.
            shotObj.disableAutoKill = true;
            // Placed just above the source's layer.
            shotObj.Layer = source.Layer + 0.0001f;
            // The sprite follows the source, flipping its (34, -8) offset when the source turns.
            shotObj.target = source;
            shotObj.matchOffsetFlip = true;
            shotObj.matchTargetFlip = true;
            shotObj.Scale = new Vector2(4, 4);
            shotObj.targetOffset = new Vector2(34, -8);

            m_shotEffect = shotObj;
        }

        public void FinishShotEffect()
        {
            if (m_shotEffect != null && m_shotEffect.Tag == "ShotEffect")
            {
                // Plays the closing frames and then calls DestroyObj on the sprite manager; the
                // field is cleared at once so CancelAttack or Dispose will not destroy the sprite
                // a second time.
                m_shotEffect.PlayAnimationThenFunction(9, 11, source.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, m_shotEffect);
                m_shotEffect = null;
            }
        }

        public void ChangeShot()
        {
            // In this method damageMod scales only the wind-up timing: splash 2.5 gives animation
            // speed 1/40*2.5 = 0.0625 and a 0.45 s delay, reload 2.0 gives 0.05 and 0.36 s, and
            // neither gives 0.025 and 0.18 s.
            float damageMod = 1.0f;

            if (source.HasEquippedEquipment(EquipmentType.ENG_SplashBigShot) == true)
            {
                damageMod = 2.5f;
            }
            else if (source.HasEquippedEquipment(EquipmentType.ENG_ReloadBigShot) == true)
            {
                damageMod = 2.0f;
            }
            else
            {
                damageMod = 1.0f;
            }

            // Fast shot is checked on its own, so whenever it is equipped, even alongside splash
            // or reload, there is no wind-up animation or sound and the delay is 0.
            if (source.HasEquippedEquipment(EquipmentType.ENG_FastBigShot) == false)
            {
                source.AnimationSpeed = 1f / 40f * damageMod;
                source.PlayAnimation("Attack2TellStart", "Attack2TellEnd", false, false);
                m_moddedDelay.delayCounter = 0.18f * damageMod;
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_y_pistol_windup_oneshot", source, false, false);
            }
            else
            {
                m_moddedDelay.delayCounter = 0f;
            }
        }

        public override EnemyObj FindEnemyToHit(bool hitEnemy)
        {
            EnemyObj trackedEnemy = null;
            // A positive burn skill amount makes this hit apply burn; the sequence clears it
            // afterwards, and so does CancelAttack.
            float burnDuration = source.player.GetSkillAmount(SkillType.Eng_BigShot_Burn);
            if (burnDuration > 0)
            {
                source.givenStatusEffect = StatusEffect.Burn;
                source.givenStatusEffectDuration = burnDuration;
            }

            PlayerClassObj_Engineer engineer = source as PlayerClassObj_Engineer;

            String fireSound = "event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_y_pistol_fire_oneshot";

            // Fast shot's sound takes priority over splash; with neither equipped, the pistol
            // sound plays.
            if (engineer.HasEquippedEquipment(EquipmentType.ENG_FastBigShot) == true)
            {
                fireSound = "event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_y_deagle_fire_oneshot";
            }
            else if (engineer.HasEquippedEquipment(EquipmentType.ENG_SplashBigShot) == true)
            {
                fireSound = "event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_y_shotgun_fire_oneshot";
            }

            GameController.soundManager.PlayEvent(fireSound, source, false, false);

            if (engineer.HasEquippedEquipment(EquipmentType.ENG_SplashBigShot) == true)
            {
                // With splash equipped the base search is called with false, and an explosion is
                // spawned at the enemy it finds.
                trackedEnemy = base.FindEnemyToHit(false);

                if (trackedEnemy != null)
                {
                    // Points from the enemy's position, offset by its scaled anchor, toward the
                    // shooter; normalizing a zero vector would give NaN, hence the check.
                    Vector2 pushDirection = this.source.AbsPosition - (trackedEnemy.AbsPosition - trackedEnemy.Anchor * trackedEnemy.Scale);

                    if (pushDirection != Vector2.Zero)
                    {
                        pushDirection.Normalize();
                    }

                    // The explosion sits one unit toward the shooter from that point, just above
                    // the enemy's layer.
                    CreateExplosion((trackedEnemy.AbsPosition - trackedEnemy.Anchor * trackedEnemy.Scale) + pushDirection, trackedEnemy.Layer + 0.0001f);
                }
            }
            else
            {
                trackedEnemy = base.FindEnemyToHit(true);
            }

            // Adding one before the subtraction makes the net cost one less; with maxAmmo 10, base
            // costs 3 (net 2), splash 5 (net 4), reload 10 (net 9) and fast 2 (net 1).
            engineer.currentAmmo += 1;
            int ammoUsed = (int)Math.Ceiling(engineer.maxAmmo * 0.25f);

            // Each later check overwrites the earlier one, so fast wins over reload and reload
            // over splash.
            if (engineer.HasEquippedEquipment(EquipmentType.ENG_SplashBigShot) == true)
            {
                ammoUsed = (int)Math.Ceiling(engineer.maxAmmo * 0.5f);
            }

            if (engineer.HasEquippedEquipment(EquipmentType.ENG_ReloadBigShot) == true)
            {
                ammoUsed = (int)Math.Ceiling(engineer.maxAmmo * 1.0f);
            }

            if (engineer.HasEquippedEquipment(EquipmentType.ENG_FastBigShot) == true)
            {
                ammoUsed = (int)Math.Ceiling(engineer.maxAmmo * 0.20f);
            }

            engineer.currentAmmo -= ammoUsed;

            Vector2 weightDir = Vector2.Zero;

            if (trackedEnemy != null)
            {
                weightDir = trackedEnemy.Position - this.m_source.Position;
            }
            else
            {
                weightDir = m_leftStickDirection;
            }

            // The negative strength pushes the source away from the enemy, or opposite the
            // left-stick direction when nothing was hit, as recoil.
            float weightMod = 125f;
            this.m_source.PushTowardsVector(weightDir, -weightMod, 0.2f);

            if (trackedEnemy != null)
            {
                // With reload equipped, killing a real enemy (not flagged isNotEnemy, health at or
                // below 0) refills ammo to maxAmmo.
                if (!trackedEnemy.isNotEnemy && trackedEnemy.CurrentHealth <= 0f && source.HasEquippedEquipment(EquipmentType.ENG_ReloadBigShot) == true)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_r_reload_pistol", source, false, false);
                    engineer.currentAmmo = (int)(engineer.maxAmmo * 1.0f);
                }
            }

            return trackedEnemy;
        }

        private void CreateExplosion(Vector2 position, float layer)
        {
            // The explosion deals the source's damage with this attack's stun and knockdown
            // strengths and removes itself when its animation ends.
            ProjectileData data = new ProjectileData();
            data.Scale = new Vector2(3.5f, 3.5f);
            data.SpriteName = "Projectile_SniperShot_Explosion";
            data.Damage = source.damage;
            data.stunStr = this.stunStrength;
            data.knockdownStr = this.knockdownStrength;
            data.destroyOnAnimationEnd = true;
            ProjectileObj explosion = (ProjectileObj)source.Game.ProjectileManager.FireProjectile(data, source, false, null);

            explosion.AnimationSpeed = 1f / 45;
            explosion.Position = position;
            explosion.PlayAnimation(false, false);
            explosion.knockdownDistanceMod = 1.75f;
            explosion.knockdownSpeedMod = 1.8f;
            explosion.CollisionID = 2;
            explosion.canHitDowned = true;
            explosion.canHitAir = true;
            explosion.masteryEquipSlot = EquipmentSlotType.ButtonY;
            // lockLayer keeps the explosion on the layer passed in.
            explosion.lockLayer = true;
            explosion.Layer = layer;

            // Burn is applied to the explosion too, since splash hits land through it.
            float burnDuration = source.player.GetSkillAmount(SkillType.Eng_BigShot_Burn);
            if (burnDuration > 0)
            {
                explosion.givenStatusEffect = StatusEffect.Burn;
                explosion.givenStatusEffectDuration = burnDuration;
            }
        }

        public override void CancelAttack()
        {
            // On cancel the charge sprite is destroyed at once, without its closing frames.
            if (m_shotEffect != null && m_shotEffect.Tag == "ShotEffect")
            {
                source.Game.SpriteManager.DestroyObj(SpriteEnum.SpriteLayered, m_shotEffect);
                m_shotEffect = null;
            }
            source.givenStatusEffect = StatusEffect.None;
            source.givenStatusEffectDuration = 0;

            base.CancelAttack();
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes repeated Dispose calls do nothing after the first.
            if (IsDisposed == false)
            {
                if (m_shotEffect != null && m_shotEffect.Tag == "ShotEffect")
                {
                    source.Game.SpriteManager.DestroyObj(SpriteEnum.SpriteLayered, m_shotEffect);
                    m_shotEffect = null;
                }
                m_moddedDelay = null;
                base.Dispose();
            }
        }
    }
}
