/*
 * Turns controller input into the hammer fighter's combo and three skills: a spin on B, a counter
 * dash on Y and a leap on A, each gated by skill unlocks and cooldowns. Each skill entry point
 * broadcasts the action through Net.Master.Cast, stops current actions, picks an attack object by
 * equipped gear and runs Execute inside a forced network scope. Update then drives the running
 * skill each frame: the leap resolves on landing, and the counter dash replaces the base update
 * until its distance is used up. The stat properties scale base values by spin, counter and
 * equipment state.
 */
using JalmeVik;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// Attack objects are built once in InitializeAttackLogic, and the skill methods choose among
    /// them by equipment. The flags below are read by the Update, Speed and stat overrides, so they
    /// must be cleared again in ResetStates.
    /// </summary>
    public class PlayerClassObj_Fighter : PlayerClassObj
    {
        /// <summary>
        /// Shared by both B entry points; its spin duration is extended through AddToSpinDuration
        /// and its sound is stopped by ForceStopSpinEvent.
        /// </summary>
        private FighterSpinAttack m_spinAttack;
        /// <summary>
        /// Written only through isSpinAttacking, so that a change also drops the cached tec value.
        /// </summary>
        private bool m_spinAttacking;

        private bool m_isCounterDefending = false;
        /// <summary>
        /// While true, Update skips base.Update and runs UpdateCounterAttack plus a reduced set of
        /// per-frame steps.
        /// </summary>
        private bool m_isCounterAttacking;
        /// <summary>
        /// Distance slid so far in the current counter dash. It is reset in CounterAttack and
        /// compared against the range cap in UpdateCounterAttack.
        /// </summary>
        private float m_counterAttackDistanceCounter;

        public FighterCounterAttack m_counterAttack;
        private FighterCounterDefend m_counterDefend;
        private bool m_counterAttackComplete;
        /// <summary>
        /// Set to one second by CounterAttack, counted down in Update and zeroed by ResetStates.
        /// </summary>
        private float m_counterCDCounter;

        private FighterRiskCounter m_riskCounterAttack;

        private FighterJumpAttack m_jumpAttack;
        private FighterMiniLeap m_miniJumpAttack;
        private FighterPullLeapAttack m_pullJumpAttack;
        private bool m_isJumpAttacking;

        /// <summary>
        /// Combo used while heavy-attack gear is equipped: a single Hammer_Attack5 hit.
        /// </summary>
        private List<BaseAttack> m_heavyAttackList;
        /// <summary>
        /// The normal combo with its final hit swapped for the molten flame attack, so it has the
        /// same length as the normal list.
        /// </summary>
        private List<BaseAttack> m_flameAttackList;

        private bool m_hitEnemyWithLastAttack;
        /// <summary>
        /// Seconds counted while m_startChargeSpinCount is true. StartChargeSpinCount zeroes it,
        /// and it stays readable after StopChargeSpinCount.
        /// </summary>
        private float m_chargeSpinCount;
        private bool m_startChargeSpinCount;


        //Fighter Skills
        public void CounterAttack()
        {
            // Broadcasts the action with the player's index before anything else runs, so the
            // other side can replay the same skill.
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.CounterAttack);

            StopAllActions();

            // Starts the one-second counter cooldown that Update drains.
            m_counterCDCounter = 1f;

            // The dash direction comes from the left stick. With no stick input it falls back to
            // the facing side, so an unflipped sprite dashes along (1, 0) and a flipped one along
            // (-1, 0).
            var heading = new Vector2(leftJoystickDirection.X, leftJoystickDirection.Y);

            if (heading == Vector2.Zero)
            {
                if (this.Flip == SpriteEffects.None)
                {
                    heading.X = 1;
                }
                else
                {
                    heading.X = -1;
                }
            }

            this.Heading = heading;



            // Resets the slide distance so that the range cap in UpdateCounterAttack applies to
            // this dash alone.
            m_counterAttackDistanceCounter = 0f;

            // The sprite is turned to match the new heading, so a stick pushed left flips the
            // character even if it was facing right.
            if (HeadingX < 0)
            {
                this.Flip = SpriteEffects.FlipHorizontally;
            }
            else
            {
                this.Flip = SpriteEffects.None;
            }

            // Risk-counter gear swaps the defend stance for the risk variant. Both are built from
            // the same Hammer_Counter animation.
            if (HasEquippedEquipment(EquipmentType.FTR_RiskCounter))
            {
                m_currentAttack = m_riskCounterAttack;
            }
            else
            {
                m_currentAttack = m_counterDefend;
            }

            using (new NetScope<Forced>())
            {
                m_currentAttack.Execute();
            }
        }

        public void BSpinAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.BSpinAttack);

            StopAllActions();

            // Set through the property, which also clears useCachedTec because the value is
            // changing.
            isSpinAttacking = true;

            m_currentAttack = m_spinAttack;

            using (new NetScope<Forced>())
            {
                m_currentAttack.Execute();
            }
        }


        /// <summary>
        /// CastSpellB calls this when no spin is running. It runs the same spin attack as
        /// BSpinAttack but leaves isSpinAttacking unchanged.
        /// </summary>
        public void BNoSpinAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.BNoSpinAttack);

            StopAllActions();

            m_currentAttack = m_spinAttack;


            using (new NetScope<Forced>())
            {
                m_currentAttack.Execute();
            }
        }



        public void AJumpAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.AJumpAttack);

            StopAllActions();

            // Mini leap is checked before pull leap, so with both equipped the mini leap wins. The
            // plain leap is used only when neither is equipped.
            if (player.HasEquippedEquipment(ClassType.Fighter, EquipmentType.FTR_MiniLeap))
            {
                m_currentAttack = m_miniJumpAttack;
            }
            else if (player.HasEquippedEquipment(ClassType.Fighter, EquipmentType.FTR_PullLeap))
            {
                m_currentAttack = m_pullJumpAttack;
                // Pull leap sets a 3.375 s cooldown at launch. UpdateJumpAttack writes the A
                // cooldown again on landing.
                SetSpellACounter(3.375f);
            }
            else
            {
                m_currentAttack = m_jumpAttack;
            }

            using (new NetScope<Forced>())
            {
                m_currentAttack.Execute();
            }

            var arenaScreen = Game.ScreenManager.arenaScreen;

            // A mastery point for the A-button slot is granted only while the arena screen exists
            // and its current zone is an arena.
            if ((arenaScreen != null) && (arenaScreen.currentZone.isArena))
            {
                player.SetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonA, 1, true);
            }
        }

        public void FighterAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.FighterAttack);

            // A pending leap target distance cancels back to idle before the combo attack runs.
            if (targetSpriteDistance > 0)
            {
                State = CharacterState.Idle;
                targetSpriteDistance = 0;
            }
        }

        public float chargeSpinCount
        {
            get { return m_chargeSpinCount; }
        }

        /// <summary>
        /// While an instrument is played, fixed instrument speeds replace both animation and move
        /// speed. The setters still write to the base value.
        /// </summary>
        public override float AnimationSpeed
        {
            get
            {
                if (playingInstrument)
                {
                    return PlayerEV.FIGHTER_INSTRUMENT_ANIM_SPEED;
                }

                return base.AnimationSpeed;
            }
            set
            {
                base.AnimationSpeed = value;
            }
        }

        public override float CurrentSpeed
        {
            get
            {
                if (playingInstrument)
                {
                    return PlayerEV.PLAYER_INSTRUMENT_MOVE_SPEED;
                }

                return base.CurrentSpeed;
            }
            set { base.CurrentSpeed = value; }
        }

        /// <summary>
        /// A spin can always hit airborne targets, whatever the base value says.
        /// </summary>
        public override bool canHitAir
        {
            get
            {
                if (isSpinAttacking)
                {
                    return true;
                }

                return base.canHitAir;
            }
            set
            {
                base.canHitAir = value;
            }
        }

        /// <summary>
        /// Heavy-attack gear is checked first, so it wins over flame gear when both are equipped.
        /// </summary>
        protected override List<BaseAttack> attackList
        {
            get
            {
                if (HasEquippedEquipment(EquipmentType.FTR_HeavyAttack))
                {
                    return m_heavyAttackList;
                }
                if (HasEquippedEquipment(EquipmentType.FTR_FlameAttack))
                {
                    return m_flameAttackList;
                }
                return base.attackList;
            }
        }


        public bool hitEnemyWithLastAttack
        {
            get
            {
                return m_hitEnemyWithLastAttack;
            }
            set
            {
                m_hitEnemyWithLastAttack = value;
            }
        }

        /// <summary>
        /// True when the next combo index is the list's last slot; with five attacks that is
        /// NextComboAttackNum == 4.
        /// </summary>
        public bool isLastAttack
        {
            get
            {
                return (attackList.Count - 1 == NextComboAttackNum);
            }
        }

        /// <summary>
        /// Each later spin-gear check overwrites the earlier one rather than stacking. With
        /// FastSpin and ChargeSpin both equipped the modifier is 1.25, and with FastSpin alone a
        /// base of 2 gives 1.5.
        /// </summary>
        public override float IntelligenceGlobalMods
        {
            get
            {
                var mods = 1f;

                if (isSpinAttacking)
                {
                    if (HasEquippedEquipment(EquipmentType.FTR_FastSpin))
                    {
                        mods = 0.75f;
                    }

                    if (HasEquippedEquipment(EquipmentType.FTR_PullSpin))
                    {
                        mods = 1f;
                    }

                    if (HasEquippedEquipment(EquipmentType.FTR_ChargeSpin))
                    {
                        mods = 1.25f;
                    }
                }

                return base.IntelligenceGlobalMods * mods;
            }
        }

        public override float IntelligenceFlatMods
        {
            get
            {
                // The skill amount is truncated to an int, so 2.7 adds 2. The health bonus below
                // is added without truncation.
                var tec = (int)player.GetSkillAmount(SkillType.TEC_Fight);
                return base.IntelligenceFlatMods + tec;
            }
        }

        public override float StrengthFlatMods
        {
            get
            {
                var str = (int)player.GetSkillAmount(SkillType.ATK_Fight);
                return base.StrengthFlatMods + str;
            }
        }

        public override float MaxHealthFlatMods
        {
            get
            {
                var hp = player.GetSkillAmount(SkillType.HP_Fight);
                return base.MaxHealthFlatMods + hp;
            }
        }

        public override int stunStr
        {
            get
            {
                var mods = 1f;
                // Fast-spin gear zeroes stun strength while spinning, and the leap shockwave
                // copies that value when it is built mid-spin.
                if ((isSpinAttacking) && (HasEquippedEquipment(EquipmentType.FTR_FastSpin)))
                {
                    mods = 0f;
                }

                return (int)(base.stunStr * mods);
            }
        }

        public bool isJumpAttacking
        {
            get { return m_isJumpAttacking; }
            set { m_isJumpAttacking = value; }
        }

        public bool counterAttackComplete
        {
            get { return m_counterAttackComplete; }
            set { m_counterAttackComplete = value; }
        }

        public bool isCounterAttacking
        {
            get { return m_isCounterAttacking; }
            set { m_isCounterAttacking = value; }
        }

        public bool isCounterDefending
        {
            get { return m_isCounterDefending; }
            set { m_isCounterDefending = value; }
        }

        public bool isSpinAttacking
        {
            get
            {
                return m_spinAttacking;
            }
            set
            {
                // The cached tec value is dropped only on an actual change, so setting the same
                // value again keeps the cache.
                if (value != m_spinAttacking) //Reset hitbox tec on change
                {
                    useCachedTec = false;
                }

                m_spinAttacking = value;
            }
        }

        /// <summary>
        /// The spin modifiers multiply together. A spin alone gives 0.95, a fast spin 0.95 × 2 =
        /// 1.9, and fast plus charge spin 1.9 × 0.65 = 1.235. Counter dashing multiplies by 4.25
        /// instead, and only when no spin is active.
        /// </summary>
        public override float Speed
        {
            get
            {
                var mods = 1f;

                if (isSpinAttacking)
                {
                    mods *= 0.95f;
                    
                    if (HasEquippedEquipment(EquipmentType.FTR_FastSpin))
                    {
                        mods *= 2f;
                    }

                    if (HasEquippedEquipment(EquipmentType.FTR_PullSpin))
                    {
                        mods *= 0.425f;
                    }

                    if (HasEquippedEquipment(EquipmentType.FTR_ChargeSpin))
                    {
                        mods *= 0.65f;
                    }
                }
                else if (isCounterAttacking)
                {
                    mods *= 4.25f;
                }

                return base.Speed * mods;
            }
            set { base.Speed = value; }
        }

        /// <summary>
        /// The sprite name passed to the base differs from the Name set below. The two extra lists
        /// are created here so that InitializeAttackLogic can clear and refill them.
        /// </summary>
        public PlayerClassObj_Fighter(GameController game, PlayerObj player) : base(game, player, "PlayerHammer_Character")
        {
            this.Name = "Player_Hammer";

            objType = 4;

            m_classType = ClassType.Fighter;

            m_heavyAttackList = new List<BaseAttack>();
            m_flameAttackList = new List<BaseAttack>();
        }

        override public IEnumerable<object> LoadContent()
        {
            // Run and wet-run sounds and the water ripple effect fire on animation frames 17 and
            // 21.
            m_walkFrameSound = new FrameSound(this, new int[] { 17, 21 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_waterFrameSound = new FrameSound(this, new int[] { 17, 21 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet");
            m_waterFrameFunction = new FrameFunction(this, new int[] { 17, 21 }, this, "RunWaterRippleEffect");

            m_instrument1Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_a";
            m_instrument2Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_b";
            m_instrument3Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_csharp";
            m_instrument4Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_d";
            m_instrument5Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_e";
            m_instrument6Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_fsharp";
            m_instrument7Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_fsharphigh";
            m_instrument8Name = "event:/Music/interactive instruments/mus_interactiveinstrument_guitar/mus_interactiveinstrument_guitar_gsharp";

            // Walks the base loader one step at a time and yields null per step, so the caller can
            // spread loading across frames.
            foreach (object obj in base.LoadContent())
                yield return null;
        }

        public override void Initialize()
        {
            // Assigned before base.Initialize so the colour is already in place when the base
            // runs; the two values after it are written once the base call has finished.
            classColour = PlayerEV.FIGHTER_COLOUR;

            base.Initialize();

            shadowYOffset = 32f;


            targetSpriteEllipseRatio = PlayerEV.FIGHTER_LEAP_ELLIPSE_RATIO;
        }

        protected override void InitializeAttackLogic()
        {
            m_attackList.Clear();
            m_flameAttackList.Clear();

            int i = 0;

            // One melee attack is made per attack string. Indices 0 and 1 use the first sound and
            // 2 to 4 use sounds 2 to 4; any index from 5 up keeps the first sound set above the
            // switch.
            foreach (var attackString in ClassData.attackStringList)
            {
                var sound = "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_1";

                switch (i)
                {
                    case 0:
                    case 1:
                        sound = "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_1";
                        break;
                    case 2:
                        sound = "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_2";
                        break;
                    case 3:
                        sound = "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_3";
                        break;
                    case 4:
                        sound = "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_4";
                        break;
                }

                var hammerAttack = new FighterMeleeAttack(this, attackString, sound);
                hammerAttack.InitializeLogic();

                m_attackList.Add(hammerAttack);
                i++;

                // The last melee attack is left out of the flame list. With five strings, the
                // flame list gets melee attacks 0 to 3, and the molten attack below becomes its
                // fifth hit.
                if (i < ClassData.attackStringList.Count)
                {
                    m_flameAttackList.Add(hammerAttack);
                }

            }

            //Flame Attack
            {
                var hammerAttack = new FighterFlameMeleeAttack(this, "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_4_molten");
                hammerAttack.InitializeLogic();
                m_flameAttackList.Add(hammerAttack);
            }

            {
                var hammerAttack = new FighterMeleeAttack(this, "Hammer_Attack5", "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_4");
                hammerAttack.InitializeLogic();
                m_heavyAttackList.Add(hammerAttack);

                // Reads through the attackList property, so the starting attack already follows
                // the equipped combo gear.
                currentAttack = attackList[0];

                //Skill Setups
                {
                    // All three counter objects share the Hammer_Counter animation and all three
                    // leap objects share Hammer_Jump. Which one runs is chosen by gear in
                    // CounterAttack and AJumpAttack.
                    m_spinAttack = new FighterSpinAttack(this, "Hammer_Spin", PlayerAction.SpellB);
                    m_spinAttack.InitializeLogic();

                    m_counterAttack = new FighterCounterAttack(this, "Hammer_Counter");
                    m_counterAttack.InitializeLogic();

                    m_counterDefend = new FighterCounterDefend(this, "Hammer_Counter");
                    m_counterDefend.InitializeLogic();

                    m_riskCounterAttack = new FighterRiskCounter(this, "Hammer_Counter");
                    m_riskCounterAttack.InitializeLogic();

                    m_jumpAttack = new FighterJumpAttack(this, "Hammer_Jump", PlayerAction.SpellA);
                    m_jumpAttack.InitializeLogic();

                    m_miniJumpAttack = new FighterMiniLeap(this, "Hammer_Jump", PlayerAction.SpellA);
                    m_miniJumpAttack.InitializeLogic();

                    m_pullJumpAttack = new FighterPullLeapAttack(this, "Hammer_Jump", PlayerAction.SpellA);
                    m_pullJumpAttack.InitializeLogic();

                }


            }
        }

        //Skills
        public override void Attack()
        {
            // Each skill is blocked until its skill amount reaches 1, unless the global unlock
            // flag is set.
            if ((player.GetSkillAmount(SkillType.Fight_Skill_X) < 1f) && (!GlobalEV.UNLOCK_ALL_SKILLS))
            {
                return;
            }

            FighterAttack();
            base.Attack();
        }

        public override void CastSpellY()
        {
            if ((player.GetSkillAmount(SkillType.Fight_Skill_Y) < 1f) && (!GlobalEV.UNLOCK_ALL_SKILLS))
            {
                return;
            }

            CounterAttack();
        }

        public override void CastSpellB()
        {
            if ((player.GetSkillAmount(SkillType.Fight_Skill_B) < 1f) && (!GlobalEV.UNLOCK_ALL_SKILLS))
            {
                return;
            }

            // The cooldown stops only a fresh spin. Pressing B during a spin still reaches
            // BSpinAttack even when the cooldown is running.
            if ((spellBCDCounter > 0f) && (!isSpinAttacking))
            {
                RunCDAnimation(false);
                return;
            }

            if (!isSpinAttacking)
            {
                BNoSpinAttack();
            }
            else
            {
                BSpinAttack();
            }
        }

        public override void CastSpellA()
        {
            if ((player.GetSkillAmount(SkillType.Fight_Skill_A) < 1f) && (!GlobalEV.UNLOCK_ALL_SKILLS))
            {
                return;
            }

            // A live cooldown plays the cooldown animation for the A slot (true) instead of
            // leaping.
            if (spellACDCounter > 0f)
            {
                RunCDAnimation(true);
                return;
            }

            AJumpAttack();
        }

        public override void CastSpecialR()
        {
        }

        /// <summary>
        /// The multipliers compound. Pull spin gives 17.5 × 1.2 = 21, fast spin 17.5 × 1.4 = 24.5,
        /// and both together 29.4. Charge spin leaves the value as it is.
        /// </summary>
        public void StartSpellBCounter()
        {
            var counter = 17.5f;
            if (HasEquippedEquipment(EquipmentType.FTR_PullSpin))
            {
                counter *= 1.2f;
            }

            if (HasEquippedEquipment(EquipmentType.FTR_FastSpin))
            {
                counter *= 1.4f;
            }

            if (HasEquippedEquipment(EquipmentType.FTR_ChargeSpin))
            {
                counter *= 1f;
            }

            SetSpellBCounter(counter);
        }

        /// <summary>
        /// Only a local player reads input here. A remote copy keeps the last non-zero stick
        /// direction in m_storedLeftStickDirection, so a released stick does not wipe the stored
        /// heading.
        /// </summary>
        public override void HandleInput()
        {
            if (player.IsLocal())
            {
                base.HandleInput();

                // Being airborne, stopped, dizzy, stunned or knocked down blocks the spin steering
                // below, but base.HandleInput has already run.
                if ((inAir) || (hasStatusEffect(StatusEffect.Stop)) || (hasStatusEffect(StatusEffect.Dizzy)) ||
                    (State == CharacterState.Stunned) || (State == CharacterState.KnockedDown))
                {
                    return;
                }

                switch (State)
                {
                    case CharacterState.Attacking:
                        //Spin charge
                        if (m_currentAttack == m_spinAttack && isSpinAttacking)
                        {
                            HandleMovement();
                            UpdateFlipInput();

                            // With no movement input the spin keeps going in the facing direction:
                            // -1 by default, or 1 when the sprite is unflipped.
                            if (base.Heading == Vector2.Zero)
                            {
                                HeadingX = -1;
                                if (this.Flip == SpriteEffects.None)
                                {
                                    HeadingX = 1;
                                }
                            }

                            // Movement speed during the spin is held at 95% of Speed. Speed
                            // already includes the spin gear modifiers, so a fast spin moves at
                            // 1.9 × 0.95 of the base speed.
                            CurrentSpeed = Speed * 0.95f;
                            State = CharacterState.Attacking;
                        }
                        break;
                }
            }
            else
            {
                if (leftJoystickDirection != Vector2.Zero)
                {
                    m_storedLeftStickDirection = leftJoystickDirection;
                }
            }
        }

        public void AddToSpinDuration(float amount)
        {
            m_spinAttack.AddToSpinDuration(amount);
        }

        public void StartChargeSpinCount()
        {
            m_startChargeSpinCount = true;
            m_chargeSpinCount = 0f;
        }

        public void StopChargeSpinCount()
        {
            m_startChargeSpinCount = false;
        }

        /// <summary>
        /// Stop and Dizzy freeze everything here, including cooldowns, the charge count and
        /// base.Update.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if ((hasStatusEffect(StatusEffect.Stop)) || (hasStatusEffect(StatusEffect.Dizzy)))
            {
                return;
            }

            if ((HasEquippedEquipment(EquipmentType.FTR_PullSpin)) && (isSpinAttacking))
            {
                // A 0.1 s Unstoppable effect is reapplied every frame while pull-spinning, so it
                // lapses shortly after the spin ends.
                ApplyStatusEffect(this, StatusEffect.Unstoppable, 0.1f, true);
            }

            if (m_startChargeSpinCount)
            {
                m_chargeSpinCount += elapsedSeconds;
            }

            // The counter cooldown only counts down while it is positive and may end slightly
            // below zero.
            if (m_counterCDCounter > 0f)
            {
                m_counterCDCounter -= elapsedSeconds;
            }

            if (isCounterAttacking)
            {
                m_currentActiveLS.Update(elapsedSeconds);
            }

            if (isJumpAttacking)
            {
                UpdateJumpAttack(elapsedSeconds);
            }

            // During a counter dash the base update is replaced. Only camera constraint, ability
            // cooldowns, enemy ellipse collision and haste shadows are kept, next to the dash
            // movement.
            if (!isCounterAttacking)
            {
                base.Update(elapsedSeconds);
            }
            else
            {
                if (!counterAttackComplete)
                {
                    UpdateCounterAttack(elapsedSeconds);
                }

                ConstrainToCamera(elapsedSeconds);
                UpdateAbilityCDCounters(elapsedSeconds);
               
                CalculateEnemyEllipsisCollision();

                // The 0.1 s reset limits haste shadows to about ten updates a second.
                m_hasteUpdateCounter -= elapsedSeconds;
                if (m_hasteUpdateCounter <= 0f)
                {
                    UpdateHasteShadows(elapsedSeconds);
                    m_hasteUpdateCounter = 0.1f;
                }

            }
        }

        public override void UpdateFlipInput()
        {
            var initFlip = Flip;

            base.UpdateFlipInput();

            // The switch sound plays only with mouse aiming, and only when the base call actually
            // changed the facing.
            if (enableMouseAiming)
            {
                if (Flip != initFlip)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_prep_switch", this);
                }
            }
        }

        protected override void UpdateAnimations(float elapsedSeconds)
        {
            if (isJumpAttacking)
            {
                // The mini leap shows only the falling pose.
                if (HasEquippedEquipment(EquipmentType.FTR_MiniLeap))
                {
                    PlayAnimation("JumpFallingStart", "JumpFallingStart", false);
                    return;
                }

                // The full leap picks the rising pose while vertical acceleration is negative and
                // the falling pose while it is positive; at exactly zero neither is requested.
                if (fakeAccelerationY < 0)
                {
                    PlayAnimation("JumpRisingStart", "JumpRisingStart", false);
                }
                else if (fakeAccelerationY > 0)
                {
                    // The starting frame still equals the rising label only on the first frame
                    // after the rise, so the downward sound plays once per leap.
                    if (startingIndex == GetFrameFromLabel("JumpRisingStart"))
                    {
                        //Play SFX
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_leap_down", this);
                    }

                    PlayAnimation("JumpFallingStart", "JumpFallingStart", false);
                }
            }
            else
            {
                base.UpdateAnimations(elapsedSeconds);
            }
        }

        /// <summary>
        /// Called every frame while isJumpAttacking is set, and it acts only on the frame the
        /// character is no longer in the air. Clearing isJumpAttacking there ends the calls.
        /// </summary>
        public void UpdateJumpAttack(float elapsedSeconds)
        {
            if (inAir == false) //Just landed
            {
                fakeAccelerationY = 0f;
                CurrentSpeed = 0f;
                jumpAnchorOffset = Vector2.Zero;
                isJumpAttacking = false;

                if (!HasEquippedEquipment(EquipmentType.FTR_MiniLeap))
                {

                    PlayAnimation("Spell1AttackStart", "Spell1AttackStart", false);

                    // The radius grows with the leap radius skill. A skill amount of 0.5 gives
                    // 1.5, and air-leap gear raises that to 4.5.
                    var radiusRatio = 1f + player.GetSkillAmount(SkillType.Fight_Leap_Radius);
                    var damageRatio = 1f;
                    var kbDistRatio = 1f;
                    var kbSpdRatio = 1f;

                    if (HasEquippedEquipment(EquipmentType.FTR_AirLeap))
                    {
                        radiusRatio *= 3f;
                        damageRatio *= 1.5f;
                        kbDistRatio *= 1f;
                        kbSpdRatio *= 0.65f;
                    }

                    ProjectileData data = new ProjectileData();
                    // The shockwave's height is divided by 2.65 so that it lies flat on the ground
                    // as an ellipse.
                    data.Scale = new Vector2(PlayerEV.FIGHTER_JUMPATTACK_RADIUS.X * radiusRatio, (PlayerEV.FIGHTER_JUMPATTACK_RADIUS.Y / 2.65f) * radiusRatio);
                    data.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
                    // The very long lifespan leaves removal to destroyOnAnimationEnd.
                    data.Lifespan = 9999.9f;
                    data.Damage = damage * damageRatio;
                    data.aggroRaise = aggroRaise;
                    data.stunStr = stunStr;
                    data.knockdownStr = knockdownStr;

                    if (HasEquippedEquipment(EquipmentType.FTR_AirLeap))
                    {
                        // Air-leap gear replaces the stun and knockdown strengths copied above
                        // with fixed values.
                        data.stunStr = 11;
                        data.knockdownStr = 9;
                    }

                    data.destroyOnAnimationEnd = true;
                    var proj = Game.ProjectileManager.FireProjectile(data, this);
                    proj.Layer = 0f;
                    proj.lockLayer = true;
                    proj.Flip = SpriteEffects.None;
                    // The shockwave is placed 5 units above the bottom of the character's bounds
                    // at its X position.
                    proj.Position = new Vector2(X, AbsBounds.Bottom - 5f);
                    proj.PlayAnimation(false, false);
                    proj.knockdownDistanceMod = -0.25f * kbDistRatio;
                    proj.knockdownSpeedMod = 0.2f * kbSpdRatio;

                    proj.CollisionID = 2;
                    proj.AnimationSpeed = 0.05f;
                    proj.canHitDowned = true;

                    proj.applyTransparency = true;

                    var arenaScreen = Game.ScreenManager.arenaScreen;
                    if ((arenaScreen != null) && (arenaScreen.currentGlobalZone != null) && (arenaScreen.currentGlobalZone.groundIsWater == true))
                    {
                        proj.Opacity = 0.5f;
                        proj.TextureColor = Color.SkyBlue;

                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_land_wet", this);
                        // On water a second projectile is fired with the same data and reshaped
                        // into a non-colliding ripple. It is scaled to the shockwave's width,
                        // flattened by the same 2.65, and tweened to double size over two seconds
                        // while fading out after a one-second delay.
                        var projWater = Game.ProjectileManager.FireProjectile(data, this);
                        projWater.ChangeSprite("Water_Ripple");
                        projWater.Layer = 0f;
                        projWater.lockLayer = true;
                        projWater.PlayAnimation(true, false);
                        projWater.Opacity = 0.5f;
                        projWater.TextureColor = Color.SkyBlue;
                        projWater.Scale = Vector2.One;
                        projWater.Scale = new Vector2(proj.AbsBounds.Width / projWater.AbsBounds.Width);
                        projWater.ScaleY /= 2.65f;

                        projWater.Position = shadowPosition;
                        projWater.applyTransparency = true;
                        projWater.Collidable = false;

                        Tweener.Tween.To(projWater, 2f, Tweener.Ease.Quad.EaseOut, "ScaleX", projWater.ScaleX * 2f, "ScaleY", projWater.ScaleY * 2f);
                        Tweener.Tween.To(projWater, 1f, Tweener.Tween.EaseNone, "delay", 1, "Opacity", 0);
                        Tweener.Tween.AddEndHandlerToLastTween(projWater, "StopAnimation");
                    }
                    else
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_land", this);
                    }

                    // A positive leap shred skill makes the shockwave apply ArmorShred for that
                    // many seconds.
                    var armorShredDuration = player.GetSkillAmount(SkillType.Fight_Leap_Shred);
                    if (armorShredDuration > 0f)
                    {
                        proj.givenStatusEffect = StatusEffect.ArmorShred;
                        proj.givenStatusEffectDuration = armorShredDuration;
                    }

                    var counterMod = 1f;
                    if (HasEquippedEquipment(EquipmentType.FTR_AirLeap))
                    {
                        counterMod *= 2.25f;
                    }

                    // The landing cooldown is 4.5 s, or 4.5 × 2.25 = 10.125 s with air-leap gear.
                    // Because only the mini leap skips this branch, it also replaces the 3.375 s a
                    // pull leap set at launch.
                    SetSpellACounter(4.5f * counterMod);
                }
                else //Mini Leap
                {
                    // The mini leap makes no shockwave. It only sets a short cooldown and plays a
                    // landing ripple and sound.
                    SetSpellACounter(0.9f);

                    var arenaScreen = Game.ScreenManager.arenaScreen;
                    if ((arenaScreen != null) && (arenaScreen.currentGlobalZone != null) && (arenaScreen.currentGlobalZone.groundIsWater == true))
                    {
                        RunWaterRippleEffect();
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Movement/sfx_char_gen_land_wet", this);
                    }
                    else
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Movement/sfx_char_gen_land", this);
                    }
                }

            }
        }

        /// <summary>
        /// Called each frame of a counter dash until counterAttackComplete is set. It adds this
        /// frame's travel to the distance counter and moves the character along Heading.
        /// </summary>
        public void UpdateCounterAttack(float elapsedSeconds)
        {
            //Move
            var slideTarget = Heading * CurrentSpeed * elapsedSeconds;
            var distance = Math.Abs(slideTarget.Length());

            m_counterAttackDistanceCounter += distance;

            // The dash range is capped at 175 units. Range gear triples it to 525 and risk gear
            // scales it by 0.65 to 113.75, and with both it is 341.25. At 500 units a second and
            // 0.016 s frames, each frame adds 8, so the base dash ends after about 22 frames.
            var max = 175f;

            if (HasEquippedEquipment(EquipmentType.FTR_RangeCounter))
            {
                max *= 3f;
            }

            if (HasEquippedEquipment(EquipmentType.FTR_RiskCounter))
            {
                max *= 0.65f;
            }

            // Once the cap is reached, speed is zeroed before the move below, so the finishing
            // frame adds no movement.
            if (m_counterAttackDistanceCounter >= max)
            {
                counterAttackComplete = true;
                CurrentSpeed = 0f;
            }

            Position += Heading * CurrentSpeed * elapsedSeconds;
        }

        public override GameObj Clone()
        {
            // A fresh fighter is built for the same player, and PopulateClone copies the current
            // object's state onto it.
            PlayerClassObj_Fighter clone = new PlayerClassObj_Fighter(Game, player);
            PopulateClone(clone);
            return clone;
        }

        public override void ActivateSpecialAbility()
        {
            // With the passive unlocked, every active player who is not killed gets six seconds of
            // PowerBoost, TechBoost and Haste, applied with this fighter as the source.
            if (player.GetSkillAmount(SkillType.Passive_Fight) > 0f)
            {
                //Primal Rage - All Allies gain Stat Buff
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    var p = Game.PlayerManager.activePlayerArray[i];
                    if (!(p.currentPlayerClass.IsKilled))
                    {
                        p.currentPlayerClass.ApplyStatusEffect(this, StatusEffect.PowerBoost, 6f, true);
                        p.currentPlayerClass.ApplyStatusEffect(this, StatusEffect.TechBoost, 6f, true);
                        p.currentPlayerClass.ApplyStatusEffect(this, StatusEffect.Haste, 6f, true);
                    }
                }
            }
        }

        public override void ResetStates(bool resetDeathState)
        {
            // The fighter-only timers and flags are cleared before the base reset runs. Clearing
            // isSpinAttacking through the property also invalidates the cached tec value.
            m_counterCDCounter = 0f;
            isJumpAttacking = false;
            isSpinAttacking = false;
            StopChargeSpinCount();

            base.ResetStates(resetDeathState);
        }

        public void ForceStopSpinEvent()
        {
            // Stops only the spin's sound; the spin state and isSpinAttacking are left unchanged.
            m_spinAttack.StopSpinSound();
        }
    }
}
