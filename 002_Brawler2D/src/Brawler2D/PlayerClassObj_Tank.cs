/*
 * Implements the tank player class: holding the Y action raises a shield that takes damage from
 * its own health pool, spell A starts a timed shield dash, spell B starts a shout, and many
 * equipment-dependent overrides of speed, scale, stats and shield size are re-read on every
 * access. HandleInput derives the shield state each frame and calls ChangeShieldStateOut/In when
 * it changes. Update and UpdateAbilityCDCounters count down the dash, glance, hit-delay and
 * shield-regeneration timers that the cast, collision and hit methods set. Incoming hits go
 * through HitShieldMaster, which settles the damage and health snapshot and passes them to
 * Net.Master.HitShield and HitShieldSlave. HitShieldSlave then either blocks through HitShield or
 * sends the hit down the normal character path. The sprites and frame sounds built in LoadContent
 * and the attack objects built in InitializeAttackLogic must exist before Update, Draw and the
 * cast methods use them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Steamworks;
using Tweener;
using Ease = Tweener.Ease;


namespace Brawler2D
{
    /// <summary>
    /// Most overrides below call HasEquippedEquipment on every read, so changing equipment changes
    /// speed, scale, stats and shield size with no refresh call. Only the stored shield health is
    /// refilled explicitly, in Initialize, RefreshAllStats and ResetStates.
    /// </summary>
    public class PlayerClassObj_Tank : PlayerClassObj
    {
        /// <summary>
        /// Raw raised-shield flag; shieldIsOut reports false while the shield is broken, whatever
        /// this holds.
        /// </summary>
        private bool m_isShieldOut;
        /// <summary>
        /// Set by HitShield when a hit exceeds the remaining shield health, or by YBrokenShield;
        /// cleared when m_shieldBrokenRegenDelayCounter runs out or when ResetStates resets the
        /// death state.
        /// </summary>
        private bool m_shieldIsBroken;
        private bool m_isRunning;

        /// <summary>
        /// Created in InitializeAttackLogic and made the current attack by both spell A paths, so
        /// spell A must not run before attack logic is initialised.
        /// </summary>
        private TankShieldRun m_tankShieldRun;
        private TankShoutAttack m_tankShout;

        /// <summary>
        /// Combo list used in place of the base list while TNK_SpinAttack is equipped: every base
        /// attack except the last, followed by a TankSpinAttack, so both lists have the same
        /// length.
        /// </summary>
        private List<BaseAttack> m_spinAttackList;

        /// <summary>
        /// Stays null until the first RunDashEffect; Update reads its TextureColor only while
        /// running, and setting isRunning to true always assigns it first.
        /// </summary>
        private BrawlerSpriteObj m_shieldWave;
        private float m_shieldCurrentHealth;
        /// <summary>
        /// Delay before an intact, lowered shield starts regenerating; in this class only
        /// YNonBrokenShield sets it (to 3 seconds), and it counts down only while the regeneration
        /// conditions in UpdateAbilityCDCounters hold.
        /// </summary>
        private float m_shieldHPRegenDelayCounter;
        /// <summary>
        /// Countdown from 16.5 seconds after a break; when it reaches zero the shield is repaired
        /// and refilled.
        /// </summary>
        private float m_shieldBrokenRegenDelayCounter;
        /// <summary>
        /// Set to 0.75 seconds after a shielded hit in HitShieldSlave and counted down in Update.
        /// </summary>
        public float m_shieldHitDelayCounter;

        /// <summary>
        /// Grace period set at dash start (0.1 s, or 6 s with TNK_UnstopDash); while it is
        /// positive, neither collisions nor ForceRunCancel end the dash. It counts down only while
        /// running.
        /// </summary>
        private float m_shieldRunCancelCounter;
        /// <summary>
        /// Seconds of dash left; refilled each time isRunning is set to true and counted down in
        /// Update.
        /// </summary>
        private float m_runCounter;

        /// <summary>
        /// Glance window of 0.2 s opened by YNonBrokenShield; Update clears it whenever the shield
        /// is not out, so it only lasts while the shield stays raised.
        /// </summary>
        public float m_glanceTimer;

        private FrameSound m_heavyAttackDownFrameSound;

        /// <summary>
        /// Set to 1.5 s at dash start; once it reaches zero during an active dash,
        /// IntelligenceGlobalMods adds the dash charge skill and Update turns the dash wave red.
        /// </summary>
        private float m_dashChargeCounter;

        private BrawlerSpriteObj m_shieldBreakSprite;

        public int shoutRegenCount { get; set; }
        /// <summary>
        /// Sequence built in InitializeLogic and run by RunDeathAnimation when fakeDead is set.
        /// </summary>
        private LogicSet m_survivedLS;
        /// <summary>
        /// Persistent shield overlay drawn by Draw while the shield is out and TNK_BasicShield is
        /// not equipped; UpdateShield swaps its sprite, offset and scale for the equipped shield.
        /// </summary>
        private BrawlerSpriteObj m_titanShieldEffect;

        /// <summary>
        /// Kept so Dispose can stop these sound instances.
        /// </summary>
        private FMOD.Studio.EventInstance m_shieldBlockSFX;
        private FMOD.Studio.EventInstance m_shieldUpSFX;
        private FMOD.Studio.EventInstance m_shieldDownSFX;

        /// <summary>
        /// Shield state from the previous HandleInput pass; comparing it with the new state is how
        /// shield-up and shield-down transitions are detected.
        /// </summary>
        public bool previousShieldState;

        public EnemyObj lastEnemyDashedThrough { get; set; }

        /// <summary>
        /// The getter reports false while the setter still stores the value in the base;
        /// IntelligenceGlobalMods below changes with the current attack and m_dashChargeCounter, so
        /// a cached intelligence value could fall behind.
        /// </summary>
        public override bool useCachedTec
        {
            get
            {
                return false;
            }

            set
            {
                base.useCachedTec = value;
            }
        }

        /// <summary>
        /// While dashing, the tank can hit airborne targets whatever the base flag says.
        /// </summary>
        public override bool canHitAir
        {
            get
            {
                if (isRunning == true)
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
        /// The spiked shield raises knockdown strength only while the shield is actually out, and a
        /// broken shield counts as not out.
        /// </summary>
        public override int knockdownStr
        {
            get
            {
                if ((HasEquippedEquipment(EquipmentType.TNK_SpikeShield) == true) && (shieldIsOut == true))
                {
                    return 3;
                }

                return base.knockdownStr;
            }
        }

        public override int stunStr
        {
            get
            {
                if ((HasEquippedEquipment(EquipmentType.TNK_SpikeShield) == true) && (shieldIsOut == true))
                {
                    return 7;
                }

                return base.stunStr;
            }
        }

        /// <summary>
        /// Instrument play is checked first and wins; after that, a raised titan shield pins
        /// movement to 0, so the tank cannot move while holding it.
        /// </summary>
        public override float CurrentSpeed
        {
            get
            {
                if (playingInstrument == true)
                {
                    return PlayerEV.PLAYER_INSTRUMENT_MOVE_SPEED;
                }

                if ((HasEquippedEquipment(EquipmentType.TNK_TitanShield) == true) && (shieldIsOut == true))
                {
                    return 0;
                }

                return base.CurrentSpeed;
            }

            set
            {
                base.CurrentSpeed = value;
            }
        }

        /// <summary>
        /// Remaining broken-shield delay, counting down from 16.5; it is zero or below when the
        /// shield is not broken.
        /// </summary>
        public float shieldRegenCounter
        {
            get
            {
                return m_shieldBrokenRegenDelayCounter;
            }
        }

        public override float AnimationSpeed
        {
            get
            {
                if (playingInstrument == true)
                {
                    return PlayerEV.TANK_INSTRUMENT_ANIM_SPEED;
                }
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return 0.06666667f;
                }
                return base.AnimationSpeed;
            }
            set
            {
                base.AnimationSpeed = value;
            }
        }

        /// <summary>
        /// With TNK_UnstopAttack, Scale, ScaleX and ScaleY all report 3, so any reader gets the
        /// same size; the setters still store values in the base for when the equipment is removed.
        /// </summary>
        public override Vector2 Scale
        {
            get
            {
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return new Vector2(3, 3);
                }
                return base.Scale;
            }
            set
            {
                base.Scale = value;
            }
        }

        public override float ScaleX
        {
            get
            {
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return 3;
                }
                return base.ScaleX;
            }
            set
            {
                base.ScaleX = value;
            }
        }

        public override float ScaleY
        {
            get
            {
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return 3;
                }
                return base.ScaleY;
            }
            set
            {
                base.ScaleY = value;
            }
        }

        /// <summary>
        /// The shadow overrides scale the base value by Scale / 2 under TNK_UnstopAttack; with
        /// Scale 3, a base shadow width of 40 becomes 40 × 3 / 2 = 60.
        /// </summary>
        public override float shadowWidth
        {
            get
            {
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return base.shadowWidth * Scale.X / 2;
                }
                return base.shadowWidth;
            }
            set
            {
                base.shadowWidth = value;
            }
        }

        public override Vector2 shadowOffset
        {
            get
            {
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return base.shadowOffset * Scale / 2;
                }
                return base.shadowOffset;
            }
            set
            {
                base.shadowOffset = value;
            }
        }

        public override float shadowXOffset
        {
            get
            {
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return base.shadowXOffset * Scale.X / 2;
                }
                return base.shadowXOffset;
            }
            set
            {
                base.shadowXOffset = value;
            }
        }

        public override float shadowYOffset
        {
            get
            {
                if ((player != null) && (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true))
                {
                    return base.shadowYOffset * Scale.Y / 2;
                }
                return base.shadowYOffset;
            }
            set
            {
                base.shadowYOffset = value;
            }
        }

        /// <summary>
        /// Swaps in m_spinAttackList while TNK_SpinAttack is equipped, so combo indices and the
        /// first attack both come from whichever list is active.
        /// </summary>
        protected override List<BaseAttack> attackList
        {
            get
            {
                if (HasEquippedEquipment(EquipmentType.TNK_SpinAttack) == true)
                {
                    return m_spinAttackList;
                }
                return base.attackList;
            }
        }

        /// <summary>
        /// The setter wraps to 0 once the value reaches the active list's count; with 4 attacks,
        /// setting 4 starts the combo again at 0.
        /// </summary>
        public override byte NextComboAttackNum
        {
            get
            {
                return base.NextComboAttackNum;
            }
            set
            {
                int totalAttacks = attackList.Count;
                if (value >= totalAttacks)
                {
                    value = 0;
                }
                base.NextComboAttackNum = value;
            }
        }

        /// <summary>
        /// Multiplies together one dash factor and one shout factor on top of the base modifier.
        /// Example: during an active TankShieldRun with TNK_BigDash, the charge counter expired and
        /// Tank_Dash_Charge at 0.5, the result is base × 1.5 × 2. TNK_LargeShout is checked after
        /// TNK_FreezeShout, so with both equipped the shout factor is 0.5, not 0.35.
        /// </summary>
        public override float IntelligenceGlobalMods
        {
            get
            {
                float DashChargeMod = 1;
                float heavyAttackMod = 1;
                if (currentAttack is TankShieldRun)
                {
                    if (HasEquippedEquipment(EquipmentType.TNK_UnstopDash) == true)
                    {
                        heavyAttackMod = 1;
                    }
                    if (HasEquippedEquipment(EquipmentType.TNK_BigDash) == true)
                    {
                        heavyAttackMod = 2;
                    }
                    // The charge bonus applies only while the dash attack is active and the 1.5 s
                    // charge delay set in ANoRunning has run out.
                    if (currentAttack.isActive == true && m_dashChargeCounter <= 0 )
                    {
                        DashChargeMod += player.GetSkillAmount(SkillType.Tank_Dash_Charge);
                    }
                }
                

                float shoutMod = 1;
                if (currentAttack is TankShoutAttack)
                {
                    if (HasEquippedEquipment(EquipmentType.TNK_InvulnShout) == true)
                    {
                        shoutMod = 1;
                    }

                    if (HasEquippedEquipment(EquipmentType.TNK_FreezeShout) == true)
                    {
                        shoutMod = 0.35f;
                    }
                    
                    if (HasEquippedEquipment(EquipmentType.TNK_LargeShout) == true)
                    {
                        shoutMod = 0.5f;
                    }
                }

                return base.IntelligenceGlobalMods * DashChargeMod * heavyAttackMod * shoutMod;
            }
        }

        /// <summary>
        /// The skill amount is truncated to an int before being added, so 2.9 adds 2.
        /// </summary>
        public override float IntelligenceFlatMods
        {
            get
            {
                int extraTec = (int)player.GetSkillAmount(SkillType.TEC_Tank);
                return base.IntelligenceFlatMods + extraTec;
            }
        }

        /// <summary>
        /// Every full quarter of lost health multiplies the strength skill. Example: max 100,
        /// current 60 gives 0.4 lost, 0.4 / 0.25 = 1.6, which rounds to 2; with skill 0.1 the
        /// factor is 1 + 0.2 = 1.2. Ties round to even, so 12.5% lost gives 0.5, which rounds to 0.
        /// </summary>
        public override float StrengthGlobalMods
        {
            get
            {
                float extraStr = player.GetSkillAmount(SkillType.Tank_Shield_HPStrength);

                float hpLost = MaxHealth - CurrentHealth;
                float percentageHpLost = hpLost / MaxHealth;
                float bigGain = percentageHpLost / 0.25f;
                bigGain = (float)Math.Round(bigGain, MidpointRounding.ToEven);
                extraStr *= bigGain;

                // Adds 1 so that with no skill or no health lost the multiplier is 1, not 0.
                extraStr++;

                float extraWindStr = 1;
                if (HasEquippedEquipment(EquipmentType.TNK_WindAttack) == true)
                {
                    extraWindStr =1;
                }

                return base.StrengthGlobalMods * extraStr * extraWindStr;
            }
        }

        public override float StrengthFlatMods
        {
            get
            {
                // Truncated to an int like the intelligence flat bonus.
                int extraStr = (int)player.GetSkillAmount(SkillType.ATK_Tank);
                return base.StrengthFlatMods + extraStr;
            }
        }

        /// <summary>
        /// Strength depends on the health ratio (StrengthGlobalMods), so any real change of health
        /// clears useCachedStr and forces strength to be recalculated.
        /// </summary>
        public override float CurrentHealth
        {
            get
            {
                return base.CurrentHealth;
            }
            set
            {
                if (value != base.CurrentHealth)
                {
                    useCachedStr = false;
                }
                base.CurrentHealth = value;
            }
        }

       

        /// <summary>
        /// TNK_UnstopAttack multiplies outgoing damage by 1.25; 40 base damage becomes 50.
        /// </summary>
        public override float damage
        {
            get
            {
                float unstopMult = 1f;
                if(HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true)
                {
                    unstopMult = 1.25f;
                }

                return base.damage * unstopMult;
            }
        }

        public override float MaxHealthFlatMods
        {
            get
            {
                float extraHP = player.GetSkillAmount(SkillType.HP_Tank);
                return base.MaxHealthFlatMods + extraHP;
            }
        }

        /// <summary>
        /// TNK_WindAttack subtracts 0.25 from the additive max-health modifier, alongside whatever
        /// the base adds.
        /// </summary>
        public override float MaxHealthAddMods
        {
            get
            {
                float wAtkMult = 0f;
                if(HasEquippedEquipment(EquipmentType.TNK_WindAttack) == true)
                {
                    wAtkMult = -0.25f;
                }

                return base.MaxHealthAddMods + wAtkMult;
            }
        }

        /// <summary>
        /// A plain flag; setting it does not touch the regeneration counters. HitShield sets
        /// m_shieldBrokenRegenDelayCounter on its own after breaking the shield.
        /// </summary>
        public bool shieldIsBroken
        {
            get
            {
                return m_shieldIsBroken;
            }
            set
            {

                m_shieldIsBroken = value;
            }
        }


        /// <summary>
        /// Built from raw m_intelligence plus flat and additive mods, not from the global
        /// multipliers, so dash and shout factors never resize the shield. Example: intelligence
        /// 20, flat 5, add 0.2 gives 25 × 1.2 × 4 = 120, or 480 with TNK_TowerShield. The checks
        /// run in order and the last match wins, so TNK_TitanShield (×1.25) overrides the others.
        /// </summary>
        public float shieldMaxHealth
        {
            get
            {
                float shieldMod = 1;
                if(HasEquippedEquipment(EquipmentType.TNK_TowerShield) == true)
                {
                    shieldMod = 4;
                }

                if (HasEquippedEquipment(EquipmentType.TNK_SpikeShield) == true)
                {
                    shieldMod = 0.75f;
                }

                if (HasEquippedEquipment(EquipmentType.TNK_TitanShield) == true)
                {
                    shieldMod = 1.25f;
                }

                return (m_intelligence + IntelligenceFlatMods) * (1 + IntelligenceAddMods) * 4f * shieldMod;
            }
        }

        /// <summary>
        /// The getter also clamps and writes back the stored value, so a drop in shieldMaxHealth
        /// takes effect on the next read; for example, a stored 480 becomes 120 once the tower
        /// shield is removed.
        /// </summary>
        public float shieldCurrentHealth
        {
            get
            {
                if (m_shieldCurrentHealth > shieldMaxHealth)
                {
                    m_shieldCurrentHealth = shieldMaxHealth;
                }

                if (m_shieldCurrentHealth < 0)
                {
                    m_shieldCurrentHealth = 0;
                }

                return m_shieldCurrentHealth;
            }
            // HitShield assigns health minus damage, which can be negative; this clamp turns that
            // into 0.
            set
            {

                m_shieldCurrentHealth = value;

                if (m_shieldCurrentHealth > shieldMaxHealth)
                {
                    m_shieldCurrentHealth = shieldMaxHealth;
                }


                if (m_shieldCurrentHealth < 0)
                {
                    m_shieldCurrentHealth = 0;
                }
                
            }
        }

        /// <summary>
        /// Every assignment of true restarts the dash timer and the dash wave, even mid-dash; that
        /// is how ARunning extends a dash. The length is 2.5 × (1 + duration skill) × 0.75 with
        /// TNK_UnstopDash; for example, skill 0.2 with UnstopDash gives 2.25 s. Assigning false
        /// calls StopDashEffect, which tolerates a missing wave.
        /// </summary>
        public bool isRunning
        {
            get
            {
                return m_isRunning;
            }
            set
            {
                m_isRunning = value;

                if (value == true)
                {
                    float tanDashMod = player.GetSkillAmount(SkillType.Tank_Dash_Duration);

                    float unstopDashMod = 1;
                    if (HasEquippedEquipment(EquipmentType.TNK_UnstopDash) == true)
                    {
                        unstopDashMod = 0.75f;
                    }

                    m_runCounter = 2.5f * (1 + tanDashMod) * unstopDashMod;
                    RunDashEffect();
                }
                else
                {
                    StopDashEffect();
                }
            }
        }

        /// <summary>
        /// A raised shield is checked first, so shielding beats dashing at 0.3 × base speed. The
        /// dash speed is a fixed 450 that ignores base.Speed; TNK_TeleDash scales it by 1.5 and
        /// TNK_UnstopDash by 0.75, so with both it is 450 × 1.5 × 0.75 = 506.25.
        /// </summary>
        public override float Speed
        {
            get
            {
                if (shieldIsOut == true)
                {
                    return base.Speed * 0.3f;
                }
                if (isRunning == true)
                {

                    float teleDashMod = 1;
                    if (HasEquippedEquipment(EquipmentType.TNK_TeleDash) == true)
                    {
                        teleDashMod *= 1.5f;
                    }

                    float unstopDashMod = 1;
                    if (HasEquippedEquipment(EquipmentType.TNK_UnstopDash) == true)
                    {
                        unstopDashMod *= 0.75f;
                    }

                    return 450f * teleDashMod * unstopDashMod;
                }

                return base.Speed;
            }
            set
            {
                base.Speed = value;
            }
        }

        /// <summary>
        /// The setter only writes the raw flag; the getter hides it while the shield is broken.
        /// </summary>
        public bool shieldIsOut
        {
            get
            {
                if (shieldIsBroken == true)
                {
                    return false;
                }

                return m_isShieldOut;
            }
            set
            {
                m_isShieldOut = value;
            }
        }

        /// <summary>
        /// m_spinAttackList is created here because InitializeAttackLogic clears it before
        /// refilling it.
        /// </summary>
        public PlayerClassObj_Tank(GameController game, PlayerObj player) : base(game, player, "PlayerTank_Character")
        {
            Name = "Player_Tank";
            m_objType = 4;
            m_classType = ClassType.Tank;

            m_spinAttackList = new List<BaseAttack>();
        }

        /// <summary>
        /// An iterator: none of this runs until the caller enumerates it. It builds the frame
        /// sounds and overlay sprites, then yields one null for each step of the base loader.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_walkFrameSound = new FrameSound(this, new int[] { 16, 20 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_waterFrameSound = new FrameSound(this, new int[] { 16, 20 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet", false);
            m_waterFrameFunction = new FrameFunction(this, new int[] { 16, 20, 37, 124, 127 }, this, "RunWaterRippleEffect");

            m_heavyAttackDownFrameSound = new FrameSound(this, 99, "event:/SFX/Characters/Tank/Shield/Attacks/sfx_char_tank_x_attack_3_down", false);

            m_instrument1Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_a";
            m_instrument2Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_b";
            m_instrument3Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_csharp";
            m_instrument4Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_d";
            m_instrument5Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_e";
            m_instrument6Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_fsharp";
            m_instrument7Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_fsharphigh";
            m_instrument8Name = "event:/Music/interactive instruments/mus_interactiveinstrument_voice/mus_interactiveinstrument_voice_gsharp";

            m_shieldBreakSprite = new BrawlerSpriteObj("SFX_ArmorShred_Sprite");
            m_shieldBreakSprite.Visible = false;
            m_shieldBreakSprite.Scale = new Vector2(2, 2);
            m_shieldBreakSprite.isPixelSprite = true;
            // Break sprite follows the tank at a fixed offset and stays hidden until
            // RunShieldBreakAnimation shows it.
            m_shieldBreakSprite.target = this;
            m_shieldBreakSprite.targetOffset = new Vector2(-30, -25);
            m_shieldBreakSprite.AnimationSpeed = 0.033333335f;

            m_titanShieldEffect = new BrawlerSpriteObj("PlayerTank_GiantShield");
            m_titanShieldEffect.isPixelSprite = true;
            m_titanShieldEffect.target = this;
            m_titanShieldEffect.Scale = new Vector2(2, 2);
            m_titanShieldEffect.AnimationSpeed = 0.1f;
            m_titanShieldEffect.Opacity = 0.5f;
            m_titanShieldEffect.PlayAnimation(true);
            m_titanShieldEffect.matchTargetFlip = true;
            m_titanShieldEffect.matchOffsetFlip = true;
            m_titanShieldEffect.targetOffset = new Vector2(30, -20);

            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// classColour is set before base.Initialize, and the shield is filled only after that
        /// call, so shieldMaxHealth is read from the state base.Initialize leaves behind.
        /// </summary>
        public override void Initialize()
        {
            classColour = PlayerEV.TANK_COLOUR;
            base.Initialize();
            shieldCurrentHealth = shieldMaxHealth;

            shadowYOffset = 28f;
        }

        /// <summary>
        /// Survival sequence: mark fakeDead, play the knockout-end animation in parallel, blink,
        /// wait 0.5 s, then call RunSurvivedAnimation by name. It runs in place of the death
        /// animation when a survival roll succeeded.
        /// </summary>
        protected override void InitializeLogic()
        {
            this.m_survivedLS = new LogicSet(base.GetType().ToString() + ":m_survivedLS");
            LogicSet.Begin(this.m_survivedLS);
            LogicSet.Add(new ChangePropertyAction(this, "fakeDead", true), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "KODownEnd", "KODownEnd", false, false, false), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "Blink", new object[]
            {
                    0.2f,
                    1f,
                    0.05f
            }), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunSurvivedAnimation"), SequenceType.Serial);
            LogicSet.End();
            base.InitializeLogic();
        }

        /// <summary>
        /// Rebuilds both combo lists from ClassData.attackStringList. The combo index picks the
        /// swing sound: indices 0 and 1 use attack_1, 2 uses attack_2, 3 uses attack_3_up, and any
        /// later index keeps the attack_1 default.
        /// </summary>
        protected override void InitializeAttackLogic()
        {
            m_attackList.Clear();
            m_spinAttackList.Clear();

            int count = 0;
            foreach (string str in ClassData.attackStringList)
            {
                TankBaseAttack attack;
                string attackSFX = "event:/SFX/Characters/Tank/Shield/Attacks/sfx_char_tank_x_attack_1";
                switch (count)
                {
                    case 0:
                    case 1:
                        attackSFX = "event:/SFX/Characters/Tank/Shield/Attacks/sfx_char_tank_x_attack_1";
                        break;
                    case 2:
                        attackSFX = "event:/SFX/Characters/Tank/Shield/Attacks/sfx_char_tank_x_attack_2";
                        break;
                    case 3:
                        attackSFX = "event:/SFX/Characters/Tank/Shield/Attacks/sfx_char_tank_x_attack_3_up";
                        break;
                }

                attack = new TankBaseAttack(this, str, attackSFX);
                attack.InitializeLogic();
                m_attackList.Add(attack);

                // count is incremented before the test, so every attack except the last goes into
                // the spin list. With 4 strings, indices 0 to 2 are shared and the spin attack
                // takes the place of index 3.
                count++;

                if (count < ClassData.attackStringList.Count)
                {
                    m_spinAttackList.Add(attack);
                }
            }

            TankSpinAttack spinAttack = new TankSpinAttack(this);
            spinAttack.InitializeLogic();
            m_spinAttackList.Add(spinAttack);

            // Read through the attackList property, so the active list's first entry is used; for
            // lists longer than one, both lists share that object.
            currentAttack = attackList[0];

            m_tankShieldRun = new TankShieldRun(this, "Tank_Run", PlayerAction.SpellA);
            m_tankShieldRun.InitializeLogic();

            m_tankShout = new TankShoutAttack(this, "Tank_Shout");
            m_tankShout.InitializeLogic();
        }

        /// <summary>
        /// Needs Tank_Skill_X unless all skills are unlocked; while the shield is raised, the basic
        /// attack is ignored.
        /// </summary>
        public override void Attack()
        {
            if (player.GetSkillAmount(SkillType.Tank_Skill_X) < 1 && GlobalEV.UNLOCK_ALL_SKILLS == false)
            {
                return;
            }

            if (this.shieldIsOut == false)
            {
                base.Attack();
            }
        }

        public override void CastSpecialR()
        {

        }

        /// <summary>
        /// Needs Tank_Skill_Y unless unlocked. Pressing Y while the shield is broken only gives
        /// broken-shield feedback; otherwise it opens a glance window.
        /// </summary>
        public override void CastSpellY()
        {
           
            if (player.GetSkillAmount(SkillType.Tank_Skill_Y) < 1 && GlobalEV.UNLOCK_ALL_SKILLS == false)
            {
                return;
            }

            if (shieldIsBroken == true)
            {
                YBrokenShield();
            }
            else
            {
                YNonBrokenShield();
            }
        }

        /// <summary>
        /// Net.Master.Cast receives the action first, then the local effects run. It opens the 0.2
        /// s glance window, resets the combo so the next attack starts at index 0, stops running
        /// actions, and delays shield regeneration by 3 s.
        /// </summary>
        public void YNonBrokenShield()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.YNonBrokenShield);

            this.shieldIsBroken = false;
            m_glanceTimer = 0.2f;

            this.continueCombo = false;
            this.NextComboAttackNum = 0;
            this.StopAllActions();

            m_shieldHPRegenDelayCounter = 3;
        }

        /// <summary>
        /// Keeps the shield broken and plays the cooldown sound, steel-blue flash, HUD break
        /// animation and break text as feedback.
        /// </summary>
        public void YBrokenShield()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.YBrokenShield);

            this.shieldIsBroken = true;

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", this, false, false);

            this.ChangeColour(Color.LightSteelBlue, 0.5f, 0.1f);
            m_smallHUD.RunTankShieldBreakAnimation();

            this.DrawFadeUpTextFast("LOC_ID_STATUS_TEXTS_SHIELD_BREAK", Color.LightSteelBlue);
        }

        /// <summary>
        /// Needs Tank_Skill_A unless unlocked. The cooldown check is skipped while running, so
        /// pressing A mid-dash goes to ARunning even during cooldown. Nothing happens while the
        /// shield is raised.
        /// </summary>
        public override void CastSpellA()
        {

            if (player.GetSkillAmount(SkillType.Tank_Skill_A) < 1 && GlobalEV.UNLOCK_ALL_SKILLS == false)
            {
                return;
            }

            if (spellACDCounter > 0 && isRunning == false)
            {
                RunCDAnimation(true);
            }
            else
            {
                if (shieldIsOut == false)
                {
                    if (isRunning == true)
                    {
                        ARunning();
                    }
                    else
                    {
                        ANoRunning();
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the dash mid-run: setting isRunning refills m_runCounter and replaces the dash
        /// wave, and the run attack is executed again inside a NetScope&lt;Forced&gt; block. No
        /// cooldown is set on this path.
        /// </summary>
        public void ARunning()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.ARunning);

            StopAllActions();
            isRunning = true;

            m_currentAttack = m_tankShieldRun;
            using (new NetScope<Forced>())
            {
                m_currentAttack.Execute();
            }

        }

        /// <summary>
        /// Only the first matching equipment in the if/else chain changes the cooldown:
        /// TNK_TeleDash gives 7.25 × 1.25 = 9.0625 s, TNK_UnstopDash 10.875 s, TNK_BigDash 3.625 s,
        /// and none 7.25 s.
        /// </summary>
        public void ANoRunning()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.ANoRunning);


            float totalMult = 1.0f;

            if (HasEquippedEquipment(EquipmentType.TNK_TeleDash) == true)
            {
                totalMult *= 1.25f;
            }
            else if (HasEquippedEquipment(EquipmentType.TNK_UnstopDash) == true)
            {
                totalMult *= 1.5f;
            }
            else if (HasEquippedEquipment(EquipmentType.TNK_BigDash) == true)
            {
                totalMult *= 0.5f;
            }
            float cooldownTime = 7.25f * totalMult;

            this.SetSpellACounter(cooldownTime);
            StopAllActions();

            m_currentAttack = m_tankShieldRun;
            m_currentAttack.Execute();

            // The cancel guard stops the first collisions from ending the dash. With
            // TNK_UnstopDash the 6 s guard outlasts a 1.875 s dash when there is no duration
            // skill, so only the timer or a stun or knockdown hit ends it.
            m_shieldRunCancelCounter = 0.1f;

            if (HasEquippedEquipment(EquipmentType.TNK_UnstopDash) == true)
            {
                m_shieldRunCancelCounter = 6f;
            }
            // The charge bonus in IntelligenceGlobalMods and the red wave in Update both wait for
            // this 1.5 s to run out.
            m_dashChargeCounter = 1.5f;
        }


        /// <summary>
        /// Needs Tank_Skill_B unless unlocked. The shout is refused while the shield is raised. No
        /// cooldown is set on this path; StartSpellBCounter computes it.
        /// </summary>
        public override void CastSpellB()
        {
            if (player.GetSkillAmount(SkillType.Tank_Skill_B) < 1 && GlobalEV.UNLOCK_ALL_SKILLS == false)
            {
                return;
            }

            if (spellBCDCounter > 0)
            {
                RunCDAnimation(false);
            }
            else
            {
                if (this.shieldIsOut == false)
                {
                    BNoShieldOut();
                }

            }
        }

        /// <summary>
        /// Lowers the raw shield flag, stops current actions and executes the shout inside a
        /// NetScope&lt;Forced&gt; block.
        /// </summary>
        public void BNoShieldOut()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.BNoShieldOut);

            shieldIsOut = false;

            StopAllActions();
            m_currentAttack = m_tankShout;

            using(new NetScope<Forced>())
            {
                m_currentAttack.Execute();
            }
        }

        /// <summary>
        /// Shout equipment multiplies the 11 s base cooldown: TNK_FreezeShout alone gives 19.25 s,
        /// and with all three pieces it is 11 × 1.75 × 1.4 × 1.4 = 37.73 s.
        /// </summary>
        public void StartSpellBCounter()
        {
            float baseCD = 11;
            if (HasEquippedEquipment(EquipmentType.TNK_FreezeShout) == true)
            {
                baseCD *= 1.75f;
            }
            if (HasEquippedEquipment(EquipmentType.TNK_InvulnShout) == true)
            {
                baseCD *= 1.40f;
            }
            if (HasEquippedEquipment(EquipmentType.TNK_LargeShout) == true)
            {
                baseCD *= 1.40f;
            }
            SetSpellBCounter(baseCD);
        }

        /// <summary>
        /// Only runs for the local player; other instances change shield state through the
        /// ChangeShieldState methods.
        /// </summary>
        public override void HandleInput()
        {
            if (player.IsLocal() == false)
            {
                return;
            }

            base.HandleInput();

            // While airborne, stopped, dizzy, stunned or knocked down, the shield state from the
            // last pass is left as it is.
            if (inAir == true || hasStatusEffect(StatusEffect.Stop) == true || hasStatusEffect(StatusEffect.Dizzy) == true || State == CharacterState.Stunned || State == CharacterState.KnockedDown)
            {
                return;
            }

            if(playingInstrument == false)
            {
                // The shield is a held action: each pass clears it and raises it again only while
                // Y is pressed, the shield is intact, the button is enabled, no context object is
                // active, and the Y skill is owned or unlocked.
                previousShieldState = shieldIsOut;
                this.shieldIsOut = false;

                if (this.shieldIsBroken == false && this.player.inputMap.Pressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_USE) == true && this.buttonYDisabled == false && this.player.contextObjActive == false)
                {
                    if (player.GetSkillLevel(SkillType.Tank_Skill_Y) >= 1 || GlobalEV.UNLOCK_ALL_SKILLS == true)
                    {
                        this.shieldIsOut = true;

                        // Raising the shield drops any queued attack, so releasing the shield does
                        // not fire a stale combo swing.
                        this.m_nextAttackQueued = false;
                    }
                }

                // Transition methods run once per change, so the overlay fade and up/down sounds
                // do not repeat while the button is held.
                if (previousShieldState != shieldIsOut)
                {
                    if (shieldIsOut == true)
                    {
                        ChangeShieldStateOut();
                    }
                    else
                    {
                        ChangeShieldStateIn();
                    }
                    previousShieldState = shieldIsOut;
                }

                switch (State)
                {
                    case CharacterState.Attacking:
                        if (m_currentAttack == m_tankShieldRun)
                        {
                            if (isRunning == true)
                            {
                                // During a dash, releasing the stick keeps the previous heading.
                                // With no previous heading either, the tank faces by its sprite:
                                // +1 when Flip is None, otherwise -1.
                                Vector2 previousV = Heading;

                                HandleMovement();
                                UpdateFlipInput();

                                if (Heading == Vector2.Zero)
                                {
                                    Heading = previousV;

                                    if (previousV == Vector2.Zero)
                                    {
                                        HeadingX = -1;
                                        if (this.Flip == SpriteEffects.None)
                                        {
                                            HeadingX = 1;
                                        }
                                    }
                                }

                                // Reasserts the attacking state and the dash speed after
                                // HandleMovement and UpdateFlipInput, so the dash carries on
                                // whatever those calls left behind.
                                base.State = CharacterState.Attacking;
                                CurrentSpeed = Speed;
                            }
                        }
                        break;
                }
            }
            
        }

        /// <summary>
        /// UpdateShield runs before ShieldEffectIn so the fade-in copies the sprite, offset and
        /// scale just chosen. TNK_BasicShield has no overlay. Clearing m_previousAnimationState
        /// makes the next UpdateAnimations see a state change and play a shield animation.
        /// </summary>
        public void ChangeShieldStateOut()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.ChangeShieldStateOut);

            shieldIsOut = true;

            UpdateShield();
            if (HasEquippedEquipment(EquipmentType.TNK_BasicShield) == false)
            {
                ShieldEffectIn();
            }
           
            m_shieldUpSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_up", this, false, false);

            m_previousAnimationState = CharacterState.NULL;
        }

        /// <summary>
        /// Mirrors ChangeShieldStateOut: the overlay fades out unless the basic shield is equipped,
        /// the down sound plays, and the cleared animation state makes the normal animation get
        /// picked again.
        /// </summary>
        public void ChangeShieldStateIn()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.ChangeShieldStateIn);

            shieldIsOut = false;
            if (HasEquippedEquipment(EquipmentType.TNK_BasicShield) == false)
            {
                ShieldEffectOut();
            }
           
            m_shieldDownSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_down", this, false, false);
            m_previousAnimationState = CharacterState.NULL;
        }

        /// <summary>
        /// Spike and tower shields use a still, larger overlay. The tower shield's frame shows its
        /// remaining health: with 10 frames and 70% health, goFrame is 7 and frame 3 is shown; at
        /// full health frame 0 is shown. The titan shield loops its animation at scale 2.
        /// </summary>
        private void UpdateShield()
        {
            m_titanShieldEffect.ChangeSprite(GetShieldSprite());
            m_titanShieldEffect.StopAnimation();
            if (HasEquippedEquipment(EquipmentType.TNK_SpikeShield) == true
            || HasEquippedEquipment(EquipmentType.TNK_TowerShield) == true)
            {
                m_titanShieldEffect.targetOffset = new Vector2(30, -2);
                m_titanShieldEffect.Scale = new Vector2(3, 3);
                if(HasEquippedEquipment(EquipmentType.TNK_TowerShield) == true)
                {
                    int totalFrames = m_titanShieldEffect.TotalFrames;
                    float percentHP = shieldCurrentHealth / shieldMaxHealth;
                    int goFrame = (int)(percentHP * totalFrames);
                    m_titanShieldEffect.GoToFrame(totalFrames - goFrame);
                }
            }
            else if(HasEquippedEquipment(EquipmentType.TNK_TitanShield) == true)
            {
                m_titanShieldEffect.targetOffset = new Vector2(40, -20);
                m_titanShieldEffect.PlayAnimation(true);
                m_titanShieldEffect.Scale = new Vector2(2, 2);
            }
        }

        /// <summary>
        /// Hides the persistent overlay and spawns a layered copy one unit larger at opacity 0,
        /// which tweens over 0.25 s to the overlay's scale and 0.5 opacity and is destroyed when
        /// the tween ends. The overlay is shown again after the same 0.25 s. For example, an
        /// overlay at scale 3 gets a copy that shrinks from 4 to 3.
        /// </summary>
        private void ShieldEffectIn()
        {
            float targetScaleX = m_titanShieldEffect.ScaleX;

            m_titanShieldEffect.Visible = false;

            BrawlerSpriteObj layeredShieldSprite = Game.SpriteManager.GetLayeredSprite(GetShieldSprite());
            layeredShieldSprite.isPixelSprite = true;
            layeredShieldSprite.target = this;
            // Both axes use ScaleX, so the overlay is assumed to be scaled evenly.
            layeredShieldSprite.Scale = new Vector2(targetScaleX + 1, targetScaleX + 1);
            layeredShieldSprite.targetOffset = m_titanShieldEffect.targetOffset;
            layeredShieldSprite.Opacity = 0;
            layeredShieldSprite.matchOffsetFlip = true;
            layeredShieldSprite.matchTargetFlip = true;

            layeredShieldSprite.disableAutoKill = true;

            layeredShieldSprite.GoToFrame(m_titanShieldEffect.CurrentFrame);
            // The tower copy is not animated so it keeps the health frame copied from the overlay.
            if (HasEquippedEquipment(EquipmentType.TNK_TowerShield) == false)
            {
                layeredShieldSprite.PlayAnimation(true);
            }
            Tween.To(layeredShieldSprite, 0.25f, Ease.Quad.EaseOut, new object[]
            {
                "Opacity",
                0.5f,
                "ScaleX",
                targetScaleX,
                "ScaleY",
                targetScaleX
            });
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj",
                        new object[]
                        {
                            SpriteEnum.SpriteLayered,
                            layeredShieldSprite
                        });
            Tween.RunFunction(0.25f, this, "SetShieldVisibility", new object[] { true });
        }

        /// <summary>
        /// Called by name from Tween.RunFunction at the end of ShieldEffectIn.
        /// </summary>
        public void SetShieldVisibility(bool visible)
        {
            m_titanShieldEffect.Visible = visible;
        }

        /// <summary>
        /// Reverse of ShieldEffectIn: the copy starts at the overlay's scale and 0.5 opacity, then
        /// grows by one unit and fades to 0 before being destroyed. The overlay itself is left
        /// alone; Draw stops drawing it once the shield is no longer out.
        /// </summary>
        private void ShieldEffectOut()
        {
            float targetScaleX = m_titanShieldEffect.ScaleX;


            BrawlerSpriteObj layeredShieldSprite = Game.SpriteManager.GetLayeredSprite(GetShieldSprite());
            layeredShieldSprite.isPixelSprite = true;
            layeredShieldSprite.target = this;
            layeredShieldSprite.Scale = new Vector2(targetScaleX, targetScaleX);
            layeredShieldSprite.targetOffset = m_titanShieldEffect.targetOffset;
            layeredShieldSprite.Opacity = 0.5f;
            layeredShieldSprite.matchOffsetFlip = true;
            layeredShieldSprite.matchTargetFlip = true;

            layeredShieldSprite.disableAutoKill = true;

            layeredShieldSprite.GoToFrame(m_titanShieldEffect.CurrentFrame);
            if (HasEquippedEquipment(EquipmentType.TNK_TowerShield) == false)
            {
                layeredShieldSprite.PlayAnimation(true);
            }
            Tween.To(layeredShieldSprite, 0.25f, Ease.Quad.EaseOut, new object[]
            {
                "Opacity",
                0f,
                "ScaleX",
                targetScaleX + 1,
                "ScaleY",
                targetScaleX + 1
            });
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj",
                        new object[]
                        {
                            SpriteEnum.SpriteLayered,
                            layeredShieldSprite
                        });
           
        }


        /// <summary>
        /// Spike is checked before tower and tower before titan, so the first match wins, unlike
        /// shieldMaxHealth, where the last match wins.
        /// </summary>
        private string GetShieldSprite()
        {
            if (HasEquippedEquipment(EquipmentType.TNK_SpikeShield) == true)
            {
                return "Spike_Shield";
            }
            else if (HasEquippedEquipment(EquipmentType.TNK_TowerShield) == true)
            {
                return "Ice_Shield";
            }
            else if (HasEquippedEquipment(EquipmentType.TNK_TitanShield) == true)
            {
                return "PlayerTank_GiantShield";
            }

            return "";
        }

        /// <summary>
        /// TNK_WindAttack and TNK_UnstopAttack reapply their status effects every frame with a 0.15
        /// s duration, keeping them on for as long as the equipment is worn.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (HasEquippedEquipment(EquipmentType.TNK_WindAttack) == true)
            {
                ApplyStatusEffect(this, StatusEffect.Haste, 0.15f, false);
            }

            if (m_dashChargeCounter > 0)
            {
                m_dashChargeCounter -= elapsedSeconds;
            }

            // The glance window only counts while the shield stays raised; lowering it clears the
            // window.
            if (shieldIsOut == false)
            {
                m_glanceTimer = 0;
            }

            if (m_glanceTimer > 0)
            {
                m_glanceTimer -= elapsedSeconds;
            }

            if (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack) == true)
            {
                ApplyStatusEffect(this, StatusEffect.Unstoppable, 0.15f, false);
            }

            if (isRunning == true)
            {
                // Requires a dash charge skill level above 0 and the 1.5 s delay to be over. The
                // red-colour check makes the long-duration sound play once per dash wave, not
                // every frame.
                if (m_dashChargeCounter <= 0 && player.GetSkillLevel(SkillType.Tank_Dash_Charge) > 0
                    && m_shieldWave.TextureColor != Color.Red)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Dash/sfx_char_tank_a_dash_long_duration", this, true, false);
                    m_shieldWave.TextureColor = Color.Red;
                }
                m_runCounter -= elapsedSeconds;
                // The dash ends when the time runs out; assigning false also releases the dash
                // wave.
                if (m_runCounter <= 0)
                {
                    isRunning = false;
                }

                m_shieldRunCancelCounter -= elapsedSeconds;
            }

            if (m_shieldHitDelayCounter > 0)
            {
                m_shieldHitDelayCounter -= elapsedSeconds;
            }

            // This frame sound is updated here by hand; base.Update runs last, after all the tank
            // counters have been updated.
            m_heavyAttackDownFrameSound.Update(elapsedSeconds);

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// While the shield is out, a state change or a fresh Y press picks the running or standing
        /// shield animation from CurrentSpeed, records the state and returns without calling the
        /// base. With the titan shield, CurrentSpeed is 0, so the standing variant is the one
        /// played.
        /// </summary>
        protected override void UpdateAnimations(float elapsedSeconds)
        {
            bool allowCommonAnim = true;
            if (this.inAir == true || hasStatusEffect(StatusEffect.Stop) == true || hasStatusEffect(StatusEffect.Dizzy) == true || State == CharacterState.Stunned || State == CharacterState.KnockedDown)
            {
                allowCommonAnim = false;
            }

            if (playingInstrument == false)
            {
                bool statesChanged = (m_previousAnimationState != State) || ((player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_USE) == true && this.buttonYDisabled == false && allowCommonAnim == true));
                if (this.shieldIsOut == true)
                {
                    if (statesChanged == true)
                    {
                        GameController.soundManager.StopEvent(m_flavourSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                        if (this.CurrentSpeed > 0)
                        {
                            PlayAnimation("RunShieldStart", "RunShieldEnd", true, false);
                        }
                        else
                        {
                            PlayAnimation("StandShieldStart", "StandShieldEnd", true, false);
                        }

                        m_previousAnimationState = State;
                        return;
                    }
                }

                // Releasing Y clears the recorded animation state so the base picks the normal
                // animation on the same pass.
                if (this.player.inputMap.JustReleased(PlayerAction.SpellY) == true && this.shieldIsBroken == false && this.buttonYDisabled == false)
                {
                    if (allowCommonAnim == true)
                    {
                        m_previousAnimationState = CharacterState.NULL;
                    }
                }
                base.UpdateAnimations(elapsedSeconds);
            }
            else
            {
                base.UpdateAnimations(elapsedSeconds);
            }
        }

        
        
        /// <summary>
        /// A damaged, intact, lowered shield waits out its delay and then regains 10% of its
        /// maximum per second; a 120 maximum gives 12 per second. The single-player swapped-out
        /// class (this == player.GetOtherClass()) runs both the delay and the regeneration at half
        /// speed, so that maximum gives 6 per second. Neither branch runs with TNK_TowerShield.
        /// </summary>
        public override void UpdateAbilityCDCounters(float elapsedSeconds)
        {
 

            if(shieldCurrentHealth < shieldMaxHealth && shieldIsOut == false && this.shieldIsBroken == false && HasEquippedEquipment(EquipmentType.TNK_TowerShield) == false)
            {
                if (m_shieldHPRegenDelayCounter > 0)
                {
                    if (Game.PlayerManager.isSinglePlayer == true && this == this.player.GetOtherClass())
                    {
                        m_shieldHPRegenDelayCounter -= elapsedSeconds * 0.5f;
                    }
                    else
                    {
                        m_shieldHPRegenDelayCounter -= elapsedSeconds;
                    }
                }
                else
                {
                    float regenAmount = shieldMaxHealth * 0.1f * elapsedSeconds;
                    if (Game.PlayerManager.isSinglePlayer == true && this == this.player.GetOtherClass())
                    {
                        regenAmount *= 0.5f;
                    }
                    shieldCurrentHealth += regenAmount;
                }
            }

            // A broken shield waits out its 16.5 s delay, then is repaired, refilled and has its
            // break sprite hidden in one step.
            if (shieldIsBroken == true && HasEquippedEquipment(EquipmentType.TNK_TowerShield) == false)
            {
                if (m_shieldBrokenRegenDelayCounter > 0)
                {
                    if (Game.PlayerManager.isSinglePlayer == true && this == this.player.GetOtherClass())
                    {
                        m_shieldBrokenRegenDelayCounter -= elapsedSeconds * 0.5f;
                    }
                    else
                    {
                        m_shieldBrokenRegenDelayCounter -= elapsedSeconds;
                    }

                    if (m_shieldBrokenRegenDelayCounter <= 0)
                    {
                        this.shieldIsBroken = false;
                        shieldCurrentHealth = shieldMaxHealth;

                        StopShieldBreakAnimation();
                    }
                }
            }

            base.UpdateAbilityCDCounters(elapsedSeconds);
        }

        /// <summary>
        /// stopRunning is inverted: true means the dash continues. Any collision that matches none
        /// of the exceptions below ends the dash. The exceptions are the cancel grace period,
        /// doppelgangers, item drops, other player classes, weapon hitboxes, enemies that are
        /// pierce-through, non-enemy, killed, spawning, dodging, dying, airborne or knocked down,
        /// and every projectile.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (isRunning == true)
            {
                bool stopRunning = false;

                if (m_shieldRunCancelCounter > 0)
                {
                    stopRunning = true;
                }

                if (otherObj is DoppleGangerObj)
                {
                    stopRunning = true;
                }

                if (otherObj is ItemDropObj)
                {
                    stopRunning = true;
                }

                if (otherObj is PlayerClassObj)
                {
                    stopRunning = true;
                }

                if(otherBox.Type == HitboxType.Weapon)
                {
                    stopRunning = true;
                }

                EnemyObj enemyTarget = otherObj as EnemyObj;
                if (enemyTarget != null)
                {
                    if (enemyTarget.pierceThrough == true || enemyTarget.isNotEnemy == true || enemyTarget.IsKilled == true || 
                        enemyTarget.isSpawning == true || enemyTarget.State == CharacterState.Dodging || enemyTarget.State == CharacterState.Dying ||
                        enemyTarget.inAir == true || enemyTarget.State == CharacterState.KnockedDown)
                    {
                        stopRunning = true;
                    }
                }

                ProjectileObj projectile = otherObj as ProjectileObj;
                if (projectile != null)
                {
                    // With TNK_UnstopDash a reflectable projectile is destroyed on contact. The
                    // block sound's hit_strength is damage / MaxHealth × 10, so 15 damage against
                    // 150 maximum health gives 1.0.
                    if (projectile.canReflect == true && HasEquippedEquipment(EquipmentType.TNK_UnstopDash) == true)
                    {
                        projectile.RunDestroyAnimation();

                        m_shieldBlockSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block", this, false, false);

                        float percentHP = projectile.damage / MaxHealth;
                        float strength = percentHP * 10;
                        m_shieldBlockSFX.setParameterValue("hit_strength", strength);
                    }

                    stopRunning = true;
                }

                if (stopRunning == false)
                {
                    this.isRunning = false;
                }
            }

            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        /// <summary>
        /// Ends the dash only once the cancel grace period has run out; during the grace period the
        /// call does nothing.
        /// </summary>
        public void ForceRunCancel()
        {
            if (this.isRunning == true)
            {
                if (m_shieldRunCancelCounter <= 0)
                {
                    this.isRunning = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the shield state from the held button when this class is swapped in, so holding
        /// Y through the swap starts it shielded. Unlike HandleInput, it ignores contextObjActive
        /// and plays no shield-up transition. Clearing the animation state makes the next
        /// UpdateAnimations choose an animation afresh.
        /// </summary>
        public override void OnSwapIn()
        {
            this.shieldIsOut = false;

            if (this.shieldIsBroken == false && this.player.inputMap.Pressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_USE) == true && this.buttonYDisabled == false)
            {
                if (player.GetSkillLevel(SkillType.Tank_Skill_Y) >= 1 || GlobalEV.UNLOCK_ALL_SKILLS == true)
                {
                    this.shieldIsOut = true;
                }
            }
            this.m_previousAnimationState = CharacterState.NULL;

            base.OnSwapIn();
        }

        

        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            if (isInvincible == true)
            {
                return;
            }

            //handle shield hit detection in its own way
            if ((this.shieldIsOut == false && dmgOverride == -1 && (State == CharacterState.KnockedDown || State == CharacterState.Dodging || State == CharacterState.Dying || m_invincibilityCounter > 0 || inAir == true)) || this.hasStatusEffect(StatusEffect.Stop) == true)
            {
                return;
            }
            
            base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
        }

        /// <summary>
        /// Settles a hit once and passes the same numbers to Net.Master.HitShield and to
        /// HitShieldSlave. The damage is recomputed from modifiers unless an override is given
        /// without applyModsToDmgOverride, in which case the override is used as is. The health
        /// snapshot is shield health when the ShieldIsOut flag is set, otherwise body health.
        /// </summary>
        public static void HitShieldMaster(PlayerClassObj_Tank tank, ProjectileObj projectile, IDamageObj damageSource, cs.Blit.Bitfield br, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false)
        {


            float totalDamage;
            if (dmgOverride == -1 || applyModsToDmgOverride == true)
            {
                totalDamage = tank.GetTotalDamageDealt(damageSource, dmgOverride);
            }
            else
            {
                totalDamage = dmgOverride;
            }

            float gMod = tank.player.GetSkillAmount(SkillType.Tank_Block_Glance);
            // A glance (both glance flags set) reduces damage by the glance skill only on the
            // modified-damage path; with skill 0.4, 50 damage becomes 30.
            if (br.get(PlayerClassObj.B.glanceTimer) == true && br.get(PlayerClassObj.B.glanceMod) == true)
            {
                if (dmgOverride == -1 || applyModsToDmgOverride == true)
                {
                    totalDamage *= (1 - gMod);
                }
            }

            // These flags zero the damage whether or not the shield is out, so a hit taken without
            // the shield is also zeroed when the ShieldHitDelayCounterLTZ flag is clear.
            if (GlobalEV.ENABLE_ONLINE_CHEAT == true 
                || br.get(PlayerClassObj.B.Invincible) == true 
                || br.get(PlayerClassObj.B.ShieldHitDelayCounterLTZ) == false
                )
            {
                totalDamage = 0;
            }

         
            // When the TankReflect flag is set, the projectile argument must be non-null; the
            // incoming projectile stops being reflectable and is deactivated before HitShield
            // fires the reflected copy.
            if (br.get(PlayerClassObj.B.TankReflect) == true)
            {
                projectile.canReflect = false;
                projectile.DeactivateProjectile();
            }

            float shieldMasterHealth;
            if (br.get(PlayerClassObj.B.ShieldIsOut) == true)
            {
                shieldMasterHealth = tank.shieldCurrentHealth;
            }
            else
            {
                shieldMasterHealth = tank.CurrentHealth;
            }

            Net.Master.HitShield((byte)tank.player.playerIndex, br, shieldMasterHealth, totalDamage, damageSource, impactPt, projectile);
            HitShieldSlave(tank, projectile, br, shieldMasterHealth, totalDamage, damageSource, impactPt);
        }


        /// <summary>
        /// Applies the hit HitShieldMaster settled. With the shield flagged out, it blocks through
        /// HitShield and, when the delay flag is set, starts the 0.75 s hit delay afterwards.
        /// Otherwise a stunning or force-knockdown source ends any dash unless the tank is
        /// invincible, and the hit goes to HitCharacterSlave with the same snapshot and damage.
        /// </summary>
        public static void HitShieldSlave(PlayerClassObj_Tank tank, ProjectileObj projectile, cs.Blit.Bitfield br, float shieldMasterHealth, float totalDamage, IDamageObj damageObj, Vector2 impactPt)
        {

            if (br.get(PlayerClassObj.B.ShieldIsOut) == true)
            {
                if (br.get(PlayerClassObj.B.ShieldHitDelayCounterLTZ) == true)
                {
                    float reflectMod = tank.player.GetSkillAmount(SkillType.Tank_Block_Reflect);
                    HitShield(tank, projectile, br, shieldMasterHealth, totalDamage, damageObj, impactPt);
                    tank.m_shieldHitDelayCounter = 0.75f;
                }
                else
                {
                    HitShield(tank, projectile, br, shieldMasterHealth, totalDamage, damageObj, impactPt);
                }
            }
            else
            {
                if (br.get(PlayerClassObj.B.Invincible) == false && damageObj != null)
                {
                    if (damageObj.canStun == true || damageObj.forceKnockdown == true)
                    {
                        tank.isRunning = false;
                    }
                }

                tank.HitCharacterSlave(br, damageObj, shieldMasterHealth, totalDamage, impactPt);
            }
        }

        /// <summary>
        /// Turns the tank to face the source: Flip is FlipHorizontally when the tank is to the
        /// right of it, otherwise None. The block spark is layered just above the higher of the
        /// tank's and the source's layers.
        /// </summary>
        public static void HitShield(PlayerClassObj_Tank tank, ProjectileObj projectile, cs.Blit.Bitfield br, float shieldMasterHealth, float totalDamage, IDamageObj damageSource, Vector2 impactPt)
        {
            tank.Flip = SpriteEffects.None;
            if (damageSource != null && tank.X > damageSource.X)
            {
                tank.Flip = SpriteEffects.FlipHorizontally;
            }

            
            BrawlerSpriteObj teleportAnimation = Net.g.SpriteManager.GetLayeredSprite("Effect_Block" + cs.Blit.RNG.@get(569).RandomInt(1, 2));
            teleportAnimation.Position = impactPt;
            teleportAnimation.PlayAnimation(false);
            teleportAnimation.Scale = new Vector2(2, 2);

            float projectileLayer = tank.Layer;
            if (damageSource != null)
            {
                if (damageSource.Layer > projectileLayer)
                {
                    projectileLayer = damageSource.Layer;
                }
            }
            teleportAnimation.lockLayer = true;
            teleportAnimation.Layer = projectileLayer + 0.001f;

            bool standardBlock = true;
            // A glance plays the perfect-block sound plus a projectile or glancing sound, flashes
            // pink and shows glance text; otherwise one block sound plays and the tank flashes
            // dark blue. Both set hit_strength to damage / MaxHealth × 10.
            if (br.get(PlayerClassObj.B.glanceTimer) == true && br.get(PlayerClassObj.B.glanceMod) == true)
            {
                if (br.get(PlayerClassObj.B.TankReflect) == true)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block_perfect", tank, false, false);
                    tank.m_shieldBlockSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block_projectile", tank, false, false);
                }
                else
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block_perfect", tank, false, false);
                    tank.m_shieldBlockSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block_glancing", tank, false, false);
                }

                float percentHP = totalDamage / tank.MaxHealth;
                float strength = percentHP * 10;
                tank.m_shieldBlockSFX.setParameterValue("hit_strength", strength);
                tank.ChangeColour(Color.HotPink, 0.125f, 0.125f);
                tank.DrawFadeUpTextFast("LOC_ID_STATUS_TEXTS_GLANCE", Color.SkyBlue);
                standardBlock = false;
            }

            if (standardBlock == true)
            {
                if (br.get(PlayerClassObj.B.TankReflect) == true)
                {
                    tank.m_shieldBlockSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block_projectile", tank, false, false);
                }
                else
                {
                    tank.m_shieldBlockSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block", tank, false, false);
                }

                float percentHP = totalDamage / tank.MaxHealth;
                float strength = percentHP * 10;
                tank.m_shieldBlockSFX.setParameterValue("hit_strength", strength);
                tank.ChangeColour(Color.DarkBlue, 0.125f, 0.125f);
            }

            // Every shield hit, blocked or breaking, adds a mastery point to the Y equipment slot.
            tank.player.SetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonY, 1, true);

            // Example: shield 40 and damage 55 give a remainder of 15, so the shield breaks at 0
            // for 16.5 s. Damage 30 leaves 10 and counts as a block. Damage exactly 40 leaves 0
            // and does not break it.
            float remainingDamage = totalDamage - shieldMasterHealth;
            tank.shieldCurrentHealth = shieldMasterHealth - totalDamage;
            if (remainingDamage > 0)
            {
                tank.shieldIsBroken = true;
                tank.m_shieldBrokenRegenDelayCounter = 16.5f;

                // The overflow is not passed on: the break deals 0 damage to the tank but forces a
                // knockdown. forceKnockdown is switched on only for that call and then restored.
                if (damageSource != null)
                {
                    bool oldValue = damageSource.forceKnockdown;
                    damageSource.forceKnockdown = true;
                    tank.HitCharacterMaster(damageSource, impactPt, 0, false, false, true);
                    damageSource.forceKnockdown = oldValue;
                }
                else
                {
                    tank.HitCharacterMaster(damageSource, impactPt, 0, false, false, true);
                }

                tank.RunShieldBreakAnimation();
                tank.RunBlockAnimation((int)totalDamage);
            }
            else
            {
                // A successful block records the source in the hit list and shows the blocked
                // amount when it is above zero.
                tank.AddToHitList(damageSource);

                if (totalDamage > 0)
                {
                    tank.RunBlockAnimation((int)totalDamage);
                }

                // Only the local player runs the push-back; a source shadow at exactly
                // Vector2.Zero is treated as no source, so no push happens then.
                if (tank.player.IsLocal() == true)
                {
                    EnemyObj enemy = damageSource as EnemyObj;
                    ProjectileObj projectileDamageSource = damageSource as ProjectileObj;

                    Vector2 sourceShadowPos = Vector2.Zero;
                    if (enemy != null)
                    {
                        sourceShadowPos = enemy.shadowPosition;
                    }
                    else if (projectileDamageSource != null)
                    {
                        sourceShadowPos = projectileDamageSource.Position + projectileDamageSource.shadowOffset;
                    }

                    if (sourceShadowPos != Vector2.Zero)
                    {
                        Vector2 damageSourceShadowPos = sourceShadowPos;
                        Vector2 shadowPos = tank.shadowPosition;
                        Vector2 connectingVect = CDGMath.VectorBetweenPts(damageSourceShadowPos, shadowPos);

                        // The tank is pushed back along the vector between the two shadows unless
                        // it has the titan shield; real enemies are pushed the other way with
                        // force 40 for 0.05 s, or 800 for 0.225 s with the titan shield.
                        if (tank.HasEquippedEquipment(EquipmentType.TNK_TitanShield) == false)
                        {
                            tank.PushTowardsVector(connectingVect, 500f, 0.05f);
                        }

                        if (enemy != null && enemy.isNotEnemy == false)
                        {
                            float totalKBMult = 1;
                            float totalKBTimeMult = 1;
                            if (tank.HasEquippedEquipment(EquipmentType.TNK_TitanShield) == true)
                            {
                                totalKBMult = 20;
                                totalKBTimeMult = 4.5f;
                            }
                            enemy.MasterPushTowardsVector(-connectingVect, 40 * totalKBMult, 0.05f * totalKBTimeMult);

                            // The spiked shield also hits the attacker for 0.7 × Intelligence,
                            // passed as an override with modifiers applied.
                            if (tank.HasEquippedEquipment(EquipmentType.TNK_SpikeShield) == true)
                            {
                                float sDmg = tank.Intelligence * 0.7f;
                                enemy.HitCharacter(tank, tank.Position, sDmg, true);
                            }
                        }
                    }

                }
                
                // A reflected projectile is fired only on a block, never on a break, with damage
                // Intelligence × the reflect skill. Its speed is 1.75 times the original with a
                // floor of 450 per axis, so 200 becomes 450 and 300 becomes 525.
                if (br.get(PlayerClassObj.B.TankReflect) == true)
                {
                    ProjectileData projData = new ProjectileData();
                    projData.Damage = tank.Intelligence * tank.player.GetSkillAmount(SkillType.Tank_Block_Reflect);
                    projData.SpriteName = projectile.spriteName;
                    projData.Speed = new Vector2(projectile.Speed * 1.75f, projectile.Speed * 1.75f);

                    if (projData.Speed.X < 450)
                    {
                        projData.Speed.X = 450;
                    }
                    if (projData.Speed.Y < 450)
                    {
                        projData.Speed.Y = 450;
                    }

                    projData.Scale = projectile.Scale;
                    projData.destroyOnAnimationEnd = projectile.destroyOnAnimationEnd;
                    projData.DestroyOnCollision = projectile.destroysOnCollision;
                    projData.Lifespan = 99;
                    projData.collidesWithCollHullTerrainBox = projectile.collidesWithCollHullTerrainBox;
                    projData.collidesWithCharacterTerrainBox = projectile.collidesWithCharacterTerrainBox;

                    projData.hasShadow = projectile.hasShadow;
                    projData.shadowOffset = projectile.shadowOffset;

                    ProjectileObj reflectedProjectile = Net.g.ProjectileManager.FireProjectile(projData, tank);
                    reflectedProjectile.stunStr = 5;

                    // The copy flies back along the reversed heading, turned 180 degrees, from the
                    // impact point, and stays reflectable itself.
                    reflectedProjectile.Heading = -projectile.Heading;
                    reflectedProjectile.Rotation = projectile.Rotation - 180;

                    reflectedProjectile.TextureColor = Color.Yellow;
                    reflectedProjectile.canReflect = true;
                    reflectedProjectile.CollisionID = 2;

                    reflectedProjectile.Position = impactPt;
                }
            }
        }

        /// <summary>
        /// The break sprite stays visible until StopShieldBreakAnimation hides it, either when the
        /// broken delay runs out or on a death-state reset; only the tower shield also scatters
        /// debris.
        /// </summary>
        private void RunShieldBreakAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_break", this, false, false);

            m_shieldBreakSprite.Visible = true;
            m_shieldBreakSprite.PlayAnimation("AnimationStart", "AnimationEnd");


            DrawFadeUpTextFast("LOC_ID_STATUS_TEXTS_SHIELD_BREAK", Color.LightSteelBlue);

            if(HasEquippedEquipment(EquipmentType.TNK_TowerShield) == true)
            {
                RunShieldShatterAnimation();
            }
            
        }

        /// <summary>
        /// Spawns 20 debris pieces at random points inside the overlay's bounds, just above the
        /// tank's layer, each with a random upward and sideways acceleration, a spin and a ground
        /// level within those bounds. After a 1 s delay each fades out over 0.25 s and is then
        /// destroyed.
        /// </summary>
        public void RunShieldShatterAnimation()
        {
            CDGRect bounds = m_titanShieldEffect.AbsSpriteBounds;
            for (int i = 1; i <= 20; i ++)
            {
                BrawlerSpriteObj item = Game.SpriteManager.GetLayeredSprite("Shield_Debris_0" + cs.Blit.RNG.@get(570).RandomInt(1, 5));
                item.Scale = new Vector2(2, 2);
                item.applyBounce = true;
                item.Layer = AbsLayer + 0.0001f;
                item.lockLayer = true;

                item.disableAutoKill = true;

                item.AccelerationY = cs.Blit.RNG.@get(571).RandomInt(-325, -250);
                item.AccelerationX = cs.Blit.RNG.@get(572).RandomInt(-115, 115);
                item.bounciness = 0.35f;

                item.Position = new Vector2(cs.Blit.RNG.@get(573).RandomFloat(bounds.Left, bounds.Right), cs.Blit.RNG.@get(574).RandomFloat(bounds.Top, bounds.Bottom));

                item.rotationSpeed = cs.Blit.RNG.@get(575).RandomInt(100, 200);

                // When the debris sprite is unflipped, the spin and sideways push are mirrored.
                if(item.Flip == SpriteEffects.None)
                {
                    item.rotationSpeed = -item.rotationSpeed;
                    item.AccelerationX = -item.AccelerationX;
                }

                item.groundLevel = cs.Blit.RNG.@get(576).RandomFloat(bounds.Top, bounds.Bottom);

                Tween.To(item, 0.25f, Tween.EaseNone, new object[]
                       {
                           "delay",
                           1,
                           "Opacity",
                           0
                       });
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj",
                        new object[]
                        {
                            SpriteEnum.SpriteLayered,
                            item
                        });
            }
        }

        private void StopShieldBreakAnimation()
        {
            m_shieldBreakSprite.Visible = false;
        }

        /// <summary>
        /// Shows the blocked amount as a negative number, so 30 shows as "-30". It pops from scale
        /// 0 to 1 over 0.3 s, then after a 0.3 s delay grows to 2 and fades out over 0.4 s. It sits
        /// 30 to the right when facing unflipped, otherwise right-anchored 25 to the left.
        /// </summary>
        public void RunBlockAnimation(int blockAmount)
        {
            BrawlerTextObj b;
            b = this.Game.TextManager.DrawNonLocText(new Vector2(this.X, this.Y - 10), (-blockAmount).ToString(), 1f, 1f);
            b.ChangeFont("Banger35");
            b.TextureColor = new Color(51, 204, 255);
            b.outlineWidth = 1;
            b.outlineColour = new Color(51, 44, 59);
            b.HeightAnchorAlign = HeightAlign.Top;
            b.WidthAnchorAlign = WidthAlign.Left;
            b.FontSize = 10;
            b.TextAlign = TextAlign.Center;
            b.Scale = Vector2.Zero;
            if (Flip == SpriteEffects.None)
            {
                b.X += 30;
            }
            else
            {
                b.WidthAnchorAlign = WidthAlign.Right;
                b.X -= 25;
            }

            Tween.To(b, 0.3f, Ease.Back.EaseInOutLarge, new object[]
            {
                "ScaleX",
                1,
                "ScaleY",
                1
            });
            Tween.To(b, 0.4f, Ease.Quad.EaseOut, new object[]
            {
                "delay",
                0.3f,
                "ScaleX",
                2,
                "ScaleY",
                2,
                "Opacity",
                0
            });
        }

        /// <summary>
        /// Releases any previous wave first, so only one dash wave is held at a time. The new wave
        /// follows the tank, offset by 15 × ScaleX (45 at scale 3), with the tank's animation speed
        /// and scale. disableAutoKill keeps it alive until StopDashEffect clears the flag.
        /// </summary>
        private void RunDashEffect()
        {
            if(m_shieldWave != null)
            {
                StopDashEffect();
            }
            m_shieldWave = Game.SpriteManager.GetLayeredSprite("PlayerTank_DashWave");
            m_shieldWave.Tag = "DashWave";
            m_shieldWave.target = this;
            m_shieldWave.matchTargetFlip = true;
            m_shieldWave.targetOffsetX = 15f * this.ScaleX;
            m_shieldWave.AnimationSpeed = this.AnimationSpeed;
            m_shieldWave.Scale = Scale;
            m_shieldWave.Position = this.Position;
            m_shieldWave.disableAutoKill = true;
            m_shieldWave.PlayAnimation(true);
        }

        /// <summary>
        /// Only a sprite still tagged "DashWave" is released; the field itself keeps its reference.
        /// </summary>
        private void StopDashEffect()
        {
            if (m_shieldWave != null)
            {
                if (m_shieldWave.Tag== "DashWave")
                {
                    m_shieldWave.disableAutoKill = false;
                    m_shieldWave.StopAnimation();
                }
            }
        }

        /// <summary>
        /// At zero health, a survival roll in the range [0, 1) below the Tank_Shield_Survivor
        /// amount saves the tank; an amount of 0.25 gives a 25% chance. The roll is made on every
        /// instance, but only the local player sets fakeDead.
        /// </summary>
        public override void KnockdownPlayer(IDamageObj enemy)
        {
            if (CurrentHealth <= 0)
            {
                float survivalChance = player.GetSkillAmount(SkillType.Tank_Shield_Survivor);
                float rand = cs.Blit.RNG.@get(577).RandomFloat(0, 1f);
                if (rand < survivalChance)
                {
                    if (player.IsLocal() == true)
                    {
                        this.fakeDead = true;
                    }
                }
            }

            base.KnockdownPlayer(enemy);
        }

        /// <summary>
        /// When a survival roll succeeded, the death animation is replaced by m_survivedLS and the
        /// death vocal, and the tank is revived at the end of that sequence.
        /// </summary>
        public override void RunDeathAnimation(GameObj attacker)
        {
            if (this.fakeDead == true)
            {
                this.StopAllActions();
                this.m_currentActiveLS = this.m_survivedLS;
                this.m_currentActiveLS.Execute();

                this.PlayVocals("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_death", false);
            }
            else
            {
                base.RunDeathAnimation(attacker);
            }
        }

        /// <summary>
        /// Called by name from m_survivedLS; only the local player performs the revive.
        /// </summary>
        public void RunSurvivedAnimation()
        {
            if (player.IsLocal() == true)
            {
                this.RevivePlayer(true, true);
            }
        }

        /// <summary>
        /// The overlay is drawn after the base, so it appears over the tank, and its target
        /// position is refreshed first so it follows the tank's current position.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            if (HasEquippedEquipment(EquipmentType.TNK_BasicShield) == false && this.shieldIsOut == true && disableShaderEffects == false)
            {
                m_titanShieldEffect.UpdateTargetPos();
                m_titanShieldEffect.Draw(camera, elapsedSeconds);
            }
            
        }

        /// <summary>
        /// Setting isRunning to false also releases the dash wave. Only a death-state reset clears
        /// fakeDead and the broken flag and refills the shield; a plain reset keeps the shield's
        /// damage and broken state.
        /// </summary>
        public override void ResetStates(bool resetDeathState)
        {
            isRunning = false;

            canHitAir = false;
            canHitDowned = false;

            this.shieldIsOut = false;

            if (resetDeathState == true)
            {
                this.fakeDead = false;
                this.shieldIsBroken = false;

                this.shieldCurrentHealth = shieldMaxHealth;

                StopShieldBreakAnimation();
            }
           

            base.ResetStates(resetDeathState);
        }

        /// <summary>
        /// Facing is locked while the shield is raised, including for the dash's own
        /// UpdateFlipInput call.
        /// </summary>
        public override void UpdateFlipInput()
        {
            if (this.shieldIsOut == false)
            {
                base.UpdateFlipInput();
            }
        }

        /// <summary>
        /// Needs m_tankShieldRun, so InitializeAttackLogic must have run first.
        /// </summary>
        public void ForceStopDashEvent()
        {
            m_tankShieldRun.StopDashEvent(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }

        /// <summary>
        /// Builds a fresh tank for the same game and player; PopulateClone is left to copy the
        /// state.
        /// </summary>
        public override GameObj Clone()
        {
            PlayerClassObj_Tank clone = new PlayerClassObj_Tank(Game, player);
            PopulateClone(clone);
            return clone;
        }

        /// <summary>
        /// With the passive skill, every living active player gets invincibility for 2.5 s plus a
        /// quarter of this tank's invincibility counter; a counter of 2 gives 3 s.
        /// </summary>
        public override void ActivateSpecialAbility()
        {
            if (player.GetSkillAmount(SkillType.Passive_Tank) > 0)
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj pl = Game.PlayerManager.activePlayerArray[i];

                    if (pl.currentPlayerClass.IsKilled == false)
                    {
                        pl.currentPlayerClass.ApplyStatusEffect(this, StatusEffect.Invincible, 2.5f + m_invincibilityCounter * 0.25f, true);
                    }
                }
            }
        }

        /// <summary>
        /// Refills the shield after the base refresh, since the refresh can change the stats
        /// shieldMaxHealth is built from.
        /// </summary>
        public override void RefreshAllStats()
        {
            base.RefreshAllStats();

            this.shieldCurrentHealth = shieldMaxHealth;
        }

        /// <summary>
        /// The IsDisposed guard makes a second call do nothing; the three shield sounds are stopped
        /// at once and their references dropped before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                GameController.soundManager.StopEvent(m_shieldBlockSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_shieldBlockSFX = null;
                GameController.soundManager.StopEvent(m_shieldUpSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_shieldUpSFX = null;
                GameController.soundManager.StopEvent(m_shieldDownSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_shieldDownSFX = null;

                base.Dispose();
            }
        }
    }
}
