/*
 * Runs the Engineer's basic gun shot as a timed sequence. InitializeLogic builds a serial logic
 * set that locks input, holds the start frame, fires, ejects a shell casing, plays the rest of the
 * animation and then restores state. Execute and ExecuteFast first work out the aim direction from
 * the stored stick direction or the mouse, falling back to the facing side. The logic set calls
 * FindEnemyToHit by name; it plays the shot sound, spends ammo, collects the enemies inside the
 * ellipse-and-cone area, hits the best one, and applies recoil for some equipment. The candidate
 * list, the aim vector and the two delay actions are fields shared across these steps.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class EngineerBaseAttack : BaseAttack
    {
        /// <summary>
        /// True only when the runtime type is the EngineerBaseAttackBig subclass; this decides
        /// whether airborne enemies can be targeted, whether canHitDowned is set, and whether the
        /// spread hits and recoil apply.
        /// </summary>
        public bool isBigAttack
        {
            get { return this is EngineerBaseAttackBig; }
        }
        public override int pushEnemyAmount
        {
            get
            {
                // Multiplier on the inherited push: with ENG_SemiAttack on a normal shot it
                // becomes 0, so a base push of 50 turns into 0; otherwise the base value is
                // returned unchanged.
                float opVar = 1;
                if (source.HasEquippedEquipment(EquipmentType.ENG_SemiAttack) && !isBigAttack)
                {
                    opVar = 0;
                }

                return (int)(base.pushEnemyAmount * opVar);
            }
        }
        public override bool isComboAttack { get { return true; } }
        /// <summary>
        /// Candidates gathered by FindEnemyToHit; the list is cleared at the start of every shot,
        /// so it only ever holds the current shot's targets.
        /// </summary>
        List<EnemyObj> m_enemiesToHit;
        /// <summary>
        /// Aim captured in Execute/ExecuteFast and used later as the recoil direction when the shot
        /// misses.
        /// </summary>
        protected Vector2 m_leftStickDirection;
        public EngineerBaseAttack(PlayerClassObj_Engineer source, string name)
            : base(source, name)
        {
            m_enemiesToHit = new List<EnemyObj>();
        }

        /// <summary>
        /// Kept as fields so ChangePrefireDelay and ChangePostfireDelay can reset their counters
        /// each time the logic set runs.
        /// </summary>
        DelayAction m_prefireDelayAction;
        DelayAction m_postfireDelayAction;
        FMOD.Studio.EventInstance m_currentShotSFX;

        public override void InitializeLogic()
        {
            // All input is locked first, then SpellA, Attack, SpellY and SpellB are unlocked
            // again, so only these four stay usable during the shot; this order matters because
            // SetAllLocks would overwrite the single unlocks if it ran after them.
            LogicSet.Begin(m_normalAttackLS);
            // WHEN USING SHOOTING, LOCK OUT ALL INPUTS
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new object[] { true }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.SpellA, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.Attack, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.SpellY, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.SpellB, false }), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);

            // ADDING CODE HERE TO MAKE GUN ATTACK ALWAYS POINT IN THE FACING DIRECTION FROM JOYSTICK
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
            // The facing is set from the mouse right after LockFlip is turned on, so it is fixed
            // for the shot; FindEnemyToHit can still change Flip directly to face the target.
            LogicSet.Add(new RunFunctionAction(this, "ForceUpdateFlip"), SequenceType.Serial);

            // Runs in parallel so the start frame is held while the prefire delay that follows is
            // counting.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameStartLabel), false, false, true), SequenceType.Parallel);

            m_prefireDelayAction = new DelayAction(0);

            // Resets the prefire counter to 0 before the delay runs, so as written the shot fires
            // straight after the start frame without waiting.
            LogicSet.Add(new RunFunctionAction(this, "ChangePrefireDelay"), SequenceType.Serial);
            LogicSet.Add(m_prefireDelayAction, SequenceType.Serial);

            // Passing true makes FindEnemyToHit apply the hit; it is called by its string name, so
            // its name and public signature must stay as they are.
            LogicSet.Add(new RunFunctionAction(this, "FindEnemyToHit", new object[] { true }), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "DropBulletShell"), SequenceType.Serial);

            // Plays from the start frame up to one frame before the end label, then the next step
            // holds the end frame on its own.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameEndLabel) - 1, false, false, true), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameEndLabel), source.GetFrameFromLabel(animFrameEndLabel), false, false, true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.Attack, false }), SequenceType.Serial);

            m_postfireDelayAction = new DelayAction(0.08f);
            // Puts the counter back to 0.08 s before every run, so the recovery pause is the same
            // on each shot.
            LogicSet.Add(new RunFunctionAction(this, "ChangePostfireDelay"), SequenceType.Serial);
            LogicSet.Add(m_postfireDelayAction, SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            // Unlocking all inputs is the last step, after state, speed and flip are restored, so
            // the player cannot act during the recovery.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new object[] { false }), SequenceType.Serial);
            LogicSet.End();
        }

        public void ChangePrefireDelay()
        {
            m_prefireDelayAction.delayCounter = 0;
        }

        public void ChangePostfireDelay()
        {
            m_postfireDelayAction.delayCounter = 0.08f;
        }

        public override void Execute()
        {
            // Aim comes from the stick direction stored on the Engineer, or from forcedMousePos
            // for keyboard players; a zero vector falls back to the facing side, e.g. Flip None
            // gives (1, 0).
            m_leftStickDirection = (m_source as PlayerClassObj_Engineer).storedLeftStickDirection;
            if (m_source.player.useKeyboard == true)
            {
                m_leftStickDirection = m_source.forcedMousePos;
            }

            if (m_leftStickDirection == Vector2.Zero)
            {
                if (m_source.Flip == SpriteEffects.None)
                {
                    m_leftStickDirection.X = 1;
                }
                else
                {
                    m_leftStickDirection.X = -1;
                }
            }

            base.Execute();
            // Set after base.Execute so the shot counts as part of a combo.
            m_source.continueCombo = true;
        }

        public override void ExecuteFast()
        {
            // Same aim resolution as Execute, for the fast path.
            m_leftStickDirection = (m_source as PlayerClassObj_Engineer).storedLeftStickDirection;
            if (m_source.player.useKeyboard == true)
            {
                m_leftStickDirection = m_source.forcedMousePos;
            }

            if (m_leftStickDirection == Vector2.Zero)
            {
                if (m_source.Flip == SpriteEffects.None)
                {
                    m_leftStickDirection.X = 1;
                }
                else
                {
                    m_leftStickDirection.X = -1;
                }
            }

            base.ExecuteFast();
            m_source.continueCombo = true;
        }

        public override void CancelAttack()
        {
            // Releases the input locks and canHitDowned set by the sequence and FindEnemyToHit, in
            // case the shot is cut off before its closing steps.
            source.player.inputMap.SetAllLocks(false);
            source.canHitDowned = false;
            base.CancelAttack();
        }

        public void ForceUpdateFlip()
        {
            // Keyboard only: faces right when the mouse X offset is positive, and faces left
            // otherwise, including when X is exactly 0.
            if (m_source.player.useKeyboard == true)
            {
                Vector2 mouseDirection = m_source.forcedMousePos;
                m_source.Flip = SpriteEffects.FlipHorizontally;
                if (mouseDirection.X > 0)
                {
                    m_source.Flip = SpriteEffects.None;
                }
            }
        }

        public virtual EnemyObj FindEnemyToHit(bool hitEnemy)
        {
            // Cached once so every later check in this shot uses the same value.
            bool isBigAttackTemp = isBigAttack;

            PlayerClassObj_Engineer s = source as PlayerClassObj_Engineer;

            // The sound is chosen by equipment, with ENG_StrongAttack checked before
            // ENG_MultiAttack, and gets the "_lastshot" variant when exactly one round is left
            // before firing.
            string eventInstancePath = "event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_x_pistol_fire_normal";

            if (s.HasEquippedEquipment(EquipmentType.ENG_StrongAttack))
            {
                eventInstancePath = "event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_x_deagle_fire_normal";
            }
            else if (s.HasEquippedEquipment(EquipmentType.ENG_MultiAttack))
            {
                eventInstancePath = "event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_x_shotgun_fire_normal";
            }

            if (s.currentAmmo == 1)
            {
                eventInstancePath += "_lastshot";
            }


            m_currentShotSFX = GameController.soundManager.PlayEvent(eventInstancePath, source);

            // clip_empty is 0 while more than 4 rounds remain before this shot and 1 otherwise,
            // e.g. 5 rounds gives 0 and 4 rounds gives 1.
            if (s.currentAmmo > 4)
            {
                m_currentShotSFX.setParameterValue("clip_empty", 0);
            }
            else
            {
                m_currentShotSFX.setParameterValue("clip_empty", 1);
            }

            // Ammo is spent after the sound is picked, so the checks above see the count before
            // this shot; at 0 or less the reload cooldown starts.
            s.currentAmmo -= 1;
            if (s.currentAmmo <= 0)
            {
                s.StartReloadCooldown();
            }

            m_enemiesToHit.Clear();
            ArenaScreen arenaScreen = source.Game.ScreenManager.arenaScreen;
            CDGEllipse attackEllipse = s.attackEllipse;
            // Aim is worked out again here in the same way as in Execute, rather than reading
            // m_leftStickDirection.
            Vector2 direction = (source as PlayerClassObj_Engineer).storedLeftStickDirection;
            if (m_source.player.useKeyboard == true)
            {
                direction = m_source.forcedMousePos;
            }
            if (direction == Vector2.Zero)
            {
                if (source.Flip == SpriteEffects.None)
                {
                    direction.X = 1;
                }
                else
                {
                    direction.X = -1;
                }
            }

            // Cone half-angle in degrees, 52 by default. The checks below override each other in
            // order, so ENG_SemiAttack (9) beats ENG_StrongAttack (3), which beats ENG_MultiAttack
            // (75).
            float attackConeAngle = 52;

            if (source.HasEquippedEquipment(EquipmentType.ENG_MultiAttack))
            {
                attackConeAngle = 75;
            }

            if (source.HasEquippedEquipment(EquipmentType.ENG_StrongAttack))
            {
                attackConeAngle = 3;
            }

            if (source.HasEquippedEquipment(EquipmentType.ENG_SemiAttack))
            {
                attackConeAngle = 9;
            }


            float angle = CDGMath.VectorToAngle(direction);
            // Triangle sides are as long as the hypotenuse of the ellipse radii, so the cone
            // reaches at least as far as the ellipse; e.g. radii 300 and 100 give about 316.2.
            float triangleHypotLength = (float)Math.Sqrt(attackEllipse.radiusX * attackEllipse.radiusX + attackEllipse.radiusY * attackEllipse.radiusY);
            Vector2 pos1 = CDGMath.AngleToVector(angle - attackConeAngle) * triangleHypotLength;
            Vector2 pos2 = CDGMath.AngleToVector(angle + attackConeAngle) * triangleHypotLength;

            // The cone triangle is anchored at the shooter's shadow position, which is the same
            // origin used for the angle tests below.
            pos1 += source.shadowPosition;
            pos2 += source.shadowPosition;

            bool ignoreIs = isBigAttackTemp;

            for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];

                if (enemy.isTargetable == false)
                {
                    continue;
                }

                // Normal shots skip airborne enemies; only the big attack can hit them.
                if (ignoreIs == false && enemy.inAir == true)
                {
                    continue;
                }

                if (enemy.Active == false || enemy.IsKilled || enemy.isSpawning || enemy.State == CharacterState.Dying || enemy.State == CharacterState.Dodging)
                {
                    continue;
                }

                SpriteSystem2.Hitbox[] hitboxes = enemy.HitboxesArray;
                int hitBoxesCount = enemy.HitboxesCount;
                for (int j = 0; j < hitBoxesCount; j++)
                {
                    SpriteSystem2.Hitbox hitBox = hitboxes[j];
                    // Only Body hitboxes count. An airborne enemy whose scaled anchor height is
                    // over 150 is not tested at its ground rect and can only be found by the
                    // raised test further down.
                    if (hitBox.Type == SpriteSystem2.HitboxType.Body)
                    {
                        bool consider = true;

                        if (enemy.inAir == true)
                        {
                            if (enemy.AnchorY * enemy.ScaleY > 150)
                            {
                                consider = false;
                            }
                        }

                        CDGRect rect = new CDGRect(hitBox.X, hitBox.Y, hitBox.Width, hitBox.Height);
                        float angleBetweenSimple = CDGMath.AngleBetweenPts(source.shadowPosition, rect.Center);

                        float angleBetween = angleBetweenSimple;
                        // When facing left the aim is near ±180, so target angles are moved across
                        // the wrap point; e.g. an aim of -170 and a target at 175 gives -185,
                        // which lies inside -222..-118 for a 52 degree cone.
                        if (source.Flip == SpriteEffects.FlipHorizontally)
                        {
                            if (angleBetween > 0 && angle < 0)
                            {
                                angleBetween -= 360;
                            }
                            else if (angleBetween < 0 && angle > 0)
                            {
                                angleBetween += 360;
                            }
                        }

                        if (consider == true && attackEllipse.Intersects(rect) == true)
                        {
                            // A hitbox is accepted if it overlaps the triangle or its center lies
                            // inside the cone angle; the break stops at the first match, so each
                            // enemy is added at most once.
                            if (CDGMath.CDGRectTriangleIntersects(rect, source.shadowPosition, pos1, pos2) == true || (angleBetween > angle - attackConeAngle && angleBetween < angle + attackConeAngle))
                            {
                                if (m_enemiesToHit.Contains(enemy) == true)
                                {
                                    break;
                                }
                                m_enemiesToHit.Add(enemy);
                                break;
                            }
                        }

                        // Second test with the rect raised by the scaled anchor height, for bodies
                        // drawn above their ground position; this test does not check consider.
                        rect.Y -= enemy.AnchorY * enemy.ScaleY;
                        angleBetweenSimple = CDGMath.AngleBetweenPts(source.shadowPosition, rect.Center);

                        angleBetween = angleBetweenSimple;
                        if (source.Flip == SpriteEffects.FlipHorizontally)
                        {
                            if (angleBetween > 0 && angle < 0)
                            {
                                angleBetween -= 360;
                            }
                            else if (angleBetween < 0 && angle > 0)
                            {
                                angleBetween += 360;
                            }
                        }

                        if (attackEllipse.Intersects(rect) == true && (CDGMath.CDGRectTriangleIntersects(rect, source.shadowPosition, pos1, pos2) == true || (angleBetween > angle - attackConeAngle && angleBetween < angle + attackConeAngle)))
                        {
                            if (m_enemiesToHit.Contains(enemy) == true)
                            {
                                break;
                            }
                            m_enemiesToHit.Add(enemy);
                            break;
                        }
                    }
                }
            }

            EnemyObj enemyToHit = null;
            EnemyObj enemyToHitFacing = null;
            float enemyDistance = float.MaxValue;
            float enemyFacingDistance = float.MaxValue;
            // Tracks the nearest candidate overall and the nearest one on the side the shooter
            // faces; the facing one is used when there is one.
            foreach (EnemyObj enemy in m_enemiesToHit)
            {
                float distance = CDGMath.DistanceBetweenPts(source.AbsPosition, enemy.AbsPosition);
                if (distance < enemyDistance)
                {
                    enemyDistance = distance;
                    enemyToHit = enemy;
                }

                bool movingToEnemy = false;

                if ((source.Flip == SpriteEffects.None && enemy.X > source.X) ||
                   (source.Flip == SpriteEffects.FlipHorizontally && enemy.X < source.X))
                {
                    movingToEnemy = true;
                }

                if (distance < enemyFacingDistance)
                {
                    if (movingToEnemy == true)
                    {
                        enemyFacingDistance = distance;
                        enemyToHitFacing = enemy;
                    }
                }
            }

            if (enemyToHitFacing != null)
            {
                enemyToHit = enemyToHitFacing;
            }

            if (enemyToHit != null)
            {
                // Turns the shooter toward the chosen target even though LockFlip is on.
                if (source.X < enemyToHit.X && source.Flip == SpriteEffects.FlipHorizontally)
                {
                    source.Flip = SpriteEffects.None;
                }
                else if (source.X > enemyToHit.X && source.Flip == SpriteEffects.None)
                {
                    source.Flip = SpriteEffects.FlipHorizontally;
                }

                if (this is EngineerBaseAttackBig)
                {
                    // canHitDowned is true only while the hits below are applied and is turned off
                    // again after them.
                    source.canHitDowned = true;
                }

                if (hitEnemy == true)
                {
                    // The hit point is the target's absolute position minus its anchor times its
                    // scale.
                    enemyToHit.HitCharacter(source, enemyToHit.AbsPosition - enemyToHit.Anchor * enemyToHit.Scale);
                }

                if (m_source.HasEquippedEquipment(EquipmentType.ENG_MultiAttack) && !isBigAttackTemp)
                {
                    foreach (EnemyObj enemy in m_enemiesToHit)
                    {
                        if (enemy != enemyToHit)
                        {
                            // ENG_MultiAttack normal shots also hit every other candidate, but
                            // they pass the primary target's hit point.
                            enemy.HitCharacter(source, enemyToHit.AbsPosition - enemyToHit.Anchor * enemyToHit.Scale);
                        }
                    }
                }
                source.canHitDowned = false;
            }
            else
            {
                // Miss text is drawn 30 px to the facing side and 35 px up; it grows in over 0.1
                // s, then shrinks away after a 0.2 s delay.
                Vector2 textPos = new Vector2(source.X + 30, source.Y - 35);
                if (source.Flip == SpriteEffects.FlipHorizontally)
                {
                    textPos.X = source.X - 30;
                }

                BrawlerTextObj text = source.Game.TextManager.DrawText(textPos, "LOC_ID_STATUS_TEXTS_MISS", 0.55f, 1);
                text.ChangeFont("Banger35");
                text.TextureColor = Color.White;
                text.TextAlign = TextAlign.Center;
                text.HeightAnchorAlign = HeightAlign.Bottom;
                text.Scale = Vector2.Zero;
                // 350 / 35 gives a font size of 10.
                text.FontSize = (int)(350 / 35.0f);
                text.outlineWidth = 1;
                text.outlineColour = new Color(1, 46, 3);
                Tweener.Tween.To(text, 0.1f, Tweener.Ease.Quint.EaseOut, "ScaleX", 1, "ScaleY", 1);
                Tweener.Tween.To(text, 0.1f, Tweener.Ease.Quint.EaseIn, "delay", 0.2f, "ScaleX", 0, "ScaleY", 0);
            }

            if (isBigAttackTemp == false)
            {

                // Recoil only applies to normal shots with one of the three gun upgrades. A
                // negative force pushes away from the target, or away from the aim when the shot
                // misses: 125 by default (StrongAttack), 40 for SemiAttack, 75 for MultiAttack,
                // with MultiAttack winning if both are equipped. SemiAttack and MultiAttack also
                // release LockFlip in the middle of the sequence.
                if (m_source.HasEquippedEquipment(EquipmentType.ENG_StrongAttack) || m_source.HasEquippedEquipment(EquipmentType.ENG_SemiAttack) || m_source.HasEquippedEquipment(EquipmentType.ENG_MultiAttack))
                {
                    Vector2 direction2 = Vector2.Zero;

                    if (enemyToHit != null)
                    {
                        direction2 = enemyToHit.Position - m_source.Position;
                    }
                    else
                    {
                        direction2 = m_leftStickDirection;
                    }
                    if (isBigAttackTemp == false)
                    {
                        float forceAmount = 125;
                        if (m_source.HasEquippedEquipment(EquipmentType.ENG_SemiAttack))
                        {
                            forceAmount = 40;
                            m_source.LockFlip = false;
                        }

                        if (m_source.HasEquippedEquipment(EquipmentType.ENG_MultiAttack))
                        {
                            forceAmount = 75;
                            m_source.LockFlip = false;
                        }

                        m_source.PushTowardsVector(direction2, -forceAmount, 0.2f);
                    }
                }
            }
            return enemyToHit;
        }

        public void DropBulletShell()
        {
            // The shell is scaled 1.5, or 2 with ENG_StrongAttack, and drawn just above the
            // shooter's layer; it is given random upward and sideways acceleration and spin.
            BrawlerSpriteObj shell = source.Game.SpriteManager.GetLayeredSprite("PlayerEngineer_BulletShell");
            shell.Scale = new Vector2(1.5f);

            if (m_source.HasEquippedEquipment(EquipmentType.ENG_StrongAttack))
            {
                shell.Scale = new Vector2(2);
            }

            shell.applyBounce = true;
            shell.Layer = source.AbsLayer + 0.0001f;

            shell.hasShadow = true;
            shell.shadowWidth = 7;
            shell.shadowYOffset = 1;

            shell.lockLayer = true;
            shell.disableAutoKill = true;

            shell.AccelerationY = cs.Blit.RNG.get(130).RandomInt(-350, -250);

            shell.AccelerationX = cs.Blit.RNG.get(131).RandomInt(70, 130);
            shell.bounciness = 0.3f;
            shell.Position = source.Position;

            shell.rotationSpeed = cs.Blit.RNG.get(132).RandomInt(1000, 2000);

            // When facing right, the spin and sideways push are negated, so the shell always flies
            // out behind the shooter.
            if (source.Flip == SpriteEffects.None)
            {
                shell.rotationSpeed = -shell.rotationSpeed;
                shell.AccelerationX = -shell.AccelerationX;
            }

            // The shell bounces on a ground line at the bottom of the shooter's sprite. Auto-kill
            // is off, so it is destroyed by a tween after 2 seconds.
            shell.groundLevel = source.AbsSpriteBounds.Bottom;

            Tweener.Tween.RunFunction(2, source.Game.SpriteManager, "DestroyObj", new object[] { SpriteEnum.SpriteLayered, shell });
        }
    }
}
