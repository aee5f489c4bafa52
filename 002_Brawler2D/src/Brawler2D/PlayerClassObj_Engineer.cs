/*
 * Runs the Engineer player class: an ammo-based pistol attack, two ways to reload, a dodge roll, a
 * big shot, and floating turrets thrown from a fixed pool of ten. Input enters through Attack,
 * CastSpecialR and CastSpellA/B/Y, and the helpers they call broadcast a PlayerActions value
 * through Net.Master.Cast before changing local state. One reload path executes the reload attack.
 * The other runs a timed counter shown as a percentage speech bubble, and ResetAmmo refills when
 * the counter ends. Update drives the reload delay, auto-reload, roll movement and held-fire
 * timing. The aiming cone is a circle sprite and a triangle sprite, sized by
 * InitializeAttackRadius and composited through two shared static render targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Brawler2D
{
    /// <summary>
    /// Stat properties fold Engineer skill amounts and equipped equipment into the base class's
    /// modifier getters. Attacks other than the base shot live in fields and are swapped in through
    /// currentAttack.
    /// </summary>
    public class PlayerClassObj_Engineer : PlayerClassObj
    {
        /// <summary>
        /// Size of the turret pool built in LoadContent. SpawnTurret separately culls the
        /// shortest-lived active turret once five or more are active.
        /// </summary>
        const int MAX_TURRETS = 10;

        /// <summary>
        /// Written only through the currentAmmo setter, so it stays within 0 to maxAmmo.
        /// </summary>
        int m_currentAmmo;

        CDGEllipse m_attackEllipse; //Used to control the sprite size.
        EngineerBaseAttackEmpty m_emptyAttack;
        EngineerReloadAttack m_reloadAttack;
        EngineerRollAttack m_dodgeAttack;
        EngineerTurretAttack m_turretAttack;
        List<FloatingTurretProjectileObj> m_turretList;
        EngineerBaseAttackBig m_bigAttack;
        /// <summary>
        /// Distance travelled in the current roll. DodgeRoll zeroes it and UpdateDodge adds each
        /// frame's movement until the roll threshold is reached.
        /// </summary>
        float m_dodgeDistanceCounter;
        bool m_dodging;

        /// <summary>
        /// Set by EngineerAttack to 0.05 with ENG_SemiAttack and 100 otherwise. Update counts it
        /// down while it is non-negative and fires again only when it reaches zero with Attack
        /// held. Without that equipment, holding the button would need 100 seconds before it
        /// repeats.
        /// </summary>
        float m_shotDelayCounter;
        /// <summary>
        /// StartReloadCooldown sets this to 0.4 seconds. RDodging, AutoReload and ResetStates zero
        /// it. While it is positive, Attack returns early and Update does not play Attack1Start.
        /// </summary>
        float m_reloadDelayCounter;

        SpriteObj m_attackRadiusFilledSprite;
        SpriteObj m_attackRadiusOutlineSprite;
        SpriteObj m_attackTriangleSprite;
        /// <summary>
        /// Full-size scales computed in InitializeAttackRadius. DisplayEngineerAimingCone and
        /// ResetEngineerAimingCone tween the sprites between zero and these values.
        /// </summary>
        Vector2 m_storedAttackRadiusFilledScale;
        Vector2 m_storedAttackRadiusOutlineScale;
        Vector2 m_storedAttackTriangleRadiusScale;

        /// <summary>
        /// Static, so every Engineer instance shares these two 960x540 targets. LoadContent
        /// recreates them only when they are null or disposed.
        /// </summary>
        static RenderTarget2D m_attackCircleRT;
        static RenderTarget2D m_attackTriangleRT;

        /// <summary>
        /// Seconds left on the timed reload. Any positive value makes isReloading true.
        /// </summary>
        float m_reloadPercentCounter;
        /// <summary>
        /// Duration the timed reload started with. It is the denominator for the percentage shown
        /// in the bubble.
        /// </summary>
        float m_reloadPercentCounterStart;
        SpeechBubbleObj m_reloadPercentBubble;

        public override float AnimationSpeed
        {
            get
            {
                // While an instrument is being played, the getter returns a fixed speed. The
                // setter still writes through to the base.
                if (playingInstrument == true)
                    return PlayerEV.ENGINEER_INSTRUMENT_ANIM_SPEED;
                return base.AnimationSpeed;
            }
            set
            {
                base.AnimationSpeed = value;
            }
        }

        public override bool useCachedTec
        {
            // The getter returns false whatever was assigned. The setter still stores the value in
            // the base.
            get
            {
                return false;
            }
            set
            {
                base.useCachedTec = value;
            }
        }

        public EngineerTurretAttack turretAttack { get { return m_turretAttack; } }
        /// <summary>
        /// Covers only the timed counter from StartReloadCounter. The animated reload attack is
        /// reported by isReloadAnimating instead.
        /// </summary>
        public bool isReloading { get { return m_reloadPercentCounter > 0; } }
        public bool isReloadAnimating { get { return m_currentAttack == m_reloadAttack && m_currentAttack.isActive; } }

        public override float CurrentSpeed
        {
            get
            {
                // Playing an instrument overrides every other speed rule.
                if (playingInstrument == true)
                    return PlayerEV.PLAYER_INSTRUMENT_MOVE_SPEED;
                if (isReloading == true && dodging == false)
                {
                    if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack) == true)
                        return base.CurrentSpeed * 1f;
                    else if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack) == true)
                        return base.CurrentSpeed * 1f;
                    else if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack) == true)
                        return base.CurrentSpeed * 1f;

                    return base.CurrentSpeed * 1f;
                }
                return base.CurrentSpeed;
            }
            set
            {
                base.CurrentSpeed = value;
            }
        }

        /// <summary>
        /// Adjusts only while the big attack is current. Later equipment checks overwrite earlier
        /// ones, so ENG_SplashBigShot (1.35) beats ENG_ReloadBigShot (1.5), which beats
        /// ENG_FastBigShot (0.35). On the last shot (ammo 0) the last-shot skill adds to a second
        /// factor. For example, FastBigShot with a skill amount of 0.5 gives base × 0.35 × 1.5 =
        /// base × 0.525.
        /// </summary>
        public override float IntelligenceGlobalMods
        {
            get
            {
                float framesMod = 1f;
                float cdMod = 1f;

                if (m_currentAttack == m_bigAttack)
                {
                    if (HasEquippedEquipment(EquipmentType.ENG_FastBigShot) == true)
                        framesMod = 0.35f;
                    if (HasEquippedEquipment(EquipmentType.ENG_ReloadBigShot) == true)
                        framesMod = 1.5f;
                    if (HasEquippedEquipment(EquipmentType.ENG_SplashBigShot) == true)
                        framesMod = 1.35f;

                    if (currentAmmo == 0)
                        cdMod = 1 + player.GetSkillAmount(SkillType.Eng_BigShot_LastShot);
                }

                return base.IntelligenceGlobalMods * framesMod * cdMod;
            }
        }

        public override float IntelligenceFlatMods
        {
            get
            {
                // The skill amount is truncated to an int before it is added, so 2.7 adds 2.
                int oldest = (int)player.GetSkillAmount(SkillType.TEC_Eng);
                return base.IntelligenceFlatMods + oldest;
            }
        }

        /// <summary>
        /// Later checks win: SemiAttack (0.35) overrides StrongAttack (2.0), which overrides
        /// MultiAttack (1.4). With none of them equipped, the base value is returned unchanged.
        /// </summary>
        public override float StrengthGlobalMods
        {
            get
            {
                float dmgMod = 1f;

                if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack) == true)
                    dmgMod = 1.4f;
                if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack) == true)
                    dmgMod = 2.0f;
                if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack) == true)
                    dmgMod = 0.35f;

                return base.StrengthGlobalMods * dmgMod;
            }
        }

        public override float StrengthFlatMods
        {
            get
            {
                int oldest = (int)player.GetSkillAmount(SkillType.ATK_Eng);
                return base.StrengthFlatMods + oldest;
            }
        }

        public override float MaxHealthFlatMods
        {
            get
            {
                float health = player.GetSkillAmount(SkillType.HP_Eng);
                return base.MaxHealthFlatMods + health;
            }
        }

        /// <summary>
        /// Writes the chosen value into base.stunStr and then returns it. StrongAttack is checked
        /// last, so it wins with 7. With none of the three equipped, whatever the base already
        /// holds is returned.
        /// </summary>
        public override int stunStr
        {
            get
            {
                if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack))
                    base.stunStr = 3;
                if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack))
                    base.stunStr = 5;
                if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack))
                    base.stunStr = 7;
                return base.stunStr;
            }
        }

        /// <summary>
        /// Scans the pool in index order and returns the first inactive turret. When all ten are
        /// active, it returns the turret at index 0, which SpawnTurret then re-initialises and
        /// reuses.
        /// </summary>
        public FloatingTurretProjectileObj getFreeTurret
        {
            get
            {
                for (int i = 0; i < m_turretList.Count; i++)
                {
                    FloatingTurretProjectileObj proj = m_turretList[i];
                    if (proj.Active == false)
                        return proj; // can fit another trap
                }

                return m_turretList[0];
            }
        }

        /// <summary>
        /// Finds the active turret with the smallest currentLifeSpan. Because the comparison is
        /// strict, ties go to the lowest index. If no turret is active, nothing happens.
        /// </summary>
        public void DestroyLowestLifeActiveTurret()
        {
            float lowestTime = float.MaxValue;
            FloatingTurretProjectileObj targetTurret = null;
            for (int i = 0; i < m_turretList.Count; i++)
            {
                FloatingTurretProjectileObj proj = m_turretList[i];
                if (proj.Active == true && proj.currentLifeSpan < lowestTime)
                {
                    targetTurret = proj;
                    lowestTime = proj.currentLifeSpan;
                }
            }

            if (targetTurret != null)
                targetTurret.RunDestroyAnimation();
        }

        public int getNumActiveTurrets
        {
            get
            {
                int counter = 0;
                for (int i = 0; i < m_turretList.Count; i++)
                {
                    FloatingTurretProjectileObj proj = m_turretList[i];
                    if (proj.Active == true)
                        counter++;
                }

                return counter;
            }
        }

        public bool dodging
        {
            get { return m_dodging; }
            set { m_dodging = value; }
        }

        public int currentAmmo
        {
            get { return m_currentAmmo; }
            set
            {
                // Clamped as a float and then cast. With a maxAmmo of 12, setting 15 stores 12 and
                // setting -3 stores 0.
                m_currentAmmo = (int)MathHelper.Clamp(value, 0, maxAmmo);
            }
        }

        /// <summary>
        /// ENG_StrongAttack returns 8 × modifier before any other check. Otherwise the base is 12,
        /// SemiAttack makes it 40, and MultiAttack, checked after it, makes it 4. The product is
        /// truncated, so a capacity skill of 0.1 gives 12 × 1.1 = 13.2 → 13, and a skill of 0.25
        /// with StrongAttack gives 10.
        /// </summary>
        public int maxAmmo
        {
            get 
            {
                float ammoModifier = 1.0f + player.GetSkillAmount(SkillType.Eng_Pistol_Capacity);
                if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack))
                    return (int)(8 * ammoModifier);
                int maxAmmo = 12;
                if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack))
                    maxAmmo = 40;
                if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack))
                    maxAmmo = 4;
                return (int)(maxAmmo * ammoModifier);
            }
        }
        public CDGEllipse attackEllipse { get { return m_attackEllipse; } }

        /// <summary>
        /// During a roll with ENG_SlowRoll the result is a flat 5. Otherwise ENG_FastBigShot
        /// multiplies the base strength by zero.
        /// </summary>
        public override int knockdownStr
        {
            get
            {
                float mod = 1.0f;
                if (HasEquippedEquipment(EquipmentType.ENG_FastBigShot) == true)
                    mod = 0;
                if (HasEquippedEquipment(EquipmentType.ENG_SlowRoll) == true && State == CharacterState.Dodging)
                    return 5; // dont change with mods

                return (int)((int)base.knockdownStr * mod);
            }
        }

        /// <summary>
        /// Broadcasts the roll, stops current actions and executes the dodge attack. The roll's
        /// distance and end are then handled frame by frame in UpdateDodge.
        /// </summary>
        public void DodgeRoll()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.DodgeRoll);
            StopAllActions();
            Vector2 rollHeading = new Vector2(leftJoystickDirection.X, leftJoystickDirection.Y);
            // A neutral stick rolls the character in the direction it is facing.
            if (rollHeading == Vector2.Zero)
            {
                if (this.Flip == SpriteEffects.None)
                    rollHeading.X = 1;
                else
                    rollHeading.X = -1;
            }

            Heading = rollHeading;
            m_dodgeDistanceCounter = 0;
            // Flip follows the final heading, so a purely vertical roll (X = 0) faces right.
            if (HeadingX < 0)
                Flip = SpriteEffects.FlipHorizontally;
            else
                Flip = SpriteEffects.None;

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Roll/sfx_char_eng_a_roll_normal", this);

            currentAttack = m_dodgeAttack;

            // Every attack Execute call in this class runs inside this NetScope<Forced> block.
            using (new NetScope<Forced>())
            {
                currentAttack.Execute();
            }

            ArenaScreen artFILE = Game.ScreenManager.arenaScreen;
            // Mastery points are granted only when the arena screen exists and its current zone is
            // an arena.
            if (artFILE != null && artFILE.currentZone.isArena == true)
            {
                player.SetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonA, 1, true);
            }

            // ENG_ReloadRoll refunds ammo rounded up from 35% of the maximum, for example 12 ×
            // 0.35 = 4.2 → 5. The setter clamps the total at maxAmmo.
            if (HasEquippedEquipment(EquipmentType.ENG_ReloadRoll) == true)
            {
                if (currentAmmo <= 0)
                {
                    currentAmmo += (int)Math.Ceiling(maxAmmo * 0.35f);
                }
                else
                {
                    currentAmmo += (int)Math.Ceiling(maxAmmo * 0.35f);
                }
            }
        }

        /// <summary>
        /// Broadcasts and plays the reloading feedback (HUD animation, colour flash, fade-up text),
        /// then returns the current isReloading value. Attack uses that value to decide whether to
        /// stop.
        /// </summary>
        public bool AttackIsReloading()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.AttackIsReloading);
            m_smallHUD.RunTankShieldBreakAnimation();
            ChangeColour(Color.LightSteelBlue, 0.5f, 0.1f);
            DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_RELOADING", Color.PowderBlue);
            return isReloading;
        }

        /// <summary>
        /// Broadcast and HUD animation only; it changes no reload state.
        /// </summary>
        public void AttackIsNotReloading()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.AttackIsNotReloading);
            m_smallHUD.RunTankShieldBreakAnimation();
        }

        /// <summary>
        /// Reload path used when the character is not rolling: it clears the reload delay and plays
        /// the reload attack instead of running the timed counter.
        /// </summary>
        public void RDodging()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.RDodging);
            m_reloadDelayCounter = 0;
            StopAllActions();

            currentAttack = m_reloadAttack;
            using (new NetScope<Forced>())
            {
                currentAttack.Execute();
            }
        }

        /// <summary>
        /// Reload path used mid-roll, where the reload attack cannot be executed; it starts the
        /// timed percentage counter instead.
        /// </summary>
        public void RNoDodging()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.RNoDodging);
            StartReloadCounter();
        }

        /// <summary>
        /// Sets the held-fire delay that Update counts down. Ammo is not decremented here.
        /// </summary>
        public void EngineerAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.EngineerAttack);
            if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack))
                m_shotDelayCounter = 0.05f;
            else
                m_shotDelayCounter = 100f;
        }

        /// <summary>
        /// Feedback shown when a reload is requested with ammo already at maximum.
        /// </summary>
        public void RFullAmmo()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.RFullAmmo);
            DrawFadeUpTextFast("LOC_ID_STATUS_TEXTS_AMMO_MAX", Color.PowderBlue);
            m_smallHUD.RunTankShieldBreakAnimation();
        }

        public void BTurretAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.BTurretAttack);
            StopAllActions();
            currentAttack = m_turretAttack;
            using (new NetScope<Forced>())
            {
                currentAttack.Execute();
            }
        }

        public void YBigAttack()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.YBigAttack);
            StopAllActions();
            currentAttack = m_bigAttack;
            using (new NetScope<Forced>())
            {
                currentAttack.Execute();
            }
        }

        public void YReloading()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.YReloading);
            m_smallHUD.RunTankShieldBreakAnimation();
            ChangeColour(Color.LightSteelBlue, 0.5f, 0.1f);
            DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_RELOADING", Color.PowderBlue);
        }

        /// <summary>
        /// Reload and turret attacks stay null until InitializeAttackLogic creates them.
        /// </summary>
        public PlayerClassObj_Engineer(GameController game, PlayerObj player) :
            base(game, player, "PlayerEngineer_Character")
        {
            this.Name = "Player_Medic";
            m_objType = 4;
            m_classType = ClassType.Engineer;

            dodging = false;

            // nulls
            m_reloadAttack = null;
            m_turretAttack = null;
        }

        /// <summary>
        /// Iterator: the turret pool, cone sprites, render targets and bubble are created before
        /// the base content loads, and one null is yielded for each step of the base enumeration.
        /// Nothing here runs until the caller enumerates the result.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_walkFrameSound = new FrameSound(this, new int[] { 17, 21 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_waterFrameSound = new FrameSound(this, new int[] { 17, 21 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet");
			
			m_waterFrameFunction = new FrameFunction(this, new int[] { 17, 21 }, this, "RunWaterRippleEffect");

            m_instrument6Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_kick";
            m_instrument8Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_snare";
            m_instrument1Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_hats_open";
            m_instrument2Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_ride";
            m_instrument3Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_tom_b";
            m_instrument4Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_tom_a";
            m_instrument5Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_hats_closed";
            m_instrument7Name = "event:/Music/interactive instruments/mus_interactiveinstrument_drums/mus_interactiveinstrument_drums_crash";

            // All ten turrets are created inactive, with shared scale, shadow and animation
            // settings. getFreeTurret hands them out later.
            m_turretList = new List<FloatingTurretProjectileObj>();
            for (int i = 0; i < MAX_TURRETS; i++)
            {
                FloatingTurretProjectileObj proj = new FloatingTurretProjectileObj(this);
                proj.Scale = new Vector2(2.5f, 2.5f);
                proj.shadowYOffset = 12;
                proj.shadowWidth = 30;
                proj.hasShadow = true;
                proj.AnimationSpeed = 1.0f / 30;
                proj.Active = false;
                m_turretList.Add(proj);
            }

            m_attackRadiusFilledSprite = new SpriteObj("Circle_Sprite");
            m_attackRadiusOutlineSprite = new SpriteObj("CircleRadius_Sprite");
            m_attackTriangleSprite = new SpriteObj("Triangle_Sprite");

            // Reuses the shared targets when another instance has already created them and they
            // are still live.
            if (m_attackCircleRT == null || (m_attackCircleRT != null && m_attackCircleRT.IsDisposed == true))
                m_attackCircleRT = new RenderTarget2D(Game.GraphicsDevice, 960, 540);
            if (m_attackTriangleRT == null || (m_attackTriangleRT != null && m_attackTriangleRT.IsDisposed == true))
                m_attackTriangleRT = new RenderTarget2D(Game.GraphicsDevice, 960, 540);

            m_reloadPercentBubble = new SpeechBubbleObj();
            m_reloadPercentBubble.SetNonLocText("0", false);
            m_reloadPercentBubble.ForceWidth(40.0f);
            m_reloadPercentBubble.target = this;
            m_reloadPercentBubble.targetOffset = new Vector2(30, -15);
            // The bubble starts at zero scale and stays invisible until StartReloadCounter tweens
            // it up to 1.
            m_reloadPercentBubble.Scale = Vector2.Zero;

            foreach (object obj in base.LoadContent())
                yield return null;
        }

        /// <summary>
        /// classColour is set before base.Initialize runs. Ammo is filled from maxAmmo, which reads
        /// skills and equipment. InitializeAttackRadius scales sprites made in LoadContent, so
        /// LoadContent must already have run.
        /// </summary>
        public override void Initialize()
        {
            classColour = PlayerEV.ENGINEER_COLOUR;
            base.Initialize();

            //Align the shadow correctly for this character
            shadowYOffset = 28;
            targetSpriteEllipseRatio = PlayerEV.ENGINEER_TURRET_THROW_RATIO; //The enginner's turret uses an elliptical shadow because it's in the air.

            currentAmmo = maxAmmo;

            InitializeAttackRadius();
        }

        /// <summary>
        /// Range = 215 × (1 + range skill), and each equipped attack type then multiplies it. For
        /// example, a skill of 0.2 gives 258, and StrongAttack raises that to 387. The ellipse's
        /// vertical radius is the range divided by ENGINEER_FIRE_RANGE_ELLIPSE_RATIO.
        /// </summary>
        public void InitializeAttackRadius()
        {
            float attackRatio = 1.0f / PlayerEV.ENGINEER_FIRE_RANGE_ELLIPSE_RATIO;
            float rangeMod = 0;
            float range = 0f;

            rangeMod = player.GetSkillAmount(SkillType.Eng_Pistol_Range);

            range = 215f * (1 + rangeMod);
            if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack) == true)
                range *= 1.50f;
            if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack) == true)
                range *= 0.825f;
            if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack) == true)
                range *= 1.25f;
            m_attackEllipse = new CDGEllipse(0, 0, range, range * attackRatio);

            // Scale is reset to one before Bounds is read, so each sprite is stretched to exactly
            // the ellipse's diameter on both axes.
            m_attackRadiusFilledSprite.Scale = Vector2.One;
            m_attackRadiusFilledSprite.Scale = new Vector2(m_attackEllipse.radiusX * 2, m_attackEllipse.radiusY * 2) /
                new Vector2(m_attackRadiusFilledSprite.Bounds.Width, m_attackRadiusFilledSprite.Bounds.Height);

            m_attackRadiusOutlineSprite.Scale = Vector2.One;
            m_attackRadiusOutlineSprite.Scale = new Vector2(m_attackEllipse.radiusX * 2, m_attackEllipse.radiusY * 2) /
                new Vector2(m_attackRadiusOutlineSprite.Bounds.Width, m_attackRadiusOutlineSprite.Bounds.Height);

            //Triangle uses width for the X and radius for the Y. THIS ALSO ISN'T STRETCHED
            m_attackTriangleSprite.Scale = Vector2.One;
            m_attackTriangleSprite.Rotation = 0;

            float height = m_attackTriangleSprite.Bounds.Height;
            float width = m_attackTriangleSprite.Bounds.Width;
            // Half-angle of the cone in degrees. Later checks override earlier ones, so SemiAttack
            // (9) wins over StrongAttack (3) and MultiAttack (75).
            float targetAngle = 52;
            if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack) == true)
                targetAngle = 75;
            if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack) == true)
                targetAngle = 3;
            if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack) == true)
                targetAngle = 9;

            // Triangle height comes from tan(angle) × width, doubled. For example, with 52° and a
            // width of 100, tan ≈ 1.28 gives 128, a spread of 256, and a Y scale of 256 / height,
            // all multiplied by 2.5 along with X.
            float horzRad = (float)Math.Tan(MathHelper.ToRadians(targetAngle)) * width;
            float horzDiam = horzRad * 2;
            float yXRatio = horzDiam / height;
            m_attackTriangleSprite.Scale = new Vector2(1, yXRatio) * 2.5f;

            m_attackRadiusFilledSprite.TextureColor = classColour;
            m_attackRadiusOutlineSprite.TextureColor = classColour;
            // OnSwapIn later overwrites this triangle colour with the class or equipment colour.
            m_attackTriangleSprite.TextureColor = new Color(110, 170, 50);

            // Snapshots of the full-size scales, restored by the show and hide methods and by
            // ResetStates.
            m_storedAttackRadiusFilledScale = m_attackRadiusFilledSprite.Scale;
            m_storedAttackRadiusOutlineScale = m_attackRadiusOutlineSprite.Scale;
            m_storedAttackTriangleRadiusScale = m_attackTriangleSprite.Scale;
        }

        /// <summary>
        /// Only the base shot goes into m_attackList and becomes currentAttack. The big, reload,
        /// turret, dodge and empty attacks are kept in fields and swapped in by the cast methods.
        /// The turret pool from LoadContent is initialised here, so LoadContent must come first.
        /// </summary>
        protected override void InitializeAttackLogic()
        {
            m_attackList.Clear();

            EngineerBaseAttack baseAttack = new EngineerBaseAttack(this, "Engineer_Attack");
            baseAttack.InitializeLogic();
            m_attackList.Add(baseAttack);
            currentAttack = attackList[0];

            m_bigAttack = new EngineerBaseAttackBig(this, "Engineer_Attack_Big");
            m_bigAttack.InitializeLogic();

            m_reloadAttack = new EngineerReloadAttack(this, "Engineer_Reload");
            m_reloadAttack.InitializeLogic();

            m_turretAttack = new EngineerTurretAttack(this, "Engineer_AttackTurret", PlayerAction.SpellB);
            m_turretAttack.InitializeLogic();

            foreach (FloatingTurretProjectileObj proj in m_turretList)
                proj.Initialize("Engineer_AttackTurret");

            m_dodgeAttack = new EngineerRollAttack(this, "Engineer_Dodge");
            m_dodgeAttack.InitializeLogic();
			
			m_emptyAttack = new EngineerBaseAttackEmpty(this, "Engineer_Attack");
            m_emptyAttack.InitializeLogic();
        }

        /// <summary>
        /// The order matters: reload handling, then the reload delay, then the skill gate, then the
        /// roll and exhaustion checks. Only the final branch fires, and it fires only when ammo
        /// remains. Reaching the end with zero ammo falls into CastSpecialR to start a reload.
        /// </summary>
        public override void Attack()
        {
            //Reloading logic
            if (currentAmmo <= 0)
            {
                // At zero ammo with the timed reload running, only the not-reloading broadcast is
                // sent. Otherwise the reloading feedback plays, and the method stops if a timed
                // reload is active.
                if (isReloading == true)
                    AttackIsNotReloading();
                else if (AttackIsReloading())
                    return; // not reloading unless at 0 and on first attack
            }

            // While the timed reload is running, the feedback plays and the method returns. At
            // zero ammo with no reload running, execution continues so that CastSpecialR can start
            // one.
            if (isReloading == true || currentAmmo <= 0)
            {
                m_smallHUD.RunTankShieldBreakAnimation();
                ChangeColour(Color.LightSteelBlue, 0.5f, 0.1f);
                DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_RELOADING", Color.PowderBlue);
                if (isReloading == true)
                    return;
            }

            if (m_reloadDelayCounter > 0)
                return;
            // The main attack requires at least one point in its skill, unless
            // GlobalEV.UNLOCK_ALL_SKILLS is set.
            if (player.GetSkillAmount(SkillType.Eng_Skill_X) < 1) //Main Attack
                if (GlobalEV.UNLOCK_ALL_SKILLS == false)
                    return;

            //Things that stop this attack from firing.
            if (dodging == true)
            {
                // Mid-roll with ammo left, firing is blocked. At zero ammo, a timed reload starts,
                // and the later CastSpecialR call does nothing because isReloading is now true.
                if (currentAmmo <= 0)
                    StartReloadCounter();
                else
                    return;
            }
            if (hasStatusEffect(StatusEffect.Exhausted) == true)
            {
                Exhausted();
            }
            else
            {
                if (currentAmmo > 0)
                {
                    base.Attack();
                    EngineerAttack();
                    return;
                }
                CastSpecialR();
            }
        }

        /// <summary>
        /// Reloads only when below maximum and no timed reload is running. Outside a roll it plays
        /// the reload attack, and during a roll it uses the timed counter. At full ammo it shows
        /// the ammo-max text. Below maximum while already reloading, nothing happens.
        /// </summary>
        public override void CastSpecialR()
        {
            //If reload
            if (currentAmmo < maxAmmo && isReloading == false)
            {
                if (dodging == false)
                    RDodging();
                else
                    RNoDodging();
            }
            else if (currentAmmo >= maxAmmo)
                RFullAmmo();
        }

        public override void CastSpellA()
        {
            // The roll requires its skill point unless all skills are unlocked.
            if (player.GetSkillAmount(SkillType.Eng_Skill_A) < 1) //Roll
                if (GlobalEV.UNLOCK_ALL_SKILLS == false)
                    return;

            // A roll cannot start mid-roll or during the Spell A cooldown, and the cooldown
            // animation plays instead.
            if (dodging == true || spellACDCounter > 0)
            {
                RunCDAnimation(true);
                return;
            }
            else
                DodgeRoll();

        }

        public override void CastSpellB()
        {
            if (player.GetSkillAmount(SkillType.Eng_Skill_B) < 1) //Turret
                if (GlobalEV.UNLOCK_ALL_SKILLS == false)
                    return;

            // During the Spell B cooldown (set in SpawnTurret), only the cooldown animation plays.
            if (spellBCDCounter > 0)
            {
                RunCDAnimation(false);
                return;
            }
            else
                BTurretAttack();
        }

        public override void CastSpellY()
        {
            if (player.GetSkillAmount(SkillType.Eng_Skill_Y) < 1) //Big Attack
                if (GlobalEV.UNLOCK_ALL_SKILLS == false)
                    return;

            // Mirrors Attack: reloading feedback plays, and a running timed reload blocks the
            // shot. At zero ammo without a reload, execution falls through to CastSpecialR.
            if (isReloading == true || currentAmmo <= 0)
            {
                YReloading();
                
                if (isReloading == true)
                    return;
            }

            if (currentAmmo > 0)
                YBigAttack();
            else
                CastSpecialR();
        }

        public FloatingTurretProjectileObj SpawnTurret(Vector2 direction)
        {
            // Picks a pooled turret, resets its attack radius and places it 12 units above the
            // player's shadow. storedPos keeps that starting point.
            FloatingTurretProjectileObj proj = getFreeTurret;

            proj.InitializeAttackRadius();

            proj.Position = shadowPosition - new Vector2(0, 12);
            proj.storedPos = proj.Position;

            proj.Visible = true;
            proj.fakeWeighted = true;
            proj.Collidable = true;

            // Counted before this turret is activated. With five or more already active, the one
            // closest to expiring starts its destroy animation.
            int targetCount = getNumActiveTurrets;
            if (targetCount >= 5)
                DestroyLowestLifeActiveTurret();
            // Base lifespan 5 × (1 + duration skill), then the drone equipment multiplies it. For
            // example, a skill of 0.2 gives 6.0, and ENG_AirDrone raises that to 9.0.
            proj.LifeSpan = 5.0f * (1.0f + player.GetSkillAmount(SkillType.Eng_Turret_Duration));
            if (HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                proj.LifeSpan *= 0.9f;
            if (HasEquippedEquipment(EquipmentType.ENG_MultiDrone) == true)
                proj.LifeSpan *= 0.75f;
            if (HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                proj.LifeSpan *= 1.50f;

            proj.Active = true;
            Game.ProjectileManager.FireNonPooledProjectile(proj);

            // Squashes the throw onto the same ellipse as the turret shadow. newAngle = atan(R ×
            // tan(baseAngle)), where R is ENGINEER_TURRET_THROW_RATIO. Atan returns only -90° to
            // 90°, so ±π restores the left-hand quadrants.
            float baseAngle = CDGMath.VectorToAngle(direction);
            double newAngle = Math.Atan((250 * Math.Tan((baseAngle * Math.PI) / 180)) / (250.0f * (1f / PlayerEV.ENGINEER_TURRET_THROW_RATIO)));
            if (baseAngle > 90)
                newAngle += Math.PI;
            else if (baseAngle < -90)
                newAngle -= Math.PI;

            // The point on an ellipse with X radius 250 and Y radius 250 / R. At 0° it is (250,
            // 0), giving jumpRatio 1 and speed 675. Straight up or down, the distance becomes
            // about 250 / R. Speed is scaled by the same ratio as distance.
            Vector2 correctedVector = new Vector2((float)(250 * Math.Cos(newAngle)), (float)(250.0f * (1f / PlayerEV.ENGINEER_TURRET_THROW_RATIO) * Math.Sin(newAngle)));
            float newJumpDistance = CDGMath.DistanceBetweenPts(Vector2.Zero, correctedVector); // 250 is default jump distance for engineer
            float jumpRatio = newJumpDistance / 250f;

            proj.HeadingX = direction.X;
            proj.HeadingY = direction.Y;
            proj.CurrentSpeed = 675.0f * jumpRatio;
            proj.jumpDistance = newJumpDistance;
            // Heading, speed and jumpDistance must all be set before the fake vertical
            // acceleration is calculated from them.
            proj.CalculateFakeAccelerationY();

            //Increase the Spell B cooldown so that the ability can't be spammed 
            float jumpTime = proj.jumpDistance / proj.CurrentSpeed;
            float cdModifier = 1.0f;
            if (HasEquippedEquipment(EquipmentType.ENG_StunDrone) == true)
                cdModifier *= 1.25f;
            if (HasEquippedEquipment(EquipmentType.ENG_MultiDrone) == true)
                cdModifier *= 1.25f;
            if (HasEquippedEquipment(EquipmentType.ENG_AirDrone) == true)
                cdModifier *= 1.25f;
            float cdFinal = (12.5f * cdModifier) + proj.LifeSpan + jumpTime;
            SetSpellBCounter(cdFinal);

            return proj;
        }

        /// <summary>
        /// Updates Dodging
        /// </summary>
        public void UpdateDodge(float elapsedSeconds)
        {
            Vector2 addVelocity = Heading * CurrentSpeed * elapsedSeconds;
            float addDistance = Math.Abs(addVelocity.Length());
            m_dodgeDistanceCounter += addDistance;
            // The threshold is 175 × modifier: 105 with ENG_ReloadRoll and 350 with ENG_SlowRoll,
            // which is checked last and so wins.
            float distanceMod = 1f;
            if (HasEquippedEquipment(EquipmentType.ENG_ReloadRoll) == true)
                distanceMod = 0.6f;
            if (HasEquippedEquipment(EquipmentType.ENG_SlowRoll) == true)
                distanceMod = 2.0f;

            float distance = 175 * distanceMod;

            // On the frame the threshold is crossed, the character does not move. Instead,
            // statuses are applied, flip and input locks are released, the roll cooldown starts
            // and the stored animation speed comes back. Clearing the previous animation state
            // lets the animation be chosen again.
            if (m_dodgeDistanceCounter >= distance)
            {
                if (player.HasEquippedEquipment(ClassType.Engineer, EquipmentType.ENG_SpeedRoll) == true)
                    ApplyStatusEffect(this, StatusEffect.Haste, 1.0f, true);
                float power = player.GetSkillAmount(SkillType.Eng_Roll_Power);
                // PowerBoost is applied even when the roll-power skill is zero, with a value of 0.
                ApplyStatusEffect(this, StatusEffect.PowerBoost, 0 + power, true);

                dodging = false;
                LockFlip = false;
                State = CharacterState.Idle;
                player.inputMap.SetAllLocks(false);

                RunDodgeCooldown();
                AnimationSpeed = m_storedAnimSpeed;
                m_previousAnimationState = CharacterState.NULL;
            }
            else
                this.Position += Heading * CurrentSpeed * elapsedSeconds;

            ConstrainToCamera(elapsedSeconds);
            // Haste shadows refresh at most every 0.1 seconds, not every frame.
            m_hasteUpdateCounter -= elapsedSeconds;
            if (m_hasteUpdateCounter <= 0)
            {
                UpdateHasteShadows(elapsedSeconds);
                m_hasteUpdateCounter = 0.1f;
            }
        }

        /// <summary>
        /// Roll cooldown is 1.85 × each equipped roll modifier. For example, ENG_SlowRoll alone
        /// gives 4.81. ReloadRoll, SpeedRoll and SlowRoll together give 1.85 × 1.35 × 2 × 2.6 ≈
        /// 12.99.
        /// </summary>
        public void RunDodgeCooldown()
        {
            float abilityCDModifier = 1.85f;
            if (HasEquippedEquipment(EquipmentType.ENG_ReloadRoll) == true)
                abilityCDModifier *= 1.35f;
            if (HasEquippedEquipment(EquipmentType.ENG_SpeedRoll) == true)
                abilityCDModifier *= 2.0f;
            if (HasEquippedEquipment(EquipmentType.ENG_SlowRoll) == true)
                abilityCDModifier *= 2.6f;
            SetSpellACounter(abilityCDModifier);
        }

        public override void HandleInput()
        {
            // Remote players only record the last non-zero stick direction. That direction feeds
            // UpdateAttackEllipse and DrawAimingCone.
            if (player.IsLocal() == false)
            {
                if (leftJoystickDirection != Vector2.Zero)
                    m_storedLeftStickDirection = leftJoystickDirection;
                return;
            }

            base.HandleInput();

            // During a roll, R, Y and B are polled here in an if/else chain, so at most one fires
            // per frame. A Y cast returns immediately.
            if (State == CharacterState.Dodging)
            {
                if (player.inputMap.JustPressed(PlayerAction.SpecialR, BrawlerMap.Locking.LOCK_USE) == true && buttonRDisabled == false)
                {
                    CastSpecialR();
                }
                else if (player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_USE) == true && buttonYDisabled == false)
                {
                    CastSpellY();
                    return;
                }
                else if (player.inputMap.JustPressed(PlayerAction.SpellB, BrawlerMap.Locking.LOCK_USE) == true && buttonBDisabled == false)
                {
                    CastSpellB();
                }
            }
        }

        /// <summary>
        /// Order: reload delay, then auto-reload, then roll movement (which replaces base.Update
        /// while dodging), then held fire. Held fire is skipped while playing an instrument.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_reloadDelayCounter > 0)
                m_reloadDelayCounter -= elapsedSeconds;

            // Auto-reload runs only when alive, grounded, and not knocked down or dying.
            if (CurrentHealth > 0 && inAir == false && State != CharacterState.KnockedDown && State != CharacterState.Dying)
                AutoReload();

            if (dodging == true)
            {
                UpdateAbilityCDCounters(elapsedSeconds);
                UpdateDodge(elapsedSeconds);
                ConstrainToCamera(elapsedSeconds);
                CalculateEnemyEllipsisCollision();
            }

            if (dodging == false)
                base.Update(elapsedSeconds);

            if (playingInstrument) return;

            // Once the delay has passed, a held Attack re-enters Attack. While waiting and idle
            // with no reload delay, only the attack start-up animation plays.
            if (m_shotDelayCounter >= 0 && State != CharacterState.KnockedDown)
            {
                m_shotDelayCounter -= elapsedSeconds;

                if (player.inputMap.Pressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_USE))
                {
                    if (m_shotDelayCounter <= 0)
                    {
                        StopAllActions();
                        Attack();
                    }
                    else if (State == CharacterState.Idle && m_reloadDelayCounter <= 0)
                    {
						
                        PlayAnimation("Attack1Start", "Attack1Start");
						
                    }
                }
            }
        }

        /// <summary>
        /// The reload bubble advances before the base cooldowns. During a roll, this is the path
        /// that moves the timed reload forward.
        /// </summary>
        public override void UpdateAbilityCDCounters(float elapsedSeconds)
        {
            //Reload Shot Counter
            UpdateReloadSpeechBubble(elapsedSeconds);

            //CoolDowns
            base.UpdateAbilityCDCounters(elapsedSeconds);

        }

        /// <summary>
        /// Triggers only at zero ammo, with no timed reload running and the current attack
        /// finished. It plays the reload attack on foot and uses the timed counter mid-roll.
        /// </summary>
        public void AutoReload()
        {
            if (currentAmmo <= 0 && isReloading == false && m_currentAttack.isActive == false)
            {
                if (dodging == false)
                {
                    m_reloadDelayCounter = 0;
                    StopAllActions();
                    currentAttack = m_reloadAttack;
                    using (new NetScope<Forced>())
                    {
                        currentAttack.Execute();
                    }
                }
                else
                    StartReloadCounter();
            }
        }

        /// <summary>
        /// Durations: 1.75 s by default, 2.25 s with MultiAttack, 3.0 s with StrongAttack and 2.5 s
        /// with SemiAttack. Because this is an else-if chain, MultiAttack takes precedence. The
        /// bubble tweens up to full size over 0.15 s.
        /// </summary>
        public void StartReloadCounter()
        {
            float reloadTime = 1.75f;
            if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack) == true)
                reloadTime = 2.25f;
            else if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack) == true)
                reloadTime = 3.0f;
            else if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack) == true)
                reloadTime = 2.5f;
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_r_reload_pistol_cockback", this);

            Tween.To(m_reloadPercentBubble, 0.15f, Tweener.Ease.Back.EaseOut,
                "ScaleX", 1f, "ScaleY", 1f);

            m_reloadPercentCounter = reloadTime;
            m_reloadPercentCounterStart = reloadTime;
        }

        /// <summary>
        /// Counts the timed reload down and writes the percentage. For example, with a start of
        /// 1.75 and 0.7 left, (1 − 0.4) × 100 = 60%.
        /// </summary>
        private void UpdateReloadSpeechBubble(float elapsedSeconds)
        {
            if (m_reloadPercentCounter > 0)
            {
                //Reload time is increased if not Engineer & in solo
                if (Game.PlayerManager.isSinglePlayer == true && player.currentClassType != classType)
                    elapsedSeconds *= 0.4f;
                m_reloadPercentCounter -= elapsedSeconds;
                int percentValue = (int)((1 - m_reloadPercentCounter / m_reloadPercentCounterStart) * 100);
                percentValue = (int)MathHelper.Clamp(percentValue, 0, 100);
                m_reloadPercentBubble.SetNonLocText(percentValue + "%", false);

                // On completion, the ready sound plays after 0.15 s, pending bubble tweens are
                // stopped before the shrink, and ammo refills through ResetAmmo.
                if (m_reloadPercentCounter <= 0)
                {
                    //This is ugly but I don't think there's a better way.
                    Tween.RunFunction(0.15f, GameController.soundManager, "PlayEvent", "event:/SFX/Characters/Engineer/Pistol/sfx_char_eng_r_reload_pistol_ready", player.currentPlayerClass, false, false);

                    Tween.StopAllContaining(m_reloadPercentBubble, false);
                    Tween.To(m_reloadPercentBubble, 0.15f, Tweener.Ease.Back.EaseIn,
                        "ScaleX", 0f, "ScaleY", 0f);
                    ResetAmmo();
                }
            }
        }

        /// <summary>
        /// Moves the ellipse and all three cone sprites to the shadow position. The triangle is
        /// then rotated toward the stored stick direction, or toward forcedMousePos on keyboard,
        /// falling back to the facing direction.
        /// </summary>
        public void UpdateAttackEllipse()
        {
            //Elliptical Shadow
            m_attackEllipse.x = shadowPosition.X;
            m_attackEllipse.y = shadowPosition.Y;

            m_attackRadiusFilledSprite.X = m_attackEllipse.x;
            m_attackRadiusFilledSprite.Y = m_attackEllipse.y;
            m_attackRadiusOutlineSprite.X = m_attackEllipse.x;
            m_attackRadiusOutlineSprite.Y = m_attackEllipse.y;
            m_attackTriangleSprite.X = m_attackEllipse.x;
            m_attackTriangleSprite.Y = m_attackEllipse.y;

            Vector2 radiusHeading = storedLeftStickDirection;
            if (player.useKeyboard == true)
                radiusHeading = forcedMousePos;

            if (radiusHeading == Vector2.Zero)
            {
                radiusHeading.X = 1;
                if (this.Flip == SpriteEffects.FlipHorizontally)
                    radiusHeading.X = -1;
            }

            m_attackTriangleSprite.Rotation = CDGMath.VectorToAngle(radiusHeading);
        }

        /// <summary>
        /// Turret sprites refresh, and the filled circle and triangle take the class colour, or
        /// yellow, red or blue for Multi, Strong or Semi attack, checked in that order. The outline
        /// keeps the colour set in InitializeAttackRadius.
        /// </summary>
        public override void OnSwapIn()
        {
            foreach (FloatingTurretProjectileObj turret in m_turretList)
                turret.UpdateSprite();

            m_attackRadiusFilledSprite.TextureColor = classColour;
            m_attackTriangleSprite.TextureColor = classColour;

            if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack) == true)
            {
                m_attackRadiusFilledSprite.TextureColor = Color.Yellow;
                m_attackTriangleSprite.TextureColor = Color.Yellow;
            }
            else if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack) == true)
            {
                m_attackRadiusFilledSprite.TextureColor = Color.Red;
                m_attackTriangleSprite.TextureColor = Color.Red;
            }
            else if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack) == true)
            {
                m_attackRadiusFilledSprite.TextureColor = Color.Blue;
                m_attackTriangleSprite.TextureColor = Color.Blue;
            }

            base.OnSwapIn();
        }

        /// <summary>
        /// Only when TrailerEV.displayDebug is set, two 265-unit red lines are drawn from the
        /// shadow at baseAngle ± the cone half-angle. Every attack equipment option uses 75° here,
        /// and 52° is used otherwise.
        /// </summary>
        public override void DrawAimingCone(Camera2D camera, float elapsedSeconds)
        {
            base.DrawAimingCone(camera, elapsedSeconds);
            if (TrailerEV.displayDebug == true)
            {
                Vector2 rollHeading = storedLeftStickDirection;
                if(rollHeading == Vector2.Zero)
                {
                    if (this.Flip == SpriteEffects.None)
                        rollHeading.X = 1;
                    else
                        rollHeading.X = -1;
                }

                float baseAngle = CDGMath.AngleBetweenPts(this.AbsPosition, this.AbsPosition + rollHeading);
                float adjustedAngle = 52f;
                if (HasEquippedEquipment(EquipmentType.ENG_MultiAttack) == true)
                    adjustedAngle = 75f;
                if (HasEquippedEquipment(EquipmentType.ENG_StrongAttack) == true)
                    adjustedAngle = 75f;
                if (HasEquippedEquipment(EquipmentType.ENG_SemiAttack) == true)
                    adjustedAngle = 75f;
                camera.Draw(GameController.GenericTexture, new Rectangle((int)shadowPosition.X, (int)shadowPosition.Y, 265, 1), null, Color.Red,
                    MathHelper.ToRadians(baseAngle - adjustedAngle), Vector2.Zero, SpriteEffects.None, 1.0f);
                camera.Draw(GameController.GenericTexture, new Rectangle((int)shadowPosition.X, (int)shadowPosition.Y, 265, 1), null, Color.Red,
                    MathHelper.ToRadians(baseAngle + adjustedAngle), Vector2.Zero, SpriteEffects.None, 1.0f);
            }
        }

        /// <summary>
        /// Draws the circle and the triangle into the two shared targets. They are combined with
        /// the InvertMask shader into the shader manager's spareRT, with the triangle at half alpha
        /// and the circle bound as texture 1. The outline is then drawn while spareRT is still
        /// bound. Finally the previous target is restored and spareRT is drawn onto it, masked
        /// against the arena's transparencyRT.
        /// </summary>
        public void DrawEngineerAimingCone(Camera2D camera, float elapsedSeconds)
        {
            // The caller's render target is saved so that it can be restored for the final
            // composite.
            RenderTarget2D oldRT = camera.currentRenderTarget;
            //SET THE RENDER TARGET FOR CIRCLE
            camera.GraphicsDevice.SetRenderTarget(m_attackCircleRT);
            camera.GraphicsDevice.Clear(Color.Transparent);
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);

            m_attackRadiusFilledSprite.Draw(camera, elapsedSeconds);
            camera.End();

            //SET THE RENDER TARGET FOR Triangle
            camera.GraphicsDevice.SetRenderTarget(m_attackTriangleRT);
            camera.GraphicsDevice.Clear(Color.Transparent);
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);

            m_attackTriangleSprite.Draw(camera, elapsedSeconds);
            camera.End();

            //Draw the info mask so the normal mask can be properlly strippped
            //but first a pre-mask
            Game.shaderManager.Begin(ShaderType.InvertMask);
            camera.GraphicsDevice.Textures[1] = m_attackCircleRT;
            camera.GraphicsDevice.SetRenderTarget(Game.shaderManager.spareRT);
            camera.GraphicsDevice.Clear(Color.Transparent);
            camera.GraphicsDevice.SamplerStates[1] = SamplerState.PointClamp;
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetShader(ShaderType.InvertMask));
            camera.Draw(m_attackTriangleRT as Texture2D, Vector2.Zero, Color.White * 0.5f);
            camera.End();
            Game.shaderManager.End();

            //everything therafter drawns to the screen
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, camera.TransformMatrix);
            m_attackRadiusOutlineSprite.Draw(camera, elapsedSeconds);

            camera.End();

            //Then strip the published information away from current render target
            Game.shaderManager.Begin(ShaderType.InvertMask);
            camera.GraphicsDevice.SetRenderTarget(oldRT);
            camera.GraphicsDevice.Textures[1] = Game.ScreenManager.arenaScreen.transparencyRT;
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetShader(ShaderType.InvertMask));
            camera.Draw(Game.shaderManager.spareRT, Vector2.Zero, Color.White);
            camera.End();
            Game.shaderManager.End();
        }

        /// <summary>
        /// The stored full scales are restored first, so the shrink tween starts from full size.
        /// The cone then goes to zero, animated over 0.25 s or instantly. Afterward the mouse
        /// position is oriented to the left stick.
        /// </summary>
        public void ResetEngineerAimingCone(bool animate)
        {
            //Reassign & reset the aiming cone sprite's scale for the radius.
            m_attackRadiusFilledSprite.Scale = m_storedAttackRadiusFilledScale;
            m_attackTriangleSprite.Scale = m_storedAttackTriangleRadiusScale;
            m_attackRadiusOutlineSprite.Scale = m_storedAttackRadiusOutlineScale;


            float time = 0.25f;
            if(animate)
            {
                Tween.To(m_attackRadiusFilledSprite, time, Tweener.Ease.Back.EaseIn,
                    "ScaleX", 0, "ScaleY", 0
                    );
                Tween.To(m_attackTriangleSprite, time, Tweener.Ease.Back.EaseIn,
                    "ScaleX", 0, "ScaleY", 0
                    );
                Tween.To(m_attackRadiusOutlineSprite, time, Tweener.Ease.Back.EaseIn,
                    "ScaleX", 0, "ScaleY", 0
                    );
            }
            else
            {
                m_attackRadiusFilledSprite.Scale = Vector2.Zero;
                m_attackTriangleSprite.Scale = Vector2.Zero;
                m_attackRadiusOutlineSprite.Scale = Vector2.Zero;
            }
            OrientMousePosToLeftStick();
        }

        /// <summary>
        /// The reverse of ResetEngineerAimingCone: it starts from zero and grows to the stored
        /// scales, tweened or at once.
        /// </summary>
        public void DisplayEngineerAimingCone(bool animate)
        {
            //Reassign & reset the aiming cone sprite's scale for the radius.

            m_attackRadiusFilledSprite.Scale = Vector2.Zero;
            m_attackTriangleSprite.Scale = Vector2.Zero;
            m_attackRadiusOutlineSprite.Scale = Vector2.Zero;

            float time = 0.25f;
            if (animate)
            {
                Tween.To(m_attackRadiusFilledSprite, time, Tweener.Ease.Back.EaseOut,
                    "ScaleX", m_storedAttackRadiusFilledScale.X, "ScaleY", m_storedAttackRadiusFilledScale.Y
                    );
                Tween.To(m_attackTriangleSprite, time, Tweener.Ease.Back.EaseOut,
                    "ScaleX", m_storedAttackTriangleRadiusScale.X, "ScaleY", m_storedAttackTriangleRadiusScale.Y
                    );
                Tween.To(m_attackRadiusOutlineSprite, time, Tweener.Ease.Back.EaseOut,
                    "ScaleX", m_storedAttackRadiusOutlineScale.X, "ScaleY", m_storedAttackRadiusOutlineScale.Y
                    );
            }
            else
            {
                m_attackRadiusFilledSprite.Scale = m_storedAttackRadiusFilledScale;
                m_attackTriangleSprite.Scale = m_storedAttackTriangleRadiusScale;
                m_attackRadiusOutlineSprite.Scale = m_storedAttackRadiusOutlineScale;
            }
        }

        public void SetPreviousAnimationState(CharacterState state)
        {
            m_previousAnimationState = state;
        }

        /// <summary>
        /// Animation updates are suspended during a roll, leaving the roll animation in place.
        /// m_flavourSFX is stopped on every non-roll update.
        /// </summary>
        protected override void UpdateAnimations(float elapsedSeconds)
        {
            if (dodging == false)
            {
                GameController.soundManager.StopEvent(m_flavourSFX);    // Added to stop plucking, don't think there's a better place to stop it.
                base.UpdateAnimations(elapsedSeconds);
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            if (disableShaderEffects == false)
            {
                // The bubble is drawn every frame, but it stays invisible at zero scale unless a
                // timed reload has grown it.
                DrawReloadSpeechBubble(camera, elapsedSeconds);
            }
        }

        public void DrawReloadSpeechBubble(Camera2D camera, float elapsedSeconds)
        {
            m_reloadPercentBubble.UpdateTargetPos();
            m_reloadPercentBubble.Draw(camera, elapsedSeconds);
        }

        public override void KnockdownPlayer(IDamageObj enemy)
        {
            base.KnockdownPlayer(enemy);
            // A knockdown that kills the player hides the aiming cone with an animation.
            if (CurrentHealth <= 0)
                ResetEngineerAimingCone(true);
        }

        public void ResetAmmo()
        {
            currentAmmo = maxAmmo;
        }

        /// <summary>
        /// The short window after a shot during which Attack returns early.
        /// </summary>
        public void StartReloadCooldown()
        {
            m_reloadDelayCounter = 0.4f;
        }

        /// <summary>
        /// Destroys only active turrets. The animate flag is passed through, and ResetStates passes
        /// false.
        /// </summary>
        public void DestroyAllTurrets(bool animate)
        {
            foreach (FloatingTurretProjectileObj turret in m_turretList)
            {
                if (turret.Active == true)
                    turret.ForceDestroyTurret(animate);
            }
        }

        public override GameObj Clone()
        {
            // A fresh instance for the same game and player, with shared fields copied by
            // PopulateClone.
            PlayerClassObj_Engineer clone = new PlayerClassObj_Engineer(Game, player);
            PopulateClone(clone);
            return clone;
        }

        public override void ActivateSpecialAbility()
        {
            // Any positive amount of the passive skill drops a potion at this character.
            if (player.GetSkillAmount(SkillType.Passive_Eng) > 0)
                player.game.ItemDropManager.AddItemDropObj(ItemDropType.Potion, this, true);
        }

        /// <summary>
        /// The base stats are refreshed first, so the range and ammo recalculation sees current
        /// skills and equipment. OnSwapIn then re-applies the cone colours.
        /// </summary>
        public override void RefreshAllStats()
        {
            base.RefreshAllStats();

            InitializeAttackRadius();
            ResetAmmo();
            OnSwapIn(); // eng circle
        }

        public override void ResetStates(bool resetDeathState)
        {
            dodging = false;
            knockdownDistanceMod = 1f;
            knockdownSpeedMod = 1f;
            m_reloadDelayCounter = 0;

            // A death-state reset restores the cone to full scale, removes turrets without
            // animation and refills ammo before the base reset runs.
            if (resetDeathState == true)
            {
                m_attackRadiusFilledSprite.Scale = m_storedAttackRadiusFilledScale;
                m_attackTriangleSprite.Scale = m_storedAttackTriangleRadiusScale;
                m_attackRadiusOutlineSprite.Scale = m_storedAttackRadiusOutlineScale;

                DestroyAllTurrets(false);

                currentAmmo = maxAmmo;
            }

            base.ResetStates(resetDeathState);
        }
    }
}
