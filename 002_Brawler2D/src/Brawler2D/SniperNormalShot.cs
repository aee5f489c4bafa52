/*
 * Runs one sniper rifle shot as a fixed sequence of logic actions: lock input, aim and play an aim
 * animation, wait for the attack button to be released, resolve hits along the targeted line, play
 * the fire, shell-drop and reload steps, and then restore control. InitializeLogic builds the
 * sequence once, and its RunFunctionAction steps call the public methods below by name, so
 * renaming any of them breaks the sequence silently. FindObjectToHit must run before the fire and
 * reload animations because it stores the shot direction they read. Each animation method records
 * a target frame in m_storedLastFrame, and the following WaitUntilAnimationComplete step polls
 * against it. Equipment and the sniper's isEmpowered flag choose strengths, effects, sounds and
 * colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    /// <summary>
    /// Counts as a combo attack, and Execute sets continueCombo so the player can chain into
    /// another attack.
    /// </summary>
    class SniperNormalShot : BaseAttack
    {
        /// <summary>
        /// Frame number of the label that ends the animation segment currently playing;
        /// WaitUntilAnimationComplete compares the source's current frame to it.
        /// </summary>
        protected int m_storedLastFrame;
        List<EnemyObj> m_enemiesToHitList;

        /// <summary>
        /// Built from the explosion EV name only to supply stun, knockdown and aggro values to
        /// explosions made in CreateExplosion.
        /// </summary>
        MeleeBaseAttack m_explosionAttack;

        /// <summary>
        /// Shot direction fixed by FindObjectToHit, never zero after it runs; the fire and reload
        /// animations and the PowerShot push-back read it.
        /// </summary>
        Vector2 m_storedDirection;

        /// <summary>
        /// Kept as fields because ChangePullbackDelay rewrites their counters each run; the same
        /// two instances are reused every time the logic set executes.
        /// </summary>
        DelayAction m_moddedShotDelay;
        DelayAction m_moddedShotDelay2;

        public override bool isComboAttack
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The source is the sniper player class, and the rest of the class casts source back to
        /// PlayerClassObj_Sniper.
        /// </summary>
        public SniperNormalShot(PlayerClassObj_Sniper source, string name, string explosionEVName)
            : base(source, name)
        {
            m_enemiesToHitList = new List<EnemyObj>();
            m_explosionAttack = new MeleeBaseAttack(source, explosionEVName);
        }

        public override void InitializeLogic()
        {
            // Every step is Serial, so each action finishes before the next starts, and the order
            // below is load-bearing.
            LogicSet.Begin(m_normalAttackLS);
            // All input is locked, and then only SpellA and SpellB are unlocked, so spells stay
            // usable while aiming.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new Object[] { true }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new Object[] { PlayerAction.SpellA, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new Object[] { PlayerAction.SpellB, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "ResetJoystickDirection", new Object[] { }), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", 1 / 18f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "isAiming", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", true), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "RunCorrectAimAnimation", new Object[] { }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "SetSniperLaserColour", new Object[] {}), SequenceType.Serial);
            // Polls until the aim animation reaches the end-label frame that
            // RunCorrectAimAnimation stored.
            LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete", new Object[] { }), SequenceType.Serial);

            LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", true), SequenceType.Serial);
            // The shot is held here until the attack button is released, which lets the player aim
            // for as long as it is held.
            LogicSet.Add(new CheckButtonReleasedAction(source.player, PlayerAction.Attack), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.00001f), SequenceType.Serial);

            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
            // FindObjectToHit runs while isAiming is still true, because its PierceShot branch
            // requires isAiming == true; clearing isAiming first would skip that branch.
            LogicSet.Add(new RunFunctionAction(this, "FindObjectToHit", new Object[] { }), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "isAiming", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "ResetTimeSlowdown", new Object[] { false }), SequenceType.Serial);
            // Needs m_storedDirection, which FindObjectToHit set one step earlier.
            LogicSet.Add(new RunFunctionAction(this, "RunCorrectFireAnimation", new Object[] { }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete", new Object[] { }), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "DropBulletShell", new Object[] { }), SequenceType.Serial);

            m_moddedShotDelay = new DelayAction(0.15f);
            // Runs just before m_moddedShotDelay is reached, so both delays hold the counters for
            // the current equipment when they start.
            LogicSet.Add(new RunFunctionAction(this, "ChangePullbackDelay", new Object[] { }), SequenceType.Serial);
            LogicSet.Add(m_moddedShotDelay, SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "RunCorrectReloadAnimation", new Object[] { }), SequenceType.Serial);

            LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete", new Object[] { }), SequenceType.Serial);

            m_moddedShotDelay2 = new DelayAction(0.1f);
            LogicSet.Add(m_moddedShotDelay2, SequenceType.Serial);


            // These steps undo the earlier locks and state; if the sequence is cut short,
            // CancelAttack clears the aiming flags and input locks instead.
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new Object[] { false }), SequenceType.Serial);
            LogicSet.End();
        }

        /// <summary>
        /// With FastShot both pauses around the reload drop to zero; otherwise they are reset to
        /// 0.15 and 0.1, which is needed because the shared DelayAction objects would keep a zeroed
        /// counter after the equipment changes.
        /// </summary>
        public void ChangePullbackDelay()
        {
            if (source.HasEquippedEquipment(EquipmentType.SNP_FastShot) == true)
            {
                m_moddedShotDelay.delayCounter = 0;
                m_moddedShotDelay2.delayCounter = 0;
                return;
            }

            m_moddedShotDelay.delayCounter = 0.15f;
            m_moddedShotDelay2.delayCounter = 0.1f;
        }

        /// <summary>
        /// Picks the aim animation from the stick direction held when aiming starts: angles
        /// strictly between 45 and 135 use the Down labels, strictly between -135 and -45 the Up
        /// labels, and anything else, including exactly 45 or -135, the Forward labels.
        /// </summary>
        public void RunCorrectAimAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim", m_source, false, false);

            Vector2 direction = (source as PlayerClassObj_Sniper).storedLeftStickDirection;

            // With no stick input and the sprite flipped, the aim points left; an unflipped sprite
            // keeps the zero vector.
            if (direction == Vector2.Zero && source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally)
                direction = new Vector2(-1, 0);

            float angleOfDirection = CDGMath.VectorToAngle(new Vector2(direction.X, direction.Y));

            if (angleOfDirection > 45 && angleOfDirection < 135)
            {
                source.PlayAnimation("Attack1DownTellStart", "Attack1DownTellEnd");
                m_storedLastFrame = source.GetFrameFromLabel("Attack1DownTellEnd");
                return;
            }
            else if (angleOfDirection < -45 && angleOfDirection > -135)
            {
                source.PlayAnimation("Attack1UpTellStart", "Attack1UpTellExit");
                m_storedLastFrame = source.GetFrameFromLabel("Attack1UpTellExit");
                return;
            }
            else
            {
                source.PlayAnimation("Attack1ForwardTellStart", "Attack1ForwardTellEnd");
                m_storedLastFrame = source.GetFrameFromLabel("Attack1ForwardTellEnd");
            }
        }

        /// <summary>
        /// The empowered subclass sound takes priority over the FastShot suppressed sound, and the
        /// plain shot sound is the fallback.
        /// </summary>
        public void RunCorrectFireAnimation()
        {
            if (this is SniperEmpowerShot)
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Shot/sfx_char_sni_x_rifle_shot_empowered", m_source, false, false);
            else if (source.HasEquippedEquipment(EquipmentType.SNP_FastShot) == true)
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Shot/sfx_char_sni_x_rifle_shot_suppressed", m_source, false, false);
            else
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Shot/sfx_char_sni_x_rifle_shot", m_source, false, false);

            Vector2 direction = m_storedDirection;

            float angleOfDirection = CDGMath.VectorToAngle(new Vector2(direction.X, direction.Y));

            if (angleOfDirection > 45 && angleOfDirection < 135)
            {
                // Plays the action segment, then PlayReload runs the exit segment; the stored
                // frame is the exit end, so the next wait covers both segments.
                source.PlayAnimationThenFunction("Attack1DownActionStart", "Attack1DownActionEnd", this, "PlayReload", new Object[] { "Attack1DownExitStart", "Attack1DownExitEnd" });
                m_storedLastFrame = source.GetFrameFromLabel("Attack1DownExitEnd");
                return;
            }
            else if (angleOfDirection < -45 && angleOfDirection > -135)
            {
                source.PlayAnimationThenFunction("Attack1UpActionStart", "Attack1UpActionExit", this, "PlayReload", new Object[] { "Attack1UpExitStart", "Attack1UpExitEnd" });
                m_storedLastFrame = source.GetFrameFromLabel("Attack1UpExitEnd");
                return;
            }
            else
            {
                source.PlayAnimationThenFunction("Attack1ForwardActionStart", "Attack1ForwardActionEnd", this, "PlayReload", new Object[] { "Attack1ForwardExitStart", "Attack1ForwardExitEnd" });
                m_storedLastFrame = source.GetFrameFromLabel("Attack1ForwardExitEnd");
            }
        }

        public void PlayReload(string startFrame, string endFrame)
        {
            source.PlayAnimation(startFrame, endFrame);
        }

        /// <summary>
        /// With FastShot nothing plays, and m_storedLastFrame keeps the exit-end frame from
        /// RunCorrectFireAnimation, so the next wait compares against that frame.
        /// </summary>
        public void RunCorrectReloadAnimation()
        {
            if (source.HasEquippedEquipment(EquipmentType.SNP_FastShot) == false)
            {
                Vector2 direction = m_storedDirection;

                if (direction == Vector2.Zero && source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally)
                    direction = new Vector2(-1, 0);

                float angleOfDirection = CDGMath.VectorToAngle(new Vector2(direction.X, direction.Y));

                if (angleOfDirection > 45 && angleOfDirection < 135)
                {
                    // The exit segment is played from its end label back to its start label, and
                    // the wait ends on the start label's frame.
                    source.PlayAnimation("Attack1DownExitEnd", "Attack1DownExitStart");
                    m_storedLastFrame = source.GetFrameFromLabel("Attack1DownExitStart");
                    return;
                }
                else if (angleOfDirection < -45 && angleOfDirection > -135)
                {
                    source.PlayAnimation("Attack1UpExitEnd", "Attack1UpExitStart");
                    m_storedLastFrame = source.GetFrameFromLabel("Attack1UpExitStart");
                    return;
                }
                else
                {
                    source.PlayAnimation("Attack1ForwardExitEnd", "Attack1ForwardExitStart");
                    m_storedLastFrame = source.GetFrameFromLabel("Attack1ForwardExitStart");
                }
            }
        }

        /// <summary>
        /// Used as the predicate of RunFunctionUntilTrueAction, so it is polled until the frames
        /// match exactly; a frame that is never reached keeps the sequence waiting.
        /// </summary>
        public bool WaitUntilAnimationComplete()
        {
            if (source.CurrentFrame == m_storedLastFrame)
                return true;
            return false;
        }

        public override void Execute()
        {
            base.Execute();

            m_source.continueCombo = true; //lets the player continue to combo into another attack
        }

        /// <summary>
        /// Resets the sniper flags and unlocks input here because a cancelled sequence never
        /// reaches its own final unlock steps; isEmpowered is also cleared, so a cancelled
        /// empowered shot is lost.
        /// </summary>
        public override void CancelAttack()
        {
            PlayerClassObj_Sniper sniper = (source as PlayerClassObj_Sniper);
            sniper.isAiming = false;
            sniper.aimingAnimComplete = true;
            sniper.isEmpowered = false;
            source.player.inputMap.SetAllLocks(false);
            source.enableMouseAiming = false;
            base.CancelAttack();
        }

        /// <summary>
        /// Resolves the shot against sniper.targetedObjList, using targetedPointList at the same
        /// index as each object's hit point, so both lists are assumed to share order and length.
        /// </summary>
        public void FindObjectToHit()
        {
            Vector2 direction = (source as PlayerClassObj_Sniper).storedLeftStickDirection;

            // Zero stick input falls back to facing: (1,0) when unflipped and (-1,0) when flipped.
            if (direction == Vector2.Zero)
            {
                direction = new Vector2(1, 0);
                if (source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally)
                    direction = new Vector2(-1, 0);
            }

            m_storedDirection = direction;

            PlayerClassObj_Sniper sniper = (source as PlayerClassObj_Sniper);
            List<GameObj> enemyReactorList = sniper.targetedObjList;

            // With no targets the hit streak resets, and collPoint stays Vector2.Zero for the
            // trail length below.
            if (enemyReactorList.Count < 1)
                sniper.consecutiveHits = 0;

            Vector2 collPoint = Vector2.Zero;

            if (enemyReactorList.Count > 0)
            {
                // A non-empowered PierceShot ends the trail at the first collision hull in the
                // list; with no hull, collPoint stays zero.
                if ((sniper.HasEquippedEquipment(EquipmentType.SNP_PierceShot) == true) && (sniper.isAiming == true) && (sniper.isEmpowered == false))
                {
                    for (int i = 0; i < enemyReactorList.Count; i++)
                    {
                        if (enemyReactorList[i] is BrawlerCollHullObj)
                        {
                            collPoint = sniper.targetedPointList[i];
                            break;
                        }
                    }
                }
                else
                    collPoint = sniper.targetedPointList[0];
            }

            bool useShotColor = true;
            bool hitSomething = false;

            // Strength fields are overridden only for this shot and restored after the loop, so
            // later attacks see the configured values.
            int originalKnockdownStrength = m_knockdownStr;
            int originalStunStrength = m_stunStr;

            if (source.HasEquippedEquipment(EquipmentType.SNP_TripleEmpower) == true && sniper.isEmpowered == true)
            {
                m_knockdownStr = 0;
                m_stunStr = 0;
                source.givenStatusEffect = StatusEffect.Dizzy;
                source.givenStatusEffectDuration = 5;
            }

            // FastShot (1 knockdown, 3 stun, Burn for 3) is checked before PowerShot (9 and 9), so
            // with both equipped FastShot wins; neither applies to an empowered shot.
            if (source.HasEquippedEquipment(EquipmentType.SNP_FastShot) == true && sniper.isEmpowered == false)
            {
                m_knockdownStr = 1;
                m_stunStr = 3;
                source.givenStatusEffect = StatusEffect.Burn;
                source.givenStatusEffectDuration = 3;
            }
            else if (source.HasEquippedEquipment(EquipmentType.SNP_PowerShot) == true && sniper.isEmpowered == false)
            {
                m_knockdownStr = 9;
                m_stunStr = 9;
            }

            for (int i = 0; i < enemyReactorList.Count; i++)
            {
                GameObj target = enemyReactorList[i];
                EnemyObj enemyTarget = target as EnemyObj;
                BrawlerCollHullObj collHull = target as BrawlerCollHullObj;

                if (enemyTarget != null)
                {
                    if (sniper.isEmpowered == true)
                    {
                        if (sniper.HasEquippedEquipment(EquipmentType.SNP_KillEmpower) == true || sniper.HasEquippedEquipment(EquipmentType.SNP_TripleEmpower) == true)
                        {
                            // Hits at a point raised by AnchorY * ScaleY above AbsPosition; for
                            // example AnchorY 40 and ScaleY 2 put the hit 80 units above the
                            // position.
                            Vector2 pointToHit = enemyTarget.AbsPosition;
                            pointToHit.Y -= enemyTarget.AnchorY * enemyTarget.ScaleY;
                            enemyTarget.HitCharacter(source, pointToHit, -1, false);
                            hitSomething = true;
                        }

                        // Without KillEmpower or TripleEmpower, only an enemy at index 0 gets an
                        // explosion, and it is placed at that enemy's targeted point.
                        if (i == 0 && m_source.HasEquippedEquipment(EquipmentType.SNP_KillEmpower) == false && m_source.HasEquippedEquipment(EquipmentType.SNP_TripleEmpower) == false)
                        {
                            hitSomething = true;
                            CreateExplosion(sniper.targetedPointList[i], enemyTarget);
                        }
                    }
                    else
                    {
                        // useShotColor is always true here, so airborne enemies take the raised
                        // hit point and the bonus sound, which is skipped for invincible targets.
                        if (useShotColor == true && enemyTarget.inAir == true)
                        {
                            Vector2 pointToHit = enemyTarget.AbsPosition;
                            pointToHit.Y -= enemyTarget.AnchorY * enemyTarget.ScaleY;
                            enemyTarget.HitCharacter(source, pointToHit, -1, false);
                            if (enemyTarget.hasStatusEffect(StatusEffect.Invincible) == false)
                                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Shot/sfx_char_sni_x_rifle_shot_air_bonus", sniper, false, false);
                            hitSomething = true;
                        }
                        else
                        {
                            hitSomething = true;
                            enemyTarget.HitCharacter(source, sniper.targetedPointList[i], -1, false);
                        }
                    }
                }
                else
                {
                    // Any non-enemy target gets an impact sprite at its targeted point, drawn just
                    // above the shooter's layer.
                    BrawlerSpriteObj effect = source.Game.SpriteManager.GetLayeredSprite("Effect_SniperAttack_Sprite");
                    effect.Position = sniper.targetedPointList[i];
                    effect.Layer = source.Layer + 0.001f;
                    effect.lockLayer = true;
                    effect.AnimationSpeed = 1 / 30f;
                    effect.Scale = new Vector2(2, 2);
                    effect.PlayAnimation();

                    if (sniper.isEmpowered == true && m_source.HasEquippedEquipment(EquipmentType.SNP_KillEmpower) == false && m_source.HasEquippedEquipment(EquipmentType.SNP_TripleEmpower) == false)
                        CreateExplosion(sniper.targetedPointList[i], collHull);
                }

                // Non-empowered PierceShot passes through every enemy and stops at the first
                // collision hull; otherwise the shot stops at the first non-enemy or at an enemy
                // whose pierceThrough is false. Example: [enemy without pierceThrough, enemy,
                // hull] hits one enemy normally but both enemies and then the hull with
                // PierceShot.
                if (sniper.HasEquippedEquipment(EquipmentType.SNP_PierceShot) == true && sniper.isEmpowered == false)
                {
                    if (collHull != null)
                        break;
                    else
                        continue;
                }
                else
                {
                    if (enemyTarget == null || (enemyTarget != null && enemyTarget.pierceThrough == false))
                        break;
                    else
                        continue;
                }
            }

            // One shot adds at most one to consecutiveHits, however many enemies it hit.
            if (hitSomething == true)
                sniper.consecutiveHits += 1;
            else
                sniper.consecutiveHits = 0;

            sniper.givenStatusEffect = StatusEffect.None;

            m_knockdownStr = originalKnockdownStrength;
            m_stunStr = originalStunStrength;

            // The trail direction is recomputed from the stick, with zero input replaced by X = ±1
            // from facing, so it matches m_storedDirection.
            Vector2 entityDirection = (source as PlayerClassObj_Sniper).storedLeftStickDirection;

            if (entityDirection == Vector2.Zero)
            {
                if (sniper.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.None)
                    entityDirection.X = 1;
                else
                    entityDirection.X = -1;
            }

            float angleOfDirection = CDGMath.VectorToAngle(entityDirection);

            //default shot trail graphic
            BrawlerSpriteObj trail = source.Game.SpriteManager.GetLayeredSprite("Sniper_Smoke_Effect_01");
            float distance = CDGMath.DistanceBetweenPts(source.AbsPosition, collPoint);
            if (distance > 1000)
                distance = 1000;
            // Stretches the sprite to span the distance and be 10 units tall; for example a
            // distance of 500 with a 250-wide texture gives ScaleX 2.
            trail.ScaleX = (distance) / trail.Bounds.Width;
            trail.ScaleY = 10 / trail.Bounds.Height;

            // A point 65 units in front of the source, rotated about its position by the shot
            // angle, puts the trail start at the muzzle.
            Vector2 spawnPos = CDGMath.RotatedPoint(new Vector2(source.X + 65, source.Y), source.Position, angleOfDirection);

            trail.Position = spawnPos;
            trail.Rotation = angleOfDirection;
            trail.disableAutoKill = true;
            trail.Layer = source.Layer;

            // Later checks overwrite earlier ones, so TripleEmpower beats KillEmpower, which beats
            // BombEmpower, over the plain empowered colour.
            if (sniper.isEmpowered == true)
            {
                trail.TextureColor = PlayerEV.SNIPER_EMPOWERED_SHOT_COLOR;
                if (source.HasEquippedEquipment(EquipmentType.SNP_BombEmpower) == true) trail.TextureColor = PlayerEV.SNIPER_BOMBEMPOWER_SHOT_COLOR;
                if (source.HasEquippedEquipment(EquipmentType.SNP_KillEmpower) == true) trail.TextureColor = PlayerEV.SNIPER_KILLEMPOWER_SHOT_COLOR;
                if (source.HasEquippedEquipment(EquipmentType.SNP_TripleEmpower) == true) trail.TextureColor = PlayerEV.SNIPER_TRIPLESHOT_SHOT_COLOR;
            }

            trail.Opacity = 0.7f;

            // The trail fades to zero over one second while drifting a small random amount in
            // negative X and thickening slightly, and it is destroyed when the fade ends, which is
            // why disableAutoKill was set.
            Tween.To(trail, 1f, Ease.Quad.EaseOut, "Opacity", 0);
            Tween.By(trail, 1f, Ease.Quad.EaseOut, "X", cs.Blit.RNG.get(141).RandomFloat(-10, -5));
            Tween.By(trail, 1f, Ease.Quad.EaseOut, "ScaleY", cs.Blit.RNG.get(142).RandomFloat(0.1f, 0.3f), "ScaleX", cs.Blit.RNG.get(143).RandomFloat(0.1f, 0.3f));
            Tween.RunFunction(1f, source.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, trail);

            // Empowerment is consumed by this one shot.
            sniper.isEmpowered = false;

            // PowerShot pushes the shooter opposite the shot direction.
            if (sniper.HasEquippedEquipment(EquipmentType.SNP_PowerShot) == true)
                source.PushTowardsVector(-m_storedDirection, 300, 0.15f);
        }

        /// <summary>
        /// Spawns an explosion projectile at position, drawn just above the target's layer; its
        /// damage comes from the source and its stun, knockdown and aggro from m_explosionAttack.
        /// </summary>
        private void CreateExplosion(Vector2 position, GameObj target)
        {
            ProjectileData explosionData = new ProjectileData();

            float sizeBoost = 1;

            // BombEmpower doubles the base scale of 4 to 8.
            if (source.HasEquippedEquipment(EquipmentType.SNP_BombEmpower) == true)
                sizeBoost = 2;

            explosionData.Scale = new Vector2(4, 4);
            explosionData.Scale *= sizeBoost;
            explosionData.SpriteName = "Projectile_SniperShot_Explosion";
            explosionData.Damage = source.damage;
            explosionData.stunStr = m_explosionAttack.stunStrength;
            explosionData.knockdownStr = m_explosionAttack.knockdownStrength;
            explosionData.aggroRaise = m_explosionAttack.aggroRaise;
            explosionData.destroyOnAnimationEnd = true;

            // Only ArmorShred is carried from the source's given effect into the explosion.
            if (source.givenStatusEffect == StatusEffect.ArmorShred)
                explosionData.statusEffect = StatusEffect.ArmorShred;

            ProjectileObj explosion = source.Game.ProjectileManager.FireProjectile(explosionData, source, false, null);
            explosion.Layer = target.Layer + 0.0001f;
            explosion.AnimationSpeed = 1 / 60f; //smooth out the explosion flash
            explosion.Position = position;
            explosion.PlayAnimation();
            explosion.canHitAir = true;

            float destayVerMod = 1f;

            // With BombEmpower the knockdown modifiers become 1.75 * 2.5 = 4.375 for distance and
            // 1.8 * 1.1 = 1.98 for speed; without it they stay 1.75 and 1.8.
            if (source.HasEquippedEquipment(EquipmentType.SNP_BombEmpower) == true)
                destayVerMod *= 2.5f;

            float destaySpeedMod = 1f;

            if (source.HasEquippedEquipment(EquipmentType.SNP_BombEmpower) == true)
                destaySpeedMod *= 1.1f;

            explosion.knockdownDistanceMod = 1.75f * destayVerMod;
            explosion.knockdownSpeedMod = 1.8f * destaySpeedMod;

            explosion.CollisionID = 2;

            explosion.masteryEquipSlot = EquipmentSlotType.ButtonB;
            explosion.lockLayer = true;
        }

        /// <summary>
        /// Ejects a spent shell that bounces to the shooter's shadow height, tinted red for the
        /// empowered subclass.
        /// </summary>
        public void DropBulletShell()
        {
            BrawlerSpriteObj shell = source.Game.SpriteManager.GetLayeredSprite("PlayerSniper_PiercingShell");
            if (this is SniperEmpowerShot)
                shell.TextureColor = Color.Red;
            shell.Scale = new Vector2(2f);
            shell.applyBounce = true;
            shell.Layer = source.AbsLayer + 0.0001f;
            shell.hasShadow = true;
            shell.shadowWidth = 10;
            shell.shadowYOffset = 3;
            shell.lockLayer = true;
            shell.disableAutoKill = true;
            // Random upward (negative Y) and sideways accelerations and spin vary each shell.
            shell.AccelerationY = cs.Blit.RNG.get(144).RandomInt(-350, -250);
            shell.AccelerationX = cs.Blit.RNG.get(145).RandomInt(70, 130);
            shell.bounciness = 0.3f;
            shell.Position = source.Position;
            shell.rotationSpeed = cs.Blit.RNG.get(146).RandomInt(1000, 2000);
            // For an unflipped sprite the sideways push and spin are negated, so the shell flies
            // toward negative X; when flipped it flies toward positive X.
            if (source.Flip == SpriteEffects.None)
            {
                shell.rotationSpeed = -shell.rotationSpeed;
                shell.AccelerationX = -shell.AccelerationX;
            }
            shell.groundLevel = source.shadowPosition.Y;
            // With auto-kill disabled, this timed DestroyObj after two seconds is what removes the
            // shell.
            Tween.RunFunction(2f, source.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, shell);

            
        }
    }
}
