/*
 * Base class for brawler characters. It holds the per-frame behaviour they share: health and speed
 * adjusted by status effects, target selection, a short-lived hit list, fake jump physics, terrain
 * collision response, and visual effects such as blink, tint and shake. Subclasses keep the
 * status-effect state and the UI through the abstract members. Update ticks the timed effects,
 * while UpdatePhysics and CollisionResponse override base hooks. A jump is driven by jumpDistance:
 * CalculateFakeAccelerationY sets the launch value, UpdatePhysics uses the distance up each frame,
 * and the character counts as airborne until it reaches zero. Draw records the previous position
 * that later collision checks measure travel from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using JalmeVik;
using SpriteSystem2;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using CDGCore;
using Tweener;
using Tweener.Ease;
using System.Collections;
using Blit;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    /// <summary>
    /// getTarget returns PlayerClassObj and EnemyObj instances through this type, so both derive
    /// from it.
    /// </summary>
    public abstract class CharacterObj : BrawlerContainerObj, IDamageObj, IJumpableObj, IJumpAnchorObj, IHUDObj, IStatusEffect
    {
        #region Variables
        //States
        protected CharacterState m_state;

        //Speed
        protected float m_speed;
        /// <summary>
        /// Raw movement speed. CurrentSpeed scales it by haste and slow only while grounded, so the
        /// state snapshot and airborne motion use this unscaled value.
        /// </summary>
        protected float m_currentSpeed;

        //Health
        protected float m_maxHealth;
        protected float m_currentHealth;

        //Attack
        protected float m_pushMod; //attack distance modifier
        protected float m_intelligence;

        //Misc
        protected GameController m_game;
        protected float m_strength;

        //Locks
        protected bool m_lockFlip;

        //Death
        protected bool m_isKilled;

        //AnimSpeed
        protected float m_storedAnimSpeed;

        /// <summary>
        /// Per-step position correction from the network. UpdatePhysics adds it once per frame
        /// while n_deltaRemoteMixSteps is positive and the game is online.
        /// </summary>
        public Vector2 n_deltaRemotePosition = new Vector2(0, 0);
        /// <summary>
        /// Frames of correction still to apply. UpdatePhysics zeroes this on any frame where the
        /// delta is not applied, which drops whatever correction was still pending.
        /// </summary>
        public int n_deltaRemoteMixSteps = 0;

        //Blink
        private bool m_disableBlinking = false;

        //StatusEffect
        private bool m_canHitDowned;

        //HUD effects
        private bool m_canHitAir;

        //ColourChange
        private Color m_colourChange;
        /// <summary>
        /// Seconds left in the current tint. isChangingColour is true while this is positive; the
        /// two interval fields hold the toggle period and the countdown to the next toggle.
        /// </summary>
        private float m_colourCounter;
        private float m_colourIntervalDuration;
        private float m_colourIntervalCounter;
        
        //Blink
        private float m_blinkCounter;
        /// <summary>
        /// Countdown to the next opacity toggle and the period it is reset to. m_blinkOpacity is
        /// the value that alternates with full opacity.
        /// </summary>
        private float m_blinkIntervalCounter;
        private float m_blinkInterval;
        private float m_blinkOpacity;

        //ShakeShaderEffect
        private bool m_isShakingRight;
        /// <summary>
        /// Shake time remaining and the movement rate. Each frame shifts the anchor by amount times
        /// speed times elapsed seconds.
        /// </summary>
        private float m_shakeCounter;
        private float m_shakeSpeed;
        private float m_shakeAmount;

        //Shake
        private Vector2 m_originalAnchor;

        //CameraShy
        private bool m_isCameraShy;

        //Collision
        protected CDGEllipse m_collisionEllipse;
        protected bool m_ellipseCollidable;
        /// <summary>
        /// Width as last set; collisionEllipseWidth derives the ellipse radii from it.
        /// </summary>
        protected float m_collsionEllipseWidth;
        protected float m_collisionEllipseYRadius;

        //Game Targets
        protected PlayerClassObj m_closestPlayerObj;
        protected EnemyObj m_closestEnemyObj;
        protected CharacterObj m_currentTarget;
        /// <summary>
        /// Separate random generator used only by the random-target cases of getTarget.
        /// </summary>
        private cs.Blit.RNG targetRNG = cs.Blit.RNG.get(45).New();

        //DropShadow
        private float m_knockdownPushMod = 1;
        private float m_knockdownSpeedMod = 1;

        //Terrain
        private bool m_collidesWithCharacterTerrainBox;

        //HUD object
        private Vector2 m_hudOffset;

        //Shield
        private float m_armorStrength = 2f;

        #region Physics
        
        //For Jump Phase
        private Vector2 m_fakeAcceleration;
        /// <summary>
        /// Remaining horizontal distance of the current jump. Any positive value makes inAir true,
        /// and UpdatePhysics counts it down.
        /// </summary>
        protected float m_jumpDistance;
        /// <summary>
        /// When false, UpdatePhysics skips the fake gravity arc and the jump-distance countdown
        /// while airborne.
        /// </summary>
        private bool m_fakeWeighted;
        protected Vector2 m_storedDropShadowScale;

        
        //AI
        public Vector2 currentExpectedLandingSpot;

        #endregion

        /// <summary>
        /// Scratch list for random target picks, refilled on each getTarget call; its count field
        /// tracks the used prefix.
        /// </summary>
        private LazyArray<CharacterObj> m_randomTargetArray;
        /// <summary>
        /// Objects recently recorded as hits, kept parallel to m_hitDurationArray. Index i of both
        /// arrays describes the same entry, and every add, expiry and removal changes both counts
        /// together.
        /// </summary>
        protected LazyArray<IDamageObj> m_hitArray;
        protected LazyArray<float> m_hitDurationArray;
        private int m_randomTargetArray_count;
        protected int m_hitArray_count;
        protected int m_hitDurationArray_count;
        private bool m_landingSpotClear;

        #region FMOD
        private CharacterObj m_burnSource;
        private FMOD.Studio.EventInstance m_vocalEvent;
        protected FMOD.Studio.EventInstance m_hitSFX;
        /// <summary>
        /// Frame-driven helpers ticked by UpdateWalkAnimLogic: the water pair on water ground, the
        /// walk sound otherwise. Any of them may be null, and Dispose releases them.
        /// </summary>
        protected FrameFunction m_waterFrameFunction;
        protected FrameSound m_waterFrameSound;
        protected FrameSound m_walkFrameSound;
        /// <summary>
        /// Position at the last Draw or UpdatePreviousPosition call. CollisionResponse and
        /// PerformScanCollision measure this frame's travel from it.
        /// </summary>
        protected Vector2 m_previousPosition;
        #endregion
        #endregion
        #region Abstract Methods
        /// <summary>
        /// Subclasses keep the status-effect state. CurrentSpeed, armorSFXStrength and Draw query
        /// it through hasStatusEffect.
        /// </summary>
        public abstract bool hasStatusEffect(StatusEffect statusEffect);
        public abstract float statusEffectDuration(StatusEffect statusEffect);
        public abstract void ApplyStatusEffect(CharacterObj source, StatusEffect statusEffect, float duration, bool playSound = true);
        public abstract void RemoveStatusEffect(StatusEffect statusEffect, bool playSound = true);
        public abstract void RemoveAllStatusEffects(bool playSounds = true);
        public abstract void UpdateHasteShadows(float elapsedSeconds);
        public abstract void ResetHasteShadows();
        public new abstract IEnumerable<object> LoadContent();

        #region DrawText
        public abstract void DrawFadeUpTextSlow(string locString, Color textColour);
        public abstract void DrawFadeUpTextFast(string locString, Color textColour);
        #endregion

        public abstract void DrawUIs(Camera2D camera, float elapsedSeconds);
        #endregion
        #region Properties
        #region Display
        public bool disableShaderEffects { get; set; }
        #endregion
        #region Status Effects
        public CharacterObj burnSource { get { return m_burnSource; } set { m_burnSource = value; } }

        /// <summary>
        /// Returns 3 while Unstoppable is active, otherwise the stored strength, which starts at 2.
        /// The setter always writes the stored value, and that value shows again once Unstoppable
        /// ends.
        /// </summary>
        public float armorSFXStrength
        {
            get
            {
                if (this.hasStatusEffect(StatusEffect.Unstoppable)) { return 3; }
                else { return m_armorStrength; }
            }
            set { m_armorStrength = value; }
        }

        public virtual bool canHitAir
        {
            get { return m_canHitAir; }
            set { m_canHitAir = value; }
        }

        public bool canHitDowned
        {
            get { return m_canHitDowned; }
            set { m_canHitDowned = value; }
        }

        public float givenStatusEffectDuration { get; set; }

        public bool landingSpotClear { get { return m_landingSpotClear; } set { m_landingSpotClear = value; } }
        #endregion
        #region DropShadow
        public float knockdownSpeedMod { get { return m_knockdownSpeedMod; } set { m_knockdownSpeedMod = value; } }
        public float knockdownDistanceMod { get { return m_knockdownPushMod; } set { m_knockdownPushMod = value; } }
        #endregion
        #region Terrain
        public bool collidesWithCharacterTerrainBox { get { return m_collidesWithCharacterTerrainBox; } set { m_collidesWithCharacterTerrainBox = value; } }
        /// <summary>
        /// Ground point under the character. The splash, the ripples and the landing-spot test in
        /// CalculateFakeAccelerationY all use it.
        /// </summary>
        public Vector2 shadowPosition { get { return Position + shadowOffset; } }
        #endregion
        #region Blink
        public bool disableBlinking { get { return m_disableBlinking; } set { m_disableBlinking = value; } }
        #endregion
        #region HUD Stuff
        public Vector2 hudOffset { get { return m_hudOffset; } set { m_hudOffset = value; } }
        public float hudXOffset { get { return m_hudOffset.X; } set { m_hudOffset.X = value; } }
        public float hudYOffset { get { return m_hudOffset.Y; } set { m_hudOffset.Y = value; } }
        #endregion
        #endregion
        #region IDamageObj Members
        #region Methods
        /// <summary>
        /// Reports whether obj is already recorded. When obj asks for type matching, any entry of
        /// the same runtime type counts, so two separate instances of one class register as the
        /// same source. Otherwise only the same reference matches. Null always returns false.
        /// </summary>
        public bool inHitList(IDamageObj obj)
        {
            if (obj == null) { return false; }
            //check to see if it has the same obj type (aka, a melee weapon + a melee weapon)
            if (obj.checkForSameTypes)
            {
                for (int i = 0; i < m_hitArray_count; i++)
                {
                    IDamageObj tempObj = m_hitArray[i];
                    if (obj.GetType() == tempObj.GetType())
                    {
                        return true;
                    }
                }
            }

            //if that's not the case, then default back to exactly what object is being compared
            for (int i = 0; i < m_hitArray_count; i++)
            {
                IDamageObj tempObj = m_hitArray[i];
                if (obj == tempObj)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
        #region Properties
        public bool checkForSameTypes { get; set; }
        public bool forceKnockdown { get; set; }
        public virtual int stunStr { get; set; }
        public virtual int knockdownStr { get; set; }
        public virtual StatusEffect givenStatusEffect { get; set; }
        public virtual bool canStun { get; set; }
        public virtual float damage { get; set; }
        public virtual int aggroRaise { get; set; }
        #endregion
        #endregion
        #region Physics
        public bool fakeWeighted 
        {
            get { return m_fakeWeighted; }
            set { m_fakeWeighted = value; }
        }

        /// <summary>
        /// Setting the width derives both radii: radiusX is half the width and radiusY is radiusX
        /// divided by 2.65. A width of 100 gives 50 and about 18.9. The water ripples are flattened
        /// by the same 2.65 factor.
        /// </summary>
        public virtual float collisionEllipseWidth
        {
            get { return m_collsionEllipseWidth; }
            set
            {
                m_collsionEllipseWidth = value;
                m_collisionEllipse.radiusX = collisionEllipseWidth / 2.0f;
                m_collisionEllipse.radiusY = m_collisionEllipse.radiusX / 2.65f; //transform into elliptical radius for proper skewing
            }
        }

        public float jumpDistance 
        {
            get { return m_jumpDistance; }
            set { m_jumpDistance = value; }
        }

        public Vector2 fakeAcceleration 
        {
            get { return m_fakeAcceleration; }
            set { m_fakeAcceleration = value; }
        }
        public float fakeAccelerationX 
        {
            get { return m_fakeAcceleration.X; }
            set { m_fakeAcceleration.X = value; }
        }
        public float fakeAccelerationY 
        {
            get { return m_fakeAcceleration.Y; }
            set { m_fakeAcceleration.Y = value; }
        }

        /// <summary>
        /// Airborne is defined only by remaining jump distance. Setting jumpDistance to zero makes
        /// the next UpdatePhysics clear the jump offsets and accelerations.
        /// </summary>
        public virtual bool inAir
        {
            get { return jumpDistance > 0; }
        }
        #endregion
        #region Collision
        public bool ellipseCollidable
        {
            get { return m_ellipseCollidable; }
            set { m_ellipseCollidable = value; }
        }
        #endregion
        #region Targeting
        /// <summary>
        /// Resolves a targeting rule to a character, or null when the rule finds nothing or the
        /// type is unknown. The random cases rebuild m_randomTargetArray on each call. When no
        /// candidate qualifies, they return the first entry of the manager's list without the
        /// filters. The lowest-health cases keep the first character with the strictly smallest
        /// health, so ties go to the earlier array entry.
        /// </summary>
        public virtual CharacterObj getTarget(TargetType targetType)
        {
            switch (targetType)
            {
                case TargetType.CurrentTarget:
                    #region CurrentTarget
                    return this.currentTarget;
                    #endregion
                case TargetType.RandomEnemyObj:
                    #region RandomEnemyObj
                    // Null out the previous picks before reuse so the scratch array holds no
                    // references left over from the last call.
                    for (int i = 0; i < m_randomTargetArray_count; i++) { m_randomTargetArray[i] = null; }
                    m_randomTargetArray_count = 0;

                    //load enemies into random target array
                    ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
                    if (arenaScreen != null)
                    {
                        for (int i = 0, count = arenaScreen.currentAndGlobalEnemyArray_count; i < count; i++)
                        {
                            EnemyObj enemyObj = arenaScreen.currentAndGlobalEnemyArray[i];
                            // A candidate must be another object, active, alive and not flagged
                            // isNotEnemy.
                            if (enemyObj != this && enemyObj.Active && !enemyObj.IsKilled && !enemyObj.isNotEnemy)
                            {
                                m_randomTargetArray[m_randomTargetArray_count++] = enemyObj;
                            }
                        }
                    }

                    //if there's none, then return the first enemy instead
                    if (m_randomTargetArray_count < 1) { return Game.EnemyManager.enemyArray_count > 0 ? Game.EnemyManager.enemyArray[0] : null; }
                    // The index is drawn from 0 to count minus one; with three candidates the RNG
                    // is asked for a value between 0 and 2.
                    return m_randomTargetArray[targetRNG.RandomInt(0, m_randomTargetArray_count - 1)];
                    #endregion
                case TargetType.RandomPlayerObj:
                    #region RandomPlayerObj
                    for (int i = 0; i < m_randomTargetArray_count; i++) { m_randomTargetArray[i] = null; }
                    m_randomTargetArray_count = 0;

                    //load players into random target array
                    for (int i = 0; i < m_game.PlayerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj playerObj = m_game.PlayerManager.activePlayerArray[i];
                        PlayerClassObj playerClass = playerObj.currentPlayerClass;

                        if (playerClass != this)
                        {
                            // Players whose position lies inside this character's own bounds are
                            // skipped.
                            if (!this.AbsBounds.Contains(playerClass.AbsPosition))
                            {
                                if (playerClass.Active && !playerClass.IsKilled)
                                {
                                    m_randomTargetArray[m_randomTargetArray_count++] = playerClass;
                                }
                            }
                        }
                    }

                    //if there's none, then return the first player instead
                    if (m_randomTargetArray_count < 1) { return m_game.PlayerManager.numActivePlayers > 0 ? m_game.PlayerManager.activePlayerArray[0].currentPlayerClass : null; }
                    return m_randomTargetArray[targetRNG.RandomInt(0, m_randomTargetArray_count - 1)];
                    #endregion
                case TargetType.LowestHealthPlayerObj:
                    #region LowestHealthPlayerObj
                    // Starts at float.MaxValue so the first living candidate always becomes the
                    // target. Killed players are skipped, but Active is not checked here.
                    float lowest = float.MaxValue;
                    PlayerClassObj target = null;

                    for (int i = 0; i < m_game.PlayerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj playerObj = m_game.PlayerManager.activePlayerArray[i];
                        PlayerClassObj playerClass = playerObj.currentPlayerClass;

                        if (playerClass != this && !playerClass.IsKilled)
                        {
                            float health = playerClass.CurrentHealth;
                            if (health < lowest)
                            {
                                lowest = health;
                                target = playerClass;
                            }
                        }
                    }

                    return target;
                    #endregion
                case TargetType.LowestHealthEnemyObj:
                    #region LowestHealthEnemyObj
                    float lowest_1 = float.MaxValue;
                    EnemyObj target_1 = null;

                    // Prefers the arena's combined current and global enemy list and falls back to
                    // EnemyManager when there is no arena screen. Spawning enemies are excluded
                    // here, while the random case checks Active instead.
                    arenaScreen = Game.ScreenManager.arenaScreen;
                    if (arenaScreen != null)
                    {
                        for (int i = 0, count = arenaScreen.currentAndGlobalEnemyArray_count; i < count; i++)
                        {
                            EnemyObj enemyObj = arenaScreen.currentAndGlobalEnemyArray[i];
                            if (enemyObj != this && !enemyObj.IsKilled && !enemyObj.isSpawning && !enemyObj.isNotEnemy)
                            {
                                float health = enemyObj.CurrentHealth;
                                if (health < lowest_1)
                                {
                                    lowest_1 = health;
                                    target_1 = enemyObj;
                                }
                            }
                        }
                    }
                    else
                    {
                        EnemyManager enemyManager = Game.EnemyManager;

                        for (int i = 0, count = enemyManager.enemyArray_count; i < count; i++)
                        {
                            EnemyObj enemyObj = enemyManager.enemyArray[i];
                            if (enemyObj != this && !enemyObj.IsKilled && !enemyObj.isSpawning && !enemyObj.isNotEnemy)
                            {
                                float health = enemyObj.CurrentHealth;
                                if (health < lowest_1)
                                {
                                    lowest_1 = health;
                                    target_1 = enemyObj;
                                }
                            }
                        }
                    }

                    return target_1;
                    #endregion
                default:
                    return null;
            }
        }

        public virtual CharacterObj currentTarget { get { return m_currentTarget; } set { m_currentTarget = value; } }

        public PlayerClassObj closestPlayerClassObj { get { return m_closestPlayerObj; } set { m_closestPlayerObj = value; } }
        public EnemyObj closestEnemyObj { get { return m_closestEnemyObj; } set { m_closestEnemyObj = value; } }
        #endregion
        #region Collision
        public CDGEllipse collisionEllipse { get { return m_collisionEllipse; } }
        #endregion
        #region Shaders
        public virtual bool isCameraShy { get { return m_isCameraShy; } set { m_isCameraShy = value; } }

        public bool isShaking { get { return m_shakeCounter > 0; } }
        #endregion
        #region ColourChange
        public bool isChangingColour { get { return m_colourCounter > 0; } }
        #endregion
        #region Blink
        public bool isBlinking { get { return m_blinkCounter > 0; } }
        #endregion
        #region Colour
        protected Color m_originalColour = Color.White;

        /// <summary>
        /// The resting tint. Setting it applies it at once, and UpdateColour, CancelColourChange
        /// and Reset all return TextureColor to this value.
        /// </summary>
        public Color originalColour
        {
            get { return m_originalColour; }
            set
            {
                m_originalColour = value;
                TextureColor = value;
            }
        }
        #endregion

        public virtual bool LockFlip { get { return m_lockFlip; } set { m_lockFlip = value; } }

        public virtual float MaxHealth { get { return m_maxHealth; } set { m_maxHealth = value; } }
        /// <summary>
        /// The setter clamps to the range 0 to MaxHealth. With MaxHealth 100, assigning 130 stores
        /// 100 and assigning -5 stores 0. Lowering MaxHealth later does not re-clamp the stored
        /// value.
        /// </summary>
        public virtual float CurrentHealth
        {
            get { return m_currentHealth; }
            set
            {
                m_currentHealth = value;

                float maxHealth = this.MaxHealth;

                if (m_currentHealth > maxHealth) { m_currentHealth = maxHealth; }
                if (m_currentHealth < 0) { m_currentHealth = 0; }
            }
        }

        public virtual float Strength { get { return m_strength; } set { m_strength = value; } }
        public virtual float Intelligence { get { return m_intelligence; } set { m_intelligence = value; } }
        public virtual float PushMod { get { return m_pushMod; } set { m_pushMod = value; } }

        public virtual float Speed { get { return m_speed; } set { m_speed = value; } }
        /// <summary>
        /// The haste checks run in order and each overwrites the last, so CronusHaste beats
        /// SuperHaste, which beats Haste; Slow then multiplies on top. A raw speed of 200 with
        /// Haste and Slow gives 200 x 1.5 x 0.6 = 180. The modifiers apply only on the ground,
        /// outside Dodging and while alive. Because airborne speed is the raw value, the flight
        /// time in CalculateFakeAccelerationY matches the per-frame distance used up in
        /// UpdatePhysics.
        /// </summary>
        public virtual float CurrentSpeed
        {
            get
            {
                float hasteMod = 1;
                if (this.hasStatusEffect(StatusEffect.Haste)) { hasteMod = 1.5f; }
                if (this.hasStatusEffect(StatusEffect.SuperHaste)) { hasteMod = 1.75f; }
                if (this.hasStatusEffect(StatusEffect.CronusHaste)) { hasteMod = 2.75f; }
                float slowMod = 1;
                if (this.hasStatusEffect(StatusEffect.Slow)) { slowMod = 0.6f; }

                if (!inAir && this.State != CharacterState.Dodging && !IsKilled)
                {
                    return m_currentSpeed * hasteMod * slowMod;
                }

                return m_currentSpeed;
            }
            set { m_currentSpeed = value; }
        }

        public bool IsKilled
        {
            get { return m_isKilled; }
            set { m_isKilled = value; }
        }

        public virtual CharacterState State { get { return m_state; } set { m_state = value; } }

        public GameController Game { get { return m_game; } }
        #region Methods
        /// <summary>
        /// Adds the state as an int, the health and the raw, unmodified speed to the base snapshot.
        /// </summary>
        public override void ToGameObjState(ref GameObjState state)
        {
            base.ToGameObjState(ref state);
            state.state = (int)m_state;
            state.health = m_currentHealth;
            state.speed = m_currentSpeed;
        }
        #endregion
        /// <summary>
        /// Allocates the 4096-slot target and hit arrays once and captures the current Anchor as
        /// the rest point that shake returns to. It also stores one sixtieth as the animation speed
        /// that Reset restores.
        /// </summary>
        public CharacterObj(GameController game, string containerName)
            : base(containerName)
        {   
            m_game = game;

            //Target as target handlings
            m_randomTargetArray = new CharacterObj[4096];

            m_originalAnchor = Anchor;
            m_storedAnimSpeed = 0.016666666667f;
            fakeWeighted = true;
            isPixelSprite = true;
            hasShadow = true;
            rigidBody = false; //let <CharacterObj> handle the physics
            m_collisionEllipse = new CDGEllipse();
            hudYOffset = 70;
            m_hitArray = new IDamageObj[4096];
            m_hitArray_count = 0;
            m_hitDurationArray = new float[4096];
            m_hitDurationArray_count = 0;
            DisableHitboxRotation = true;
        }

        #region Effect Application (Health, Blink, ColourChange, Shake)

        /// <summary>
        /// Starts a blink lasting blinkDuration seconds that alternates Opacity between
        /// blinkOpacity and 1 every blinkInterval seconds, beginning at blinkOpacity. UpdateBlink
        /// advances it, and calling again restarts every counter.
        /// </summary>
        public void Blink(float blinkOpacity, float blinkDuration, float blinkInterval)
        {
            m_blinkCounter = blinkDuration;
            m_blinkIntervalCounter = blinkInterval;
            m_blinkInterval = blinkInterval;
            m_blinkOpacity = blinkOpacity;

            Opacity = blinkOpacity; //starting value
        }

        public void CancelBlink()
        {
            m_blinkCounter = 0;
        }

        /// <summary>
        /// Starts a tint that UpdateColour toggles between colour and originalColour every
        /// colourInterval seconds for colourDuration seconds. With the default interval of -1 the
        /// interval counter never becomes positive, so the tint flips on every update.
        /// </summary>
        public void ChangeColour(Color colour, float colourDuration, float colourInterval = -1)
        {
            m_colourCounter = colourDuration;
            m_colourIntervalCounter = colourInterval;
            m_colourIntervalDuration = colourInterval;
            m_colourChange = colour;

            TextureColor = colour; //starting value
        }

        /// <summary>
        /// Ends the tint at once and restores the resting colour instead of waiting for
        /// UpdateColour.
        /// </summary>
        public void CancelColourChange()
        {
            m_colourCounter = 0;
            TextureColor = originalColour;
        }

        /// <summary>
        /// Starts a horizontal anchor oscillation reaching about amount units either side of the
        /// rest anchor for shakeDuration seconds. UpdateShake moves the anchor and restores it when
        /// the time runs out.
        /// </summary>
        public void Shake(float amount, float shakeDuration, float shakeSpeed)
        {
            m_shakeAmount = amount;
            m_shakeCounter = shakeDuration;
            m_shakeSpeed = shakeSpeed;
        }

        /// <summary>
        /// Stops at once and snaps the anchor back to the rest point captured in the constructor.
        /// </summary>
        public void CancelShake()
        {
            m_shakeCounter = 0;
            Anchor = m_originalAnchor;
        }
        #endregion
        #region Physics
        /// <summary>
        /// Runs before the base physics step each frame. It first applies any pending network
        /// position correction, then advances the fake jump arc. On the ground it clears jump
        /// offsets and accelerations so nothing carries over from a landing.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            bool appliedRemoteDelta = false;

            // Corrections apply on the ground, or in the air only for a Fighter that is jump
            // attacking.
            if (jumpDistance <= 0 || this is PlayerClassObj_Fighter && ((PlayerClassObj_Fighter)this).isJumpAttacking)
            {
                //apply networked position deltas
                if (!(this is EnemyObj) ||
                    CurrentHealth > 0 && (!inAir) &&
                    (((EnemyObj)this).m_currentLB != null && ((EnemyObj)this).m_currentLB.IsActive || this is Enemy_TimeBomb_Basic))
                {
                    // Non-enemies always qualify. An enemy qualifies only when it is alive,
                    // grounded, and either has an active m_currentLB or is a time bomb; the
                    // EnemyObj casts run only for enemies. Each qualifying online frame adds one
                    // step and uses up one count.
                    if (n_deltaRemoteMixSteps > 0 && BlitNet.Online)
                    {
                        n_deltaRemoteMixSteps--;
                        Position += n_deltaRemotePosition;
                        appliedRemoteDelta = true;
                    }
                }
            }

            if (!appliedRemoteDelta)
            {
                n_deltaRemoteMixSteps = 0;
            }

            // Gravity is added to fakeAccelerationY each frame, and the jump anchor offset moves
            // by the fake velocity while Position is left to the base step.
            if (inAir && fakeWeighted)
            {
                fakeAccelerationY += PhysicsManager.Gravity.Y * elapsedSeconds;

                jumpAnchorOffsetX += fakeAccelerationX * elapsedSeconds;

                jumpAnchorOffsetY -= fakeAccelerationY * elapsedSeconds;

                if (Heading == Vector2.Zero) //for some values, heading will start at zero
                {
                    this.Heading = new Vector2(1, 0);
                }

                Vector2 velocity = Heading * CurrentSpeed * elapsedSeconds; //how much distance the character travels in one frame
                float vectorLength = Math.Abs(velocity.Length()); //calculate the movement vector's length since it's the only thing that can be accurately measured

                //special failsafe just in case the value is zero
                if (vectorLength <= 0)
                {
                    // Without this fallback, a zero speed would never reduce jumpDistance and the
                    // character would stay airborne. Taking 10 per frame ends the jump.
                    vectorLength = 10;
                }

                // With a speed of 300 and 1/60 s frames, each frame uses up 5, so a jump of 100
                // lasts 20 frames.
                jumpDistance -= vectorLength; //the remaining distance that the object needs to fly before it begins to land
            }
            
            if (!inAir)
            {
                fakeAccelerationY = 0;
                AccelerationX = 0;
                AccelerationY = 0;
                jumpAnchorOffset = Vector2.Zero;
            }

            base.UpdatePhysics(elapsedSeconds);
        }
        #endregion
        #region Shader
        /// <summary>
        /// Counts the blink down and toggles opacity whenever the interval countdown has run out.
        /// The reset adds the interval minus this frame's time to the overshoot, so with a 0.1 s
        /// interval and 0.016 s frames a counter at -0.012 becomes 0.072. When the blink ends,
        /// opacity returns to 1. While disableBlinking is set nothing is counted or reset, so a
        /// running blink resumes once it is cleared.
        /// </summary>
        public void UpdateBlink(float elapsedSeconds)
        {
            if (m_blinkCounter > 0 && !disableBlinking)
            {
                m_blinkCounter -= elapsedSeconds;

                if (m_blinkIntervalCounter > 0)
                {
                    m_blinkIntervalCounter -= elapsedSeconds;
                }
                else
                {
                    m_blinkIntervalCounter += m_blinkInterval - elapsedSeconds; //reset counter

                    if (Opacity == 1) { Opacity = m_blinkOpacity; }
                    else { Opacity = 1; }
                }
            }

            if (!isBlinking && Opacity != 1 && !disableBlinking) { Opacity = 1; } //reset opacity back to 1 when done
        }

        /// <summary>
        /// Uses the same countdown and toggle scheme as UpdateBlink, swapping TextureColor between
        /// the tint and originalColour. The toggle compares against originalColour, so a tint equal
        /// to the original shows no change.
        /// </summary>
        public void UpdateColour(float elapsedSeconds)
        {
            if (m_colourCounter > 0)
            {
                m_colourCounter -= elapsedSeconds;

                if (m_colourIntervalCounter > 0)
                {
                    m_colourIntervalCounter -= elapsedSeconds;
                }
                else
                {
                    m_colourIntervalCounter += m_colourIntervalDuration - elapsedSeconds; //reset counter

                    if (TextureColor == m_originalColour) { TextureColor = m_colourChange; }
                    else { TextureColor = m_originalColour; }
                }
            }

            if (!isChangingColour && TextureColor != m_originalColour) { TextureColor = m_originalColour; } //reset colour back
        }

        /// <summary>
        /// Moves AnchorX toward one side by amount x speed x elapsed each frame and reverses once
        /// it passes the rest X plus or minus amount. With amount 4, speed 10 and 1/60 s frames the
        /// step is about 0.67, so the anchor overshoots the limit slightly before turning. After
        /// the time runs out, the anchor snaps back to the rest point.
        /// </summary>
        public void UpdateShake(float elapsedSeconds)
        {
            if (m_shakeCounter > 0)
            {
                #region Original

                m_shakeCounter -= elapsedSeconds;

                float anchorX = AnchorX;

                if (anchorX > m_originalAnchor.X + m_shakeAmount)
                {
                    m_isShakingRight = false;
                }
                else if (anchorX < m_originalAnchor.X - m_shakeAmount)
                {
                    m_isShakingRight = true;
                }

                if (m_isShakingRight)
                {
                    anchorX = m_anchor.X + m_shakeAmount * m_shakeSpeed * elapsedSeconds;
                }
                else
                {
                    anchorX = m_anchor.X - m_shakeAmount * m_shakeSpeed * elapsedSeconds;
                }

                Anchor = new Vector2(anchorX, Anchor.Y);
                #endregion
            }

            if (!isShaking && Anchor != m_originalAnchor) { Anchor = m_originalAnchor; } //reset anchor back
        }
        #endregion
        #region Updates

        /// <summary>
        /// Per-frame tick for the timed effects in a fixed order: blink, tint, shake, hit-list
        /// expiry, then the walk and water frame helpers. An override that does not call it stops
        /// all of these from advancing.
        /// </summary>
        public virtual void Update(float elapsedSeconds)
        {
            UpdateBlink(elapsedSeconds);
            UpdateColour(elapsedSeconds);
            UpdateShake(elapsedSeconds);
            UpdateHitList(elapsedSeconds);
            UpdateWalkAnimLogic(elapsedSeconds);
        }

        /// <summary>
        /// Ticks only the helpers that match the ground of the current global zone: water frames on
        /// water, the walk sound otherwise. With no arena screen or no current zone nothing runs,
        /// and null helpers are skipped.
        /// </summary>
        public void UpdateWalkAnimLogic(float elapsedSeconds)
        {
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;

            if (arenaScreen != null)
            {
                if (arenaScreen.currentGlobalZone != null)
                {
                    if (arenaScreen.currentGlobalZone.groundIsWater)
                    {
                        if (m_waterFrameFunction != null)
                        {
                            m_waterFrameFunction.Update(elapsedSeconds);
                        }

                        if (m_waterFrameSound != null)
                        {
                            m_waterFrameSound.Update(elapsedSeconds);
                        }
                    }
                    else
                    {
                        if (m_walkFrameSound != null)
                        {
                            m_walkFrameSound.Update(elapsedSeconds);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plays the wet landing sound with Size set to 1 and spawns a sky-blue, half-transparent
        /// splash at the shadow point. It then adds a ripple sized to this character's bounds.
        /// </summary>
        public void RunWaterSplashEffect()
        {
            //play effect for water
            FMOD.Studio.EventInstance splashInstance = GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_land_wet", this, false, false);
            splashInstance.setParameterValue("Size", 1f);

            BrawlerSpriteObj splash = Game.SpriteManager.GetLayeredSprite("Jump_Attack");
            // Layer plus 0.0001 places the splash just in front of this character.
            splash.Layer = Layer + 0.0001f;
            splash.lockLayer = true;
            splash.PlayAnimation(false, false);
            splash.Opacity = 0.5f;
            splash.TextureColor = Color.SkyBlue;
            splash.AnimationSpeed = 0.1f;
            splash.Scale = Scale;
            splash.Position = shadowPosition;

            RunBoundsWaterRippleEffect();
        }

        /// <summary>
        /// Spawns a fixed-size ripple at the shadow point, at half scale and flattened by 2.65. It
        /// doubles in size over 2 s with ease-out while fading during the second second. The end
        /// handler attached to the fade tween then stops it.
        /// </summary>
        public void RunWaterRippleEffect()
        {
            BrawlerSpriteObj ripple = Game.SpriteManager.GetLayeredSprite("Water_Ripple");
            ripple.Layer = 0; //make sure this appears UNDER everything
            ripple.lockLayer = true;
            ripple.PlayAnimation(true, false);
            ripple.Opacity = 0.5f;
            ripple.TextureColor = Color.SkyBlue;
            ripple.Scale = Vector2.One;
            ripple.Scale = new Vector2(0.5f);
            ripple.ScaleY /= 2.65f; //make it skewed into an ellipse form so that it "matches" the collision box

            ripple.Position = shadowPosition;

            Tween.To(ripple, 2, Quad.EaseOut,
                    "ScaleX", ripple.ScaleX * 2,
                    "ScaleY", ripple.ScaleY * 2);
            Tween.To(ripple, 1, Tween.EaseNone,
                    "delay", 1,
                    "Opacity", 0);
            Tween.AddEndHandlerToLastTween(ripple, "StopAnimation");
        }

        /// <summary>
        /// Same ripple as RunWaterRippleEffect, but scaled so its width matches this character's
        /// bounds. With bounds 120 wide and an unscaled ripple 60 wide, the scale is 2 before Y is
        /// flattened by 2.65.
        /// </summary>
        public void RunBoundsWaterRippleEffect()
        {
            BrawlerSpriteObj ripple = Game.SpriteManager.GetLayeredSprite("Water_Ripple");
            ripple.Layer = 0; //make sure this appears UNDER everything
            ripple.lockLayer = true;
            ripple.PlayAnimation(true, false);
            ripple.Opacity = 0.5f;
            ripple.TextureColor = Color.SkyBlue;
            // Resetting to scale 1 first makes ripple.AbsBounds report the unscaled width used in
            // the division below.
            ripple.Scale = Vector2.One;
            ripple.Scale = new Vector2(AbsBounds.Width / ripple.AbsBounds.Width);
            ripple.ScaleY /= 2.65f;

            ripple.Position = shadowPosition;

            Tween.To(ripple, 2, Quad.EaseOut,
                    "ScaleX", ripple.ScaleX * 2,
                    "ScaleY", ripple.ScaleY * 2);
            Tween.To(ripple, 1, Tween.EaseNone,
                    "delay", 1,
                    "Opacity", 0);
            Tween.AddEndHandlerToLastTween(ripple, "StopAnimation");
        }

        /// <summary>
        /// Ages every hit-list entry by elapsedSeconds and removes any at or below zero by shifting
        /// both parallel arrays left. The i-- revisits the slot that just received the next entry,
        /// so each surviving entry is aged exactly once. With durations 0.1 and 0.25 and 0.15 s
        /// elapsed, the first expires, and the second moves to index 0 and is then reduced to 0.1.
        /// </summary>
        public void UpdateHitList(float elapsedSeconds)
        {
            for (int i = 0; i < m_hitDurationArray_count; i++)
            {
                m_hitDurationArray[i] -= elapsedSeconds; //first decrease the counter

                //if it reaches zero, then remove it
                if (m_hitDurationArray[i] <= 0)
                {
                    //because the obj is removed, we need to shift everything over
                    m_hitArray_count--;
                    for (int j = i; j < m_hitArray_count; j++)
                    {
                        m_hitArray[j] = m_hitArray[j + 1];
                    }
                    // Clear the vacated last slot so the array keeps no reference to the removed
                    // object.
                    m_hitArray[m_hitArray_count] = null;

                    m_hitDurationArray_count--;
                    for (int j = i; j < m_hitDurationArray_count; j++)
                    {
                        m_hitDurationArray[j] = m_hitDurationArray[j + 1];
                    }

                    i--;
                }
            }
        }

        /// <summary>
        /// Keeps obj in the list for 0.25 seconds, which UpdateHitList counts down. Nulls are
        /// ignored, and adding the same object twice creates two separate entries.
        /// </summary>
        public void AddToHitList(IDamageObj obj)
        {
            if (obj == null) { return; }
            m_hitArray[m_hitArray_count++] = obj;
            m_hitDurationArray[m_hitDurationArray_count++] = 0.25f;
        }

        /// <summary>
        /// Removes only the first entry holding this exact reference and shifts both arrays left
        /// from that index. If obj is absent, nothing changes.
        /// </summary>
        public void RemoveFromHitList(IDamageObj obj)
        {
            //below found the index
            int arrayIndex = -1;
            for (int i = 0; i < m_hitArray_count; i++)
            {
                if (m_hitArray[i] == obj)
                {
                    arrayIndex = i;
                    break;
                }
            }

            //if it's not found, nothing is removed
            if (arrayIndex != -1)
            {
                m_hitArray_count--;
                for (int i = arrayIndex; i < m_hitArray_count; i++)
                {
                    m_hitArray[i] = m_hitArray[i + 1];
                }
                m_hitArray[m_hitArray_count] = null;

                m_hitDurationArray_count--;
                for (int i = arrayIndex; i < m_hitDurationArray_count; i++)
                {
                    m_hitDurationArray[i] = m_hitDurationArray[i + 1];
                }
            }
        }

        /// <summary>
        /// Clamps Position so a 25-unit margin stays inside the camera's relative bounds, checking
        /// the left and top edges first. If Left is 0 and X is 10, X becomes 25. The arena can
        /// switch this off with disableCharacterCameraBounds.
        /// </summary>
        public virtual void ConstrainToCamera(float elapsedSeconds)
        {
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                if (arenaScreen.disableCharacterCameraBounds) { return; }
            }

            CDGRect relBounds = Game.Camera.RelBounds;
            Vector2 position = Position;
            float half_width = 25;
            float half_height = 25;

            //X values
            if (position.X - half_width < relBounds.Left)
            {
                X = relBounds.Left + half_width;
            }
            else if (position.X + half_width > relBounds.Right)
            {
                X = relBounds.Right - half_width;
            }

            //Y values
            if (position.Y - half_height < relBounds.Top)
            {
                Y = relBounds.Top + half_height;
            }
            else if (position.Y + half_height > relBounds.Bottom)
            {
                Y = relBounds.Bottom - half_height;
            }
        }

        /// <summary>
        /// Sets the vertical launch value from the remaining jump distance and speed, records the
        /// expected landing spot, and decides whether the shadow's landing point is free of rigid
        /// bodies. Call it after jumpDistance, Heading and speed are set for the jump. With
        /// jumpDistance 300 and speed 600 the flight lasts 0.5 s. With a zero anchor offset, the
        /// result is -0.25 times the gravity value.
        /// </summary>
        public virtual void CalculateFakeAccelerationY()
        {
            //take the air offset at which the character should land, and then work backwards to
            //find what acceleration is needed for the only factor: gravity

            //take a look at the kinematics equations
            
            //the eventual Air offset, which is the anchor distance of the player from the ground
            float Yf = jumpAnchorOffsetY;

            //half of world gravity
            float g = Game.PhysicsManager.Gravity.Y * 0.5f;

            //how long the jump lasts at the current speed
            float time = jumpDistance / CurrentSpeed;

            //the equation is
            //Yf = V(initial) * time + 0.5(G)(time)^2
            //solving for velocity
            //V(initial) = Yf / time - 0.5(G)(time)

            //so since we want to treat fake Acceleration as "V(initial)", then we need find the V with that equation
            fakeAccelerationY = Yf / time - g * time;

            // The expected landing spot uses Position, while the clear-spot test uses the shadow
            // point clamped to the camera's relative bounds.
            currentExpectedLandingSpot = Position + Heading * jumpDistance;
            Vector2 shadowLandingSpot = shadowPosition + Heading * jumpDistance;

            CDGRect relBounds = Game.Camera.RelBounds;
            if(shadowLandingSpot.X > relBounds.Right)
            {
                shadowLandingSpot.X = relBounds.Right;
            }
            else if(shadowLandingSpot.X < relBounds.Left)
            {
                shadowLandingSpot.X = relBounds.Left;
            }

            if (shadowLandingSpot.Y > relBounds.Bottom)
            {
                shadowLandingSpot.Y = relBounds.Bottom;
            }
            else if (shadowLandingSpot.Y < relBounds.Top)
            {
                shadowLandingSpot.Y = relBounds.Top;
            }

            // Starts clear and stops at the first rigid body whose bounds contain the point;
            // rotated bodies use the rotated-rectangle test instead.
            landingSpotClear = true;
            foreach(IPhysicsObj physicsObj in Game.PhysicsManager.objList)
            {
                if(physicsObj.rigidBody)
                {
                    CDGRect boundsToCheck = physicsObj.AbsBounds;

                    if(physicsObj.Rotation == 0)
                    {
                        if(boundsToCheck.Contains(shadowLandingSpot))
                        {
                            landingSpotClear = false;
                            break;
                        }
                    }
                    else
                    {
                        if(CDGMath.RotatedRectContains(shadowLandingSpot, boundsToCheck, physicsObj.Rotation, Vector2.Zero))
                        {
                            landingSpotClear = false;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets callers record the position outside Draw, so collision travel is measured from that
        /// moment.
        /// </summary>
        public void UpdatePreviousPosition()
        {
            m_previousPosition = Position;
        }

        /// <summary>
        /// Pushes this character out of terrain only; other hitbox types are ignored. Contact with
        /// a knocked-down or dodging character is skipped entirely. For rotated terrain, travel
        /// beyond the expected amount is capped first. For rigid, aligned terrain,
        /// PerformScanCollision corrects the push direction. The push is then applied in full for
        /// rotated boxes and per axis for aligned ones.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            CharacterObj cobj = otherObj as CharacterObj;
            if (cobj != null)
            {
                if (cobj.State == CharacterState.KnockedDown || cobj.State == CharacterState.Dodging)
                {
                    return;
                }
            }

            if (otherBox.Type == HitboxType.Terrain)
            {
                if (otherBox.Rotation != 0)
                {
                    // Expected travel is the speed along Heading scaled by JalmeVikEV.MinimumFPS.
                    // When the measured travel since m_previousPosition is longer, the character
                    // is moved to the previous position plus the expected travel.
                    Vector2 forwardSpeed = CurrentSpeed * Heading * JalmeVikEV.MinimumFPS;
                    Vector2 actualTravel = Position - m_previousPosition;

                    float forwardSpeedLength = forwardSpeed.Length();
                    float actualTravelLength = actualTravel.Length();

                    if(actualTravelLength > forwardSpeedLength) //if the object has travelled more than expected (or it exceeded a certain threshold)
                    {
                        Position = m_previousPosition + forwardSpeed; //snap back

                        //if the given box is larger than intended, then let one part of it "overlap"

                        //the bounding box needs to be resized so the MTD is calculated right
                        CDGRect rotatedRectResizedOne = new CDGRect(thisBox.X, thisBox.Y, thisBox.Width, thisBox.Height);
                        // Shift a copy of this box back by the excess travel so the MTD is
                        // computed from where the snapped character now stands.
                        rotatedRectResizedOne.X -= (actualTravel.X - forwardSpeed.X);
                        rotatedRectResizedOne.Y -= (actualTravel.Y - forwardSpeed.Y);

                        CDGRect rotatedRectResizedTwo = new CDGRect(otherBox.X, otherBox.Y, otherBox.Width, otherBox.Height);

                        Vector2 clip = CDGMath.RotatedRectIntersectsMTD(rotatedRectResizedOne, thisBox.Rotation, Vector2.Zero,
                                                                        rotatedRectResizedTwo, otherBox.Rotation, Vector2.Zero);

                        mtd = clip;
                    }
                }

                // The scan correction needs a recorded previous position, so it is skipped while
                // m_previousPosition is still zero, and it applies only to rigid, unrotated pairs.
                if(m_previousPosition != Vector2.Zero && otherObj.rigidBody && thisBox.Rotation == 0 && otherBox.Rotation == 0)
                {
                    mtd = PerformScanCollision(mtd, otherObj, thisBox, otherBox);
                }

                if (thisBox.Rotation != 0 || otherBox.Rotation != 0)
                {
                    Position += mtd;
                }
                else
                {
                    // For aligned boxes, each axis is corrected only if the overlap along the
                    // other axis is wider than 5. A box overlapping a wall by only 3 vertically is
                    // not pushed sideways.
                    Rectangle intersect = Rectangle.Intersect(thisBox.ToRect(), otherBox.ToRect());

                    if (mtd.Y != 0 && intersect.Width > 5) { Y += mtd.Y; }
                    if (mtd.X != 0 && intersect.Height > 5) { X += mtd.X; }
                }
            }
        }

        /// <summary>
        /// Rebuilds where this box was before this frame's drift. When the MTD would push the
        /// character through to the far side, that axis is replaced with a push back to the side it
        /// came from. For example, moving right into a box whose Left is 100 with this box's Right
        /// at 105, a positive MTD becomes -5 because the old centre was left of 100.
        /// </summary>
        private Vector2 PerformScanCollision(Vector2 mtd, GameObj otherObj, Hitbox thisBox, Hitbox otherBox)
        {
            //the scan collision basically checks to see where this object's hitbox is also on
            
            //if it's on left, then things on its right are moving toward the left, and vice versa
            //if it's on top, things on the bottom are moving towards the top, and vice versa

            //also make sure the position has been updated
            Vector2 drift = AbsPosition - m_previousPosition;

            Hitbox previousHitbox = thisBox;
            previousHitbox.X -= drift.X;
            previousHitbox.Y -= drift.Y;

            Vector2 solution = mtd;
            //horizontal cases
            if (mtd.X > 0 && previousHitbox.Centre.X < otherBox.Left)
            {
                solution.X = -(thisBox.Right - otherBox.Left);
            }
            else if (mtd.X < 0 && previousHitbox.Centre.X > otherBox.Right)
            {
                solution.X = otherBox.Right - thisBox.Left;
            }

            //vertical cases
            if (mtd.Y > 0 && previousHitbox.Centre.Y < otherBox.Top)
            {
                solution.Y = -(thisBox.Bottom - otherBox.Top);
            }
            else if (mtd.Y < 0 && previousHitbox.Centre.Y > otherBox.Bottom)
            {
                solution.Y = otherBox.Bottom - thisBox.Top;
            }

            return solution;
        }

        /// <summary>
        /// Places the ellipse at the shadow offset from Position, mirroring the X offset when the
        /// sprite is flipped.
        /// </summary>
        public void UpdateCollisionEllipse()
        {
            Vector2 position = Position;

            if (Flip == SpriteEffects.None)
            {
                m_collisionEllipse.x = position.X + shadowXOffset;
            }
            else
            {
                m_collisionEllipse.x = position.X - shadowXOffset;
            }

            m_collisionEllipse.y = position.Y + shadowYOffset;
        }

        #endregion
        #region Draw Code
        /// <summary>
        /// Records the previous position used by collision response and moves the ellipse into
        /// place. It tints for Slow and Burn for this draw call only: both blends start from the
        /// stored colour, so Burn replaces Slow rather than stacking on it. The stored colour is
        /// restored afterwards, so the tint and colour checks in UpdateColour see unblended values.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            m_previousPosition = Position;

            UpdateCollisionEllipse();

            Color tempColour = TextureColor;

            //ColourChanges
            if (this.hasStatusEffect(StatusEffect.Slow))
            {
                TextureColor = Color.Lerp(tempColour, Color.SkyBlue, 0.5f);
            }

            if (this.hasStatusEffect(StatusEffect.Burn))
            {
                TextureColor = Color.Lerp(tempColour, Color.Orange, 0.5f);
            }

            base.Draw(camera, elapsedSeconds);

            TextureColor = tempColour;
        }
        #endregion

        /// <summary>
        /// Stops the previous vocal at once, so a new line cuts off the last one and m_vocalEvent
        /// tracks only the latest.
        /// </summary>
        public void PlayVocals(string eventName, bool followSource = false)
        {
            StopAllVocals(FMOD.Studio.STOP_MODE.IMMEDIATE);

            m_vocalEvent = GameController.soundManager.PlayEvent(eventName, this, followSource, false);
        }

        public void StopAllVocals(FMOD.Studio.STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_vocalEvent, stopMode);
        }

        /// <summary>
        /// Builds a pickup-style popup that follows this character: a name label, a background
        /// sized to the label width plus 80, an icon, an item sprite and a heading line. The
        /// sprites pop in with a 0.25 s Back ease-out, shrink from duration minus 1 (4 s), and are
        /// destroyed at 5 s; the text objects fade in and out instead.
        /// </summary>
        public void RunTextAnimationTest(int amount)
        {
            float duration = 5f;
            //text
            BrawlerTextObj text = Game.TextManager.DrawText(Position, "Desert Eagle", duration, 1f);
            text.ChangeFont("LoveYa35");
            text.TextAlign = TextAlign.Center;
            text.WidthAnchorAlign = WidthAlign.Center;
            text.HeightAnchorAlign = HeightAlign.Bottom;
            text.FontSize = 12;
            float width = text.Bounds.Width;

            //backing
            BrawlerSpriteObj back = Game.SpriteManager.GetFGSprite("Equipment_Get_BG");
            back.Scale = Vector2.One;
            // Measured at scale 1, so once tweened to this scale the background is 80 wider than
            // the label.
            float unadjustedScaleX = (width + 80) / back.Bounds.Width;

            back.target = this;
            back.targetOffset = new Vector2(0, -80);
            back.matchOffsetFlip = false;
            back.matchTargetFlip = false;
            back.Scale = Vector2.Zero;
            back.disableAutoKill = true;

            Tween.To(back, 0.25f, Back.EaseOut,
                    "ScaleX", unadjustedScaleX,
                    "ScaleY", 1.4f);
            Tween.To(back, 0.25f, Back.EaseIn,
                    "delay", duration - 1,
                    "ScaleX", 0,
                    "ScaleY", 0);
            Tween.RunFunction(duration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, back);

            //icon
            BrawlerSpriteObj icon = Game.SpriteManager.GetFGSprite("SkillTree_IconBG_Sprite");
            icon.target = this;
            // The background is briefly set to its final scale so its bounds give the icon's left
            // offset, then zeroed again for the pop-in tween.
            back.Scale = new Vector2(unadjustedScaleX);
            CDGRect backAdjusted = back.Bounds;
            icon.targetOffset = new Vector2(backAdjusted.Left + 30, back.targetOffsetY - 2);
            back.Scale = Vector2.Zero;
            icon.Scale = Vector2.Zero;
            icon.matchOffsetFlip = false;
            icon.matchTargetFlip = false;
            icon.forceWholeMovements = true;
            icon.isPixelSprite = true;
            icon.disableAutoKill = true;

            Tween.To(icon, 0.25f, Back.EaseOut,
                    "ScaleX", 1.5f,
                    "ScaleY", 1.5f);
            Tween.To(icon, 0.25f, Back.EaseIn,
                    "delay", duration - 1,
                    "ScaleX", 0,
                    "ScaleY", 0);
            Tween.RunFunction(duration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, icon);

            //item
            BrawlerSpriteObj item = Game.SpriteManager.GetFGSprite("Equipment_TankShieldBlood_Sprite");
            item.target = this;
            item.forceWholeMovements = true;
            item.targetOffset = icon.targetOffset;
            item.Scale = Vector2.Zero;
            item.matchOffsetFlip = false;
            item.matchTargetFlip = false;
            item.isPixelSprite = true;
            item.disableAutoKill = true;

            Tween.To(item, 0.25f, Back.EaseOut,
                    "ScaleX", 2,
                    "ScaleY", 2);
            Tween.To(item, 0.25f, Back.EaseIn,
                    "delay", duration - 1,
                    "ScaleX", 0,
                    "ScaleY", 0);
            Tween.RunFunction(duration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, item);

            //flavour text
            BrawlerTextObj flavourText = Game.TextManager.DrawText(Position, "Blueprint Found!", 5f, 1f);
            flavourText.TextAlign = TextAlign.Center;
            flavourText.WidthAnchorAlign = WidthAlign.Center;
            flavourText.HeightAnchorAlign = HeightAlign.Bottom;
            flavourText.target = this;
            flavourText.targetOffset = new Vector2(icon.targetOffsetX + 30, icon.targetOffsetY - 10);
            flavourText.ChangeFont("LoveYa35");
            flavourText.TextureColor = new Color(50, 50, 50);
            flavourText.FontSize = 10;
            flavourText.forceWholeMovements = true;
            flavourText.Opacity = 0;

            Tween.To(flavourText, 0.25f, Tween.EaseNone,
                    "Opacity", 1);
            Tween.To(flavourText, 0.25f, Tween.EaseNone,
                    "delay", duration - 1,
                    "Opacity", 0);

            //item text
            text.target = this;
            text.targetOffset = new Vector2(icon.targetOffsetX + 30, icon.targetOffsetY + 10);
            text.TextureColor = new Color(50, 50, 50);
            text.forceWholeMovements = true;
            text.Opacity = 0;

            Tween.To(text, 0.25f, Tween.EaseNone,
                    "delay", 0.1f,
                    "Opacity", 1);
            Tween.To(text, 0.25f, Tween.EaseNone,
                    "delay", duration - 1,
                    "Opacity", 0);
        }

        #region Reset
        /// <summary>
        /// Returns the character to an idle, visible state at normal opacity and colour. Shake and
        /// blink stop, but the tint counters are cleared only with resetDeathState, so a running
        /// tint resumes toggling on the next update. resetDeathState also revives the character
        /// with full health, an empty hit list and no jump, and leaves it inactive and hidden.
        /// </summary>
        public virtual void Reset(bool resetDeathState, bool stopAllTweens)
        {
            if (stopAllTweens)
            {
                Tween.StopAllContainingDifferentID(this, "DoNotStop", false);
            }

            m_shakeCounter = 0;
            m_blinkCounter = 0;

            State = CharacterState.Idle;
            LockFlip = false;
            Opacity = 1;
            Rotation = 0;
            Acceleration = Vector2.Zero;
            CurrentSpeed = 0;
            Visible = true;
            TextureColor = originalColour;
            AnimationSpeed = m_storedAnimSpeed;
            canHitDowned = false;

            if (resetDeathState)
            {
                m_isKilled = false;
                Active = false;
                Visible = false;

                CurrentHealth = MaxHealth;

                m_hitDurationArray_count = 0;
                for (int i = 0; i < m_hitArray_count; i++)
                {
                    m_hitArray[i] = null;
                }
                m_hitArray_count = 0;

                jumpDistance = 0;
                jumpAnchorOffset = Vector2.Zero;
                m_colourIntervalCounter = 0;
                m_colourCounter = 0;
            }
        }
        #endregion

        #region IDisposable Members
        protected void DisposeHelper(IDisposableObj disposableObj)
        {
            if (disposableObj != null)
            {
                disposableObj.Dispose();
            }
        }

        /// <summary>
        /// Runs once per object. It releases targets, clears and drops the scratch and hit arrays,
        /// stops any vocal and hit sounds at once, and disposes the frame helpers before calling
        /// the base Dispose last.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_game = null;

                //Targeting stuff
                m_closestPlayerObj = null;
                m_closestEnemyObj = null;
                m_currentTarget = null;

                #region Managers
                for (int i = 0; i < m_randomTargetArray_count; i++)
                {
                    m_randomTargetArray[i] = null;
                }
                m_randomTargetArray_count = 0;
                m_randomTargetArray = null;

                for (int i = 0; i < m_hitArray_count; i++)
                {
                    m_hitArray[i] = null;
                }
                m_hitArray_count = 0;
                m_hitArray = null;

                m_hitDurationArray_count = 0;
                m_hitDurationArray = null;
                #endregion

                #region FMOD
                GameController.soundManager.StopEvent(m_vocalEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_vocalEvent = null;
                GameController.soundManager.StopEvent(m_hitSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_hitSFX = null;
                #endregion

                m_burnSource = null;

                if (m_waterFrameFunction != null) { m_waterFrameFunction.Dispose(); }
                m_waterFrameFunction = null;

                if (m_waterFrameSound != null) { m_waterFrameSound.Dispose(); }
                m_waterFrameSound = null;

                DisposeHelper(m_walkFrameSound);
                m_walkFrameSound = null;
                
                base.Dispose();
            }
        }
        #endregion
    }
}
