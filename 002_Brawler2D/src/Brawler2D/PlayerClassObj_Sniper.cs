/*
 * Implements the sniper player class: a rifle shot, a grapnel, a single placeable mine and an
 * empowered shot that slows time. Each cast method checks skill amounts, cooldowns and exhaustion,
 * then broadcasts the action with Net.Master.Cast and runs one of five attack objects inside a
 * NetScope<Forced> block. Update runs several countdowns: mine trigger delay, mine spam lockout,
 * mine sound ramp and slow-time duration. While the player aims the rifle or the grapnel, Update
 * also rebuilds a distance-ordered list of targets every frame. That list sets the laser length
 * and the grapnel cutoff, which DrawAimingCone then reads. LoadContent must create the grapnel and
 * mine projectiles before InitializeAttackLogic, the inAir property or firedGrapnel touch them.
 */
#region Using Statements
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using JalmeVik;
using InputSystem2;
using FMOD.Studio;
#endregion

namespace Brawler2D
{
    /// <summary>
    /// Every stat override below starts from the base class value and scales it or adds to it
    /// according to equipped sniper equipment, learned sniper skills and the empowered state.
    /// </summary>
    public class PlayerClassObj_Sniper : PlayerClassObj
    {
        #region Enums
        /// <summary>
        /// Values are numbered from zero in declaration order, as the trailing comments note.
        /// </summary>
        public enum WeaponMode
        {
            Regular,        //Zero - Default / Base
            Piercing,       //One
            Explosive       //Two
        }
        #endregion

        #region Fields
        //Visuals
        CDGEllipse m_attackEllipsis;

        /// <summary>
        /// Set false by FireGrapnel and ResetStates. While true, Update recomputes targets each
        /// frame, DrawAimingCone draws the laser, and UpdateFlipInput turns the sprite toward the
        /// aim angle.
        /// </summary>
        protected bool m_isAiming = false;
        /// <summary>
        /// While true, the target search accepts every collision hull regardless of its
        /// shoot-through flags, treats targets as non-ground, and DrawAimingCone clamps the laser
        /// to the grapnel's reach.
        /// </summary>
        protected bool m_isGrapnelAiming = false;
        /// <summary>
        /// At most one mine exists at a time. DropMine sets this flag; TriggerMine and
        /// ForceDestroyMine clear it. CastSpellY places a mine only while it is false, and
        /// HandleInput triggers the mine only while it is true.
        /// </summary>
        bool m_mineDropped = false;

        //Attacks
        private SniperNormalShot m_normalShot = null;
        /// <summary>
        /// The attack objects are built in InitializeAttackLogic. Each cast method assigns one of
        /// them to currentAttack before executing it.
        /// </summary>
        private SniperPowerShot m_powerShot = null;
        private SniperGrapnelAttack m_grapnelAttack = null;
        private SniperMineAttack m_mineAttack = null;
        private SniperEmpowerShot m_empowerShot = null;

        /// <summary>
        /// A single grapnel projectile is reused for every throw. It stays null until LoadContent
        /// runs, and inAir and firedGrapnel dereference it without a null check.
        /// </summary>
        GrapnelProjectileObj m_grapnelProjectileObj = null;
        /// <summary>
        /// A single mine projectile is reused; DropMine resets it and fires it again each time.
        /// </summary>
        SniperMineProjectileObj m_mineProjectileObj = null;

        /// <summary>
        /// Drawn and repositioned only while isEmpowered is true; it is also paused and resumed
        /// together with the player's animation.
        /// </summary>
        BrawlerSpriteObj m_empoweredIcon = null;

        //Aim visuals
        SpriteObj m_sniperAimBubble = null;
        /// <summary>
        /// The aim sprites are drawn only by DrawAimingCone. They are positioned and rotated from
        /// the stored stick direction every frame.
        /// </summary>
        SpriteObj m_sniperAimIndicator = null;
        SpriteObj m_sniperAimLaser = null;
        SpriteObj m_sniperAimEnd = null;

        /// <summary>
        /// Recomputed by FindAllTargetedObjs from camera zoom and the nearest blocking hit, then
        /// possibly clamped again in DrawAimingCone before drawing.
        /// </summary>
        float m_laserLength = 0f;
        /// <summary>
        /// The candidate pool for one target search: live enemies first, then the zone's collision
        /// hulls. It is cleared and refilled on every search.
        /// </summary>
        List<GameObj> m_objHitList = new List<GameObj>();
        /// <summary>
        /// The hitbox list and the two lists below are parallel. Entry j of each describes the same
        /// hit (object, rectangle, intersection point), and the entries are ordered mostly by
        /// distance from AbsPosition.
        /// </summary>
        List<CDGRect> m_hitboxList = new List<CDGRect>();
        List<GameObj> m_objsToHitList = new List<GameObj>();
        List<Vector2> m_pointDistanceList = new List<Vector2>();

        /// <summary>
        /// The rifle laser is drawn at low opacity until this is true. Update's aim-pose switching
        /// also waits for it.
        /// </summary>
        bool m_aimingAnimComplete = false;
        /// <summary>
        /// Holds the last aim pose label so the aim-switch sound plays once per pose change, not
        /// every frame the button is held.
        /// </summary>
        string m_previousAimLabel = "";

        /// <summary>
        /// Seconds of slow time left. StartTimeSlowdown sets it, and Update counts it down and ends
        /// the slowdown at zero.
        /// </summary>
        float m_focusDurationCounter = 0f;

        /// <summary>
        /// Lockout after a mine is triggered. TriggerMine sets it to 1.5 seconds, and CastSpellY
        /// refuses to place a new mine while it is above zero.
        /// </summary>
        float m_mineSpamCounter = 0f;

        /// <summary>
        /// Starts at 0.1 seconds in PlayMineSFX. Update counts it down and uses it to ramp the
        /// mine_prep sound parameter from 0 to 10.
        /// </summary>
        float m_mineSFXCounter = 0f;
        EventInstance m_mineSFXInstance;
        
        /// <summary>
        /// Update ticks exactly one of the two reload sounds each frame, chosen by whether
        /// SNP_FastShot is equipped. Both fire on the same animation frames.
        /// </summary>
        FrameSound m_reloadFrameSound = null;
        FrameSound m_reloadFastFrameSound = null;
        bool m_killedEnemyWithGrapnel = false;

        /// <summary>
        /// Kept within 0 to 3 by the consecutiveHits property setter.
        /// </summary>
        int m_consecutiveHits = 0;

        /// <summary>
        /// Writing through the isEmpowered property also clears the cached strength and
        /// intelligence flags; a direct write to this field does not.
        /// </summary>
        public bool m_isEmpowered = false;

        /// <summary>
        /// Handle to the slow-time audio snapshot. PlaySlowTimeSnapshot replaces it, and the stop
        /// methods end it.
        /// </summary>
        FMOD.Studio.EventInstance m_slowTimeSnapshot;

        /// <summary>
        /// Seconds before a freshly dropped mine can be triggered. While it is above zero,
        /// HandleInput ignores the trigger and Update holds the mine's animation.
        /// </summary>
        float m_mineTriggerDelayCounter = 0f;
        /// <summary>
        /// Set by HitCharacter when the player ends up knocked down or stunned. It blocks
        /// held-button rifle fire in HandleInput, and SniperAttack clears it.
        /// </summary>
        bool m_cancelAttackPressed = false;
        #endregion

        #region Properties
        /// <summary>
        /// While an instrument is played, the getter returns a fixed speed. The setter still writes
        /// to base, so the stored value returns as soon as playing stops.
        /// </summary>
        public override float AnimationSpeed
        {
            get 
            {
                if (playingInstrument)
                    return PlayerEV.SNIPER_INSTRUMENT_ANIM_SPEED;

                return base.AnimationSpeed; 
            }
            set 
            { 
                base.AnimationSpeed = value; 
            }
        }

        /// <summary>
        /// Same pattern as AnimationSpeed: the instrument overrides only what is read, not what is
        /// stored.
        /// </summary>
        public override float CurrentSpeed
        {
            get
            {
                if (playingInstrument)
                    return PlayerEV.PLAYER_INSTRUMENT_MOVE_SPEED;

                return base.CurrentSpeed;
            }
            set
            {
                base.CurrentSpeed = value;
            }
        }

        /// <summary>
        /// Remaining trigger delay in seconds; zero or below means the mine may be triggered.
        /// </summary>
        public float mineTriggerDelay
        {
            get { return m_mineTriggerDelayCounter; }
        }

        public int consecutiveHits
        {
            get { return m_consecutiveHits; }
            // The value is clamped through float and cast back. For example, setting 5 stores 3
            // and setting -2 stores 0.
            set { m_consecutiveHits = (int)MathHelper.Clamp((float)value, 0f, 3f); }
        }

        public bool killedEnemyWithGrapnel
        {
            get { return m_killedEnemyWithGrapnel; }
            set { m_killedEnemyWithGrapnel = value; }
        }

        public bool aimingAnimComplete
        {
            get { return m_aimingAnimComplete; }
            set { m_aimingAnimComplete = value; }
        }

        /// <summary>
        /// Returns the live list, so callers see it cleared and rebuilt by the next
        /// FindAllTargetedObjs call.
        /// </summary>
        public List<GameObj> targetedObjList
        {
            get { return m_objsToHitList; }
        }

        public List<Vector2> targetedPointList
        {
            get { return m_pointDistanceList; }
        }

        /// <summary>
        /// The multiplier applies only while empowered. The checks run in order and the last
        /// matching one wins: with both TripleEmpower and BombEmpower equipped the result is 0.6,
        /// not 0.4. When not empowered the base value is returned unchanged.
        /// </summary>
        public override float IntelligenceGlobalMods
        {
            get
            {
                float intelMod = 1f;

                if (isEmpowered == true)
                {
                    if (HasEquippedEquipment(EquipmentType.SNP_TripleEmpower))
                        intelMod = 0.4f;

                    if (HasEquippedEquipment(EquipmentType.SNP_KillEmpower))
                        intelMod = 1.3f;

                    if (HasEquippedEquipment(EquipmentType.SNP_BombEmpower))
                        intelMod = 0.6f;
                }

                return base.IntelligenceGlobalMods * intelMod;
            }
        }

        /// <summary>
        /// The skill amount is truncated to an int before it is added, so an amount of 2.7 adds 2.
        /// </summary>
        public override float IntelligenceFlatMods
        {
            get
            {
                int skillCount = (int)player.GetSkillAmount(SkillType.TEC_Snp);

                return base.IntelligenceFlatMods + skillCount;
            }
        }

        /// <summary>
        /// The multiplier applies only while not empowered, and the last matching check wins.
        /// PowerShot therefore overrides FastShot and PierceShot: FastShot alone gives 0.75 and
        /// FastShot with PowerShot gives 1.6.
        /// </summary>
        public override float StrengthGlobalMods
        {
            get
            {
                float strMod = 1f;

                if (isEmpowered == false)
                {
                    if (HasEquippedEquipment(EquipmentType.SNP_PierceShot))
                        strMod = 0.85f;

                    if (HasEquippedEquipment(EquipmentType.SNP_FastShot))
                        strMod = 0.75f;

                    if (HasEquippedEquipment(EquipmentType.SNP_PowerShot))
                        strMod = 1.6f;
                }

                return base.StrengthGlobalMods * strMod;
            }
        }

        public override float StrengthFlatMods
        {
            get
            {
                int skillCount = (int)player.GetSkillAmount(SkillType.ATK_Snp);

                return base.StrengthFlatMods + skillCount;
            }
        }

        public override int knockdownStr
        {
            get
            {
                float knockdownMod = 1f;

                if (HasEquippedEquipment(EquipmentType.SNP_PierceShot))
                    knockdownMod = 1f;

                return (int)(base.knockdownStr * knockdownMod);
            }
        }

        /// <summary>
        /// Unlike the strength and intelligence flat mods, the health skill amount is added as a
        /// float without truncation.
        /// </summary>
        public override float MaxHealthFlatMods
        {
            get
            {
                float skillCount = player.GetSkillAmount(SkillType.HP_Snp);

                return base.MaxHealthFlatMods + skillCount;
            }
        }
        public bool isEmpowered
        {
            get { return m_isEmpowered; }
            set
            {
                // The cached stats are invalidated only on a real change, because both global-mod
                // getters depend on the empowered state.
                if (value != m_isEmpowered)
                {
                    useCachedStr = false;
                    useCachedTec = false;
                }

                m_isEmpowered = value;
            }
        }

        public bool mineDropped
        {
            get { return m_mineDropped; }

            set { m_mineDropped = value; }
        }

        /// <summary>
        /// Reports airborne for as long as the grapnel holds a target, whatever the base state
        /// says.
        /// </summary>
        public override bool inAir
        {
            get
            {
                if (m_grapnelProjectileObj.grapnelTarget != null)
                    return true;
                else
                    return base.inAir;
            }
        }

        /// <summary>
        /// Mirrors the projectile's Active flag, which FireGrapnel sets through the projectile.
        /// </summary>
        public bool firedGrapnel
        {
            get { return m_grapnelProjectileObj.Active; }
        }

        public bool isGrapnelAiming
        {
            get { return m_isGrapnelAiming; }
            set { m_isGrapnelAiming = value; }
        }

        public bool isAiming
        {
            get { return m_isAiming; }
            set { m_isAiming = value; }
        }

        public CDGEllipse attackEllipsis
        {
            get { return m_attackEllipsis; }
        }

        public GrapnelProjectileObj grapnel
        {
            get { return m_grapnelProjectileObj; }
        }
        #endregion

        #region Player Class Obj Methods
        /// <summary>
        /// The action is cast before the mine check, so it is sent even when no mine exists. The
        /// 1.5 second lockout starts only when a mine was actually triggered.
        /// </summary>
        public void TriggerMine()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.TriggerMine);

            if (mineDropped == true)
            {
                m_mineSpamCounter = 1.5f;
                m_mineProjectileObj.TriggerMine();
                mineDropped = false;
            }
        }

        /// <summary>
        /// HandleInput calls this only while the grapnel holds a target and no mine is down. It
        /// plays the plant sound and then places a mine through DropMine.
        /// </summary>
        public void MineGrapnel()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.MineGrapnel);

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_prep_plant", 
                                                  this,
                                                  false,
                                                  false);
            DropMine();
        }

        /// <summary>
        /// StopAllActions runs before the attack is swapped, so whatever was playing is stopped
        /// first. Execute then runs inside a NetScope&lt;Forced&gt; block, as in the other cast
        /// methods.
        /// </summary>
        public void EmpoweredShot()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.EmpoweredShot);

             StopAllActions();
             currentAttack = m_empowerShot;

            using (new NetScope<Forced>())
             currentAttack.Execute();
        }

        /// <summary>
        /// Heading and speed are zeroed so the player stands still while firing. The power shot
        /// replaces the normal shot when SNP_PowerShot is equipped.
        /// </summary>
        public void SniperAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.SniperAttack);

            m_cancelAttackPressed = false;

            Heading = Vector2.Zero;
            CurrentSpeed = 0;

            StopAllActions();

            if (HasEquippedEquipment(EquipmentType.SNP_PowerShot))
                m_currentAttack = m_powerShot;
            else
                m_currentAttack = m_normalShot;

            using (new NetScope<Forced>())
            m_currentAttack.Execute();
        }

        /// <summary>
        /// StopAllActions is skipped when BlitNet.Online is true. In an arena zone, each cast adds
        /// one mastery point to the ButtonA slot.
        /// </summary>
        public void SniperGrapnel()
        {
            if (!BlitNet.Online)
                StopAllActions();

            Net.Master.Cast((byte)player.playerIndex, PlayerActions.SniperGrapnel);

            ArenaScreen arenaScreen  = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null && arenaScreen.currentZone.isArena == true)
                player.SetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonA, 1, true);

            // With SNP_PassHook equipped, no grapnel is thrown. The player gets 1.25 seconds of
            // invincibility and haste, and the cooldown starts at once. In the other branch the
            // cooldown is not started here.
            if(HasEquippedEquipment(EquipmentType.SNP_PassHook))
            {
                ApplyStatusEffect(this, StatusEffect.Invincible, 1.25f, true);
                ApplyStatusEffect(this, StatusEffect.Haste, 1.25f, true);

                StartGrapnelCDCounter();
            }
            else
            {
                currentAttack = m_grapnelAttack;

                using (new NetScope<Forced>())
                    currentAttack.Execute();
            }
        }

        /// <summary>
        /// Only reached through CastSpellY, which has already checked the spam lockout, the skill
        /// amount and that no mine is down.
        /// </summary>
        public void SniperMine()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.SniperMine);

            StopAllActions();
            currentAttack = m_mineAttack;

            using (new NetScope<Forced>())
                currentAttack.Execute();
        }
        #endregion

        #region Base Class Methods
        /// <summary>
        /// The base constructor receives the character sprite name. The projectiles, sprites and
        /// attacks are created later, in LoadContent and InitializeAttackLogic.
        /// </summary>
        public PlayerClassObj_Sniper(GameController game, PlayerObj player)
            : base(game, player, "PlayerSniper_Character")
        {
            this.Name = "Player_Sniper";
            m_objType = 4;
            m_classType = ClassType.Sniper;

            m_hitboxList = new List<CDGRect>();
            m_objHitList = new List<GameObj>();
            m_objsToHitList = new List<GameObj>();
            m_pointDistanceList = new List<Vector2>();
        }

        /// <summary>
        /// LoadContent is an iterator that yields null once per step of the base loader. Everything
        /// after the loop runs only on the final MoveNext call, which yields nothing, so the caller
        /// must enumerate it to the end.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            foreach (object obj in base.LoadContent())
                yield return null;

            //Audio
            m_walkFrameSound = new FrameSound(this, new int[] { 15, 19 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            // Each frame array lists the animation frames on which that sound or function fires.
            m_waterFrameSound = new FrameSound(this, new int[] { 15, 19 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet", false);
            m_waterFrameFunction = new FrameFunction(this, new int[] { 15, 19 }, this, "RunWaterRippleEffect");

            // Both reload variants share the same frames; Update decides which one gets ticked.
            m_reloadFrameSound = new FrameSound(this, new int[] { 49, 64, 79 }, "event:/SFX/Characters/Sniper/Rifle/Shot/sfx_char_sni_x_rifle_reload", false);
            m_reloadFastFrameSound = new FrameSound(this, new int[] { 49, 64, 79 }, "event:/SFX/Characters/Sniper/Rifle/Shot/sfx_char_sni_x_rifle_reload_fast", false);

            // Eight instrument event paths, one per instrument slot of the base class.
            m_instrument1Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_a";
            m_instrument2Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_b";
            m_instrument3Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_csharp";
            m_instrument4Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_d";
            m_instrument5Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_e";
            m_instrument6Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_fsharp";
            m_instrument7Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_fsharphigh";
            m_instrument8Name = "event:/Music/interactive instruments/mus_interactiveinstrument_flute/mus_interactiveinstrument_flute_gsharp";

            //Other
            m_grapnelProjectileObj = new GrapnelProjectileObj(this);
            // The grapnel starts hidden and inactive; firing it through FireGrapnel makes it live.
            m_grapnelProjectileObj.isPixelSprite = true;
            m_grapnelProjectileObj.Speed = 1200;
            m_grapnelProjectileObj.Visible = false;
            m_grapnelProjectileObj.Active = false;
            m_grapnelProjectileObj.Scale = new Vector2(3, 3);
            m_grapnelProjectileObj.AnimationSpeed = 0.05f;

            // The mine starts hidden and inactive until DropMine places it.
            m_mineProjectileObj = new SniperMineProjectileObj(this);
            m_mineProjectileObj.isPixelSprite = true;
            m_mineProjectileObj.Visible = false;
            m_mineProjectileObj.Active = false;
            m_mineProjectileObj.AnimationSpeed = 0.05f;

            // The icon is kept active and animating at all times; only Draw's empowered check
            // decides whether it appears.
            m_empoweredIcon = new BrawlerSpriteObj("PlayerSniper_AttackBoost");
            m_empoweredIcon.isPixelSprite = true;
            m_empoweredIcon.target = this;
            m_empoweredIcon.targetOffsetY = shadowYOffset + 20;
            m_empoweredIcon.AnimationSpeed = 0.033333335f;
            m_empoweredIcon.PlayAnimation();
            m_empoweredIcon.Visible = true;
            m_empoweredIcon.Active = true;
            m_empoweredIcon.Scale = new Vector2(2.25f, 2.25f);

            //Loads the aim bubbles
            m_sniperAimBubble = new SpriteObj("Sniper_AimBubble_Sprite");
            m_sniperAimBubble.Opacity = 0.5f;
            m_sniperAimBubble.Scale = new Vector2(0.75f, 0.75f);
            m_sniperAimIndicator = new SpriteObj("Sniper_AimIndicator_Sprite");
            m_sniperAimIndicator.Opacity = 0.75f;
            m_sniperAimIndicator.Scale = new Vector2(0.75f, 0.75f);
            m_sniperAimLaser = new SpriteObj("Sniper_AimLaser_Yellow");
            // Stretches the laser to 1000 units wide at load. DrawAimingCone overwrites the scale
            // every frame it draws.
            m_sniperAimLaser.ScaleX = 1000f / m_sniperAimLaser.Bounds.Width;
            m_sniperAimLaser.ScaleY = 0.5f;
            m_sniperAimLaser.Opacity = 0.75f;
            m_sniperAimEnd = new SpriteObj("Sniper_LaserEnd_Yellow");
            m_sniperAimEnd.Opacity = 0.75f;
        }

        public override void Initialize()
        {
            classColour = PlayerEV.SNIPER_COLOUR;

            base.Initialize();

            // Assigned after base.Initialize, so this value replaces anything base.Initialize may
            // have set.
            shadowYOffset = 20f;

            //Attack Ellipse
            float ellispeRatio = m_collisionEllipse.radiusY / m_collisionEllipse.radiusX;
            // The attack ellipse keeps the collision ellipse's Y/X ratio, with an X size of 86 ×
            // 2.5 = 215. For example, a collision ellipse of radii 40 by 20 gives a ratio of 0.5
            // and a Y size of 107.5.
            m_attackEllipsis = new CDGEllipse(0, 0, 86 * 2.5f, 86 * ellispeRatio * 2.5f);
        }

        /// <summary>
        /// Clears the attack list and builds all five attacks. The mine projectile is initialized
        /// with the mine attack's name, so LoadContent must have created it first. The normal shot
        /// is left as the default current attack.
        /// </summary>
        protected override void InitializeAttackLogic()
        {
            m_attackList.Clear();

            m_normalShot = new SniperNormalShot(this, "Sniper_NormalRound", "Sniper_EmpowerShot");
            m_normalShot.InitializeLogic();
            m_powerShot = new SniperPowerShot(this, "Sniper_NormalRound", "Sniper_EmpowerShot");
            m_powerShot.InitializeLogic();
            m_grapnelAttack = new SniperGrapnelAttack(this, "Sniper_GrapnelAttack", PlayerAction.SpellA);
            m_grapnelAttack.InitializeLogic();
            m_mineAttack = new SniperMineAttack(this, "Sniper_Mine");
            m_mineAttack.InitializeLogic();
            m_mineProjectileObj.Initialize(m_mineAttack.name);
            m_empowerShot = new SniperEmpowerShot(this, "Sniper_EmpowerShot", "Sniper_EmpowerShot");
            m_empowerShot.InitializeLogic();

            currentAttack = m_normalShot;
        }

        /// <summary>
        /// The tint is reset to white so the sprite's own colours show. When not empowered, the
        /// first match in the order BasicShot, PierceShot, PowerShot, FastShot picks the sprite;
        /// with none matched, the previous sprites stay. When empowered, the red sprites are always
        /// used.
        /// </summary>
        public void SetSniperLaserColour()
        {
            m_sniperAimLaser.TextureColor = Color.White;
            m_sniperAimEnd.TextureColor = Color.White;

            if (isEmpowered == false)
            {
                if (HasEquippedEquipment(EquipmentType.SNP_BasicShot))
                {
                    m_sniperAimLaser.ChangeSprite("Sniper_AimLaser_Red");
                    m_sniperAimEnd.ChangeSprite("Sniper_LaserEnd_Red");
                }
                else if (HasEquippedEquipment(EquipmentType.SNP_PierceShot))
                {
                    m_sniperAimLaser.ChangeSprite("Sniper_AimLaser_Yellow");
                    m_sniperAimEnd.ChangeSprite("Sniper_LaserEnd_Yellow");
                }
                else if (HasEquippedEquipment(EquipmentType.SNP_PowerShot))
                {
                    m_sniperAimLaser.ChangeSprite("Sniper_AimLaser_Green");
                    m_sniperAimEnd.ChangeSprite("Sniper_LaserEnd_Green");
                }

                else if (HasEquippedEquipment(EquipmentType.SNP_FastShot))
                {
                    m_sniperAimLaser.ChangeSprite("Sniper_AimLaser_Purple");
                    m_sniperAimEnd.ChangeSprite("Sniper_LaserEnd_Purple");
                }
            }
            else
            {
                m_sniperAimLaser.ChangeSprite("Sniper_AimLaser_Red");
                m_sniperAimEnd.ChangeSprite("Sniper_LaserEnd_Red");
            }
                        
        }

        /// <summary>
        /// SNP_GroundHook gives yellow. SNP_KillHook keeps whatever sprite is loaded and only tints
        /// it black. All other cases get red.
        /// </summary>
        public void SetSniperGrapnelColour()
        {
            m_sniperAimLaser.TextureColor = Color.White;
            m_sniperAimEnd.TextureColor = Color.White;

            if(HasEquippedEquipment(EquipmentType.SNP_GroundHook))
            {
                m_sniperAimLaser.ChangeSprite("Sniper_AimLaser_Yellow");
                m_sniperAimEnd.ChangeSprite("Sniper_LaserEnd_Yellow");
            }
            else if(HasEquippedEquipment(EquipmentType.SNP_KillHook))
            {
                m_sniperAimLaser.TextureColor = Color.Black;
                m_sniperAimEnd.TextureColor = Color.Black;
            }
            else
            {
                m_sniperAimLaser.ChangeSprite("Sniper_AimLaser_Red");
                m_sniperAimEnd.ChangeSprite("Sniper_LaserEnd_Red");
            }
        }

        /// <summary>
        /// Fires only when the rifle skill is learned or all skills are unlocked. An exhausted
        /// player plays the exhausted reaction instead of shooting.
        /// </summary>
        public override void Attack()
        {
            if (player.GetSkillAmount(SkillType.Snp_Skill_X) < 1 && !GlobalEV.UNLOCK_ALL_SKILLS)
                return;
        
            if (hasStatusEffect(StatusEffect.Exhausted))
            {
                Exhausted();
                return;
            }

            SniperAttack();
        }

        /// <summary>
        /// Left empty, so the special R input does nothing for this class.
        /// </summary>
        public override void CastSpecialR()
        {
        }

        /// <summary>
        /// While the spell A cooldown is running, the cooldown animation plays (the true argument)
        /// and no grapnel is cast.
        /// </summary>
        public override void CastSpellA()
        {
            if (player.GetSkillAmount(SkillType.Snp_Skill_A) < 1 && !GlobalEV.UNLOCK_ALL_SKILLS)
                return;
        
            if (spellACDCounter > 0)        
            {
                RunCDAnimation(true);
                return;
            }
            SniperGrapnel();
        }

        /// <summary>
        /// The spam lockout is checked before the skill. Pressing Y with a mine already down does
        /// nothing here; HandleInput triggers that mine instead.
        /// </summary>
        public override void CastSpellY()
        {
            if (m_mineSpamCounter > 0)
                return;
        
            if (player.GetSkillAmount(SkillType.Snp_Skill_Y) < 1 && !GlobalEV.UNLOCK_ALL_SKILLS)
                return;

            if (mineDropped == false)
                SniperMine();
        }
        /// <summary>
        /// While empowered, a second empowered shot cannot be started. The B cooldown is not
        /// started here; StartSpellBCoolDown sets it.
        /// </summary>
        public override void CastSpellB()
        {       
            if (player.GetSkillAmount(SkillType.Snp_Skill_B) < 1 && !GlobalEV.UNLOCK_ALL_SKILLS)
                return;
        
            if (spellBCDCounter > 0)
            {
                RunCDAnimation(false);
                return;
            }

            if (isEmpowered == false)
                EmpoweredShot();
        }

        public void FireGrapnel()
        {            
            // With no stored stick direction, the grapnel flies along the facing: (1,0), or (-1,0)
            // when flipped. A nonzero stick vector is passed on without normalizing.
            Vector2 heading = storedLeftStickDirection;
            if (heading == Vector2.Zero)
            {
                heading = new Vector2(1, 0);
                if (Flip == SpriteEffects.FlipHorizontally)
                    heading = new Vector2(-1, 0);
            }
            
            // The aim flags are cleared before firing, so Update stops rebuilding the target list
            // once the grapnel is away.
            isAiming = false;
            isGrapnelAiming = false;            
            m_grapnelProjectileObj.FireGrapnel(new Vector2(heading.X, heading.Y));
        }

        /// <summary>
        /// The multipliers compound: base 3.5 seconds, 14 with KillHook, 5.775 with PassHook, and
        /// 23.1 with both.
        /// </summary>
        public void StartGrapnelCDCounter()
        {
            float grapnelCD = 3.5f;

            if (HasEquippedEquipment(EquipmentType.SNP_KillHook))
                grapnelCD *= 4;

            if (HasEquippedEquipment(EquipmentType.SNP_PassHook))
                grapnelCD *= 1.65f;

            SetSpellACounter(grapnelCD);
        }

        public void StopGrapnel()
        {
            m_grapnelProjectileObj.StopGrapnel();
        }

        /// <summary>
        /// The mine is placed at the player's shadow, raised 10 units, on a layer just below the
        /// player. Its lifespan of 99999 keeps it until it is triggered or reset.
        /// </summary>
        public void DropMine()
        {
            m_mineProjectileObj.ResetMine();
            m_mineProjectileObj.Position = shadowPosition;
            m_mineProjectileObj.Y -= 10;
            m_mineProjectileObj.Active = true;
            m_mineProjectileObj.Visible = true;
            m_mineProjectileObj.Layer = Layer - 0.0001f;
            m_mineProjectileObj.LifeSpan = 99999f;
            m_mineProjectileObj.InitializeAttackRadius();
            m_mineProjectileObj.hasShadow = false;
            m_mineProjectileObj.shadowYOffset = 0;

            // Each bomb equipment multiplies the 0.9 second delay: BigBomb gives 2.25 seconds,
            // RiskBomb 1.8, and BigBomb with RiskBomb 4.5. When several are equipped, the last
            // ChangeSprite call decides the sprite.
            m_mineTriggerDelayCounter = 0.9f;

            if (HasEquippedEquipment(EquipmentType.SNP_BigBomb))
            {
                m_mineTriggerDelayCounter *= 2.5f;
                m_mineProjectileObj.ChangeSprite("PlayerSniper_MineBig");
                m_mineProjectileObj.hasShadow = true;
            }

            if (HasEquippedEquipment(EquipmentType.SNP_RiskBomb))
            {
                m_mineTriggerDelayCounter *= 2f;
                m_mineProjectileObj.ChangeSprite("PlayerSniper_MineRisk");
                m_mineProjectileObj.hasShadow = true;
                m_mineProjectileObj.shadowYOffset = 10;
            }

            if (HasEquippedEquipment(EquipmentType.SNP_ReviveBomb))
            {
                m_mineProjectileObj.ChangeSprite("PlayerSniper_MineRevive");
                m_mineTriggerDelayCounter *= 1.75f;
                m_mineProjectileObj.hasShadow = true;
            }

            // Any level of the mine-slow skill makes the explosion apply Slow.
            if (player.GetSkillLevel(SkillType.Snp_Mine_Slow) > 0)
                m_mineProjectileObj.givenStatusEffect = StatusEffect.Slow;

            // The animation is stopped right after firing, and Update restarts it once the trigger
            // delay reaches zero.
            Game.ProjectileManager.FireNonPooledProjectile(m_mineProjectileObj);
            m_mineProjectileObj.StopAnimation();
            mineDropped = true;
        }

        /// <summary>
        /// The time scale and sound pitch ease to 0.5 × (1 − Snp_Emp_Speed) over 0.25 seconds. For
        /// example, a skill amount of 0.2 gives 0.4. The tween IDs let the reset methods find and
        /// stop these tweens.
        /// </summary>
        public void StartTimeSlowdown()
        {
            PlaySlowTimeSnapshot();

            float slowmoAmount = 0.5f;
            float skillSlowMod = 1f - player.GetSkillAmount(SkillType.Snp_Emp_Speed);

            slowmoAmount *= skillSlowMod;

            Game.ScreenManager.arenaScreen.hsvOpacity = 0.25f;
            Tween.To(typeof(GameController), .25f, Tween.EaseNone, "timeScaleMod", slowmoAmount).ID = "TimeSlowDownScale";
            Tween.To(GameController.soundManager, .25f, Tween.EaseNone, "globalPitch", slowmoAmount).ID = "TimeSlowDownPitch";

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Empower/sfx_char_sni_b_emp_charge_complete", this, false, false);

            // The focus time is slowmo × 8, so 0.4 gives 3.2 seconds. On a Camp_Base screen it
            // becomes 999.
            float focusTimeMod = (slowmoAmount * 8);
            if (Game.ScreenManager.arenaScreen != null && Game.ScreenManager.arenaScreen is Camp_Base)
                focusTimeMod = 999;

            m_focusDurationCounter = focusTimeMod;
        }

        /// <summary>
        /// Nothing happens while the player is dead or the camera is locked to a target; the
        /// slowdown, snapshot and counter are all left in place.
        /// </summary>
        public void ResetTimeSlowdown(bool playSound)
        {
            ArenaScreen arena = Game.ScreenManager.arenaScreen;
            if (IsKilled || (arena != null && arena.cameraLockedToTarget == true))
            {
                return;
            }

            StopSlowTimeSnapshot();

            // Running slowdown tweens are stopped first, so they cannot fight the restoring tweens
            // started at the end.
            Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale");
            Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch");
            
            if (playSound)
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Empower/sfx_char_sni_b_emp_time_resume", this, false, false);

            m_focusDurationCounter = 0;

            if (arena != null)
                arena.hsvOpacity = 1;

            Tween.To(typeof(GameController), .25f, Tween.EaseNone, "timeScaleMod", 1).ID = "TimeSlowDownScale";
            Tween.To(GameController.soundManager, .25f, Tween.EaseNone, "globalPitch", 1).ID = "TimeSlowDownPitch";

        }

        /// <summary>
        /// Restores normal time and pitch at once: no tween, no sound and no check for death or
        /// camera lock.
        /// </summary>
        public void QuickResetTimeSlowdown()
        {
            StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE.IMMEDIATE);

            Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale");
            Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch");

            GameController.timeScaleMod = 1;
            GameController.soundManager.globalPitch = 1;
            m_focusDurationCounter = 0;

            ArenaScreen arena = Game.ScreenManager.arenaScreen;
            if(arena != null)
                arena.hsvOpacity = 1;
        }

        public void PlaySlowTimeSnapshot()
        {
            // Any earlier snapshot is stopped immediately, so at most one slow-time snapshot plays
            // at a time.
            StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE.IMMEDIATE);

            m_slowTimeSnapshot = GameController.soundManager.PlayEvent("snapshot:/gameplaye_slowtime", null, false, false);
        }

        public void StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_slowTimeSnapshot, stopMode);
        }

        /// <summary>
        /// The cooldown is 17.5 seconds. KillEmpower takes priority and gives 7 seconds;
        /// TripleEmpower alone gives 10.5.
        /// </summary>
        public void StartSpellBCoolDown()
        {
            float coolDownMod = 1f;

            if (HasEquippedEquipment(EquipmentType.SNP_KillEmpower))
            {
                coolDownMod = 0.40f;
            }
            else if (HasEquippedEquipment(EquipmentType.SNP_TripleEmpower))
            {
                coolDownMod = 0.6f;
            }

            float cooldown = 17.5f * coolDownMod;
            SetSpellBCounter(cooldown);
        }
        #endregion

        #region Update & Draw Functions
        public override void HandleInput()
        {
            // For a player that is not local, only a nonzero stick direction is stored, for aiming
            // and drawing. No action is started from input on this path.
            if (!player.IsLocal())
            {
                if (leftJoystickDirection != Vector2.Zero)
                    m_storedLeftStickDirection = leftJoystickDirection;
                return;
            }
            if (playingInstrument == false)
            {
                // Pressed (held) rather than JustPressed, so holding the button keeps calling
                // Attack while these states and the cancel flag allow it.
                if(State != CharacterState.KnockedDown && State != CharacterState.Stunned && State != CharacterState.Dodging &&
                    player.inputMap.Pressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_USE) && m_cancelAttackPressed == false)
                    Attack();

                // The Y press triggers a dropped mine once its delay has elapsed. Otherwise, with
                // no mine down, a grapnel holding a target and the mine-grapnel skill learned, it
                // plants a mine.
                if (player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_IGNORE) && mineDropped == true && m_mineTriggerDelayCounter <= 0)
                    TriggerMine();
                else if (player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_IGNORE) && mineDropped == false && m_grapnelProjectileObj.grapnelTarget != null &&
                         player.GetSkillLevel(SkillType.Snp_Mine_Grapnel) > 0 && mineDropped == false)
                    MineGrapnel();
            }

            base.HandleInput();
        }

        /// <summary>
        /// Restarts the 0.1 second ramp that Update feeds into the mine_prep sound parameter.
        /// </summary>
        public void PlayMineSFX()
        {
            m_mineSFXCounter = 0.1f;
            m_mineSFXInstance = GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_prep_fiddle", m_mineProjectileObj, false, false);
        }

        public void StopMineSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_mineSFXInstance, stopMode);

        }
        /// <summary>
        /// Stops the mine sound immediately, resets the projectile and frees the mine slot, so a
        /// new mine can be placed.
        /// </summary>
        public void ForceDestroyMine()
        {
            StopMineSFX(STOP_MODE.IMMEDIATE);

            m_mineProjectileObj.Reset();
            mineDropped = false;
        }

        public override void Update(float elapsedSeconds)
        {
            // Only the reload sound matching the equipped shot advances, so only one of the two
            // can fire on the reload frames.
            if (HasEquippedEquipment(EquipmentType.SNP_FastShot))
                m_reloadFastFrameSound.Update(elapsedSeconds);
            else
                m_reloadFrameSound.Update(elapsedSeconds);

            if(m_mineTriggerDelayCounter > 0)
            {
                m_mineTriggerDelayCounter -= elapsedSeconds;
            }

            // Starts the mine animation once the trigger delay has elapsed, unless it is already
            // playing.
            if(m_mineTriggerDelayCounter <= 0 && m_mineProjectileObj != null && m_mineProjectileObj.IsAnimating == false)
            {
                m_mineProjectileObj.PlayAnimation();
            }


            if(m_mineSpamCounter > 0)
            {
                m_mineSpamCounter -= elapsedSeconds;
            }

            if(m_mineSFXCounter > 0)
            {
                m_mineSFXCounter -= elapsedSeconds;
            }

            if (m_mineSFXInstance != null)
            {
                // Maps the remaining time to 0–10. A counter of 0.05 gives (0.1 − 0.05) / 0.1 × 10
                // = 5; once the counter drops below zero, the value clamps at 10.
                float mineSFXPercent = MathHelper.Clamp((0.1f - m_mineSFXCounter) / 0.1f * 10f, 0f, 10f);
                m_mineSFXInstance.setParameterValue("mine_prep", mineSFXPercent);
            }

            //Ensures that the laser is frequently being updated
            if (isAiming == true || isGrapnelAiming == true)
                FindAllTargetedObjs();

            // When the focus time runs out, the counter is set to 0.1 before the reset.
            // ResetTimeSlowdown zeroes it on success; if it returns early because of death or
            // camera lock, the 0.1 makes Update try again 0.1 seconds later.
            if (m_focusDurationCounter > 0)
            {
                m_focusDurationCounter -= elapsedSeconds;

                if(m_focusDurationCounter <= 0)
                {
                    m_focusDurationCounter = 0.1f;
                    ResetTimeSlowdown(true); 
                }
            }

            // Because && binds tighter than ||, this reads as (Attack held and aiming and aim
            // animation done) or (SpellB held and aiming and aim animation done).
            if (player.inputMap.Pressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_IGNORE) && isAiming == true &&
                aimingAnimComplete == true || player.inputMap.Pressed(PlayerAction.SpellB, BrawlerMap.Locking.LOCK_IGNORE) && isAiming == true &&
                aimingAnimComplete == true)
            {
                // Angles strictly between 45 and 135 pick the down pose, and angles strictly
                // between −135 and −45 pick the up pose. Everything else, including the exact
                // boundaries, picks the forward pose.
                float aimingAngle = CDGMath.VectorToAngle(storedLeftStickDirection);
                if (aimingAngle > 45f && aimingAngle < 135f)
                {
                    PlayAnimation("Attack1DownTellEnd", "Attack1DownTellEnd");
                    if (m_previousAimLabel != "Attack1DownTellEnd")
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim_switch", this, false, false);
                        m_previousAimLabel = "Attack1DownTellEnd";
                    }
                }
                else if (aimingAngle < -45f && aimingAngle > -135f)
                {
                    PlayAnimation("Attack1UpTellExit", "Attack1UpTellExit");
                    if (m_previousAimLabel != "Attack1UpTellExit")
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim_switch", this, false, false);
                        m_previousAimLabel = "Attack1UpTellExit";
                    }
                }
                else
                {
                    PlayAnimation("Attack1ForwardTellEnd", "Attack1ForwardTellEnd");
                    if (m_previousAimLabel != "Attack1ForwardTellEnd")
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim_switch", this, false, false);
                        m_previousAimLabel = "Attack1ForwardTellEnd";
                    }
                }

                UpdateFlipInput();
            }

            if (isEmpowered)
            {
                m_empoweredIcon.UpdateTargetPos();
            }
            
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// The laser reach is 1160 divided by camera zoom: zoom 2 gives 580 and zoom 0.5 gives
        /// 2320. The search then shortens it to the first blocking hit.
        /// </summary>
        public void FindAllTargetedObjs()
        {
            m_laserLength = 1160 * (1f / Game.Camera.Zoom);

            m_objHitList.Clear();
            m_objsToHitList.Clear();
            m_hitboxList.Clear();
            m_pointDistanceList.Clear();

            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            // Only the first count entries of the enemy array are read.
            int enemyCount = arenaScreen.currentAndGlobalEnemyArray_count;
            for(int i = 0; i < enemyCount; ++i)
            {
                m_objHitList.Add(arenaScreen.currentAndGlobalEnemyArray[i]);
            }
            // Hulls are appended after the enemies, so every enemy is placed in the ordered lists
            // before any hull is tested.
            m_objHitList.AddRange(arenaScreen.currentZone.collHullList);

            Vector2 heading = storedLeftStickDirection;
            if (heading == Vector2.Zero)
            {
                heading = new Vector2(1, 0);
                if (Flip == SpriteEffects.FlipHorizontally)
                    heading = new Vector2(-1, 0);
            }
            // Normalized so the line end lies exactly m_laserLength from the player.
            heading.Normalize();

            float directionAimingAngle = CDGMath.VectorToAngle(heading);

            // The enemy test line starts 100 units behind the player. Hulls below use Position
            // instead, so only enemies get this rear extension.
            Vector2 lineStartPoint = this.Position - (heading * 100);
            Vector2 lineEndPoint = this.Position + (heading * m_laserLength);
            bool isAimingGroundTarget = true;

            if (isGrapnelAiming == true)
                isAimingGroundTarget = false;

            foreach (GameObj gameObj in m_objHitList)
            {
                // Every entry that is not an enemy is handled as a BrawlerCollHullObj in the else
                // branch.
                EnemyObj enemy = gameObj as EnemyObj;
                BrawlerCollHullObj wood = gameObj as BrawlerCollHullObj;
                if (enemy != null)
                {
                    // Besides the liveness checks, ground aiming skips enemies knocked down on the
                    // ground but still accepts airborne ones. Grapnel aiming skips any enemy that
                    // is knocked down or airborne. With PassHook equipped, grapnel aiming ignores
                    // enemies entirely.
                    if (enemy.isTargetable == true && enemy.Collidable == true && (HasEquippedEquipment(EquipmentType.SNP_PassHook) == false || isGrapnelAiming == false) && enemy.Active == true && enemy.IsKilled == false && enemy.isSpawning == false && enemy.State != CharacterState.Dying &&
                        enemy.State != CharacterState.Dodging && (isAimingGroundTarget == true || enemy.State != CharacterState.KnockedDown && enemy.inAir == false) &&
                        (isAimingGroundTarget == false || enemy.State != CharacterState.KnockedDown || enemy.inAir == true))
                    {
                        // When flipped, aim angles sit near ±180, so an enemy angle of the
                        // opposite sign is moved by 360. For example, aim 170 and enemy −170
                        // becomes 190, which falls inside 170 ± 90.
                        float angleToEnemy = CDGMath.AngleBetweenPts(shadowPosition, enemy.shadowPosition);
                        if (Flip == SpriteEffects.FlipHorizontally)
                        {
                            if (angleToEnemy > 0 && directionAimingAngle < 0)
                                angleToEnemy -= 360;
                            else if (angleToEnemy < 0 && directionAimingAngle > 0)
                                angleToEnemy += 360;
                        }
                        
                        CDGRect r;

                        SpriteSystem2.Hitbox[] enemyHBArray = enemy.HitboxesArray;
                        int enemyHBCount = enemy.HitboxesCount;
                        for (int i = 0; i < enemyHBCount; ++i)
                        {
                            SpriteSystem2.Hitbox hb = enemyHBArray[i];
                            if (hb.Type == SpriteSystem2.HitboxType.Body)
                            {
                                r = new CDGRect(hb.X, hb.Y, hb.Width, hb.Height);
                                // For ground aiming, an airborne enemy's body box is raised by
                                // AnchorY × ScaleY before the intersection test.
                                if (isAimingGroundTarget == true && enemy.inAir == true)
                                    r.Y -= enemy.AnchorY * enemy.ScaleY;

                                bool targetIsInAngle = false;
                                if (angleToEnemy > directionAimingAngle - 90 && angleToEnemy < directionAimingAngle + 90)
                                {
                                    targetIsInAngle = true;
                                }

                                // Airborne enemies skip the 90-degree cone test and only need the
                                // line to cross their box.
                                if (enemy.inAir == true || targetIsInAngle == true)
                                {
                                    Vector2 point = CDGMath.LineToCDGRectIntersectPt(lineStartPoint, lineEndPoint, r, enemy.Rotation, Vector2.Zero);
                                    if (point.X != float.MaxValue) //Point exists
                                    {
                                        // Each enemy contributes at most one hit, from its first
                                        // body hitbox the line crosses. The hit is placed by
                                        // insertion: with distances [100, 300], a new hit at 200
                                        // lands at index 1, giving [100, 200, 300]; a hit farther
                                        // than all entries is appended.
                                        if (m_objsToHitList.Count < 1)
                                        {
                                            m_objsToHitList.Add(enemy);
                                            m_hitboxList.Add(r);
                                            m_pointDistanceList.Add(point);
                                            break;
                                        }

                                        bool pointFound = false;
                                        for (int j = 0; j < m_pointDistanceList.Count; j++)
                                        {
                                            Vector2 laserEndPt = m_pointDistanceList[j];
                                            float distToEnd = CDGMath.DistanceBetweenPts(AbsPosition, laserEndPt);
                                            float newPointDist = CDGMath.DistanceBetweenPts(AbsPosition, point);

                                            if (newPointDist <= distToEnd)
                                            {
                                                m_objsToHitList.Insert(j, enemy);
                                                m_hitboxList.Insert(j, r);
                                                m_pointDistanceList.Insert(j, point);
                                                pointFound = true;
                                                break;
                                            }
                                        }

                                        if (pointFound == true)
                                            break;

                                        m_objsToHitList.Add(enemy);
                                        m_hitboxList.Add(r);
                                        m_pointDistanceList.Add(point);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else // If it's not an enemy, that means it's a collHull
                {
                    // Because && binds tighter than ||, grapnel aiming tests every hull, while
                    // rifle aiming only tests hulls that neither shot type can pass.
                    if (wood.canShootThrough == false && wood.playerCanShootThrough == false || isGrapnelAiming == true)
                    {
                        // Hulls that only enemies collide with never block the laser.
                        if (wood.onlyEnemiesCollide == false)
                        {
                            SpriteSystem2.Hitbox[] woodHBArray = wood.HitboxesArray;
                            int woodHBCount = wood.HitboxesCount;
                            for (int i = 0; i < woodHBCount; ++i)
                            {
                                SpriteSystem2.Hitbox hb = woodHBArray[i];
                                if (hb.Type == SpriteSystem2.HitboxType.Terrain)
                                {
                                    // The terrain box is tested 20 units shorter than its hitbox.
                                    CDGRect r = new CDGRect(hb.X, hb.Y, hb.Width, hb.Height - 20);

                                    Vector2 point = CDGMath.LineToCDGRectIntersectPt(this.Position, lineEndPoint, r, hb.Rotation, Vector2.Zero);
                                    if (point.X != float.MaxValue) //Point exists
                                    {
                                        if (m_objsToHitList.Count < 1)
                                        {
                                            m_objsToHitList.Add(wood);
                                            m_hitboxList.Add(r);
                                            m_pointDistanceList.Add(point);
                                            break;
                                        }

                                        bool pointFound = false;
                                        for (int j = 0; j < m_pointDistanceList.Count; j++)
                                        {
                                            Vector2 laserEndPt = m_pointDistanceList[j];
                                            float distToEnd = CDGMath.DistanceBetweenPts(AbsPosition, laserEndPt);
                                            float newPointDist = CDGMath.DistanceBetweenPts(AbsPosition, point);
                                            bool forceFalsePointFound = false;

                                            EnemyObj enemyBeingChecked = m_objsToHitList[j] as EnemyObj;

                                            if (newPointDist <= distToEnd)
                                            {
                                                forceFalsePointFound = true;
                                            }

                                            // A hull is never inserted ahead of an airborne enemy,
                                            // even when it is closer. For example, with [airborne
                                            // enemy at 300], a hull at 200 is appended after it,
                                            // so the lists are not strictly sorted by distance.
                                            if (enemyBeingChecked != null && enemyBeingChecked.inAir)
                                                forceFalsePointFound = false;

                                            if (forceFalsePointFound == true)
                                            {
                                                m_objsToHitList.Insert(j, wood);
                                                m_hitboxList.Insert(j, r);
                                                m_pointDistanceList.Insert(j, point);
                                                pointFound = true;
                                                break;
                                            }
                                        }

                                        if (pointFound == true)
                                            break;

                                        m_objsToHitList.Add(wood);
                                        m_hitboxList.Add(r);
                                        m_pointDistanceList.Add(point);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The laser stops at the first entry that blocks it. With PierceShot on a normal rifle
            // aim, that is the first hull, so enemies never stop it. Otherwise it is the first
            // hull or the first enemy without pierceThrough. If nothing blocks, the zoom-based
            // length stays.
            Vector2 shortestPt = Vector2.Zero;
            if (m_objsToHitList.Count > 0)
            {
                if (HasEquippedEquipment(EquipmentType.SNP_PierceShot) && isAiming == true && isEmpowered == false)
                {
                    for (int i = 0; i < m_objsToHitList.Count; i++)
                    {
                        if (m_objsToHitList[i] is BrawlerCollHullObj)
                        {
                            shortestPt = m_pointDistanceList[i];
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_objsToHitList.Count; i++)
                    {
                        EnemyObj enemy = m_objsToHitList[i] as EnemyObj;
                        if (enemy == null || (enemy != null && !enemy.pierceThrough))
                        {
                            shortestPt = m_pointDistanceList[i];
                            break;
                        }
                    }
                }
            }


            if (shortestPt != Vector2.Zero)
            {
                // The length is measured from Position, while the lists were ordered by distance
                // from AbsPosition.
                m_laserLength = Math.Abs(CDGMath.DistanceBetweenPts(shortestPt, this.Position));
            }

            // The grapnel uses the same cutoff as the laser, so its reach ends at the first
            // blocking hit.
            m_grapnelProjectileObj.grapnelCutoff = m_laserLength;
        }

        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);

            // The state is checked after base.HitCharacter has applied the hit, so only hits that
            // knock down or stun set the cancel flag for held fire.
            if(State == CharacterState.KnockedDown || State == CharacterState.Stunned)
            {
                m_cancelAttackPressed = true;
            }
        }

        /// <summary>
        /// The empowered icon pauses and resumes together with the player's own animation.
        /// </summary>
        public override void PauseAnimation()
        {
            m_empoweredIcon.PauseAnimation();
            base.PauseAnimation();
        }

        public override void ResumeAnimation()
        {
            m_empoweredIcon.ResumeAnimation();
            base.ResumeAnimation();
        }

        /// <summary>
        /// While aiming the rifle, the facing follows the aim angle. Angles beyond ±135 face left
        /// (flipped) and all others face right. With no stick input, a flipped player stays flipped
        /// through the (−1,0) default.
        /// </summary>
        public override void UpdateFlipInput()
        {
            if (isAiming == true)
            {
                SpriteEffects originalFlip = Flip;
                if (LockFlip == false && IsKilled == false)
                {
                    Vector2 heading = storedLeftStickDirection;
                    if (heading == Vector2.Zero && Flip == SpriteEffects.FlipHorizontally)
                        heading = new Vector2(-1, 0);

                    float aimingAngle = CDGMath.VectorToAngle(new Vector2(heading.X, heading.Y));
                    if (aimingAngle < -135 || aimingAngle > 135)
                        Flip = SpriteEffects.FlipHorizontally;
                    else
                        Flip = SpriteEffects.None;
                }

                // The up and down spell animation ranges always force an unflipped sprite,
                // overriding the aim-based facing.
                if (startingIndex == GetFrameFromLabel("Spell1UpStart") && endingIndex == GetFrameFromLabel("Spell1UpEnd"))
                    Flip = SpriteEffects.None;

                if (startingIndex == GetFrameFromLabel("Spell1DownStart") && endingIndex == GetFrameFromLabel("Spell1DownEnd"))
                    Flip = SpriteEffects.None;

                // The aim-switch sound plays only when this call actually changed the facing.
                if (originalFlip != Flip)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim_switch", this, false, false);
                }
            }
            else
            {
                var currentFlip = Flip;

                // When not aiming the rifle, the base class decides the facing. The grapnel switch
                // sound plays only if that facing changed while aiming the grapnel.
                base.UpdateFlipInput();

                if (isGrapnelAiming == true && currentFlip != Flip)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Grapnel/sfx_char_sni_a_grapnel_aim_switch", this, false, false);
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // The empowered icon is drawn only while empowered, before the player sprite.
            if (isEmpowered == true)
                m_empoweredIcon.Draw(camera, elapsedSeconds);

            base.Draw(camera, elapsedSeconds);
        }

        public override void DrawAimingCone(Camera2D camera, float elapsedSeconds)
        {
            if (isAiming == true || isGrapnelAiming == true)
            {
                m_sniperAimBubble.Position = Position;
                // The aim bubble spins 5 degrees per second.
                m_sniperAimBubble.Rotation += 5f * elapsedSeconds;
                m_sniperAimBubble.Draw(camera, elapsedSeconds);
                Vector2 heading = storedLeftStickDirection;

                if(heading == Vector2.Zero)
                {
                    if (Flip == SpriteEffects.None)
                    {
                        heading.X = 1;
                    }
                    else
                    {
                        heading.X = -1;
                    }
                }

                float angle = CDGMath.AngleBetweenPts(AbsPosition, AbsPosition + new Vector2(heading.X, heading.Y));

                Vector2 inFrontBubble;
                Vector2 inFrontShot;

                // Along the aim direction, the laser starts 70 × 0.75 = 52.5 units out and the
                // indicator sits at 57 × 0.75 = 42.75.
                inFrontBubble = CDGMath.RotatedPoint(new Vector2(70 * m_sniperAimBubble.ScaleX, 0), angle);
                inFrontShot = CDGMath.RotatedPoint(new Vector2(57 * m_sniperAimBubble.ScaleX, 0), angle);

                // These clamps change m_laserLength itself, and the clamped value stays until the
                // next FindAllTargetedObjs call. A PierceShot rifle aim shrinks it to zero.
                if (isGrapnelAiming == true && m_laserLength > m_grapnelProjectileObj.grapnelDistance)
                {
                    m_laserLength = m_grapnelProjectileObj.grapnelDistance;
                }

                if (HasEquippedEquipment(EquipmentType.SNP_PierceShot) && isAiming == true && isEmpowered == false)
                {
                    m_laserLength = 0;
                }

                m_sniperAimLaser.Opacity = 1; 
                // The rifle laser stays faint until the aim animation completes; the grapnel laser
                // is always fully opaque.
                if (aimingAnimComplete == false && isGrapnelAiming == false)
                {
                    m_sniperAimLaser.Opacity = 0.15f;
                }

                m_sniperAimLaser.Scale = Vector2.One;
                m_sniperAimLaser.Rotation = 0f;
                // The width runs from the bubble edge to the laser end. For example, length 580
                // with a bubble scale of 0.75 spans 527.5 units, divided by the sprite width to
                // get ScaleX.
                m_sniperAimLaser.ScaleX = (m_laserLength - (70 * m_sniperAimBubble.ScaleX)) / m_sniperAimLaser.SpriteBounds.Width;
                m_sniperAimLaser.ScaleY = 0.7f;
                m_sniperAimLaser.Position = Position + inFrontBubble;
                m_sniperAimLaser.Rotation = angle;
                m_sniperAimLaser.Draw(camera, elapsedSeconds);

                // The empowered tint is set after this frame's laser draw, so the laser shows it
                // from the next frame, while the end marker below copies it now. Of the equipment
                // tints, the last match wins: TripleEmpower, then KillEmpower, then BombEmpower.
                if(isEmpowered == true)
                {
                    m_sniperAimLaser.TextureColor = PlayerEV.SNIPER_EMPOWERED_SHOT_COLOR;

                    if(HasEquippedEquipment(EquipmentType.SNP_BombEmpower))
                    {
                        m_sniperAimLaser.TextureColor = PlayerEV.SNIPER_BOMBEMPOWER_SHOT_COLOR;
                    }
                    if(HasEquippedEquipment(EquipmentType.SNP_KillEmpower))
                    {
                        m_sniperAimLaser.TextureColor = PlayerEV.SNIPER_KILLEMPOWER_SHOT_COLOR;
                    }
                    if (HasEquippedEquipment(EquipmentType.SNP_TripleEmpower))
                    {
                        m_sniperAimLaser.TextureColor = PlayerEV.SNIPER_TRIPLESHOT_SHOT_COLOR;
                    }
                }

                
                m_sniperAimIndicator.Position = Position + inFrontShot;
                m_sniperAimIndicator.Rotation = angle;
                m_sniperAimIndicator.Draw(camera, elapsedSeconds);

                // The end marker sits m_laserLength along the aim from Position. The laser starts
                // 52.5 units out and spans the length minus 52.5, so both end at the same point.
                float angleRad = MathHelper.ToRadians(angle);
                float y = (float)(Math.Sin(angleRad) * m_laserLength);
                float x = (float)(Math.Cos(angleRad) * m_laserLength);

                m_sniperAimEnd.Position = Position + new Vector2(x, y);
                m_sniperAimEnd.Rotation = angle;
                m_sniperAimEnd.TextureColor = m_sniperAimLaser.TextureColor;
                m_sniperAimEnd.Draw(camera, elapsedSeconds);
            }
        }
        #endregion

        #region Ability stuff
        public override GameObj Clone()
        {
            // A new sniper for the same player is built and the shared state is copied by
            // PopulateClone.
            PlayerClassObj_Sniper clone = new PlayerClassObj_Sniper(Game, player);
            PopulateClone(clone);
            return clone;
        }

        /// <summary>
        /// With the sniper passive learned, an explosion is set off at the shadow position of every
        /// active player, the sniper included.
        /// </summary>
        public override void ActivateSpecialAbility()
        {
            if(player.GetSkillAmount(SkillType.Passive_Snp) > 0)
            {
                for(int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj activePlayer = Game.PlayerManager.activePlayerArray[i];

                    m_mineProjectileObj.ExplosionHelper(activePlayer.currentPlayerClass.shadowPosition);
                }
            }
        }
        #endregion

        #region State Functions
        /// <summary>
        /// The mine lockout and trigger delay are cleared before the base cooldown reset, so a new
        /// mine can be placed and triggered at once.
        /// </summary>
        public override void ResetCooldowns()
        {
            m_mineSpamCounter = 0;
            m_mineTriggerDelayCounter = 0;
            base.ResetCooldowns();
        }

        public override void ResetStates(bool resetDeathState)
        {
            m_mineSpamCounter = 0;

            // Empowerment, aiming and the hit streak are cleared. The slowdown ends silently,
            // unless the player is dead or the camera is locked, in which case ResetTimeSlowdown
            // leaves it as it is.
            isEmpowered = false;
            isAiming = false;
            aimingAnimComplete = true;
            ResetTimeSlowdown(false);
            killedEnemyWithGrapnel = false;
            consecutiveHits = 0;

            // Only a death-state reset removes a placed mine; other resets leave it in the world.
            if (resetDeathState == true)
            {
                m_mineTriggerDelayCounter = 0;
                m_mineSpamCounter = 0;
                ForceDestroyMine();    
            }

            base.ResetStates(resetDeathState);
        }
        #endregion

        #region Disposal Methods
        /// <summary>
        /// The IsDisposed check keeps base.Dispose from running again on an object that is already
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                base.Dispose();
            }
        }
        #endregion
    }
}
