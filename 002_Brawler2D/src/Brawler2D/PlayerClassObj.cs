/*
 * Defines the shared base for every playable character class: it holds the class's stats, combo
 * state, revive progress, spell cooldowns and its HUD and effect sprites, and it forwards
 * status-effect and equipment queries to the owning PlayerObj. LoadContent creates the sprites and
 * HUD objects and must finish before Initialize, which reads them and builds the LogicSets and
 * attacks. Each frame HandleInput turns the local player's input into movement, attacks, spells,
 * context use or instrument notes, and Update advances timers, collisions, queued combo attacks,
 * the knockdown, dying and reviving states, and animations. A hit enters through HitCharacter and
 * HitCharacterMaster: AcceptHit filters it, GetTotalDamageDealt sizes it, the flags are packed
 * into a Bitfield indexed by B and sent through Net.Master, and HitCharacterSlave applies the
 * result. Strength, Intelligence and MaxHealth cache their computed values until
 * SetAllCachedStates(false) or RefreshAllStats clears the flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using JalmeVik;
using FMOD.Studio;
using cs.Blit;
using SpriteSystem2;

namespace Brawler2D
{
    /// <summary>
    /// Subclasses must supply InitializeAttackLogic, ActivateSpecialAbility and Clone; the rest of
    /// the combat, revive, input and drawing flow is shared here, and several members cast this to
    /// a concrete subclass when classType matches.
    /// </summary>
    public abstract class PlayerClassObj : CharacterObj
    {
        /// <summary>
        /// Bit positions in the hit Bitfield that HitCharacterMaster fills from live state and
        /// HitCharacterSlave reads on every peer. COUNT sizes the Bitfield, so a new flag has to go
        /// before it or it falls outside the allocated bits.
        /// </summary>
        public enum B
        {
            Invincible = 0,
            Unstoppable,
            CanBeStunned,
            TNK_UnstopAttack,
            projHasShadow,
            IsProj,
            IsHorizontalFlip,
            IsFighterNotCounterAttacking,
            IsCounterDefending,
            IsTank,
            ShieldIsOut,
            ShieldHitDelayCounterLTZ,
            ScorpionSpike,
            TankReflect,
            glanceTimer,
            glanceMod,

            COUNT,
        };
        /// <summary>
        /// A pending floating status text. DrawFadeUpTextSlow and DrawFadeUpTextFast only enqueue
        /// these; Update drains the queue and schedules each entry 0.5 seconds after the previous
        /// one so that texts do not stack on top of each other.
        /// </summary>
        private struct FadeUpTextObj
        {
            public string
                locString;

            public Color
                colour;

            /// <summary>
            /// True selects the shorter 1 second fade in DrawQueuedFadeUpText; false selects the
            /// 1.5 second slow fade.
            /// </summary>
            public bool
                fastFade;

            public FadeUpTextObj(string locString, Color colour, bool fastFade)
            {
                this.locString = locString;
                this.colour = colour;
                this.fastFade = fastFade;
            }
        }

        /// <summary>
        /// Set at the very end of LoadContent; while it is false LoadContent rebuilds every sprite
        /// and HUD object, and once true later calls yield nothing.
        /// </summary>
        private bool
        m_contentLoaded;

        /// <summary>
        /// Health and info bar drawn above the character by DrawSmallHUD; it is created in
        /// LoadContent and bound to this class in Initialize.
        /// </summary>
        protected PlayerSmallHUDObj
        m_smallHUD;

        /// <summary>
        /// Per-class pixel height from RefreshSmallHUDHeights, already multiplied by ScaleX;
        /// DrawSmallHUD lifts the HUD by this amount times the camera zoom.
        /// </summary>
        private float
        m_smallHUDHeight;

        private PlayerClassData
        m_classData;

        /// <summary>
        /// Index into attackList of the attack that ComboAttack runs next; the NextComboAttackNum
        /// setter wraps values outside the list back to 0.
        /// </summary>
        private byte
        m_nextComboAttackNum = 0;

        private bool
        m_canBeStunned;

        /// <summary>
        /// This is used on the client to know whether some player is in a pause menu or not.
        /// </summary>

        public bool n_isInPauseMenu;

        /// <summary>
        /// State seen on the previous UpdateAnimations call. Comparing it with State detects a
        /// state change, so looping animations restart only when the state changes;
        /// ResetPreviousAnimationState sets it to NULL to force a restart.
        /// </summary>
        public CharacterState
        m_previousAnimationState;

        /// <summary>
        /// Local movement direction rebuilt by UpdateLeftJoystickDirection: normalized, with
        /// negative Y meaning up on screen. Remote copies read n_leftJoystickDirection instead.
        /// </summary>
        protected Vector2
        m_leftJoystickDirection;

        /// <summary>
        /// Value the leftJoystickDirection getter returns when the owning player is not local.
        /// </summary>
        public Vector2 n_leftJoystickDirection;

        /// <summary>
        /// Direction from the virtual screen centre towards the cursor, written by
        /// UpdateLeftJoystickDirection for keyboard and mouse players.
        /// </summary>
        protected Vector2
        m_forcedMousePosition;

        /// <summary>
        /// Value the forcedMousePos getter returns when the owning player is not local.
        /// </summary>
        public Vector2 n_forcedMousePosition;

        /// <summary>
        /// Revive target, set to 100 in the constructor; currentRevive is clamped to
        /// 0..m_maxRevive.
        /// </summary>
        protected float
        m_maxRevive;

        /// <summary>
        /// Revive progress while downed; UpdateReviveTimers raises it on its own up to maxRevive -
        /// 1, and ProgressPlayerRevive adds more while a teammate holds the revive input.
        /// </summary>
        protected float
        m_currentRevive;

        private bool
        m_beingRevived;

        /// <summary>
        /// playerIndex of the downed player this class is reviving, or -1. The local multiplayer
        /// pass in CalculatePlayerEllipsisCollision resets it to -1 before searching, and on remote
        /// copies it drives the reviving block from the networked value.
        /// </summary>
        public sbyte
        n_revivingPlayer = -1;

        /// <summary>
        /// Attack currently playing or last played; stunStr, knockdownStr, aggroRaise, baseDamage
        /// and damage all read it, so it must be set before any of them is queried.
        /// </summary>
        protected BaseAttack
        m_currentAttack;

        /// <summary>
        /// Set by Attack when the button is pressed after the current attack's combo-read frame;
        /// Update consumes it at the combo exit frame to chain the next attack.
        /// </summary>
        protected bool
        m_nextAttackQueued;

        /// <summary>
        /// Attack sequence filled by the subclass. For every class except Engineer, Attack treats
        /// the last entry as outside the combo chain when deciding whether a follow-up can be
        /// queued.
        /// </summary>
        protected List<BaseAttack>
        m_attackList;

        /// <summary>
        /// Attack UseContextObject runs when a context object asks for the get-item animation.
        /// </summary>
        private UseItemContextAttack
        m_contextAttack;

        private TauntAttack
        m_tauntAttack;

        /// <summary>
        /// Knockdown sequence built in InitializeLogic: knocked-down state, KO animation, get up,
        /// then invincibility and Idle.
        /// </summary>
        protected LogicSet
        m_knockdownLS;

        /// <summary>
        /// The single LogicSet Update advances each frame; StopAllActions stops it, and the
        /// knockdown landing checks whether it is still m_knockdownLS.
        /// </summary>
        protected LogicSet
        m_currentActiveLS = null;

        /// <summary>
        /// Stun sequence built in InitializeLogic; StunPlayer runs it.
        /// </summary>
        protected LogicSet
        m_stunLS;

        /// <summary>
        /// Death sequence ending in ActivateDoppleGanger; RunDeathAnimation runs it.
        /// </summary>
        private LogicSet
        m_deathAnimationLS;

        /// <summary>
        /// Time left before the combo resets. Attack refreshes it to 0.9 seconds and
        /// UpdateAbilityCDCounters zeroes NextComboAttackNum and continueCombo once it runs out.
        /// </summary>
        protected float
        m_comboResetDurationCounter = 0;

        /// <summary>
        /// Seconds of invincibility left; isInvincible reads it and SetInvincible sets it.
        /// </summary>
        protected float
        m_invincibilityCounter = 0;

        /// <summary>
        /// Stun timeout started by the stun LogicSet; HandleInput returns a stunned character to
        /// Idle once it reaches zero, even if the LogicSet has not done so.
        /// </summary>
        private float
        m_stunDurationCounter = 0f;

        /// <summary>
        /// Idle seconds left before the flavour animation plays; rerolled within
        /// PLAYER_FLAVOUR_DELAY whenever the state leaves Idle or the flavour animation starts.
        /// </summary>
        private float
        m_flavourCounter = 0;

        /// <summary>
        /// Pause after revive progress increases through the currentRevive setter (0.5 seconds);
        /// UpdateReviveTimers leaves progress untouched while it is positive.
        /// </summary>
        private float
        m_reviveDegradationCounter;

        /// <summary>
        /// Delay before health regeneration resumes; HitCharacterSlave sets it to 9.25 seconds on a
        /// damaging hit and StartHPRegen clears it.
        /// </summary>
        private float
        m_healthRegenDelayCounter;

        protected float
        m_cameraConstrainTimer;

        private bool
        m_continueCombo;

        private PlayerObj
        m_player;

        protected ClassType
        m_classType;

        protected SpriteObj
        m_ringSprite;

        /// <summary>
        /// Width-to-height ratio of the ellipse the aim arrow travels on in UpdateMiscSprites; the
        /// same 2.65 ratio shapes the ring sprite and the revive ellipse.
        /// </summary>
        private float
        m_targetSpriteEllipseRatio = 2.65f;

        /// <summary>
        /// Radius of the aim arrow's path; 0 hides the arrow, see the targetSpriteDistance setter.
        /// </summary>
        private int
        m_targetSpriteDistance;

        public ArrowheadObj
        m_arrowSprite;

        /// <summary>
        /// Short delay before the aim arrow becomes visible after targetSpriteDistance is set
        /// non-zero.
        /// </summary>
        private float
        m_targetSpriteDelayCounter;

        private Color
        m_classColour;

        private bool
        m_enableMouseAiming;

        /// <summary>
        /// Length of the afterimage history drawn while hasted; the three arrays below are sized
        /// from it in the constructor.
        /// </summary>
        private int
        m_prevFrameCount = 4;

        /// <summary>
        /// Afterimage history, index 0 newest; UpdateHasteShadows shifts every entry back by one
        /// before writing a new snapshot.
        /// </summary>
        private int[]
        m_previousStoredFrames;

        private Vector2[]
        m_previousStoredPositions;

        private SpriteEffects[]
        m_previousStoredFlips;

        /// <summary>
        /// Copy of the character's sprite used to draw haste afterimages and the boost outline
        /// without touching the real sprite.
        /// </summary>
        private ContainerObj
        m_hasteSprite;

        /// <summary>
        /// Countdown between afterimage snapshots; Update takes one every 0.1 seconds.
        /// </summary>
        protected float
        m_hasteUpdateCounter;

        /// <summary>
        /// Raw spell A cooldown in seconds. It decrements at full rate, DrawSpellIcons shows it as
        /// is, and only the public spellACDCounter getter scales it for new game plus.
        /// </summary>
        private float
        m_spellACDCounter;

        private float
        m_spellBCDCounter;

        private PlayerActionTextObj
        m_spellACDIcon;

        private PlayerActionTextObj
        m_spellBCDIcon;

        /// <summary>
        /// Icon widths cached by InitializeInputIcons; DrawSpellIcons shifts each icon left by half
        /// its width plus 5 so the countdown text sits beside it.
        /// </summary>
        private float
        m_spellACDIconWidth;

        private float
        m_spellBCDIconWidth;

        private BrawlerTextObj
        m_spellCDText;

        private SpriteObj
        m_spellCDBG;

        /// <summary>
        /// Ellipse under the character used to detect revive contact between teammates; Update
        /// moves it with the shadow each frame.
        /// </summary>
        private CDGEllipse
        m_reviveEllipse;

        private FrameSound
        m_crawlSound;

        private BrawlerTextObj
        m_coinCollectTextObj;

        /// <summary>
        /// Gold collected during the current pickup burst; RunCoinCollectAnimation adds to it and
        /// UpdateAbilityCDCounters clears it when m_coinCollectCounter expires.
        /// </summary>
        private int
        m_coinCollectTotal = 0;

        private float
        m_coinCollectCounter = 0;

        private BrawlerTextObj
        m_healthCollectTextObj;

        /// <summary>
        /// Health collected during the current pickup burst, cleared the same way as the gold
        /// total.
        /// </summary>
        private int
        m_healthCollectTotal = 0;

        private float
        m_healthCollectCounter = 0;

        private SpeechBubbleObj
        m_helpSpeechBubble;

        /// <summary>
        /// True while the help bubble is showing; it blocks another help request and is cleared by
        /// RunHelpSpeechBubbleComplete or ResetStates.
        /// </summary>
        private bool
        m_displayHelpSpeechBubble;

        /// <summary>
        /// Starting push speed, already doubled by PushTowardsVector; Update scales it down
        /// linearly as m_pushCounter runs out.
        /// </summary>
        private float
        m_pushAmount;

        private float
        m_pushCounter;

        private Vector2
        m_pushVector;

        /// <summary>
        /// Full push duration; Update divides the remaining time by it to get the fade factor.
        /// </summary>
        private float
        m_pushReduc;

        /// <summary>
        /// Enemy targeted by the last cone push; a new push is cancelled when this enemy's ellipse
        /// already overlaps ours.
        /// </summary>
        private EnemyObj
        m_enemyToPushTowards = null;

        private PlayerReviveHUDObj
        m_reviveHUDObj;

        private EventInstance
        m_reviveEvent;

        private float
        m_regenHealthEffectCounter;

        private BrawlerContainerObj
        m_reviveIcon;

        private BrawlerTextObj
        m_reviveText;

        /// <summary>
        /// Running time that drives the bobbing of the revive icon in DrawReviveIcon.
        /// </summary>
        private float
        m_totalElapsedTime;

        /// <summary>
        /// Cached stat values read by the MaxHealth, Strength and Intelligence getters while their
        /// useCached flags are true.
        /// </summary>
        private float
        m_cachedMaxHealth;

        private float
        m_cachedStr;

        private float
        m_cachedTec;

        protected EventInstance
        m_flavourSFX;

        /// <summary>
        /// Sound event paths for the eight instrument notes; PlayInstrument reads them by
        /// reflection through the name "m_instrument" + index + "Name", so renaming one of these
        /// fields breaks that note.
        /// </summary>
        protected string
        m_instrument1Name;

        protected string
        m_instrument2Name;

        protected string
        m_instrument3Name;

        protected string
        m_instrument4Name;

        protected string
        m_instrument5Name;

        protected string
        m_instrument6Name;

        protected string
        m_instrument7Name;

        protected string
        m_instrument8Name;

        /// <summary>
        /// Last non-zero movement direction, kept so aiming and facing persist after the stick is
        /// released; OnSwapIn mirrors its X to match facing.
        /// </summary>
        public Vector2
        m_storedLeftStickDirection;

        private EventInstance
        m_instrumentSFX;

        private Dialogue_Tutorial_Reviving_01
        m_reviveTutorial;

        protected SpeechBubbleObj
        m_menuSpeechBubble;

        /// <summary>
        /// Pending fade-up texts; Update drains it each frame and ResetStates(true) clears it.
        /// </summary>
        private Queue<FadeUpTextObj>
        m_fadeUpTextList;

        /// <summary>
        /// Seconds the character has spent outside the camera; after 2 seconds Update calls
        /// RepositionToPlayerInCamera.
        /// </summary>
        private float
        m_playerRepositionCounter;

        /// <summary>
        /// Last position received over the network, returned by NetPos and NetPosShadow for remote
        /// players.
        /// </summary>
        private Vector2
        networkPos;

        /// <summary>
        /// Subclasses build their attacks here; Initialize calls it inside a networked scope after
        /// InitializeLogic.
        /// </summary>
        protected abstract void InitializeAttackLogic();

        public abstract void ActivateSpecialAbility();

        public abstract GameObj Clone();

        /// <summary>
        /// Starts combo attack num: the request is broadcast first, then, inside a forced NetScope,
        /// current actions stop, the index is stored (wrapping to 0 if out of range) and the attack
        /// runs. Update passes fast = true for queued follow-ups, while Attack uses the normal
        /// start.
        /// </summary>
        public void ComboAttack(bool fast, byte num)
        {
            Net.Master.ComboAttack((byte)player.playerIndex, fast, num);

            using (new NetScope<Forced>())
            {
                StopAllActions();
                NextComboAttackNum = num;
                // Reads NextComboAttackNum back rather than num, so an out-of-range num runs
                // attack 0 instead of throwing.
                m_currentAttack = attackList[NextComboAttackNum];

                if (fast)
                {
                    m_currentAttack.ExecuteFast();
                }
                else
                {
                    m_currentAttack.Execute();
                }
            }
        }

        /// <summary>
        /// Local players report their live AbsPosition; remote ones report the last networked
        /// position, so callers see the authoritative value for either.
        /// </summary>
        public Vector2 NetPos
        {
            get
            {
                if (m_player.IsLocal())
                {
                    return AbsPosition;
                }

                return networkPos;
            }

            set
            {
                networkPos = value;
            }
        }

        /// <summary>
        /// Same split as NetPos, but the local value is the shadow position; remote copies reuse
        /// networkPos because no separate shadow value is received.
        /// </summary>
        public Vector2 NetPosShadow
        {
            get
            {
                if (m_player.IsLocal())
                {
                    return shadowPosition;
                }

                return networkPos;
            }
        }

        public Vector2 storedLeftStickDirection
        {
            get
            {
                return m_storedLeftStickDirection;
            }
        }

        /// <summary>
        /// Remote copies return the networked value; the setter writes only the local field.
        /// </summary>
        public Vector2 forcedMousePos
        {
            get
            {
                if (!player.IsLocal())
                {
                    return n_forcedMousePosition;
                }

                return m_forcedMousePosition;
            }
            set
            {
                m_forcedMousePosition = value;
            }
        }

        public bool playingInstrument
        {
            get;
            set;
        }

        /// <summary>
        /// Passing false makes the next read of Strength, MaxHealth and Intelligence recompute from
        /// base stats and modifiers; passing true freezes whatever is cached.
        /// </summary>
        public void SetAllCachedStates(bool state)
        {
            this.useCachedStr = state;
            this.useCachedMaxHealth = state;
            this.useCachedTec = state;
        }

        public virtual bool useCachedStr
        {
            get;
            set;
        }

        public virtual bool useCachedTec
        {
            get;
            set;
        }

        public virtual bool useCachedMaxHealth
        {
            get;
            set;
        }

        /// <summary>
        /// Raw cooldown scaled to 65 percent when the host has any new game plus count: 10 seconds
        /// left reads as 6.5. Only this reported value is scaled; the countdown and DrawSpellIcons
        /// use the raw field.
        /// </summary>
        public float spellBCDCounter
        {
            get
            {
                float cdLevel = 1.0f;

                PlayerObj host = Game.PlayerManager.hostPlayer;

                if (host != null && host.newGamePlusCount > 0)
                {
                    cdLevel = 0.65f;
                }

                return m_spellBCDCounter * cdLevel;
            }
        }

        /// <summary>
        /// Spell A counterpart of spellBCDCounter with the same 0.65 new game plus factor.
        /// </summary>
        public float spellACDCounter
        {
            get
            {
                float cdLevel = 1.0f;

                PlayerObj host = Game.PlayerManager.hostPlayer;

                if (host != null && host.newGamePlusCount > 0)
                {
                    cdLevel = 0.65f;
                }

                return m_spellACDCounter * cdLevel;
            }
        }

        /// <summary>
        /// Recomputed by UpdateReviveIcon on every Dying frame; DrawReviveIcon draws nothing while
        /// it is false.
        /// </summary>
        public bool displayReviveIcon
        {
            get;
            set;
        }

        /// <summary>
        /// Flag used to activate special ability of a downed player after a player swap.
        /// </summary>

        public bool
            activateSpecialAfterSwap
        {
            get;
            set;
        } = false;

        public bool contentLoaded
        {
            get
            {
                return m_contentLoaded;
            }
        }

        public float invincibilityDuration
        {
            get
            {
                return m_invincibilityCounter;
            }
        }

        public CDGEllipse reviveEllipse
        {
            get
            {
                return m_reviveEllipse;
            }
        }

        public BrawlerTextObj coinCollectTextObj
        {
            get
            {
                return m_coinCollectTextObj;
            }
        }

        public BrawlerTextObj healthCollectTextObj
        {
            get
            {
                return m_healthCollectTextObj;
            }
        }

        /// <summary>
        /// While true, the spell A countdown and ReduceCooldowns leave the counter frozen and
        /// DrawSpellIcons hides its icon.
        /// </summary>
        public bool disableACDCounter
        {
            get;
            set;
        }

        public bool disableBCDCounter
        {
            get;
            set;
        }

        /// <summary>
        /// Input gates for tutorials; HandleInput checks the A, B, X, Y and R flags before the
        /// matching actions, and triggerRDisabled blocks class swapping.
        /// </summary>
        public bool buttonADisabled
        {
            get;
            set;
        }

        public bool buttonBDisabled
        {
            get;
            set;
        }

        public bool buttonXDisabled
        {
            get;
            set;
        }

        public bool buttonYDisabled
        {
            get;
            set;
        }

        public bool buttonLDisabled
        {
            get;
            set;
        }

        public bool buttonRDisabled
        {
            get;
            set;
        }

        public bool triggerRDisabled
        {
            get;
            set;
        }

        public bool triggerLDisabled
        {
            get;
            set;
        }

        /// <summary>
        /// Set for a survival revival; RevivePlayer clears it, and in single player an active
        /// fakeDead on a Tank makes RevivePlayer return before deactivating the doppelganger.
        /// </summary>
        public bool fakeDead
        {
            get;
            set;
        }

        /// <summary>
        /// Sets or clears every button and trigger gate in one call.
        /// </summary>
        public void setTutorialInputDisabling(bool value)
        {
            buttonADisabled = value;
            buttonBDisabled = value;
            buttonXDisabled = value;
            buttonYDisabled = value;
            buttonLDisabled = value;
            buttonRDisabled = value;
            triggerRDisabled = value;
            triggerLDisabled = value;
        }

        /// <summary>
        /// Set on a downed class by the first reviver whose progress tick lands in a frame, so a
        /// second reviver in the same frame skips the tick; each class clears its own flag at the
        /// end of its Update.
        /// </summary>
        public bool alreadyReviving
        {
            get;
            set;
        }

        public float smallHUDHeight
        {
            get
            {
                return m_smallHUDHeight;
            }
        }

        public PlayerSmallHUDObj smallHUD
        {
            get
            {
                return m_smallHUD;
            }
        }

        public PlayerReviveHUDObj reviveHUD
        {
            get
            {
                return m_reviveHUDObj;
            }
        }

        /// <summary>
        /// Status effects are stored on the owning PlayerObj, so these overrides read and change
        /// the player's shared state rather than anything kept on this class.
        /// </summary>
        public override bool hasStatusEffect(StatusEffect effect)
        {
            return m_player.hasStatusEffect(effect);
        }

        public override float statusEffectDuration(StatusEffect effect)
        {
            return m_player.statusEffectDuration(effect);
        }

        public override void ApplyStatusEffect(CharacterObj source, StatusEffect effect, float duration, bool playSound = true)
        {
            m_player.ApplyStatusEffect(source, effect, duration, playSound);
        }

        public override void RemoveStatusEffect(StatusEffect effect, bool playSound = true)
        {
            m_player.RemoveStatusEffect(effect, playSound);
        }

        public override void RemoveAllStatusEffects(bool playSounds = true)
        {
            m_player.RemoveAllStatusEffects(playSounds);
        }

        public BrawlerSpriteObj arrowIndicator
        {
            get
            {
                return m_arrowSprite.indicatorSprite;
            }
        }

        public ArrowheadObj arrowSprite
        {
            get
            {
                return m_arrowSprite;
            }
        }

        public bool enableMouseAiming
        {
            get
            {
                return m_enableMouseAiming;
            }
            set
            {
                m_enableMouseAiming = value;
            }
        }

        /// <summary>
        /// Timer-based invincibility from SetInvincible; separate from the Invincible status
        /// effect, which AcceptHit does not check.
        /// </summary>
        public bool isInvincible
        {
            get
            {
                return m_invincibilityCounter > 0;
            }
        }

        public Color classColour
        {
            get
            {
                return m_classColour;
            }
            set
            {
                m_classColour = value;
            }
        }

        public float targetSpriteEllipseRatio
        {
            get
            {
                return m_targetSpriteEllipseRatio;
            }
            set
            {
                m_targetSpriteEllipseRatio = value;
            }
        }

        /// <summary>
        /// A non-zero distance arms a 0.1 second delay before Update shows the arrow; zero hides
        /// the arrow and its indicator at once.
        /// </summary>
        public int targetSpriteDistance
        {
            get
            {
                return m_targetSpriteDistance;
            }

            set
            {
                if (value != 0)
                {
                    m_targetSpriteDelayCounter = 0.1f;
                }
                else
                {
                    m_targetSpriteDelayCounter = 0;
                    m_arrowSprite.Visible = false;
                    m_arrowSprite.indicatorSprite.Visible = false;
                }

                m_targetSpriteDistance = value;
            }
        }

        /// <summary>
        /// Setting the collision width also resizes the ring sprite. The scale is reset to one so
        /// SpriteBounds gives the unscaled width, and the height keeps the 2.65 ratio. If the base
        /// getter returns the width just set, 50 gives a ring 50 + 25 - 6 = 69 pixels wide.
        /// </summary>
        public override float collisionEllipseWidth
        {
            get
            {
                return base.collisionEllipseWidth;
            }

            set
            {
                base.collisionEllipseWidth = value;

                if (m_ringSprite != null)
                {
                    m_ringSprite.Scale = Vector2.One;
                    m_ringSprite.ScaleX = (collisionEllipseWidth + value / 2f - 6) / m_ringSprite.SpriteBounds.Width;
                    m_ringSprite.ScaleY = (m_ringSprite.ScaleX / 2.65f);
                }
            }
        }

        /// <summary>
        /// Equipment is stored per class type on the player, so each class checks only its own
        /// loadout.
        /// </summary>
        public bool HasEquippedEquipment(EquipmentType equipment)
        {
            return player.HasEquippedEquipment(classType, equipment);
        }

        public EquipmentType GetEquippedEquipment(EquipmentSlotType slotType)
        {
            return player.GetEquippedEquipment(classType, slotType);
        }

        /// <summary>
        /// Reads the current attack's stun strength; the setter writes the base value, which this
        /// getter does not read. currentAttack must be set.
        /// </summary>
        override public int stunStr
        {
            get
            {
                return currentAttack.stunStrength;
            }

            set
            {
                base.stunStr = value;
            }
        }

        override public int knockdownStr
        {
            get
            {
                return currentAttack.knockdownStrength;
            }
        }

        override public int aggroRaise
        {
            get
            {
                return currentAttack.aggroRaise;
            }
        }

        /// <summary>
        /// Additive strength bonus: the host's STR_All skill plus 0.0175 per mastery level in the
        /// ButtonX slot. Four levels with no skill give 0.07.
        /// </summary>
        public virtual float StrengthAddMods
        {
            get
            {
                float skillAddMod = 0f;
                PlayerObj host = Game.PlayerManager.hostPlayer;
                if (host != null)
                {
                    skillAddMod = host.GetSkillAmount(SkillType.STR_All);
                }

                float masteryAddMod = ((float)player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) * 0.0175f);

                return skillAddMod + masteryAddMod;
            }
        }

        /// <summary>
        /// Multiplicative strength factor: 1.25 while PowerBoost is active, otherwise 1.
        /// </summary>
        public virtual float StrengthGlobalMods
        {
            get
            {
                float mod = 1.0f;

                if (hasStatusEffect(StatusEffect.PowerBoost))
                {
                    mod *= 1.25f;
                }

                return mod;
            }
        }

        public virtual float StrengthFlatMods
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Computed once as (base + flat) × (1 + additive) × global and cached. Base 20 with
        /// additive 0.17 under PowerBoost gives 20 × 1.17 × 1.25 = 29.25. Later changes to boosts,
        /// skills or mastery show up only after the cache flag is cleared.
        /// </summary>
        override public float Strength
        {
            get
            {
                if (!useCachedStr)
                {
                    useCachedStr = true;

                    m_cachedStr = (base.Strength + StrengthFlatMods) * (1.0f + StrengthAddMods) * StrengthGlobalMods;
                }

                return m_cachedStr;
            }

            // Writes the base stat only; the cached value stays in use until
            // SetAllCachedStates(false).
            set
            {
                base.Strength = value;
            }
        }

        /// <summary>
        /// TechBoost and PowerBoost each multiply by 1.25, so both together give 1.5625.
        /// </summary>
        public virtual float IntelligenceGlobalMods
        {
            get
            {
                float mod = 1.0f;

                if (hasStatusEffect(StatusEffect.TechBoost))
                {
                    mod *= 1.25f;
                }

                if (hasStatusEffect(StatusEffect.PowerBoost))
                {
                    mod *= 1.25f;
                }

                return mod;
            }
        }

        /// <summary>
        /// Intelligence counterpart of StrengthAddMods, using the TEC_All skill and the ButtonY
        /// mastery slot.
        /// </summary>
        public virtual float IntelligenceAddMods
        {
            get
            {
                float skillAddMod = 0f;
                PlayerObj host = Game.PlayerManager.hostPlayer;
                if (host != null)
                {
                    skillAddMod = host.GetSkillAmount(SkillType.TEC_All);
                }

                float masteryAddMod = ((float)player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY) * 0.0175f);

                return skillAddMod + masteryAddMod;
            }
        }

        public virtual float IntelligenceFlatMods
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Same caching and formula as Strength, using the Intelligence modifiers.
        /// </summary>
        override public float Intelligence
        {
            get
            {
                if (!useCachedTec)
                {
                    useCachedTec = true;

                    m_cachedTec = (base.Intelligence + IntelligenceFlatMods) * (1.0f + IntelligenceAddMods) * IntelligenceGlobalMods;
                }

                return m_cachedTec;
            }

            set
            {
                base.Intelligence = value;
            }
        }

        /// <summary>
        /// Picks Strength or Intelligence from the current attack's damage type; any other type
        /// gives 0.
        /// </summary>
        public float baseDamage
        {
            get
            {
                float dmg = 0f;

                switch (m_currentAttack.damageType)
                {
                    case AttackDmgType.Strength:
                        dmg = Strength;
                        break;
                    case AttackDmgType.Intelligence:
                        dmg = Intelligence;
                        break;
                }

                return dmg;
            }
        }

        /// <summary>
        /// Same selection as baseDamage, but for a damage type passed in rather than the current
        /// attack's.
        /// </summary>
        public float getDamageFromType(AttackDmgType damageType)
        {
            float dmg = 0f;

            switch (damageType)
            {
                case AttackDmgType.Strength:
                    dmg = Strength;
                    break;
                case AttackDmgType.Intelligence:
                    dmg = Intelligence;
                    break;
            }

            return dmg;
        }

        /// <summary>
        /// Outgoing damage is the chosen stat times the current attack's damageMod: 29.25 × 1.5
        /// gives 43.875.
        /// </summary>
        override public float damage
        {
            get
            {
                return baseDamage * m_currentAttack.damageMod;
            }
        }

        public ClassType classType
        {
            get
            {
                return m_classType;
            }
        }

        public PlayerObj player
        {
            get
            {
                return m_player;
            }
        }

        public bool stopReviveMovement
        {
            get;
            set;
        }

        /// <summary>
        /// Reads false whenever the class is not killed, whatever the stored flag says.
        /// </summary>
        public bool beingRevived
        {
            get
            {
                if (!IsKilled)
                {
                    return false;
                }

                return m_beingRevived;
            }
            set
            {
                m_beingRevived = value;
            }
        }

        /// <summary>
        /// Remote copies return the networked direction; locally the Y axis is mirrored when the
        /// player has invertYInput set.
        /// </summary>
        public Vector2 leftJoystickDirection
        {
            get
            {
                if (!player.IsLocal())
                {
                    return n_leftJoystickDirection;
                }

                if (player.invertYInput)
                {
                    return new Vector2(m_leftJoystickDirection.X, -m_leftJoystickDirection.Y);
                }
                else
                {
                    return m_leftJoystickDirection;
                }                
            }
        }

        public bool canBeStunned
        {
            get
            {
                return m_canBeStunned;
            }
            set
            {
                m_canBeStunned = value;
            }
        }

        /// <summary>
        /// Both player-target types map to the nearest player class and both enemy-target types to
        /// the nearest enemy; any other type falls through to the base lookup.
        /// </summary>
        public override CharacterObj getTarget(TargetType targetType)
        {
            switch (targetType)
            {
                case TargetType.ClosestPlayerObj: return closestPlayerClassObj;
                case TargetType.ClosestAlly: return closestPlayerClassObj;
                case TargetType.ClosestEnemyObj: return closestEnemyObj;
                case TargetType.ClosestOpponent: return closestEnemyObj;
            }

            return base.getTarget(targetType);
        }

        public bool continueCombo
        {
            get
            {
                return m_continueCombo;
            }
            set
            {
                m_continueCombo = value;
            }
        }

        /// <summary>
        /// A rise in progress starts the 0.5 second pause in UpdateReviveTimers; the stored value
        /// is clamped to 0..maxRevive.
        /// </summary>
        public float currentRevive
        {
            get
            {
                return m_currentRevive;
            }

            set
            {
                if (value > m_currentRevive)
                {
                    m_reviveDegradationCounter = 0.5f;
                }
                
                m_currentRevive = value;
                m_currentRevive = MathHelper.Clamp(value, 0, maxRevive);
            }
        }

        public float maxRevive
        {
            get
            {
                return m_maxRevive;
            }
        }

        /// <summary>
        /// Additive max health bonus: the host's HP_All skill plus mastery in the ButtonA slot at
        /// 0.0175 per level (0.025 once new game plus is active). Each of FTR_LargerCounter and
        /// FTR_VampAttack subtracts 0.25. Ten levels in new game plus give 0.25, and both items
        /// bring that to -0.25.
        /// </summary>
        public virtual float MaxHealthAddMods
        {
            get
            {
                float skillAddMod = 0f;
                PlayerObj host = Game.PlayerManager.hostPlayer;
                if (host != null)
                {
                    skillAddMod = host.GetSkillAmount(SkillType.HP_All);
                }

                float vampBuff = 0f;
                if ( HasEquippedEquipment(EquipmentType.FTR_LargerCounter))
                {
                    vampBuff = .25f;
                }

                float counterBuff = 0f;
                if (HasEquippedEquipment(EquipmentType.FTR_VampAttack))
                {
                    counterBuff = .25f;
                }

                float newGamDefense = 0f;
                if (host != null && host.newGamePlusCount > 0)
                {
                    newGamDefense = 0.0075f;
                }

                float masteryAddMod = ((float)player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) * (0.0175f + newGamDefense));
                
                return skillAddMod + masteryAddMod - vampBuff - counterBuff;
            }
        }

        public virtual float MaxHealthGlobalMods
        {
            get
            {
                return 1.0f;
            }
        }

        public virtual float MaxHealthFlatMods
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Same cached formula as Strength, floored at 1 so a large negative bonus cannot reach
        /// zero or below: base 100 with a -1.2 additive computes to -20 and is stored as 1.
        /// </summary>
        override public float MaxHealth
        {
            get
            {
                if (!useCachedMaxHealth)
                {
                    useCachedMaxHealth = true;
                    m_cachedMaxHealth = (base.MaxHealth + MaxHealthFlatMods) * (1.0f + MaxHealthAddMods) * MaxHealthGlobalMods;

                    if (m_cachedMaxHealth < 1.0f)
                    {
                        m_cachedMaxHealth = 1.0f;
                    }
                }

                return m_cachedMaxHealth;
            }

            set
            {
                base.MaxHealth = value;
            }
        }

        public PlayerClassData ClassData
        {
            get
            {
                return m_classData;
            }
        }

        /// <summary>
        /// The setter wraps any index at or past the list length to 0: with four attacks, setting 4
        /// stores 0.
        /// </summary>
        public virtual byte NextComboAttackNum
        {
            get
            {
                return m_nextComboAttackNum;
            }
            set
            {
                m_nextComboAttackNum = value;

                if (m_nextComboAttackNum >= attackList.Count || m_nextComboAttackNum < 0)
                {
                    m_nextComboAttackNum = 0;
                }
            }
        }

        public int attackListCount
        {
            get
            {
                return m_attackList.Count;
            }
        }

        public void ClearOutLeftJoystick()
        {
            m_leftJoystickDirection = Vector2.Zero;
        }

        /// <summary>
        /// Virtual so subclasses can supply a different list to ComboAttack and the index wrap;
        /// attackListCount still reads the base field.
        /// </summary>
        virtual protected List<BaseAttack> attackList
        {
            get
            {
                return m_attackList;
            }
        }

        public BaseAttack currentAttack
        {
            get
            {
                return m_currentAttack;
            }

            set
            {
                m_currentAttack = value;
            }
        }

        public LogicSet currentActiveLS
        {
            get
            {
                return m_currentActiveLS;
            }

            set
            {
                m_currentActiveLS = value;
            }
        }
#region General Functions

        /// <summary>
        /// Sets up collision flags, the idle animation, a random first flavour delay, maxRevive of
        /// 100, and an afterimage history filled with neutral entries. Sprites and HUD objects are
        /// not made here; LoadContent creates them.
        /// </summary>
        public PlayerClassObj(GameController game, PlayerObj player, string spriteName) :
            base(game, spriteName)
        {
            m_player = player;
            m_attackList = new List<BaseAttack>();

            Collidable = true;
            ellipseCollidable = true;
            canBeStunned = true;

            CollisionID = 2;

            this.PlayAnimation("StandStart", "StandEnd", true, false);
            m_continueCombo = false;
            m_flavourCounter = RNG.get(1066).RandomFloat(PlayerEV.PLAYER_FLAVOUR_DELAY.X, PlayerEV.PLAYER_FLAVOUR_DELAY.Y);
            m_maxRevive = 100;
            m_nextComboAttackNum = 0;
            m_nextAttackQueued = false;

            m_previousStoredFrames = new int[m_prevFrameCount];
            m_previousStoredFlips = new SpriteEffects[m_prevFrameCount];
            m_previousStoredPositions = new Vector2[m_prevFrameCount];

            for (int i = 0; i < m_prevFrameCount; i++)
            {
                m_previousStoredFrames[i] = 1;
                m_previousStoredFlips[i] = SpriteEffects.None;
                m_previousStoredPositions[i] = Vector2.Zero;
            }

            // The revive ellipse is 38 wide and 38 / 2.65 ≈ 14.3 tall; Update recentres it on the
            // shadow each frame.
            m_reviveEllipse = new CDGEllipse(0, 0, 38, 38 / 2.65f);
            m_fadeUpTextList = new Queue<FadeUpTextObj>();
        }

        /// <summary>
        /// Spawns a smoke puff at the shadow that fades in over 0.25 seconds, drifts up and left
        /// while rotating and growing for 1.5 seconds, fades out after a 1 second delay, and is
        /// handed back to the SpriteManager by the end handler.
        /// </summary>
        public void SmokeAnimation()
        {
            BrawlerSpriteObj smoke = Game.SpriteManager.GetLayeredSprite("Projectile_Smoke_Sprite");
            smoke.lockLayer = true;
            smoke.Layer = Layer + 0.001f;
            smoke.disableAutoKill = true;
            smoke.Scale = new Vector2(RNG.get(1067).RandomFloat(0.25f, 0.5f));
            smoke.Opacity = 0;
            smoke.Position = shadowPosition;

            Tween.To(smoke, 0.25f, Tween.EaseNone, "Opacity", 1);
            Tween.By(smoke, 1.5f, Quad.EaseOut, "Rotation", RNG.get(1068).RandomFloat(-200, 200), "Y", RNG.get(1069).RandomFloat(-10, -30), "X", RNG.get(1070).RandomFloat(-20, 0), "ScaleX", 0.5f, "ScaleY", 0.5f);
            Tween.To(smoke, 0.5f, Tween.EaseNone, "delay", 1f, "Opacity", 0);

            // Attaches the destroy handler to the last tween made, the fade-out, so the sprite is
            // released once it is invisible.
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, smoke);
        }

        /// <summary>
        /// An iterator that yields null between steps so the caller can spread creation across
        /// frames. contentLoaded becomes true only after the final object, so a partially
        /// enumerated load is redone from the start on the next call.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            if (!contentLoaded)
            {
                m_crawlSound = new FrameSound(this, GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl", false);

                m_ringSprite = new SpriteObj("PlayerIndicator_Sprite");
                m_ringSprite.Visible = true;
                m_ringSprite.AnimationSpeed = 0.033333335f;
                m_ringSprite.PlayAnimation(true, false);

                yield return null;

                m_arrowSprite = new ArrowheadObj(this, 26);
                m_arrowSprite.Visible = false;
                m_arrowSprite.indicatorSprite.Visible = false;

                yield return null;

                m_smallHUD = new PlayerSmallHUDObj();
                m_smallHUD.forceDraw = true;

                yield return null;

                m_reviveHUDObj = new PlayerReviveHUDObj();
                m_reviveHUDObj.forceDraw = true;

                yield return null;

                m_hasteSprite = new ContainerObj(spriteName);

                yield return null;

                m_spellACDIcon = new PlayerActionTextObj("LoveYa15");
                m_spellACDIcon.player = player;
                m_spellACDIcon.FontSize = 9;
                m_spellACDIcon.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
                m_spellACDIcon.forceDraw = true;

                yield return null;

                m_spellBCDIcon = new PlayerActionTextObj("LoveYa15");
                m_spellBCDIcon.player = player;
                m_spellBCDIcon.FontSize = 9;
                m_spellBCDIcon.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
                m_spellBCDIcon.forceDraw = true;

                yield return null;

                m_spellCDBG = new SpriteObj("SmallHUD_CDBG");
                m_spellCDBG.forceDraw = true;

                yield return null;

                m_spellCDText = new BrawlerTextObj("Banger35");
                m_spellCDText.TextAlign = TextAlign.Left;
                m_spellCDText.WidthAnchorAlign = WidthAlign.Left;
                m_spellCDText.HeightAnchorAlign = HeightAlign.Center;
                m_spellCDText.forceDraw = true;
                m_spellCDText.FontSize = 6;
                m_spellCDText.outlineWidth = 1;
                m_spellCDText.outlineColour = new Color(50, 50, 50);

                yield return null;

                m_coinCollectTextObj = new BrawlerTextObj("Banger35");
                m_coinCollectTextObj.target = this;
                m_coinCollectTextObj.FontSize = 10;
                m_coinCollectTextObj.TextureColor = new Color(252, 255, 77);
                m_coinCollectTextObj.outlineColour = new Color(70, 37, 2);
                m_coinCollectTextObj.outlineWidth = 1;
                m_coinCollectTextObj.HeightAnchorAlign = HeightAlign.Center;
                m_coinCollectTextObj.Scale = Vector2.Zero;
                // Registering the pooled text objects with the TextManager lets them be drawn and
                // updated with the other texts while this class keeps the reference and reuses
                // them.
                Game.TextManager.AddNonResourcePooledTextObj(TextEnum.Text, m_coinCollectTextObj);

                yield return null;

                m_healthCollectTextObj = new BrawlerTextObj("Banger35");
                m_healthCollectTextObj.target = this;
                m_healthCollectTextObj.FontSize = 10;
                m_healthCollectTextObj.TextureColor = Color.White;
                m_healthCollectTextObj.outlineColour = new Color(59, 57, 50);
                m_healthCollectTextObj.outlineWidth = 1;
                m_healthCollectTextObj.HeightAnchorAlign = HeightAlign.Center;
                m_healthCollectTextObj.Scale = Vector2.Zero;
                Game.TextManager.AddNonResourcePooledTextObj(TextEnum.Text, m_healthCollectTextObj);

                yield return null;

                m_helpSpeechBubble = new SpeechBubbleObj();
                m_helpSpeechBubble.SetText("LOC_ID_STATUS_TEXTS_HELP", true);
                m_helpSpeechBubble.target = this;
                m_helpSpeechBubble.targetOffset = new Vector2(25, 10);
                m_helpSpeechBubble.Scale = Vector2.Zero;

                yield return null;

                // The revive arrow container carries the localized revive label as a child 30
                // pixels above it, so DrawReviveIcon moves both together.
                m_reviveIcon = new BrawlerContainerObj("Revive_Arrow_Container");

                m_reviveText = new BrawlerTextObj("LoveYa35");
                m_reviveText.Text = LocaleBuilder.getString("LOC_ID_STATUS_TEXTS_REVIVE", m_reviveText);
                m_reviveText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Bottom);
                m_reviveText.outlineWidth = 2;
                m_reviveText.FontSize = 12;

                m_reviveIcon.forceDraw = true;
                m_reviveText.TextureColor = new Color(255, 215, 0);
                m_reviveText.outlineColour = new Color(56, 51, 46);
                m_reviveText.Position = new Vector2(0, -30);
                m_reviveIcon.AddChild(m_reviveText);

                m_reviveTutorial = new Dialogue_Tutorial_Reviving_01();

                m_menuSpeechBubble = new SpeechBubbleObj();
                m_menuSpeechBubble.SetNonLocText(" . . .", false);
                m_menuSpeechBubble.ForceWidth(30.0f);
                m_menuSpeechBubble.target = this;
                m_menuSpeechBubble.targetOffset = new Vector2(30, -15);
                // Hack!!
                m_menuSpeechBubble.SpeechBubbleText.Y -= 4;

                m_contentLoaded = true;

                yield return null;
            }
        }

        /// <summary>
        /// Needs LoadContent to have finished, because it touches the ring, haste, HUD and icon
        /// objects. Order matters: class data is loaded before MaxHealth is read, the shadow width
        /// is set before the collision width that sizes the ring, and the base LogicSets are built
        /// before the subclass attack logic.
        /// </summary>
        public virtual void Initialize()
        {
            using (LogicSet.NetworkedScope(() => player.IsLocal(), () => true, null))
            {
                InitializeData();

                // Reading MaxHealth here also fills its cache from the class data just loaded.
                CurrentHealth = MaxHealth;
                m_storedAnimSpeed = AnimationSpeed;

                shadowWidth = 50;
                collisionEllipseWidth = shadowWidth;
                m_ringSprite.TextureColor = classColour;

                InitializeLogic();

                // Attack logic is built in its own networked scope with a different third argument
                // from the outer scope; both tie the LogicSets to whether the owning player is
                // local.
                using (LogicSet.NetworkedScope(() => player.IsLocal(), () => true, () => false))
                {
                    InitializeAttackLogic();
                }

                m_hasteSprite.Scale = Scale;

                m_contextAttack = new UseItemContextAttack(this, "Engineer_Attack");
                m_contextAttack.InitializeLogic();

                m_smallHUD.Initialize();
                m_smallHUD.SetPlayerClass(this);

                m_reviveHUDObj.Initialize();
                m_reviveHUDObj.SetPlayerClass(this);

                InitializeInputIcons();
                // Runs after Initialize has set Scale through InitializeData, so the HUD height is
                // scaled correctly.
                RefreshSmallHUDHeights();
            }
        }

        /// <summary>
        /// Picks the class's HUD height and scales it by ScaleX: a Tank at ScaleX 2 gets 48. A
        /// class type not listed keeps the previous value before scaling.
        /// </summary>
        public void RefreshSmallHUDHeights()
        {
            switch (classType)
            {
                case ClassType.Engineer:
                    m_smallHUDHeight = 23;
                    break;
                case ClassType.Tank:
                    m_smallHUDHeight = 24;
                    break;
                case ClassType.Fighter:
                    m_smallHUDHeight = 20;
                    break;
                case ClassType.Sniper:
                    m_smallHUDHeight = 26;
                    break;
            }

            m_smallHUDHeight *= ScaleX;
        }

        /// <summary>
        /// Reads the class's stat block keyed by Name. Assigning the stats writes the base values;
        /// the cached derived stats keep their old values until the cache flags are cleared.
        /// </summary>
        protected virtual void InitializeData()
        {
            m_classData = PlayerEV.PlayerData[Name];

            MaxHealth = ClassData.Health;
            Strength = ClassData.Strength;
            Intelligence = ClassData.Intelligence;
            Speed = ClassData.Speed;
            PushMod = ClassData.PushMod;
            Scale = ClassData.Scale;
            AnimationSpeed = ClassData.AnimationSpeed;
        }

        /// <summary>
        /// Rebuilds the death, knockdown and stun LogicSets, disposing any earlier ones so a
        /// repeated Initialize does not leave stale sets running. The steps call methods by name
        /// string (Blink, ActivateDoppleGanger, SetInvincible, ChangeColour,
        /// StartStunSanityCheckCounter), so renaming those methods breaks these sequences.
        /// </summary>
        protected virtual void InitializeLogic()
        {
            if (m_deathAnimationLS != null)
            {
                m_deathAnimationLS.Dispose();
            }
            m_deathAnimationLS = new LogicSet(GetType().ToString() + ":m_deathAnimationLS");
            LogicSet.Begin(m_deathAnimationLS);

            LogicSet.Add(new PlayAnimationAction(this, "KODownEnd", "KODownEnd", false, false, false), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "Blink", new object[] { 0.2f, 1.0f, 0.05f }), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "ActivateDoppleGanger", new object[] { }), SequenceType.Serial);

            LogicSet.End(); //m_deathAnimationLS

            if (m_knockdownLS != null)
            {
                m_knockdownLS.Dispose();
            }
            m_knockdownLS = new LogicSet(GetType().ToString() + ":m_knockdownLS");
            LogicSet.Begin(m_knockdownLS);

            // Knockdown: state first so other code sees KnockedDown at once, the fall animation in
            // parallel, a 0.375 second wait, the get-up, 2.5 seconds of invincibility with
            // upgrades, then Idle.
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", false, false, false), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(0.375f), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "KOGetUpStart", "KOGetUpEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "SetInvincible", new object[] { 2.5f, true }), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);

            LogicSet.End(); //m_knockdownLS

            if (m_stunLS != null)
            {
                m_stunLS.Dispose();
            }
            m_stunLS = new LogicSet(GetType().ToString() + ":m_stunLS");
            LogicSet.Begin(m_stunLS);

            // Stun: state, red flash, invincibility, a 0.6 second timeout matching the wait below
            // so HandleInput can recover Idle if the set is cut short, the stun animation, then
            // Idle.
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Stunned), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "ChangeColour", new object[] { Color.Red, 0.2f, 0.025f }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "SetInvincible", new object[] { 2.5f, true }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "StartStunSanityCheckCounter", new object[] { 0.6f }), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StunStart", "StunEnd", false, false, false), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(0.6f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);

            LogicSet.End();//m_stunLS

            m_tauntAttack = new TauntAttack(this);
            m_tauntAttack.InitializeLogic();
        }

        /// <summary>
        /// Sets the action tokens as icon text, then caches the resulting widths that
        /// DrawSpellIcons uses to place the icons; must run after LoadContent creates the icons.
        /// </summary>
        public void InitializeInputIcons()
        {
            m_spellACDIcon.Text = "[SpellA]";

            m_spellBCDIcon.Text = "[SpellB]";

            m_spellACDIconWidth = m_spellACDIcon.AbsBounds.Width;
            m_spellBCDIconWidth = m_spellBCDIcon.AbsBounds.Width;
        }

        public void EquipEquipment(EquipmentType equipment)
        {
            player.EquipEquipment(classType, equipment);
        }

        public void RemoveEquippedEquipment(EquipmentType equipment)
        {
            player.RemoveEquippedEquipment(classType, equipment);
        }

        public void RemoveAllEquippedEquipment()
        {
            player.RemoveAllEquippedEquipment(classType);
        }

        /// <summary>
        /// Exhausted players only get a blue flash. Otherwise movement stops, and when not already
        /// attacking a new combo step starts: while continuing, 0 or 1 jumps to 2 and later steps
        /// advance; when not continuing, the opener alternates 0 and 1. During an attack, a press
        /// after the combo-read frame queues one follow-up for Update to run.
        /// </summary>
        virtual public void Attack()
        {
            if (hasStatusEffect(StatusEffect.Exhausted))
            {
                ChangeColour(Color.Blue, 0.25f, 0.05f);
                return;
            }

            Heading = Vector2.Zero;
            CurrentSpeed = 0;

            if (State != CharacterState.Attacking)
            {
                if (continueCombo)
                {
                    // With continueCombo set, NextComboAttackNum 1 becomes 2 and 3 becomes 4; a
                    // step past the end of the list is wrapped to 0 by the setter.
                    if (NextComboAttackNum == 0 || NextComboAttackNum == 1)
                    {
                        NextComboAttackNum = 2;
                    }
                    else
                    {
                        NextComboAttackNum++;
                    }
                }
                else
                {
                    if (NextComboAttackNum == 0)
                    {
                        NextComboAttackNum = 1;
                    }
                    else
                    {
                        NextComboAttackNum = 0;
                    }
                }

                // The previous attack is cancelled before the new one starts so its hitboxes and
                // logic do not run alongside it.
                if (m_currentAttack != null)
                {
                    m_currentAttack.CancelAttack();
                }

                ComboAttack(false, NextComboAttackNum);
            }
            else
            {
                // Only one follow-up is queued per attack, and only once the animation has reached
                // the frame where combo input is read.
                if (CurrentFrame >= m_currentAttack.AbsAnimFrameComboRead && !m_nextAttackQueued)
                {
                    int maxListNum = m_attackList.Count;

                    //ignore tpose

                    if (classType != ClassType.Engineer)
                    {
                        // For non-Engineer classes the last list entry is left out of the chain:
                        // with 5 attacks, index 3 can queue a follow-up but 4 cannot.
                        maxListNum--;
                    }

                    if (NextComboAttackNum < maxListNum)
                    {
                        m_nextAttackQueued = true;
                    }
                }
            }

            // Every press, accepted or not, refreshes the combo window to 0.9 seconds.
            m_comboResetDurationCounter = 0.9f;
        }

        /// <summary>
        /// Empty hooks that HandleInput calls for the spell and special buttons; subclasses
        /// override the ones they use.
        /// </summary>
        virtual public void CastSpellB()
        {
        }

        virtual public void CastSpellY()
        {
        }

        virtual public void CastSpellA()
        {
        }

        virtual public void CastSpecialR()
        {
        }

        /// <summary>
        /// Runs on the local player only and moves this character onto another active player whose
        /// position is inside the camera; when several qualify, the last one in the array wins.
        /// </summary>
        void RepositionToPlayerInCamera()
        {
            if (player.IsLocal())
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj otherPlayer = Game.PlayerManager.activePlayerArray[i];

                    if (otherPlayer != player)
                    {
                        PlayerClassObj otherClass = otherPlayer.currentPlayerClass;

                        if (Game.Camera.RelBounds.Contains(otherClass.Position))
                        {
                            Position = otherClass.Position;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame driver. Stop and Dizzy short-circuit to base.Update after the reposition and
        /// fade-text work; otherwise the order is timers, collisions, push, queued combo, state
        /// landing logic, animations, movement, camera constraints, base update and afterimages.
        /// alreadyReviving is cleared last so revivers in this frame saw it.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (player.IsLocal())
            {
                // Published for remote peers, whose Draw shows a menu bubble over a player who has
                // the options screen open.
                n_isInPauseMenu = Net.HasScreen<OptionsScreen>() || Net.HasScreen<OptionsXBOScreen>();
            }

            ArenaScreen arena = Game.ScreenManager.arenaScreen;

            if (arena != null)
            {
                if (!arena.disableCharacterCameraBounds)
                {
                    if (!Game.Camera.RelBounds.Contains(Position))
                    {
                        // Time spent outside the camera accumulates only while the arena enforces
                        // character camera bounds; coming back into view resets it.
                        m_playerRepositionCounter += elapsedSeconds;
                    }
                    else
                    {
                        m_playerRepositionCounter = 0;
                    }
                }
            }

            if (m_playerRepositionCounter >= 2.0f)
            {
                RepositionToPlayerInCamera();
                m_playerRepositionCounter = 0;
            }

            if (m_fadeUpTextList.Count > 0)
            {
                int delayCounter = 0;

                //Because only one instance of enumerator is allowed to run at one time due to observer pattern and the way this is used in other places,
                //we must create and handle the queue manually

                for (int i = 0; i < m_fadeUpTextList.Count; i++)
                {
                    // Each dequeued text is delayed by 0.5 seconds times its place in the burst:
                    // three queued texts appear at 0, 0.5 and 1.0 seconds. The i-- keeps the loop
                    // running until the queue is empty.
                    FadeUpTextObj text = m_fadeUpTextList.Dequeue();

                    Tween.RunFunction(delayCounter * 0.5f, this, "DrawQueuedFadeUpText", text.locString, text.colour, text.fastFade);

                    i--;
                    delayCounter++;
                }
            }

            // Frozen or dizzy characters skip cooldowns, combo logic, collision and animation;
            // only the base update runs.
            if (hasStatusEffect(StatusEffect.Stop) || hasStatusEffect(StatusEffect.Dizzy))
            {
                base.Update(elapsedSeconds);
                return;
            }

            UpdateAbilityCDCounters(elapsedSeconds);

            // In single player the class not in use is updated through the active one, so its
            // cooldowns and regeneration keep going while swapped out.
            PlayerClassObj otherClass = player.GetOtherClass();
            if (otherClass != null)
            {
                otherClass.UpdateAbilityCDCounters(elapsedSeconds);
            }

            if (m_targetSpriteDelayCounter > 0)
            {
                m_targetSpriteDelayCounter -= elapsedSeconds;

                if (m_targetSpriteDelayCounter <= 0)
                {
                    m_arrowSprite.Visible = true;
                }
            }

            if (m_invincibilityCounter > 0)
            {
                m_invincibilityCounter -= elapsedSeconds;
            }

            if (m_stunDurationCounter > 0)
            {
                m_stunDurationCounter -= elapsedSeconds;
            }

            if (State == CharacterState.Dying)
            {
                UpdateReviveTimers(elapsedSeconds);
            }

            // Any index past the two openers means the combo is under way, so later presses keep
            // advancing it.
            if (NextComboAttackNum > 1)
            {
                continueCombo = true;
            }

            if (m_currentActiveLS != null && m_currentActiveLS.IsActive)
            {
                m_currentActiveLS.Update(elapsedSeconds);
            }

            // The revive ellipse uses the shadow's X offset mirrored by facing, and the shadow's
            // Y.
            if (Flip == SpriteEffects.None)
            {
                m_reviveEllipse.x = X + shadowXOffset;
            }
            else
            {
                m_reviveEllipse.x = X - shadowXOffset;
            }

            m_reviveEllipse.y = shadowPosition.Y;

            bool characterIslandingInProgress = false;

            if (State != CharacterState.Dodging && State != CharacterState.KnockedDown)
            {
                // Player-to-player collision and revive checks run when no LogicSet is active, or
                // on a remote copy that has a revive target from the network.
                if ((!player.IsLocal() && n_revivingPlayer != -1) || currentActiveLS == null || !currentActiveLS.IsActive)
                {
                    characterIslandingInProgress = CalculatePlayerEllipsisCollision(elapsedSeconds);
                }
            }

            CalculateEnemyEllipsisCollision();

            // The push fades linearly: strengthMult is 0 at the start and 1 at the end, so the
            // speed is m_pushAmount × remaining / total. With 720 over 0.25 seconds and 0.125
            // left, it moves at 360 units per second.
            if (m_pushCounter > 0)
            {
                float strengthMult = 1 - m_pushCounter / m_pushReduc;
                float perInst = m_pushAmount;
                perInst -= perInst * strengthMult;
                Position += m_pushVector * perInst * elapsedSeconds;
                m_pushCounter -= elapsedSeconds;
            }

            // At the current combo attack's exit frame a queued follow-up starts: facing is
            // refreshed from input first, the index advances by the same rule Attack uses, and the
            // attack starts in fast mode.
            if (m_nextAttackQueued && CurrentFrame >= m_currentAttack.AbsAnimFrameComboExitPt && m_currentAttack.isComboAttack)
            {
                StopAllActions();
                LockFlip = false;
                UpdateFlipInput();

                if (continueCombo)
                {
                    if (NextComboAttackNum == 0 || NextComboAttackNum == 1)
                    {
                        NextComboAttackNum = 2;
                    }
                    else
                    {
                        NextComboAttackNum++;
                    }
                }
                else
                {
                    if (NextComboAttackNum == 0)
                    {
                        NextComboAttackNum = 1;
                    }
                    else
                    {
                        NextComboAttackNum = 0;
                    }
                }

                ComboAttack(true, NextComboAttackNum);
                m_nextAttackQueued = false;
            }

            switch (State)
            {
                case CharacterState.KnockedDown:
                case CharacterState.Dodging:
                    // Landing: once grounded while still carrying airborne speed, the position is
                    // corrected along Heading by this frame's travel minus jumpDistance, and the
                    // airborne values are cleared.
                    if (!inAir && CurrentSpeed != 0)
                    {
                        float distanceTravelled = CurrentSpeed * elapsedSeconds - jumpDistance;
                        Position -= distanceTravelled * Heading;

                        //clean up
                        fakeAccelerationY = 0;
                        CurrentSpeed = 0;
                        jumpAnchorOffset = Vector2.Zero;

                        // Starts the knockdown set only if it is not already the active running
                        // set; a character at zero health runs the death animation instead.
                        if ((m_currentActiveLS == m_knockdownLS && !m_currentActiveLS.IsActive) ||
                            m_currentActiveLS != m_knockdownLS)
                        {
                            if (CurrentHealth <= 0)
                            {
                                RunDeathAnimation(null);
                            }
                            else
                            {
                                StopAllActions();
                                m_currentActiveLS = m_knockdownLS;
                                m_currentActiveLS.ForceExecute();
                            }
                        }

                        // Water ground plays a splash instead of the landing sound.
                        if (arena != null && arena.currentGlobalZone != null && arena.currentGlobalZone.groundIsWater)
                        {
                            RunWaterSplashEffect();
                        }
                        else
                        {
                            EventInstance knockdownSoundEvent = GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_land", this, false, false);
                            knockdownSoundEvent.setParameterValue("Size", 1);
                        }
                    }


                    // Grounded, alive and stopped returns to Idle unless the knockdown set is
                    // still running its get-up.
                    if (!inAir && CurrentHealth > 0 && CurrentSpeed == 0)
                    {
                        if (m_currentActiveLS != m_knockdownLS || (m_currentActiveLS == m_knockdownLS && !m_currentActiveLS.IsActive))
                        {
                            State = CharacterState.Idle;
                        }
                    }
                    break;

                // Downed characters crawl only in multiplayer and only while nobody is reviving
                // them; stopReviveMovement is set by a reviver every frame and cleared right after
                // use, so it lasts one frame.
                case CharacterState.Dying:
                    CurrentSpeed = 0;

                    UpdateReviveIcon();

                    if (!beingRevived && !Game.PlayerManager.isSinglePlayer && !stopReviveMovement)
                    {
                        HandleMovement();
                    }

                    stopReviveMovement = false;

                    break;

                // The reviving state ends in the first frame the collision pass reports no revive.
                case CharacterState.Reviving:
                    if (!characterIslandingInProgress)
                    {
                        State = CharacterState.Idle;
                    }
                    break;
            }

            UpdateAnimations(elapsedSeconds);

            // Local players integrate their own movement; remote copies do so only during a
            // knockdown arc, otherwise their position comes from the network.
            if (player.IsLocal() || (State == CharacterState.KnockedDown && jumpDistance > 0.0f))
            {
                Position += Heading * CurrentSpeed * elapsedSeconds;
            }

            ConstrainToCamera(elapsedSeconds);

            // Downed characters are also held inside the arena zone, because crawling is not
            // bounded by the combat logic.
            if (IsKilled)
            {
                ConstrainToArena();
            }

            base.Update(elapsedSeconds);

            // Afterimage snapshots are taken every 0.1 seconds rather than every frame, so the
            // trail spans about 0.4 seconds.
            m_hasteUpdateCounter -= elapsedSeconds;
            if (m_hasteUpdateCounter <= 0)
            {
                UpdateHasteShadows(elapsedSeconds);
                m_hasteUpdateCounter = 0.1f;
            }

            UpdateMiscSprites(elapsedSeconds);

            alreadyReviving = false;
        }

        /// <summary>
        /// Keeps the centre at least 25 pixels inside the current zone rectangle on each axis: with
        /// Left at 100 and X at 110, X becomes 125.
        /// </summary>
        virtual public void ConstrainToArena()
        {
            ArenaScreen arena = Game.ScreenManager.arenaScreen;

            if (arena != null)
            {
                ArenaZone zone = arena.currentZone;

                if (zone != null)
                {
                    ArenaZoneRect zoneRect = zone.zoneRect;

                    Vector2 pos = Position;

                    if (pos.X - 25 < zoneRect.Left)
                    {
                        X = zoneRect.Left + 25;
                    }
                    else if (pos.X + 25 > zoneRect.Right)
                    {
                        X = zoneRect.Right - 25;
                    }

                    if (pos.Y - 25 < zoneRect.Top)
                    {
                        Y = zoneRect.Top + 25;
                    }
                    else if (pos.Y + 25 > zoneRect.Bottom)
                    {
                        Y = zoneRect.Bottom - 25;
                    }
                }
            }
        }

        /// <summary>
        /// Counts down combo, spell, pickup and regeneration timers. In single player the inactive
        /// class's combo window drains at a tenth of the rate, so 0.9 seconds lasts 9. Regeneration
        /// waits out the hit delay, then refills health up to a cap.
        /// </summary>
        virtual public void UpdateAbilityCDCounters(float elapsedSeconds)
        {
            if (m_comboResetDurationCounter > 0)
            {
                if (Game.PlayerManager.isSinglePlayer && player.currentPlayerClass != this)
                {
                    m_comboResetDurationCounter -= elapsedSeconds * 0.1f;
                }
                else
                {
                    m_comboResetDurationCounter -= elapsedSeconds;
                }
            }
            else
            {
                NextComboAttackNum = 0;
                continueCombo = false;
            }

            // Cooldowns can drop a little below zero; every reader treats a value of zero or less
            // as ready.
            if (m_spellBCDCounter > 0 && !disableBCDCounter)
            {
                m_spellBCDCounter -= elapsedSeconds;
            }

            if (m_spellACDCounter > 0 && !disableACDCounter)
            {
                m_spellACDCounter -= elapsedSeconds;
            }

            if (m_coinCollectCounter > 0)
            {
                m_coinCollectCounter -= elapsedSeconds;

                if (m_coinCollectCounter <= 0)
                {
                    m_coinCollectTotal = 0;
                }
            }

            if (m_healthCollectCounter > 0)
            {
                m_healthCollectCounter -= elapsedSeconds;

                if (m_healthCollectCounter <= 0)
                {
                    m_healthCollectTotal = 0;
                }
            }

            // Downed characters do not regenerate. The return inside the delay branch skips the
            // refill until the delay has run out.
            if (!IsKilled)
            {
                if (m_healthRegenDelayCounter > 0)
                {
                    const float counter_delay = 1.0f;

                    float d = counter_delay;

                    // The inactive single-player class drains its delay at 0.45, so the 9.25
                    // second delay lasts about 20.6 seconds.
                    if (Game.PlayerManager.isSinglePlayer && this == player.GetOtherClass())
                    {
                        d = 0.45f;
                    }

                    m_healthRegenDelayCounter -= elapsedSeconds * d;
                    return;
                }

                float hpOverride = Game.PlayerManager.hostPlayer.GetSkillAmount(SkillType.HP_Max_Regen_All);

                // Regeneration stops at 40 percent of MaxHealth plus the host's HP_Max_Regen_All
                // skill: 200 max health with no skill caps at 80.
                float hp = MaxHealth * (0.4f + hpOverride);

                const float scaled_max_health_regen = 0.5f;

                // Process locally. Fake on clients.
                if (player.IsLocal())
                {
                    if (CurrentHealth < hp)
                    {
                        // Refills at half the cap per second, sped up by HP_Regen_Speed_All: with
                        // a cap of 80 that is 40 per second, so 0 to 80 takes 2 seconds.
                        float dvalue = hp * scaled_max_health_regen * elapsedSeconds;

                        dvalue *= player.GetSkillAmount(SkillType.HP_Regen_Speed_All) + 1;

                        CurrentHealth += dvalue;

                        if (CurrentHealth > hp)
                        {
                            CurrentHealth = hp;
                        }

                        m_regenHealthEffectCounter -= elapsedSeconds;

                        if (m_regenHealthEffectCounter < 0)
                        {
                            // Green health sparkles appear every 0.5 to 0.75 seconds while
                            // regenerating.
                            m_regenHealthEffectCounter = RNG.get(1071).RandomFloat(0.5f, 0.75f);
                            HealthEffect();
                        }
                    }
                }
                else if (CurrentHealth + 1 < hp) // Enemy Target to revive requires a player hp > 0 -> So, WAIT before playing rendering it. 
                {
                    // Remote copies do not change health here; they only show the sparkles, with a
                    // 1 point margin as the inline comment describes.
                    m_regenHealthEffectCounter -= elapsedSeconds;

                    if (m_regenHealthEffectCounter < 0)
                    {
                        m_regenHealthEffectCounter = RNG.get(1072).RandomFloat(0.5f, 0.75f);
                        HealthEffect();
                    }
                }
            }
        }

        /// <summary>
        /// One green sparkle attached to the character: it pops to a random size, rises 30 pixels
        /// over a second, fades in its last half second and is then released.
        /// </summary>
        public void HealthEffect()
        {
            BrawlerSpriteObj healthSprite = Game.SpriteManager.GetLayeredSprite("Effect_HealthGreen_Sprite");
            healthSprite.Scale = Vector2.Zero;
            healthSprite.target = this;
            healthSprite.PlayAnimation(true, true);
            healthSprite.AnimationSpeed = 0.05f;
            healthSprite.disableAutoKill = true;
            healthSprite.Layer = Layer + 0.001f;
            healthSprite.lockLayer = true;
            healthSprite.targetOffset = new Vector2(RNG.get(1073).RandomFloat(-20, 20), RNG.get(1074).RandomFloat(0, -20));
            float size = RNG.get(1075).RandomFloat(0.5f, 1.0f);
            Tween.To(healthSprite, 1.0f, Ease.Back.EaseOutLarge, "ScaleX", size, "ScaleY", size);
            Tween.By(healthSprite, 1.0f, Ease.Quad.EaseOut, "targetOffsetY", -30);
            Tween.To(healthSprite, 0.5f, Tween.EaseNone, "delay", 0.5f, "Opacity", 0);

            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, healthSprite);
        }

        /// <summary>
        /// Clears the regeneration delay so the next UpdateAbilityCDCounters starts refilling at
        /// once, provided the class is alive.
        /// </summary>
        public virtual void StartHPRegen()
        {
            m_healthRegenDelayCounter = 0;
        }

        /// <summary>
        /// Runs each frame while Dying. After the pause, the negative amount makes the subtraction
        /// add to progress: maxRevive / 24 per second, about 4.17 for 100, faster with
        /// Revive_Speed_All, stopping at maxRevive - 1 so a teammate's tick is needed to finish.
        /// The looping revive sound follows the beingRevived flag.
        /// </summary>
        public void UpdateReviveTimers(float elapsedSeconds)
        {
            if (m_reviveDegradationCounter > 0)
            {
                m_reviveDegradationCounter -= elapsedSeconds;
            }
            else
            {
                float amount = maxRevive / -24.0f;

                float track = 1.0f;

                track += player.GetSkillAmount(SkillType.Revive_Speed_All);

                m_currentRevive -= amount * track * elapsedSeconds;
                // Capped at 99 of 100 so this passive gain never reaches the full-revive checks on
                // its own.
                m_currentRevive = MathHelper.Clamp(m_currentRevive, 0, maxRevive - 1);
            }

            var state = PLAYBACK_STATE.STOPPED;

            if (beingRevived)
            {
                state = PLAYBACK_STATE.STOPPED;

                if (m_reviveEvent != null)
                    m_reviveEvent.getPlaybackState(out state);

                if (m_reviveEvent == null || state == PLAYBACK_STATE.STOPPED)
                {
                    m_reviveEvent = GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_revive_on", this, false, false);
                }

                // The sound parameter is the percentage as an integer: 45 of 100 gives 45.
                m_reviveEvent.setParameterValue("revive_percent", (int)((currentRevive / maxRevive) * (50f / 50f) * 100f));
            }
            else
            {
                state = PLAYBACK_STATE.STOPPED;

                if (m_reviveEvent != null)
                    m_reviveEvent.getPlaybackState(out state);

                // When nobody is reviving, the loop is stopped only if it is actually playing.
                if(state != PLAYBACK_STATE.STOPPED)
                    GameController.soundManager.StopEvent(m_reviveEvent);
            }
        }

        /// <summary>
        /// Shifts the history back one slot (index 2 to 3, 1 to 2, 0 to 1), then stores the
        /// sprite's top-left corner, frame and flip in slot 0.
        /// </summary>
        public override void UpdateHasteShadows(float elapsedSeconds)
        {
            for (int i = 1; i < m_prevFrameCount; i++)
            {
                m_previousStoredPositions[m_prevFrameCount - i] = m_previousStoredPositions[m_prevFrameCount - (i + 1)];
                m_previousStoredFrames[m_prevFrameCount - i] = m_previousStoredFrames[m_prevFrameCount - (i + 1)];
                m_previousStoredFlips[m_prevFrameCount - i] = m_previousStoredFlips[m_prevFrameCount - (i + 1)];
            }

            m_previousStoredPositions[0] = Position - Anchor * Scale;
            m_previousStoredFrames[0] = CurrentFrame;
            m_previousStoredFlips[0] = Flip;
        }

        /// <summary>
        /// Collapses the afterimage trail onto the current frame so a teleport or swap does not
        /// draw afterimages at the old spot.
        /// </summary>
        override public void ResetHasteShadows()
        {
            for (int i = 0; i < m_prevFrameCount; i++)
            {
                m_previousStoredFlips[i] = Flip;
                m_previousStoredPositions[i] = Position;
                m_previousStoredFrames[i] = CurrentFrame;
            }
        }

        public void UpdateArrowLayer(ArenaScreen arena, float elapsedSeconds)
        {
            m_arrowSprite.UpdateLayers(arena, elapsedSeconds, true);
        }

        /// <summary>
        /// Pushes the character out of each enemy's ellipse by the minimum translation. A grounded
        /// character that is not dodging, knocked down or counterattacking collides with every
        /// solid enemy; otherwise only enemies that cannot be dodged through still block. Enemies
        /// that are airborne, dodging, dying or killed are skipped.
        /// </summary>
        virtual public void CalculateEnemyEllipsisCollision()
        {
            if (ellipseCollidable)
            {
                bool getTrampled = false;

                {
                    PlayerClassObj_Fighter self = this as PlayerClassObj_Fighter;
                    if (self != null)
                    {
                        // A counterattacking Fighter dashes through dodge-through enemies.
                        getTrampled = self.isCounterAttacking;
                    }
                }

                ArenaScreen arena = Game.ScreenManager.arenaScreen;

                if (arena != null)
                {
                    int count = arena.currentAndGlobalEnemyArray_count;
                    for (int i = 0; i < count; i++)
                    {
                        EnemyObj enemy = arena.currentAndGlobalEnemyArray[i];

                        if (!inAir && State != CharacterState.Dodging && State != CharacterState.KnockedDown && !getTrampled ||
                            !enemy.canDodgeThrough)
                        {
                            if (enemy.Active && !enemy.IsKilled && enemy.ellipseCollidable && enemy.State != CharacterState.Dodging && !enemy.inAir && enemy.State != CharacterState.Dying)
                            {
                                Position += collisionEllipse.MTD(enemy.collisionEllipse);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the revive prompt unless another grounded class's revive ellipse already overlaps
        /// this one, meaning a teammate is in position.
        /// </summary>
        void UpdateReviveIcon()
        {
            displayReviveIcon = true;

            PlayerManager pm = Game.PlayerManager;
            int count = pm.activePlayerArray_count;
            for (int i = 0; i < count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                PlayerClassObj otherClass = player.currentPlayerClass;

                if (otherClass != this && !otherClass.inAir)
                {
                    if (reviveEllipse.Intersects(otherClass.reviveEllipse))
                    {
                        displayReviveIcon = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Perform player versus player ellipse collision
        /// </summary>
        /// <returns>Returns true if this character is standing on top of another player respawning</returns>

        public bool CalculatePlayerEllipsisCollision(float elapsedSeconds)
        {
            // Downed classes cannot revive anyone. Single player checks only the doppelganger of
            // the other class; multiplayer chooses the first overlapping downed teammate whose
            // revive input is held. The shared block after it also runs on remote copies, driven
            // by the networked n_revivingPlayer.
            if (IsKilled)
            {
                return false;
            }

            // Commit Player Ellipse Collision
            if (player.IsLocal() && ellipseCollidable)
            {
                // In single player the downed class waits inside the doppelganger, so reviving
                // means standing on it and holding the swap button.
                if (Game.PlayerManager.isSinglePlayer)
                {
                    DoppleGangerObj doppleGanger = player.doppleGanger;
                    if (doppleGanger.Active)
                    {
                        CDGEllipse reviveEllipse = this.reviveEllipse;

                        if (reviveEllipse.Intersects(doppleGanger.collisionEllipse) && !inAir)
                        {
                            player.displayInputIcon = true;
                            if (player.inputMap.Pressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_USE))
                            {
                                State = CharacterState.Reviving;
                                CurrentSpeed = 0;
                                doppleGanger.stopReviveMovement = true;

                                // Progress and the completion check happen only in frames where
                                // the Use animation is on its UseEnd frame.
                                if (CurrentFrame == GetFrameFromLabel("UseEnd")) //only progress on the tick of an animation
                                {
                                    if (player.IsLocal())
                                    {
                                        ProgressPlayerRevive(doppleGanger.doppledClass, elapsedSeconds);
                                    }

                                    // Single player completes at exactly maxRevive, and only the
                                    // lobby master performs the revive.
                                    if (!doppleGanger.doppledClass.beingRevived && doppleGanger.doppledClass.currentRevive >= doppleGanger.doppledClass.maxRevive && BlitNet.Lobby.IsMaster /* on master */ )
                                    {
                                        PerformRevivePlayer(doppleGanger.doppledClass);
                                    }
                                }

                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // Reset before the search so releasing the button or stepping away ends the
                    // revive this frame.
                    n_revivingPlayer = -1;
                    PlayerManager pm = Game.PlayerManager;
                    int count = pm.activePlayerArray_count;
                    for (int i = 0; i < count; i++)
                    {
                        PlayerObj otherPlayer = pm.activePlayerArray[i];

                        if (otherPlayer != player)
                        {
                            PlayerClassObj otherPlayerClass = otherPlayer.currentPlayerClass;

                            // Only downed, grounded teammates qualify, and the first one in array
                            // order whose ellipse overlaps takes the revive.
                            if (otherPlayerClass != null && otherPlayerClass.IsKilled && !otherPlayerClass.inAir)
                            {
                                if (reviveEllipse.Intersects(otherPlayerClass.reviveEllipse))
                                {
                                    player.displayInputIcon = true;
                                    if (player.inputMap.Pressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_USE))
                                    {
                                        n_revivingPlayer = (sbyte)otherPlayer.playerIndex;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (n_revivingPlayer != -1)
            {
                PlayerObj otherPlayer = Game.PlayerManager.GetPlayerAtPlayerIndex(n_revivingPlayer);
                PlayerClassObj otherPlayerClass = otherPlayer.currentPlayerClass;

                player.displayInputIcon = true;
                n_revivingPlayer = (sbyte)otherPlayer.playerIndex;
                State = CharacterState.Reviving;
                otherPlayerClass.stopReviveMovement = true;
                CurrentSpeed = 0;

                // alreadyReviving stops two revivers from ticking the same downed class in one
                // frame.
                if (!otherPlayerClass.alreadyReviving && CurrentFrame == GetFrameFromLabel("UseEnd")) //only progress on the tick of an animation
                {
                    otherPlayerClass.alreadyReviving = true;
                    if (otherPlayerClass.player.IsLocal())
                    {
                        ProgressPlayerRevive(otherPlayerClass, elapsedSeconds);
                    }

                    // Multiplayer completes at 98 percent of maxRevive, on the lobby master only.
                    if ((otherPlayerClass.currentRevive >= otherPlayerClass.maxRevive * 0.98) && !otherPlayerClass.beingRevived /* on player to revive */ && BlitNet.Lobby.IsMaster /* on master */ )
                    {
                        PerformRevivePlayer(otherPlayerClass);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds a third of maxRevive per second, multiplied by 1 + Revive_Speed_All: 100 fills in 3
        /// seconds, or 6 if the reviver is invincible by status or timer. Going through the
        /// currentRevive setter also starts the pause in UpdateReviveTimers.
        /// </summary>
        public void ProgressPlayerRevive(PlayerClassObj playerClass, float elapsedSeconds)
        {
            float amount = playerClass.maxRevive / 3.0f;

            if (hasStatusEffect(StatusEffect.Invincible) || isInvincible)
            {
                amount *= 0.5f;
            }

            float track = 1.0f;

            track += player.GetSkillAmount(SkillType.Revive_Speed_All);

            playerClass.currentRevive += amount * track * elapsedSeconds;
        }

        /// <summary>
        /// Does nothing if the target is already up. The revive is broadcast first, and the master
        /// then revives without replicating again; the reviver's counter is credited to the class
        /// in use in single player.
        /// </summary>
        public void PerformRevivePlayer(PlayerClassObj playerClass)
        {
            if (!playerClass.IsKilled)
            {
                return;
            }

            Net.Master.RevivePlayer(this, playerClass);

            if (StatsHelper.HeroPlayer().Contains(player))
            {
                StatsHelper.RevivedSomeone();
            }

            if (BlitNet.Lobby.IsMaster)
            {
                playerClass.RevivePlayer(false, true);
            }

            if (Game.PlayerManager.isSinglePlayer)
            {
                if (classType == player.secondSwappableClassType)
                {
                    player.otherTotalRevives += 1;
                }
                else
                {
                    player.totalRevives += 1;
                }
            }
            else
            {
                player.totalRevives += 1;
            }
        }

        /// <summary>
        /// Feedback when a silenced player tries a spell: the state is broadcast, then the cooldown
        /// sound and a queued "disabled" text play.
        /// </summary>
        public void Silenced()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.SILENCED);

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", this, false, false);
            DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_DISABLED", Color.White);
        }

        /// <summary>
        /// Brings the class back up: the revive loop is stopped, collision is restored, health is
        /// set to the regeneration cap (or 1 for a survival revival), invincibility is granted with
        /// upgrades and input is unlocked. In single player a Tank with fakeDead set returns before
        /// the doppelganger is deactivated and before the Engineer reset.
        /// </summary>
        public void RevivePlayer(bool fakeDeadRevival, bool replicate = true)
        {
            if (fakeDeadRevival)
            {
                DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_SURVIVOR", Color.White);
            }

            if (replicate)
            {
                Net.Master.Cast((byte)player.playerIndex, fakeDeadRevival ? PlayerActions.FAKE_DEAD : PlayerActions.REVIVE);
            }

            // Clears the flag on the player's current class, which in single player can differ
            // from this one.
            player.currentPlayerClass.beingRevived = false;
            GameController.soundManager.StopEvent(m_reviveEvent, STOP_MODE.IMMEDIATE);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_revive_complete", this, false, false);
            State = CharacterState.Idle;
            Collidable = true;
            ellipseCollidable = true;
            IsKilled = false;
            AnimationSpeed = m_storedAnimSpeed;

            float hpOverride = Game.PlayerManager.hostPlayer.GetSkillAmount(SkillType.HP_Max_Regen_All);

            // A full revive uses the same cap as regeneration: 200 max health gives 80.
            CurrentHealth = fakeDeadRevival ? 1.0f : MaxHealth * (0.4f + hpOverride);

            SetInvincible(2.5f, true);
            player.inputMap.SetAllLocks(false);

            BrawlerSpriteObj wings = Game.SpriteManager.GetLayeredSprite("Effect_AngelWings_Sprite");
            wings.Layer = Layer + 0.001f;
            wings.lockLayer = true;
            wings.isPixelSprite = true;
            wings.Scale = new Vector2(2.0f);
            wings.AnimationSpeed = 0.05f;      

            // In single player the wings appear where the doppelganger stands, since that is where
            // the downed class was shown.
            if (Game.PlayerManager.isSinglePlayer && !fakeDead)
            {
                wings.Position = player.doppleGanger.Position + new Vector2(5, -20);
            }
            else
            {
                wings.targetOffsetY = -20;
                wings.targetOffsetX = 5;
                wings.target = this;
            }

            wings.PlayAnimation(false, false);

            if (Game.PlayerManager.isSinglePlayer)
            {
                if (classType == ClassType.Tank && (this as PlayerClassObj_Tank).fakeDead)
                {
                    fakeDead = false;
                    return;
                }
                else
                {
                    player.DeactivateDoppleGanger(true);
                }
            }

            // An Engineer comes back with refilled ammo and its aiming cone shown.
            if (classType == ClassType.Engineer)
            {
                (this as PlayerClassObj_Engineer).ResetAmmo();
                (this as PlayerClassObj_Engineer).DisplayEngineerAimingCone(true);
            }

            if (fakeDeadRevival)
            {
                fakeDead = false;
            }
        }

        /// <summary>
        /// Called by name from the stun LogicSet.
        /// </summary>
        public void StartStunSanityCheckCounter(float value)
        {
            m_stunDurationCounter = value;
        }

        /// <summary>
        /// Static so it can be run for any player. The request is broadcast first; after that only
        /// the master, or a peer handling the remote call, applies it. The context either plays the
        /// get-item attack, whose logic is expected to trigger the object, or calls its method
        /// directly on the next tween tick.
        /// </summary>
        public static void UseContextObject(PlayerObj player, ContextSensitiveObj context)
        {
            // The master ignores context use while a dialogue screen is current.
            if (BlitNet.Lobby.IsMaster && Net.sm.CurrentScreenType == ScreenType.Dialogue)
            {
                return;
            }

            Net.Master.ContextAction((byte)player.playerIndex, context.n_id);

            if (!BlitNet.Lobby.IsMaster && !Net.isRPC)
            {
                return;
            }

            player.contextObj = context;
            context.contextPlayer = player;

            if (player.contextObj.useGetItemAnimation)
            {
                player.currentPlayerClass.StopAllActions();
                player.currentPlayerClass.m_currentAttack = player.currentPlayerClass.m_contextAttack;

                using (new NetScope<Forced>())
                {
                    player.currentPlayerClass.m_currentAttack.Execute();
                }
            }
            else
            {
                Tween.RunFunction(0, player.contextObj.methodObject1, player.contextObj.method1Name);
            }
        }

        /// <summary>
        /// Runs for local players only; remote copies are driven by networked state. Instrument
        /// mode replaces normal input. Otherwise stun recovery is checked, airborne, frozen, dizzy,
        /// stunned and knocked-down characters return early, a downed player can call for help,
        /// then movement, attacks, spells and swap or context use are handled.
        /// </summary>
        public virtual void HandleInput()
        {
            if (!player.IsLocal())
            {
                return;
            }

            if (playingInstrument)
            {
                State = CharacterState.Idle;
                HandleInstrumentInput();
                UpdateLeftJoystickDirection();
                HandleMovement();
                UpdateFlipInput();

                if (leftJoystickDirection != Vector2.Zero) {
                    m_storedLeftStickDirection = leftJoystickDirection;
                }
                
                return;
            }

            // Backstop for a stun LogicSet that did not return to Idle: once the timeout is over
            // the character recovers.
            if (State == CharacterState.Stunned && m_stunDurationCounter <= 0)
            {
                State = CharacterState.Idle;
            }

            if (inAir || hasStatusEffect(StatusEffect.Stop) || hasStatusEffect(StatusEffect.Dizzy) || 
                State == CharacterState.Stunned || State == CharacterState.KnockedDown)
            {
                return;
            }

            // A downed player pressing any attack or spell button shouts for help, at most one
            // bubble at a time.
            if (State == CharacterState.Dying && !m_displayHelpSpeechBubble)
            {
                if (player.inputMap.JustPressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_IGNORE) ||
                    player.inputMap.JustPressed(PlayerAction.SpellA, BrawlerMap.Locking.LOCK_IGNORE) ||
                    player.inputMap.JustPressed(PlayerAction.SpellB, BrawlerMap.Locking.LOCK_IGNORE) ||
                    player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    RunHelpSpeechBubble();
                }
            }

            UpdateLeftJoystickDirection();

            // This relies on the CharacterState order: every state before Attacking is reset to a
            // stationary Idle, then HandleMovement can raise it to Walking in the same frame.
            if (State < CharacterState.Attacking)
            {
                State = CharacterState.Idle;
                CurrentSpeed = 0;
                Heading = Vector2.Zero;
                HandleMovement();
            }

            // Attacks start only from Idle or Walking, so a running attack blocks a new one here;
            // chaining goes through Attack's queue.
            if (State <= CharacterState.Walking)
            {
                if (player.inputMap.JustPressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_USE) && !buttonXDisabled)
                {
                    Attack();
                }
            }

            if (State != CharacterState.KnockedDown && State != CharacterState.Dodging)
            {
                // Silence blocks spells A and B only; Y and the special R still work.
                if (player.inputMap.JustPressed(PlayerAction.SpellA, BrawlerMap.Locking.LOCK_USE) && !buttonADisabled)
                {
                    if (!hasStatusEffect(StatusEffect.Silence))
                    {
                        CastSpellA();
                    }
                    else
                    {
                        Silenced();
                    }
                }

                if (player.inputMap.JustPressed(PlayerAction.SpellB, BrawlerMap.Locking.LOCK_USE) && !buttonBDisabled)
                {
                    if (!hasStatusEffect(StatusEffect.Silence))
                    {
                        CastSpellB();
                    }
                    else
                    {
                        Silenced();
                    }
                }

                if (player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_USE) && !buttonYDisabled)
                {
                    CastSpellY();
                }

                if (player.inputMap.JustPressed(PlayerAction.SpecialR, BrawlerMap.Locking.LOCK_USE) && !buttonRDisabled)
                {
                    CastSpecialR();
                }

                // The swap button uses a waiting context object first; otherwise, in single player
                // or online arcade mode, it swaps class unless triggerRDisabled is set.
                if (player.inputMap.JustPressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_USE))
                {
                    if (player.contextObj != null && !player.contextObjActive)
                    {
                        UseContextObject(player, player.contextObj);
                    }
                    else if (Game.PlayerManager.isSinglePlayer || GlobalEV.ONLINE_ARCADE_MODE)
                    {
                        if (!triggerRDisabled)
                        {
                            player.SwapClass(PlayerSpawnAnimType.Instant, ClassType.None);
                        }
                    }
                }

                UpdateFlipInput();
            }

            // Remembers the last non-zero direction for aiming and facing after the stick is
            // released.
            if (leftJoystickDirection != Vector2.Zero)
            {
                m_storedLeftStickDirection = leftJoystickDirection;
            }
        }

        /// <summary>
        /// Plays note soundIndex (1 to 8): actions stop, the note is broadcast, and the sound path
        /// is read from the matching m_instrumentNName field. Non-Engineer classes cut off their
        /// previous note first, while an Engineer lets notes overlap. Hearing-impaired mode adds a
        /// visual cue.
        /// </summary>
        public void PlayInstrument(byte soundIndex)
        {
            StopAllActions();

            Net.Master.PlayInstrument((byte)player.playerIndex, soundIndex);

            if (classType != ClassType.Engineer)
            {
                GameController.soundManager.StopEvent(m_instrumentSFX);
            }

            m_instrumentSFX = GameController.soundManager.PlayEvent((string)typeof(PlayerClassObj).GetField("m_instrument" + soundIndex + "Name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this), this, false, false);
            PlayNoteAnimation();

            bool hearingImpaired = false;

            PlayerObj host = Game.PlayerManager.hostPlayer;

            // Offline the host's deaf mode decides; online, any local player with deaf mode turns
            // the cue on.
            if (!BlitNet.Online && host != null && host.enableDeafMode)
            {
                hearingImpaired = true;
            }
            else if (BlitNet.Online)
            {
                // Check if local players in online mode have hearing imparement mode.
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; ++i)
                {
                    PlayerObj p = Game.PlayerManager.activePlayerArray[i];

                    if (p.IsLocal() && p.enableDeafMode)
                    {
                        hearingImpaired = true;
                        break;
                    }
                }
            }

            if (hearingImpaired)
            {
                PlayHearingImpairedNote(soundIndex);
            }
        }

        /// <summary>
        /// Four buttons cover eight notes: without SpecialR held, SpellA, Attack, SpellB and SpellY
        /// play 6, 8, 1 and 2; with it held they play 3, 4, 5 and 7. The swap button still uses
        /// context objects while playing.
        /// </summary>
        public void HandleInstrumentInput()
        {
            if (player.inputMap.JustPressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_USE))
            {
                if (player.contextObj != null && !player.contextObjActive)
                {
                    UseContextObject(player, player.contextObj);
                }
            }

            if (!player.inputMap.Pressed(PlayerAction.SpecialR, BrawlerMap.Locking.LOCK_USE))
            {
                if (player.inputMap.JustPressed(PlayerAction.SpellA, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(6);
                }

                if (player.inputMap.JustPressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(8);
                }

                if (player.inputMap.JustPressed(PlayerAction.SpellB, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(1);
                }

                if (player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(2);
                }
            }
            else
            {
                if (player.inputMap.JustPressed(PlayerAction.SpellA, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(3);
                }

                if (player.inputMap.JustPressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(4);
                }

                if (player.inputMap.JustPressed(PlayerAction.SpellB, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(5);
                }

                if (player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_USE))
                {
                    PlayInstrument(7);
                }
            }
        }

        /// <summary>
        /// A random note sprite rises 50 to 70 pixels with some sideways drift over 2 seconds and
        /// switches to its break animation after 1 second.
        /// </summary>
        protected void PlayNoteAnimation()
        {
            BrawlerSpriteObj note = Game.SpriteManager.GetLayeredSprite("Projectile_Note_0" + RNG.get(1076).RandomInt(1, 3));
            note.AnimationSpeed = 0.1f;
            note.Scale = new Vector2(2.0f);
            note.PlayAnimation("AttackLoopStart", "AttackLoopEnd", true, false);
            note.disableAutoKill = false;
            note.Layer = Layer + 0.001f;
            note.lockLayer = true;
            note.Position = Position + new Vector2(RNG.get(1077).RandomFloat(-20, 20), -shadowYOffset);

            Tween.By(note, 2.0f, Quad.EaseOut, "X", RNG.get(1078).RandomFloat(-40, 40), "Y", RNG.get(1079).RandomFloat(-50, -70));
            Tween.RunFunction(1.0f, note, "PlayAnimation", "BreakStart", "BreakEnd", false, false);
        }

        /// <summary>
        /// Shows the note as asterisks, paired by index: 3 and 6 give one, 4 and 8 two, 1 and 5
        /// three, 2 and 7 four. The text rises 50 pixels over 1.75 seconds and fades in its last
        /// 0.25.
        /// </summary>
        protected void PlayHearingImpairedNote(byte index)
        {
            string feedback = "";

            switch (index)
            {
                case 3:
                case 6:
                    feedback = "*";
                    break;
                case 4:
                case 8:
                    feedback = "**";
                    break;
                case 1:
                case 5:
                    feedback = "***";
                    break;
                case 2:
                case 7:
                    feedback = "****";
                    break;
            }

            float duration = 2.0f;

            BrawlerTextObj text = Game.TextManager.DrawNonLocText(Position, feedback, duration, 1.0f);
            text.targetOffset = new Vector2(0, -70);
            text.target = this;
            text.Opacity = 1;
            text.FontSize = 9;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;

            float amount = 50;

            Tween.By(text, duration - 0.25f, Quad.EaseOut, "targetOffsetY", -amount);
            Tween.To(text, 0.25f, Tween.EaseNone, "delay", duration - 0.25f, "Opacity", 0);
        }

        /// <summary>
        /// Broadcasts the call, offsets the bubble to suit the class's sprite, pops it in over 0.15
        /// seconds and out after 0.75 seconds, then clears the display flag in the end handler.
        /// </summary>
        public void RunHelpSpeechBubble()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.HELP);

            switch (classType)
            {
                case ClassType.Engineer:
                    m_helpSpeechBubble.targetOffsetX = 10;
                    break;

                case ClassType.Fighter:
                case ClassType.Sniper:
                    m_helpSpeechBubble.targetOffsetX = 30;
                    break;

                case ClassType.Tank:
                    m_helpSpeechBubble.targetOffsetX = 40;
                    break;
            }

            m_displayHelpSpeechBubble = true;
            // Tweens from an earlier call are stopped first so a new call restarts the animation
            // cleanly.
            Tween.StopAllContaining(m_helpSpeechBubble, false);
            m_helpSpeechBubble.Scale = Vector2.Zero;
            Tween.To(m_helpSpeechBubble, 0.15f, Ease.Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(m_helpSpeechBubble, 0.15f, Ease.Back.EaseIn, "delay", 0.75f, "ScaleX", 0, "ScaleY", 0);

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_call_help", this, false, false);

            Tween.AddEndHandlerToLastTween(this, "RunHelpSpeechBubbleComplete");
        }

        public void RunHelpSpeechBubbleComplete()
        {
            m_displayHelpSpeechBubble = false;
        }

        /// <summary>
        /// Rebuilds the local movement direction. A gamepad stick is normalized with Y flipped so
        /// down is positive and NaN parts cleared. Keyboard gives an eight-way unit vector (left
        /// wins over right, up over down), and the cursor is held on a ring around the screen
        /// centre to give an aim direction.
        /// </summary>
        protected void UpdateLeftJoystickDirection()
        {
            if (!player.useKeyboard)
            {
                m_leftJoystickDirection = player.inputMap.GetLeftStick();

                if (m_leftJoystickDirection != Vector2.Zero)
                {
                    m_leftJoystickDirection.Normalize();
                }

                // Flips the stick's Y so the vector matches screen coordinates, where up is
                // negative.
                m_leftJoystickDirection.Y = -m_leftJoystickDirection.Y;

                if (float.IsNaN(m_leftJoystickDirection.X))
                {
                    m_leftJoystickDirection.X = 0.0f;
                }

                if (float.IsNaN(m_leftJoystickDirection.Y))
                {
                    m_leftJoystickDirection.Y = 0.0f;
                }
            }

            if (player.useKeyboard)
            {
                m_leftJoystickDirection = Vector2.Zero;

                if (player.inputMap.Pressed(PlayerAction.Left, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.Pressed(PlayerAction.AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    m_leftJoystickDirection.X = -1;
                }
                else if (player.inputMap.Pressed(PlayerAction.Right, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.Pressed(PlayerAction.AltRight, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    m_leftJoystickDirection.X = 1;
                }

                if (player.inputMap.Pressed(PlayerAction.Up, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.Pressed(PlayerAction.AltUp, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    m_leftJoystickDirection.Y = -1;
                }
                else if (player.inputMap.Pressed(PlayerAction.Down, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.Pressed(PlayerAction.AltDown, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    m_leftJoystickDirection.Y = 1;
                }

                if (m_leftJoystickDirection != Vector2.Zero)
                {
                    m_leftJoystickDirection = Vector2.Normalize(m_leftJoystickDirection);
                }


                Vector2 newMouse = player.inputMap.GetMousePos();

                Vector2 mouse = newMouse;

                float physScaleX = m_player.game.ScreenManager.virtualScreen.physicalScaleX;
                float physScaleY = m_player.game.ScreenManager.virtualScreen.physicalScaleY;

                // Screen centre in physical pixels: the 480 by 270 point scaled by the window's
                // physical scale.
                Vector2 center = new Vector2(480, 270) * new Vector2(physScaleX, physScaleY);

                Level_W04_TitanBoss_01 level = Game.ScreenManager.arenaScreen as Level_W04_TitanBoss_01;

                // During the vertigo effect of this level the cursor's Y is mirrored about the
                // centre, inverting vertical aim.
                if (level != null && level.vertigoApplied)
                {
                    float deltaY = center.Y - newMouse.Y;
                    newMouse.Y = center.Y + deltaY;
                }

                float lockRadius = 100;

                float distToCenter = CDGMath.DistanceBetweenPts(center, mouse);

                Vector2 normVectorToMouse = CDGMath.VectorBetweenPts(center, mouse);

                if (normVectorToMouse != Vector2.Zero)
                {
                    normVectorToMouse = Vector2.Normalize(normVectorToMouse);
                }

                // A cursor more than 120 or less than 100 pixels from the centre is snapped back
                // to a distance of 100 in the same direction: one at 300 pixels is moved to 100.
                // The cursor moves only while the game window is active.
                if (distToCenter > lockRadius + 2 * 10 || distToCenter < lockRadius)
                {
                    if (player.IsLocal() || !BlitNet.Online)
                    {
                         if (player.game.IsActive)
                         {
                             player.inputMap.SetMousePos(center + normVectorToMouse * lockRadius);
                         }
                    }
                }

                // Without mouse aiming, non-Engineer classes place the cursor along the movement
                // direction instead.
                if (classType != ClassType.Engineer && !enableMouseAiming)
                {
                    OrientMousePosToLeftStick();
                }

                // Uses the cursor position read at the start of this frame (after the vertigo
                // mirror), so snapping the cursor does not change this frame's aim.
                mouse = CDGMath.VectorBetweenPts(newMouse, center);

                if (mouse != Vector2.Zero)
                {
                    mouse.Normalize();
                }

                if (enableMouseAiming)
                {
                    m_leftJoystickDirection = new Vector2(-mouse.X, -mouse.Y);
                }

                // Negating centre-minus-mouse gives the unit direction from the centre towards the
                // cursor.
                forcedMousePos = new Vector2(-mouse.X, -mouse.Y); //native invers'ed
            }
        }

        /// <summary>
        /// Keyboard only: places the cursor 50 pixels from the screen centre along the movement
        /// direction, or along the facing when standing still, so aim follows movement.
        /// </summary>
        public void OrientMousePosToLeftStick()
        {
            if (player.useKeyboard)
            {
                float physScaleX = m_player.game.ScreenManager.virtualScreen.physicalScaleX;
                float physScaleY = m_player.game.ScreenManager.virtualScreen.physicalScaleY;

                Vector2 center = new Vector2(480, 270) * new Vector2(physScaleX, physScaleY);
                Vector2 tempHeading = m_leftJoystickDirection;

                if (tempHeading == Vector2.Zero) {
                    if (Flip == SpriteEffects.None) {
                        tempHeading.X = 1;
                    }
                    else {
                        tempHeading.X = -1;
                    }
                }

                if (player.IsLocal() || !BlitNet.Online)
                {
                    if (player.game.IsActive)
                    {
                        player.inputMap.SetMousePos(center + tempHeading * 50);
                    }
                }
            }
        }

        /// <summary>
        /// Left input or a negative stick X faces left, and is checked first, so holding both
        /// directions faces left; LockFlip or being killed keeps the current facing.
        /// </summary>
        virtual public void UpdateFlipInput()
        {
            if (!LockFlip && !IsKilled)
            {
                if (player.inputMap.Pressed(PlayerAction.Left, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.Pressed(PlayerAction.AltLeft, BrawlerMap.Locking.LOCK_IGNORE) ||
                    leftJoystickDirection.X < 0)
                {
                    Flip = SpriteEffects.FlipHorizontally;
                }
                else if (player.inputMap.Pressed(PlayerAction.Right, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.Pressed(PlayerAction.AltRight, BrawlerMap.Locking.LOCK_IGNORE) ||
                    leftJoystickDirection.X > 0)
                {
                    Flip = SpriteEffects.None;
                }
            }
        }

        /// <summary>
        /// Local players take the heading from the stick; remote copies keep their networked
        /// heading. A downed character crawls at 20 percent of Speed times 1 + Crawl_Speed_All
        /// without changing state; anyone else walks at full Speed. A zero heading leaves state and
        /// speed as they are.
        /// </summary>
        virtual protected void HandleMovement()
        {
            if (player.inputMap.lockMovement)
            {
                return;
            }

            if (player.IsLocal()) {
                Heading = leftJoystickDirection;
            }

            if (Heading != Vector2.Zero)
            {
                if (State == CharacterState.Dying)
                {
                    AnimationSpeed = 0.14285715f;

                    float speed = Speed * 0.2f;

                    // Load Crawl mod
                    speed *= Game.PlayerManager.hostPlayer.GetSkillAmount(SkillType.Crawl_Speed_All) + 1;

                    CurrentSpeed = speed;

                    return;
                }
                State = CharacterState.Walking;
                CurrentSpeed = Speed;
            }
        }

        public void ResetPreviousAnimationState()
        {
            m_previousAnimationState = CharacterState.NULL;
        }

        public void NetUpdateAnimations(float elapsedSeconds)
        {
            UpdateAnimations(elapsedSeconds);
        }

        /// <summary>
        /// Picks the animation for the current state, restarting looped ones only when the state
        /// changes. Leaving Idle cancels the flavour sound and rerolls its delay. In Idle the delay
        /// counts down only while the stand loop is playing; when it runs out a flavour animation
        /// and class sound play, and when the flavour animation ends the stand loop returns.
        /// </summary>
        virtual protected void UpdateAnimations(float elapsedSeconds)
        {
            bool stateChanged = m_previousAnimationState != State;

            if (State != CharacterState.Idle)
            {
                GameController.soundManager.StopEvent(m_flavourSFX);
                m_flavourSFX = null;
                m_flavourCounter = RNG.get(1080).RandomFloat(PlayerEV.PLAYER_FLAVOUR_DELAY.X, PlayerEV.PLAYER_FLAVOUR_DELAY.Y);
            }

            switch (State)
            {
                case CharacterState.Idle:
                    if (m_flavourCounter > 0 && !playingInstrument)
                    {
                        // The delay counts only during the stand frames, not while the flavour
                        // animation itself plays.
                        if (CurrentFrame < GetFrameFromLabel("StandEnd") + 1)
                        {
                            m_flavourCounter -= elapsedSeconds;
                        }

                        if (m_flavourCounter <= 0 || CurrentFrame == GetFrameFromLabel("FlavourEnd"))
                        {
                            stateChanged = true;
                        }
                    }

                    if (stateChanged)
                    {
                        GameController.soundManager.StopEvent(m_flavourSFX);
                        if (m_flavourCounter > 0)
                        {
                            if (playingInstrument)
                            {
                                PlayAnimation("IdleMusicStart", "IdleMusicEnd", true, false);
                            }
                            else
                            {
                                PlayAnimation("StandStart", "StandEnd", true, false);
                            }
                        }
                        else
                        {
                            m_flavourCounter = RNG.get(1081).RandomFloat(PlayerEV.PLAYER_FLAVOUR_DELAY.X, PlayerEV.PLAYER_FLAVOUR_DELAY.Y);
                            PlayAnimation("FlavourStart", "FlavourEnd", false, false);

                            switch (classType)
                            {
                                case ClassType.Engineer:
                                    m_flavourSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/sfx_char_eng_idle", this, false, false);
                                    break;

                                case ClassType.Fighter:
                                    m_flavourSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/sfx_char_ftr_idle", this, false, false);
                                    break;

                                case ClassType.Sniper:
                                    m_flavourSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/sfx_char_sni_idle", this, false, false);
                                    break;

                                case ClassType.Tank:
                                    m_flavourSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/sfx_char_tank_idle", this, false, false);
                                    break;
                            }
                        }
                    }
                    break;

                case CharacterState.Walking:
                    if (stateChanged)
                    {
                        if (playingInstrument)
                        {
                            PlayAnimation("RunMusicStart", "RunMusicEnd", true, false);
                        }
                        else
                        {
                            PlayAnimation("RunStart", "RunEnd", true, false);
                        }
                    }
                    break;

                case CharacterState.KnockedDown:
                    // The rising or falling pose follows the sign of the vertical velocity in the
                    // knockdown arc; exactly zero keeps the current animation.
                    if (fakeAccelerationY < 0)
                    {
                        PlayAnimation("KORisingStart", "KORisingEnd", false, false);
                    }
                    else if (fakeAccelerationY > 0)
                    {
                        PlayAnimation("KOFallingStart", "KOFallingEnd", false, false);
                    }
                    break;

                case CharacterState.Dodging:
                    PlayAnimation("DodgeStart", "DodgeEnd", false, false);
                    break;

                case CharacterState.Reviving:
                    // Restarts the Use animation if anything else has replaced its frame range,
                    // since revive ticks are keyed to its UseEnd frame.
                    if (stateChanged || startingIndex != GetFrameFromLabel("UseStart") || endingIndex != GetFrameFromLabel("UseEnd"))
                    {
                        PlayAnimation("UseStart", "UseEnd", false, false);
                    }
                    break;

                case CharacterState.Dying:
                    m_crawlSound.Update(elapsedSeconds);

                    // Crawling starts the loop only when nothing is animating, so the crawl is not
                    // restarted every frame.
                    if (CurrentSpeed > 0 && !IsAnimating)
                    {
                        PlayAnimation("CrawlStart", "CrawlEnd", true, false);
                    }
                    else if (CurrentSpeed == 0)
                    {
                        PlayAnimation("KODownEnd", "KODownEnd", false, false);
                    }
                    break;
            }

            m_previousAnimationState = State;
        }

        /// <summary>
        /// Runs through filters in order, and each early return also skips the base physics
        /// response. Items, doppelgangers, pierce-through enemies, enemy-only hulls, airborne
        /// jumpables and opted-out terrain boxes are ignored. Hazard and projectile terrain boxes
        /// deal hits here, and weapon hitboxes touching the body hitbox deal hits before the base
        /// response.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (otherObj is ItemDropObj)
            {
                return;
            }

            if (otherObj is DoppleGangerObj)
            {
                return;
            }

            if (otherObj is EnemyObj)
            {
                if (((EnemyObj)otherObj).pierceThrough)
                {
                    return;
                }
                else if (((EnemyObj)otherObj).objType == 94)
                {
                    return;
                }
            }

            if (otherObj is BrawlerCollHullObj)
            {
                BrawlerCollHullObj objWithHull = (BrawlerCollHullObj)otherObj;

                if (objWithHull.onlyEnemiesCollide)
                {
                    return;
                }
            }

            // Nothing collides with a jumpable object while it is in the air.
            if (otherObj is IJumpableObj && ((IJumpableObj)otherObj).inAir)
            {
                return;
            }

            // An airborne character passes over jumpable terrain only if SyncLandingSpot found its
            // landing spot clear.
            if (inAir && otherBox.Type == HitboxType.Terrain && otherObj is IJumpOverObj && ((IJumpOverObj)otherObj).jumpable && landingSpotClear)
            {
                return;
            }

            if (otherObj is CharacterObj && otherBox.Type == HitboxType.Terrain && !((CharacterObj)otherObj).collidesWithCharacterTerrainBox)
            {
                return;
            }

            IHazardObj hazard = otherObj as IHazardObj;
            if (hazard != null && otherBox.Type == HitboxType.Terrain && hazard.collidesWithCharacterTerrainBox)
            {
                var rect1 = thisBox.ToRect();
                var rect2 = otherBox.ToRect();
                var result = Rectangle.Intersect(rect1, rect2);

                var impactPt = result.Center;

                // When the intersection centre comes out as (0, 0) the fallback works out to
                // rect2's centre, since rect1.c + (rect2.c - rect1.c) = rect2.c.
                if (impactPt == Point.Zero)
                {
                    impactPt = new Point(rect1.Center.X + (rect2.Center.X - rect1.Center.X), rect1.Center.Y + (rect2.Center.Y - rect1.Center.Y));
                }

                var iImpactPt = new Vector2(impactPt.X, impactPt.Y);

                HitCharacter(hazard, iImpactPt, -1, false);

                // Pass-through hazards deal their hit but do not block movement.
                if (hazard.canPassThrough)
                {
                    return;
                }
            }

            ProjectileObj proj = otherObj as ProjectileObj;
            if (proj != null)
            {
                // A projectile ignores its own shooter unless it allows hitting the source.
                if (proj.SourceObj == this && proj.canHitSource == false)
                {
                    return;
                }

                // This tagged projectile collides only with classes belonging to the player whose
                // class fired it; anything else, including projectiles with no player class
                // source, is ignored.
                if (proj.Tag == "RiskBomb")
                {
                    PlayerClassObj source = proj.SourceObj as PlayerClassObj;
                    if (source == null || (source != null && source.player != player))
                    {
                        return;
                    }
                }

                // Projectiles that use the terrain box are handled only through it, so a
                // weapon-box overlap from them is ignored.
                if (proj.collidesWithCharacterTerrainBox && otherBox.Type == HitboxType.Weapon)
                {
                    return;
                }

                if (!proj.collidesWithCharacterTerrainBox && otherBox.Type == HitboxType.Terrain)
                {
                    return;
                }

                if (proj.collidesWithCharacterTerrainBox && otherBox.Type == HitboxType.Terrain)
                {
                    var rect1 = thisBox.ToRect();
                    var rect2 = otherBox.ToRect();
                    var result = Rectangle.Intersect(rect1, rect2);

                    var impactPt = result.Center;

                    if (impactPt == Point.Zero)
                    {
                        impactPt = new Point(rect1.Center.X + (rect2.Center.X - rect1.Center.X), rect1.Center.Y + (rect2.Center.Y - rect1.Center.Y));
                    }

                    var iImpactPt = new Vector2(impactPt.X, impactPt.Y);

                    HitCharacter(proj, iImpactPt, -1, false);
                }

                // Projectiles that cannot push return before the base response, so their terrain
                // box does not move the character.
                if (otherBox.Type == HitboxType.Terrain && !proj.canPush)
                {
                    return;
                }
            }

            IDamageObj dmgObj = otherObj as IDamageObj;
            if (dmgObj != null && thisBox.Type == HitboxType.Body && otherBox.Type == HitboxType.Weapon)
            {
                var rect1 = thisBox.ToRect();
                var rect2 = otherBox.ToRect();
                var result = Rectangle.Intersect(rect1, rect2);

                var impactPt = result.Center;

                if (impactPt == Point.Zero)
                {
                    impactPt = new Point(rect1.Center.X + (rect2.Center.X - rect1.Center.X), rect1.Center.Y + (rect2.Center.Y - rect1.Center.Y));
                }

                var iImpactPt = new Vector2(impactPt.X, impactPt.Y);

                HitCharacter(dmgObj, iImpactPt, -1, false);
            }

            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        /// <summary>
        /// Cancels the running attack and LogicSet, and stops any tween calling PushTowardsEnemy on
        /// this object.
        /// </summary>
        public void StopAllActions()
        {
            if (m_currentAttack != null && m_currentAttack.isActive)
            {
                m_currentAttack.CancelAttack();
            }

            if (m_currentActiveLS != null && m_currentActiveLS.IsActive)
            {
                m_currentActiveLS.Stop();
            }

            Tween.StopAllContaining(this, "PushTowardsEnemy", false);
        }

        /// <summary>
        /// Applies a hit on every peer from the replicated flags and the health value the sender
        /// had, so all peers reach the same result instead of reading their own live state. A
        /// counter-defending Fighter counterattacks and takes no damage. An invincible target shows
        /// a block. Otherwise damage, sound, status effect, death, knockdown or stun follow.
        /// </summary>
        public void HitCharacterSlave(Bitfield br, IDamageObj damageObj, float netCurrentHealth, float totalDmg, Vector2 impactPt)
        {
            if (br.get<B>(B.IsFighterNotCounterAttacking))
            {
                if (br.get<B>(B.IsCounterDefending) && damageObj != null)
                {
                    // Counter: heading comes from the stick, or faces the attacker when neutral;
                    // the counter attack runs in a forced scope, both sides are frozen for 0.2
                    // seconds, and the ButtonY slot gains a mastery point.
                    StopAllActions();

                    SpriteObj hammer_lightning = Game.SpriteManager.GetLayeredSprite("PlayerHammer_Lightning");
                    hammer_lightning.Scale = new Vector2(2, 2);
                    hammer_lightning.Position = Position;
                    hammer_lightning.AnimationSpeed = 0.1f;
                    hammer_lightning.PlayAnimation(false, false);
                    hammer_lightning.Layer = 1;

                    GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_lightning", this, false, false);

                    UpdateLeftJoystickDirection();
                    Heading = leftJoystickDirection;

                    if (Heading == Vector2.Zero)
                    {
                        Heading = new Vector2(-1, 0);
                        if (damageObj.X > X)
                        {
                            Heading = new Vector2(1, 0);
                        }
                    }

                    Flip = SpriteEffects.FlipHorizontally;

                    if (HeadingX > 0)
                    {
                        Flip = SpriteEffects.None;
                    }

                    m_currentAttack = ((PlayerClassObj_Fighter)this).m_counterAttack;

                    using (new NetScope<Forced>())
                    {
                        m_currentAttack.Execute();
                    }

                    BrawlerSpriteObj dash_effect = Game.SpriteManager.GetLayeredSprite("Dash_Effect");
                    dash_effect.PlayAnimation(false, false);
                    dash_effect.Position = shadowPosition;
                    dash_effect.AnimationSpeed = 0.05f;
                    dash_effect.Flip = Flip;
                    dash_effect.Scale = new Vector2(2.0f);

                    ApplyStatusEffect(this, StatusEffect.Stop, 0.2f);

                    {
                        CharacterObj character = damageObj as CharacterObj;
                        if (character != null)
                        {
                            character.ApplyStatusEffect(this, StatusEffect.Stop, 0.2f);
                        }
                    }

                    player.SetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonY, 1);

                    Tween.RunFunction(0.2f, this, "PlayVocals", "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", false);

                    return;
                }
                else if (State == CharacterState.Stunned || State == CharacterState.KnockedDown)
                {
                    // A Fighter hit while stunned or knocked down has its cooldowns reduced by its
                    // Fight_Hammer_Buff skill amount.
                    float skillReducMod = player.GetSkillAmount(SkillType.Fight_Hammer_Buff);

                    ReduceCooldowns(skillReducMod);
                }
            }

            if (br.get<B>(B.IsHorizontalFlip))
            {
                Flip = SpriteEffects.FlipHorizontally;
            }

            // Health is first set to the sender's value so the subtraction below starts from the
            // same number on every peer.
            CurrentHealth = netCurrentHealth;

            CharacterObj dmgGiver = null;

            // For projectiles the damage giver is the shooter, used when applying its status
            // effect.
            ProjectileObj pObj = damageObj as ProjectileObj;
            if (pObj != null)
            {
                dmgGiver = pObj.SourceObj;
            }
            else
            {
                dmgGiver = damageObj as CharacterObj;
            }

            // Invincible hits only show feedback: block effect, a zero damage number, block text,
            // a rumble, and a prompt for an attacking player to keep its combo going.
            if (br.get<B>(B.Invincible))
            {
                var block = Game.SpriteManager.GetLayeredSprite("Effect_Block" + RNG.get(1082).RandomInt(1, 2));
                block.Position = impactPt;
                block.Layer = Layer + 0.001f;
                block.lockLayer = true;
                block.AnimationSpeed = 0.0333333351f;
                block.Scale = new Vector2(2, 2);
                block.PlayAnimation(false, false);

                PlayerClassObj play = damageObj as PlayerClassObj; // or ISwingObj

                if (play != null && play.currentAttack.isComboAttack)
                {
                    play.continueCombo = true;
                }

                // Sound
                String hitEvent = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_melee";

                // The armour strength suffix selects the sound variant.
                hitEvent += "_" + armorSFXStrength;

                m_hitSFX = GameController.soundManager.PlayEvent(hitEvent, this, false, false);

                if (m_hitSFX != null)
                {
                    m_hitSFX.setParameterValue("hit_strength", 10);
                    m_hitSFX.setParameterValue("color", 1); // normal
                }

                DrawHitTextAnimation(0);
                DrawHitBlockedText();
                m_player.StartRumble(0.2f, 0.2f);
            }
            else
            {
                // A counterattacking Fighter ignores non-invincible hits entirely: no damage,
                // sound or effect.
                if (classType == ClassType.Fighter && !br.get<B>(B.IsFighterNotCounterAttacking))
                {
                    return;
                }

                switch (classType)
                {
                    case ClassType.Engineer:
                        PlayVocals("event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_hit");
                        break;
                    case ClassType.Fighter:
                        PlayVocals("event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_hit");
                        break;
                    case ClassType.Sniper:
                        PlayVocals("event:/Vocalizations/Characters/Sniper/Efforts/vox_char_sni_hit");
                        break;
                    case ClassType.Tank:
                        PlayVocals("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_hit");
                        break;
                }

                // Taking damage breaks this class's own combo.
                continueCombo = false;
                BrawlerSpriteObj hitEffect = Game.SpriteManager.GetLayeredSprite("EnemyHitEffect_Sprite");
                hitEffect.Position = impactPt;
                hitEffect.PlayAnimation(false, false);
                hitEffect.Scale = new Vector2(2, 2);

                float highestLayer = Layer;

                // The hit spark is layered just above whichever of the two objects is drawn
                // higher, so it stays visible.
                if (damageObj != null && damageObj.Layer > highestLayer)
                {
                    highestLayer = damageObj.Layer;
                }
                else
                {
                    highestLayer = Layer;
                }

                hitEffect.lockLayer = true;
                hitEffect.Layer = highestLayer + 0.001f;

                // Damage pauses health regeneration for 9.25 seconds.
                m_healthRegenDelayCounter = 9.25f;

                CurrentHealth -= totalDmg;

                // In single player damage taken is credited to the swappable class's own counter.
                if (Game.PlayerManager.isSinglePlayer)
                {
                    if (classType == player.secondSwappableClassType)
                    {
                        player.otherTotalDmgTaken += (int)totalDmg;
                    }
                    else
                    {
                        player.totalDmgTaken += (int)totalDmg;
                    }
                }
                else
                {
                    player.totalDmgTaken += (int)totalDmg;
                }

                Game.PlayerManager.lastHitClass = this;

                DrawHitTextAnimation((int)totalDmg);

                String hitEvent = "";

                // Projectile hits use the area or bullet sound, and a scorpion spike replaces
                // either; melee hits use the melee sound.
                if (br.get<B>(B.IsProj))
                {
                    if (br.get<B>(B.projHasShadow))
                    {
                        hitEvent = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_aoe";
                    }
                    else
                    {
                        hitEvent = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_bullet";
                    }

                    if (br.get<B>(B.ScorpionSpike))
                    {
                        hitEvent = "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_electricute";
                    }
                }
                else
                {
                    hitEvent = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_melee";
                }


                hitEvent += "_" + (int)armorSFXStrength;

                m_hitSFX = GameController.soundManager.PlayEvent(hitEvent, this, false, false);

                if (m_hitSFX != null)
                {
                    // Hit strength is the damage as tenths of max health: 30 damage on 200 max
                    // health gives 1.5.
                    float hitPcnt = totalDmg / MaxHealth;
                    float hps = hitPcnt * 10;

                    m_hitSFX.setParameterValue("hit_strength", hps);

                    if (totalDmg <= 0)
                    {
                        m_hitSFX.setParameterValue("color", 1); // normal
                    }
                    else
                    {
                        m_hitSFX.setParameterValue("color", 0); // red
                    }
                }

                // The attacker's status effect is applied only if the target survives and the
                // attacker is known.
                if (CurrentHealth > 0 && dmgGiver != null)
                {
                    ApplyStatusEffect(dmgGiver, damageObj.givenStatusEffect, damageObj.givenStatusEffectDuration);
                }

                // Lethal damage knocks the player down into death. A surviving hit that stuns or
                // forces a knockdown does so when the target can be stunned, unless it is
                // unstoppable, in which case it only gains invincibility.
                if (CurrentHealth <= 0 || (damageObj != null && ((damageObj.canStun || damageObj.forceKnockdown) && br.get<B>(B.CanBeStunned))))
                {
                    if (CurrentHealth <= 0)
                    {
                        IsKilled = true;
                        KnockdownPlayer(damageObj);

                        if (IsKilled)
                        {
                            // In single player, losing one class while the other still stands
                            // prepares the doppelganger for the swap.
                            if (m_game.PlayerManager.isSinglePlayer)
                            {
                                if (!player.GetOtherClass().IsKilled)
                                {
                                    player.SetDopplerProperties();
                                }
                            }

                            Game.PlayerManager.lastKilledClass = this;
                            

                            // If players remain the camera slows briefly; if everyone is down the
                            // game over animation starts.
                            if (!Net.pm.allPlayersDown)
                            {
                                Net.sm.arenaScreen.StartCameraSlowEffect(0.15f, 1.0f);
                            }
                            else
                            {
                                Net.sm.arenaScreen.StartGameOverAnimation();
                            }
                        }
                    }
                    else
                    {
                        if (!br.get<B>(B.Unstoppable))
                        {
                            if (damageObj.forceKnockdown) // knock up
                            {
                                KnockdownPlayer(damageObj);
                            }
                            else //stun
                            {
                                StunPlayer(damageObj);
                            }
                        }
                        else // unstoppable
                        {
                            if (br.get<B>(B.TNK_UnstopAttack))
                            {
                                // An unstoppable hit on a Tank with TNK_UnstopAttack grants just
                                // 0.125 seconds of invincibility, any other unstoppable hit 2.5.
                                SetInvincible(0.125f, true);
                            }
                            else
                            {
                                SetInvincible(2.5f, true);
                            }
                        }
                    }
                }
            }
        }

        public void SyncLandingSpot(Vector2 expectedLandingSpot)
        {
#region Update Parabolic Curve for KO
            // Rebuilds the knockdown arc from a landing spot received over the network: heading
            // and distance from the shadow, then the starting vertical velocity that lands in t =
            // distance / speed, a = s/t - (g/2)·t. For example 225 units at 425 speed gives t ≈
            // 0.53 seconds. CurrentSpeed must be non-zero.
            Vector2 expectedHeading = expectedLandingSpot - shadowPosition;

            jumpDistance = expectedHeading.Length();

            if (jumpDistance == 0)
            {
                return;
            }

            Heading = expectedHeading / jumpDistance;

            float ga = Game.PhysicsManager.Gravity.Y / 2f;

            float s = jumpAnchorOffsetY;

            float t = jumpDistance / CurrentSpeed;

            fakeAccelerationY = s / t - ga * t;
#endregion

            // The spot is clamped to the camera before the rigid-body test; the heading above was
            // already derived from the unclamped spot.
            CDGRect cr = Game.Camera.RelBounds;

            if (expectedLandingSpot.X > cr.Right)
            {
                expectedLandingSpot.X = cr.Right;
            }
            else if (expectedLandingSpot.X < cr.Left)
            {
                expectedLandingSpot.X = cr.Left;
            }

            if (expectedLandingSpot.Y > cr.Bottom)
            {
                expectedLandingSpot.Y = cr.Bottom;
            }
            else if (expectedLandingSpot.Y < cr.Top)
            {
                expectedLandingSpot.Y = cr.Top;
            }

            landingSpotClear = true;

            // Checks each rigid body, allowing for rotation; any body containing the spot marks
            // the landing as blocked, which CollisionResponse uses to stop a jump over terrain.
            foreach (IPhysicsObj obj in Game.PhysicsManager.objList)
            {
                if (obj.rigidBody)
                {
                    CDGRect absBounds = obj.AbsBounds;

                    // Check if box contains landing spot
                    if (obj.Rotation == 0)
                    {
                        if (absBounds.Contains(expectedLandingSpot))
                        {
                            landingSpotClear = false;
                            break;
                        }
                    }
                    else if (CDGMath.RotatedRectContains(expectedLandingSpot, absBounds, obj.Rotation, Vector2.Zero))
                    {
                        landingSpotClear = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the predicted landing spot, the shadow plus Heading times jumpDistance, so remote
        /// copies can rebuild the same arc; knockdowns shorter than 0.01 are not sent.
        /// </summary>
        public void SyncLandingSpotIfNeeded() {
            if (jumpDistance > 0.01) {
                var expectedLandingSpot = shadowPosition + Heading * jumpDistance;
                Net.Master.SyncPCLandingSpot(this, expectedLandingSpot);
            }
        }

        // On Master
        public void HitCharacterMaster(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false, bool baseHit = false)
        {
            // An override of -1 means no override, so at least one of the damage object or an
            // override is required. The rest runs in full only where the player is local, or for
            // base hits: other peers just play the projectile's destroy animation. Flags are
            // captured, damage is computed and truncated to a whole number (12.8 becomes 12), the
            // attacker is added to the hit list, then Tanks go through their shield path and
            // others broadcast and apply.
            if (damageObj == null && dmgOverride == -1f)
            {
                System.Console.WriteLine("Cannot deal damage to object when damageObj is null and dmgOverride is not set.");
                return;
            }

            // Networking things
            ProjectileObj proj = damageObj as ProjectileObj;

            // A counter-defending Fighter that is not already counterattacking accepts a hit from
            // an object not in its hit list even when AcceptHit rejects it, so the counter can
            // trigger while invincible.
            bool accepted = AcceptHit(damageObj, forceHit) || baseHit || 
                (classType == ClassType.Fighter && !(this as PlayerClassObj_Fighter).isCounterAttacking && 
                 classType == ClassType.Fighter && (this as PlayerClassObj_Fighter).isCounterDefending && !inHitList(damageObj));

            // On Slave
            if (accepted && !player.IsLocal() && !baseHit)
            {
                // Fake Behavior on Slave
                if (proj != null && proj.destroysOnCollision)
                {
                    proj.RunDestroyAnimation();
                }
                return;
            }
            else if (accepted)
            {
                // On Master
                if (proj != null && proj.destroysOnCollision)
                {
                    proj.RunDestroyAnimation();
                }

                // Flags are read from this peer's live state here and travel with the hit, so
                // HitCharacterSlave does not depend on the receiver's state.
                Bitfield br = new Bitfield((int)B.COUNT);

                br.set(B.Invincible, hasStatusEffect(StatusEffect.Invincible));
                br.set(B.CanBeStunned, canBeStunned);
                br.set(B.Unstoppable, hasStatusEffect(StatusEffect.Unstoppable));
                br.set(B.TNK_UnstopAttack, HasEquippedEquipment(EquipmentType.TNK_UnstopAttack));
                br.set(B.IsProj, proj != null);
                br.set(B.projHasShadow, proj != null && proj.hasShadow == false);
                br.set(B.ScorpionSpike, proj != null && proj.projectileType == ProjectileType.Scorpion_Spike);
                br.set(B.IsHorizontalFlip, Flip == SpriteEffects.FlipHorizontally);
                br.set(B.IsFighterNotCounterAttacking, classType == ClassType.Fighter && !(this as PlayerClassObj_Fighter).isCounterAttacking);
                br.set(B.IsCounterDefending, classType == ClassType.Fighter && (this as PlayerClassObj_Fighter).isCounterDefending);
                br.set(B.IsTank, classType == ClassType.Tank);

                // Tanks add shield, reflect and glance flags, read from the subclass fields and
                // skills, for the shield handling.
                if (classType == ClassType.Tank)
                {
                    var t = this as PlayerClassObj_Tank;
                    var reflectMod = player.GetSkillAmount(SkillType.Tank_Block_Reflect);
                    var glanceMod = player.GetSkillAmount(SkillType.Tank_Block_Glance);

                    br.set(B.ShieldIsOut, classType == ClassType.Tank && t.shieldIsOut);
                    br.set(B.ShieldHitDelayCounterLTZ, classType == ClassType.Tank && (t.m_shieldHitDelayCounter <= 0));
                    br.set(B.TankReflect, classType == ClassType.Tank && proj != null && proj.canReflect && reflectMod > 0);
                    br.set(B.glanceTimer, t.m_glanceTimer > 0);
                    br.set(B.glanceMod, glanceMod > 0);
                }

                float totalDmg;

                // A damage override is used as is unless the caller asks for modifiers to be
                // applied to it.
                if (dmgOverride == -1 || applyModsToDmgOverride)
                {
                    totalDmg = GetTotalDamageDealt(damageObj, dmgOverride);
                }
                else
                {
                    totalDmg = dmgOverride;
                }

                totalDmg = GlobalEV.ENABLE_ONLINE_CHEAT ? 0 : (int)totalDmg;

                AddToHitList(damageObj);

                // A Tank's hit, unless it is a base hit, goes to the shield handler, which decides
                // how it is broadcast and applied.
                if (player.currentClassType == ClassType.Tank && !baseHit)
                {
                    PlayerClassObj_Tank.HitShieldMaster((PlayerClassObj_Tank)this, proj, damageObj, br, impactPt, dmgOverride);
                }
                else
                {
                    if (!baseHit)
                    {
                        Net.Master.HitCharacter((byte)player.playerIndex, damageObj, br, CurrentHealth, totalDmg, impactPt);
                    }

                    // The local peer applies the same flags and values it broadcast, so it follows
                    // the same code path as the receivers.
                    HitCharacterSlave(br, damageObj, CurrentHealth, totalDmg, impactPt);
                }

                if (!baseHit)
                {
                    SyncLandingSpotIfNeeded();
                }
            }
            
            // Else Rejected Hit
        }

        /// <summary>
        /// Should only be called from master.
        /// </summary>
        /// <param name="damageObj"></param>
        /// <param name="impactPt"></param>
        /// <param name="dmgOverride"></param>
        public virtual void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            // Entry point for normal hits; it never sets baseHit, so the result is always
            // broadcast.
            HitCharacterMaster(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
        }

        /// <summary>
        /// Determine if from a networking standpoint, it is worth accepting a hit.
        /// On master, check if it should be accepted.
        /// On slave, check if it should be ignored.
        /// </summary>
        public virtual bool AcceptHit(IDamageObj damageObj, bool forceHit)
        {
            // Allow only Enemy Objects that didn't use SetDazed, Stop byPass
            {
                // The checks run in order. Hits from a dizzy or stopped enemy, and any hit while
                // the class is dead, downed, timer-invincible or arena-protected, are rejected
                // even with forceHit. forceHit then skips the dodge, airborne, downed, Stop and
                // hit-list checks.
                var enemy = damageObj as EnemyObj;

                if (enemy != null)
                {
                    if (enemy.hasStatusEffect(StatusEffect.Dizzy) ||
                        enemy.hasStatusEffect(StatusEffect.Stop)) // SetDazed | Frozen
                    {
                        return false;
                    }
                }
            }

            if (IsKilled || State == CharacterState.Dying || isInvincible || Game.ScreenManager.arenaScreen.makePlayersInvincible)
            {
                return false; //lets not take any damage here
            }

            if (forceHit) 
            {
                return true; //this is something that should really go through, so just hit the character
            }

            if (State == CharacterState.Dodging || inAir)
            {
                return false; //dodging, or in air, no damage taken!
            }

            // Knocked-down characters can only be hit by objects that allow hitting downed
            // targets.
            if (State == CharacterState.KnockedDown && damageObj != null && !damageObj.canHitDowned)
            {
                return false; //cant hit downed enemies
            }

            if (hasStatusEffect(StatusEffect.Stop))
            {
                return false;
            }

            if (inHitList(damageObj))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calculates how much damage a character takes from a specific IDamageObj instance.
        /// Adds in modifiers for a bunch of other stuff like:
        /// 1. How many players are actually up.
        /// 2. How many players of the game are actually up.
        /// 3. If both players are up, the damage the character actually takes is scaled down to make things less broken.
        /// 4. If the phosphorescat item is equipped, the PC will reduce the damage taken as well as perform a retaliated attack.
        /// </summary>
        public float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            // Starts from the override or the object's damage, scales it by the per-player
            // strength table at index forcedNumActivePlayers - 1 when that count is set, then
            // applies easy mode ×0.625, armour shred ×1.1, the spin-attack resistance and ×0.7 for
            // TNK_UnstopAttack, and floors the result at 0. After table scaling, 40 becomes 25 in
            // easy mode, 27.5 with shred, then 19.25 with the item.
            if (Game.ScreenManager.arenaScreen.makePlayersInvincible)
            {
                return 0; //lets not do any damage divination
            }

            int numDownedPlayers = Game.PlayerManager.numDownedPlayers;

            int forcedNumActivePlayers = Game.PlayerManager.forcedNumActivePlayers;

            float totalDamage = 0;

            if (dmgOverride != -1)
            {
                totalDamage = dmgOverride;
            }
            else
            {
                // Needs a damage object when no override is passed.
                totalDamage = damageObj.damage;
            }

            if (forcedNumActivePlayers > 0)
            {
                totalDamage *= EnemyEV.STRENGTH_GAIN_PER_PLAYER[forcedNumActivePlayers - 1];
            }

            totalDamage *= 1 + 0 * numDownedPlayers;

            {
                // Easy mode is read from the host player only.
                var p = Game.PlayerManager.hostPlayer;

                if (p != null && p.enableEasyMode)
                {
                    totalDamage *= 0.625f;
                }
            }

            float armorShredMod = 1.0f;
            if (hasStatusEffect(StatusEffect.ArmorShred))
            {
                armorShredMod = 1.1f;
            }

            totalDamage *= armorShredMod;

            // Spin Attack Damage Resistance

            {
                var playerFighter = this as PlayerClassObj_Fighter;

                if (playerFighter != null && playerFighter.isSpinAttacking)
                {
                    // A spinning Fighter takes damage times one minus its spin resistance skill:
                    // 0.3 cuts 40 to 28.
                    var damageResist = 1f - player.GetSkillAmount(SkillType.Fight_Spin_DmgReduction);

                    totalDamage *= damageResist;
                }
            }

            if (HasEquippedEquipment(EquipmentType.TNK_UnstopAttack))
            {
                totalDamage *= 0.7f;
            }

            if (totalDamage < 0)
            {
                totalDamage = 0;
            }

            return totalDamage;
        }

        /// <summary>
        /// A burn tick deals 15 percent of the burn source's damage, capped to leave at least 1
        /// health: 40 gives 6, and at 4 health the tick is cut to 3. The source's stun and
        /// knockdown are switched off for the call and then restored, so burns never stagger.
        /// </summary>
        public void DealBurn()
        {
            float damage = burnSource.damage * 0.15f;

            if (damage >= CurrentHealth)
            {
                damage = CurrentHealth - 1;
            }

            if (damage < 0)
            {
                damage = 0;
            }

            bool hasStun = burnSource.canStun;
            bool hasKnockdown = burnSource.forceKnockdown;

            burnSource.canStun = false;
            burnSource.forceKnockdown = false;

            // The capped value is passed as an override with modifiers applied, so
            // GetTotalDamageDealt scales it further.
            HitCharacter(burnSource, Position, damage, true);

            //Burn Animation
            Game.SpriteManager.StartStatusEffectAnimation(this, StatusEffect.Burn, false);

            burnSource.canStun = hasStun;
            burnSource.forceKnockdown = hasKnockdown;
        }

        /// <summary>
        /// Called by name from the tweens Update schedules. It draws the localized text above the
        /// head at a per-class height. The slow style fades in, rises 30 pixels over 1.5 seconds
        /// and fades out at 1.25; the fast style rises 10, waits, rises another 10 and fades out
        /// after 0.85.
        /// </summary>
        public void DrawQueuedFadeUpText(string locString, Color textColour, bool fastFade)
        {
            float duration = 1.0f;

            if (!fastFade)
            {
                duration = 1.5f;
            }

            BrawlerTextObj text = Game.TextManager.DrawText(Position, locString, duration, 1.0f);
            text.TextureColor = textColour;
            text.target = this;

            if (classType == ClassType.Fighter)
            {
                text.targetOffsetY = -70;
            }
            else if (classType == ClassType.Tank)
            {
                text.targetOffsetY = -85;
            }
            else
            {
                text.targetOffsetY = -80;
            }

            text.FontSize = 9;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.Opacity = 0;
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);

            if (!fastFade)
            {
                Tween.To(text, 0.25f, Tween.EaseNone, "Opacity", 1);
                Tween.By(text, 1.5f, Tween.EaseNone, "targetOffsetY", -30);
                Tween.To(text, 0.25f, Tween.EaseNone, "delay", 1.25f, "Opacity", 0);
            }
            else
            {
                Tween.To(text, 0.15f, Tween.EaseNone, "Opacity", 1);
                Tween.By(text, 0.15f, Tween.EaseNone, "targetOffsetY", -10);
                Tween.By(text, 0.15f, Tween.EaseNone, "delay", 0.85f, "targetOffsetY", -10);
                Tween.To(text, 0.15f, Tween.EaseNone, "delay", 0.85f, "Opacity", 0);
            }
        }
        /// <summary>
        /// Queues a slow-style text; Update shows it in the next frame that is not frozen or dizzy.
        /// </summary>
        public override void DrawFadeUpTextSlow(string locString, Color textColour)
        {
            FadeUpTextObj text = new FadeUpTextObj(locString, textColour, false);
            m_fadeUpTextList.Enqueue(text);
        }

        /// <summary>
        /// Queues a fast-style text on the same queue.
        /// </summary>
        public override void DrawFadeUpTextFast(string locString, Color textColour)
        {
            FadeUpTextObj text = new FadeUpTextObj(locString, textColour, true);
            m_fadeUpTextList.Enqueue(text);
        }

        /// <summary>
        /// The text pops in and rises 25 pixels, holds for duration, rises 25 more and fades 0.15
        /// seconds later; its lifetime of duration + 0.25 covers the whole sequence.
        /// </summary>
        public void DrawSlideUpText(string locString, Color textureColor, float duration)
        {
            int offset = 25;

            BrawlerTextObj text = Game.TextManager.DrawText(Position, locString, duration + 0.25f, 1.0f);
            text.targetOffset = new Vector2(0, -70);
            text.target = this;
            text.Opacity = 1;
            text.FontSize = 9;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            text.TextureColor = textureColor;
            text.Scale = Vector2.Zero;

            Tween.By(text, 0.25f, Ease.Expo.EaseOut, "targetOffsetY", -offset);
            Tween.By(text, 0.25f, Ease.Expo.EaseIn, "delay", duration, "targetOffsetY", -offset);

            Tween.To(text, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(text, 0.1f, Ease.Expo.EaseIn, "delay", duration + 0.15f, "Opacity", 0);
        }

        /// <summary>
        /// Same motion as DrawSlideUpText with a larger font. The tag is built from the player name
        /// so StopDoomText can remove exactly this player's doom texts.
        /// </summary>
        public void DrawDoomText(float duration)
        {
            int offset = 30;

            BrawlerTextObj text = Game.TextManager.DrawText(Position, "LOC_ID_STATUS_TEXTS_DOOM", duration + 0.25f, 1.0f);
            text.targetOffset = new Vector2(0, -70);
            text.target = this;
            text.Opacity = 1;
            text.FontSize = 15;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;
            text.Tag = this.player.playerName + "DoomText";
            text.outlineWidth = 1;
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            text.TextureColor = Color.WhiteSmoke;
            text.Scale = Vector2.Zero;

            Tween.By(text, 0.25f, Ease.Expo.EaseOut, "targetOffsetY", -offset);
            Tween.By(text, 0.25f, Ease.Expo.EaseIn, "delay", duration, "targetOffsetY", -offset);

            Tween.To(text, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(text, 0.1f, Ease.Expo.EaseIn, "delay", duration + 0.15f, "Opacity", 0);
        }

        public void StopDoomText()
        {
            Game.TextManager.StopAllContaining(player.playerName + "DoomText");
        }

        /// <summary>
        /// Starts at the shadow offset and moves down instead of up; the text object is returned so
        /// the caller can control it further.
        /// </summary>
        public BrawlerTextObj DrawSlideDownText(string locString, Color textureColor, float duration)
        {
            int offset = 25;

            BrawlerTextObj text = Game.TextManager.DrawText(Position, locString, duration + 0.25f, 1.0f);
            text.targetOffset = shadowOffset;
            text.target = this;
            text.Opacity = 1;
            text.FontSize = 9;
            text.ChangeFont("Banger35");
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            text.TextureColor = textureColor;
            text.Scale = Vector2.Zero;

            Tween.By(text, 0.25f, Ease.Expo.EaseOut, "targetOffsetY", offset);
            Tween.By(text, 0.25f, Ease.Expo.EaseIn, "delay", duration, "targetOffsetY", offset);

            Tween.To(text, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(text, 0.1f, Ease.Expo.EaseIn, "delay", duration + 0.15f, "Opacity", 0);

            return text;
        }

        /// <summary>
        /// The text pops up and arcs along a Bezier curve to a random point 80 to 120 pixels to
        /// either side and 10 to 50 below, fading at 0.6 seconds.
        /// </summary>
        public void DrawJumpOutText(string locString, Color textureColor)
        {
            BrawlerTextObj jumpOutText = Game.TextManager.DrawText(Position, locString, 0.8f, 1.0f);
            jumpOutText.ChangeFont("Banger35");
            jumpOutText.FontSize = 9;
            jumpOutText.TextAlign = TextAlign.Center;
            jumpOutText.WidthAnchorAlign = WidthAlign.Center;
            jumpOutText.TextureColor = textureColor;
            jumpOutText.HeightAnchorAlign = HeightAlign.Center;
            jumpOutText.outlineColour = Color.Black;
            jumpOutText.outlineWidth = 1;
            jumpOutText.Scale = Vector2.Zero;
            Vector2 destination = new Vector2(RNG.get(1083).RandomInt(80, 120) * RNG.get(1084).RandomPlusMinus(), RNG.get(1085).RandomInt(10, 50));
            Vector2 control = new Vector2(destination.X / 2, RNG.get(1086).RandomInt(-150, -50));
            Tween.BezierBy(jumpOutText, 0.5f, false, control, destination);
            Tween.To(jumpOutText, 0.05f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
            Tween.To(jumpOutText, 0.1f, Tween.EaseNone, "delay", 0.6f, "Opacity", 0f);
        }

        /// <summary>
        /// Same arc as DrawJumpOutText with the fixed block text.
        /// </summary>
        public void DrawHitBlockedText()
        {
            BrawlerTextObj jumpOutText = Game.TextManager.DrawText(Position, "LOC_ID_STATUS_TEXTS_BLOCK", 0.8f, 1.0f);
            jumpOutText.ChangeFont("Banger35");
            jumpOutText.FontSize = 9;
            jumpOutText.TextAlign = TextAlign.Center;
            jumpOutText.WidthAnchorAlign = WidthAlign.Center;
            jumpOutText.TextureColor = Color.White;
            jumpOutText.HeightAnchorAlign = HeightAlign.Center;
            jumpOutText.outlineColour = Color.Black;
            jumpOutText.outlineWidth = 1;
            jumpOutText.Scale = Vector2.Zero;
            Vector2 destination = new Vector2(RNG.get(1087).RandomInt(80, 120) * RNG.get(1088).RandomPlusMinus(), RNG.get(1089).RandomInt(10, 50));
            Vector2 control = new Vector2(destination.X / 2, RNG.get(1090).RandomInt(-150, -50));
            Tween.BezierBy(jumpOutText, 0.5f, false, control, destination);
            Tween.To(jumpOutText, 0.05f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
            Tween.To(jumpOutText, 0.1f, Tween.EaseNone, "delay", 0.6f, "Opacity", 0f);
        }

        /// <summary>
        /// Same arc with the fixed disabled text.
        /// </summary>
        public void DrawDisabledText()
        {
            BrawlerTextObj jumpOutText = Game.TextManager.DrawText(Position, "LOC_ID_STATUS_TEXTS_DISABLED", 0.8f, 1.0f);
            jumpOutText.ChangeFont("Banger35");
            jumpOutText.FontSize = 9;
            jumpOutText.TextAlign = TextAlign.Center;
            jumpOutText.WidthAnchorAlign = WidthAlign.Center;
            jumpOutText.TextureColor = Color.White;
            jumpOutText.HeightAnchorAlign = HeightAlign.Center;
            jumpOutText.outlineColour = Color.Black;
            jumpOutText.outlineWidth = 1;
            jumpOutText.Scale = Vector2.Zero;
            Vector2 destination = new Vector2(RNG.get(1091).RandomInt(80, 120) * RNG.get(1092).RandomPlusMinus(), RNG.get(1093).RandomInt(10, 50));
            Vector2 control = new Vector2(destination.X / 2, RNG.get(1094).RandomInt(-150, -50));
            Tween.BezierBy(jumpOutText, 0.5f, false, control, destination);
            Tween.To(jumpOutText, 0.05f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
            Tween.To(jumpOutText, 0.1f, Tween.EaseNone, "delay", 0.6f, "Opacity", 0f);
        }

        /// <summary>
        /// Shows the damage negated, so 12 reads "-12" and 0 reads "0", in a font that ignores the
        /// language setting, arcing 40 to 50 pixels to a side.
        /// </summary>
        public void DrawHitTextAnimation(int damage)
        {
            var damageTextObj = Game.TextManager.DrawNonLocText(Position, (-damage).ToString(), 0.8f, 1.0f);
            damageTextObj.ChangeFontIgnoreLanguage("Banger35");
            damageTextObj.TextureColor = Color.Red;
            damageTextObj.outlineColour = new Color(88, 0, 0);
            damageTextObj.WidthAnchorAlign = WidthAlign.Center;
            damageTextObj.TextAlign = TextAlign.Center;
            damageTextObj.HeightAnchorAlign = HeightAlign.Center;
            damageTextObj.outlineWidth = 1;
            damageTextObj.FontSize = 10;
            damageTextObj.Y -= 20;
            damageTextObj.Scale = Vector2.Zero;

            Vector2 destination = new Vector2(RNG.get(1095).RandomInt(40, 50) * RNG.get(1096).RandomPlusMinus(), RNG.get(1097).RandomInt(20, 40));
            Vector2 control = new Vector2(destination.X / 2, RNG.get(1098).RandomInt(-50, -40));
            Tween.BezierBy(damageTextObj, 0.7f, false, control, destination);
            Tween.To(damageTextObj, 0.1f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
            Tween.To(damageTextObj, 0.1f, Tween.EaseNone, "delay", 0.6f, "Opacity", 0f);
        }

        /// <summary>
        /// Stops actions, marks the class dying, and runs the death LogicSet, which ends in
        /// ActivateDoppleGanger. The class ability fires now in multiplayer; in single player, with
        /// the other class still up, a Tank or Fighter defers it to the other class after the swap,
        /// and other classes fire it now.
        /// </summary>
        virtual public void RunDeathAnimation(GameObj attacker)
        {
            StopAllActions();
            KillPlayer();

            m_currentActiveLS = m_deathAnimationLS;

            using (new NetScope<Forced>())
            {
                m_currentActiveLS.Execute();
            }

            // Death Sound
            switch (classType)
            {
                case ClassType.Engineer:
                    PlayVocals("event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_death");
                    break;
                case ClassType.Fighter:
                    PlayVocals("event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_death");
                    break;
                case ClassType.Sniper:
                    PlayVocals("event:/Vocalizations/Characters/Sniper/Efforts/vox_char_sni_death");
                    break;
                case ClassType.Tank:
                    PlayVocals("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_death");
                    break;
            }

            if (!Game.PlayerManager.isSinglePlayer)
            {
                ActivateSpecialAbility(); //Effect of characters
            }
            else
            {
                if (!player.GetOtherClass().IsKilled)
                {
                    if (classType == ClassType.Tank || classType == ClassType.Fighter)
                    {
                        player.GetOtherClass().activateSpecialAfterSwap = true;
                    }
                    else
                    {
                        ActivateSpecialAbility(); //Effect of characters
                    }
                }
            }

            PlayerManager pm = Game.PlayerManager;
            int count = pm.activePlayerArray_count;
            // If any player has not seen the revive tutorial, all are marked done and the tutorial
            // is scheduled once, 0.5 seconds later.
            for (int i = 0; i < count; i++)
            {
                if (!pm.activePlayerArray[i].reviveTutorialComplete)
                {
                    // This inner loop reuses i and leaves it at count, so the outer loop stops
                    // after the break.
                    for (i = 0; i < count; i++)
                    {
                        //just in case we ever play coop and multi local
                        pm.activePlayerArray[i].reviveTutorialComplete = true;
                    }

                    Tween.RunFunction(0.5f, this, "RunReviveTutorial");
                    break;
                }
            }
        }

        public void RunReviveTutorial()
        {
            m_reviveTutorial.RunDialogue(Game, Net.pm.hostPlayer.controllerIndex, "");
        }

        /// <summary>
        /// Broadcasts the exhausted state, then flashes blue.
        /// </summary>
        public void Exhausted()
        {
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.Exhausted);
            
            ChangeColour(Color.Blue, 0.25f, 0.05f);
        }

        /// <summary>
        /// Broadcasts which cooldown was hit, plays the cooldown sound, flashes the character,
        /// pulses the matching icon 0.4 larger and shrinks it back over 0.1 seconds, and queues a
        /// cooldown text.
        /// </summary>
        virtual public void RunCDAnimation(bool spellA)
        {
            if (spellA)
            {
                Net.Master.Cast((byte)player.playerIndex, PlayerActions.RunCDAnimationA);
            }
            else
            {
                Net.Master.Cast((byte)player.playerIndex, PlayerActions.RunCDAnimationNoA);
            }

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", this, false, false);

            ChangeColour(Color.LightSteelBlue, 0.5f, 0.1f);

            PlayerActionTextObj icon = m_spellACDIcon;

            if (!spellA)
            {
                icon = m_spellBCDIcon;
            }

            Tween.StopAllContaining(icon, false);

            float emphasisSize = 0.4f;

            icon.spriteScale = new Vector2(icon.ScaleX + emphasisSize);
            Tween.By(icon, 0.1f, Tween.EaseNone, "spriteScaleX", -emphasisSize, "spriteScaleY", -emphasisSize);

            DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_COOLDOWN", Color.PowderBlue);
        }

        public void RunEquipmentMasteryAnimation(EquipmentType equipmentType, int currentLevel)
        {
            // Play Sound
            GameController.soundManager.PlayEvent("event:/SFX/Front End/MissionResults/sfx_fe_mission_results_complete_stamp", this, true, false);

            // Builds a 4 second banner over the character: background, icon frame, icon, title and
            // a promoted or mastered line. The texts fade in and start fading out at 3 seconds,
            // and the foreground sprites are destroyed at 4 seconds.
            EquipmentData data = EquipmentEV.EquipmentData[(int)equipmentType];

            // Prepare Effects

            const float duration = 4f;

            // Text

            string titleLocID = data.titleLocID;

            var titleText = Game.TextManager.DrawText(Position, titleLocID, duration, 1.0f);
            titleText.ChangeFont("LoveYa35");
            titleText.TextAlign = TextAlign.Left;
            titleText.WidthAnchorAlign = WidthAlign.Left;
            titleText.HeightAnchorAlign = HeightAlign.Center;
            titleText.FontSize = 12;

            // Promote or mastered

            var promLocID = "LOC_ID_GAME_EQUIPMENT_LEVEL_UP";

            // The mastered threshold is the number of mastery levels, or a lower cap while the
            // host lacks any Base_Skills_All level; currentLevel at or above it shows the mastered
            // text.
            var levelsAmount = EquipmentEV.MASTERY_PERCENT_LEVELS.Length;

            {
                var host = m_player.game.PlayerManager.hostPlayer;

                if (host != null && host.GetSkillLevel(SkillType.Base_Skills_All) <= 0)
                {
                    levelsAmount = EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK;
                }
            }

            if (currentLevel >= levelsAmount)
            {
                promLocID = "LOC_ID_GAME_EQUIPMENT_MASTERED";
            }

            var promText = Game.TextManager.DrawText(Position, promLocID, 5f, 1.0f);
            promText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Center);
            promText.target = player.currentPlayerClass;
            promText.ChangeFont("LoveYa35");
            promText.TextureColor = new Color(50, 50, 50);
            promText.FontSize = 10;
            promText.forceWholeMovements = true;
            promText.Opacity = 0;
            promText.Scale = Vector2.One;
            Tween.To(promText, 0.25f, Tween.EaseNone, "Opacity", 1);
            Tween.To(promText, 0.25f, Tween.EaseNone, "delay", duration - 1f, "Opacity", 0);

            // Sprites

            float tw = titleText.Bounds.Width;

            // The background is sized to the wider of the two texts plus 80 pixels.
            float pw = promText.Bounds.Width;

            float width = tw > pw ? tw : pw;

            var bgSprite = Game.SpriteManager.GetFGSprite("Equipment_Get_BG");
            bgSprite.Scale = Vector2.One;

            float finalAnimScale = (width + 80) / bgSprite.Bounds.Width;

            bgSprite.target = this;
            bgSprite.targetOffset = new Vector2(0, -110);
            bgSprite.matchOffsetFlip = false;
            bgSprite.matchTargetFlip = false;
            bgSprite.Scale = Vector2.Zero;
            bgSprite.disableAutoKill = true;

            Tween.To(bgSprite, 0.25f, Ease.Back.EaseOut, "ScaleX", finalAnimScale, "ScaleY", 1.4f);
            Tween.To(bgSprite, 0.25f, Ease.Back.EaseIn, "delay", duration - 1f, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(duration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, bgSprite);

            var iconBgSprite = Game.SpriteManager.GetFGSprite("SkillTree_IconBG_Sprite");
            iconBgSprite.target = player.currentPlayerClass;
            // The background is briefly set to its final scale so its bounds give the icon's left
            // offset, then set back to zero for the pop-in tween.
            bgSprite.Scale = new Vector2(finalAnimScale);
            iconBgSprite.targetOffset = new Vector2(bgSprite.Bounds.Left + 30, bgSprite.targetOffsetY - 2);
            bgSprite.Scale = Vector2.Zero;
            iconBgSprite.Scale = Vector2.Zero;
            iconBgSprite.matchOffsetFlip = false;
            iconBgSprite.matchTargetFlip = false;
            iconBgSprite.forceWholeMovements = true;
            iconBgSprite.isPixelSprite = true;

            iconBgSprite.disableAutoKill = true;

            Tween.To(iconBgSprite, 0.25f, Ease.Back.EaseOut, "ScaleX", 1.5f, "ScaleY", 1.5f);
            Tween.To(iconBgSprite, 0.25f, Ease.Back.EaseIn, "delay", duration - 1f, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(duration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, iconBgSprite);

            var iconSprite = Game.SpriteManager.GetFGSprite(data.iconSpriteName);
            iconSprite.target = this;
            iconSprite.forceWholeMovements = true;
            iconSprite.targetOffset = iconBgSprite.targetOffset;
            iconSprite.Scale = Vector2.Zero;
            iconSprite.matchOffsetFlip = false;
            iconSprite.matchTargetFlip = false;
            iconSprite.isPixelSprite = true;
            iconSprite.disableAutoKill = true;

            Tween.To(iconSprite, 0.25f, Ease.Back.EaseOut, "ScaleX", 2, "ScaleY", 2);
            Tween.To(iconSprite, 0.25f, Ease.Back.EaseIn, "delay", duration - 1f, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(duration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, iconSprite);

            promText.targetOffset = new Vector2(iconBgSprite.targetOffsetX + 30, iconBgSprite.targetOffsetY - 10);

            titleText.target = this;
            titleText.targetOffset = new Vector2(iconBgSprite.targetOffsetX + 30, iconBgSprite.targetOffsetY + 10);

            titleText.TextureColor = new Color(50, 50, 50);
            titleText.forceWholeMovements = true;
            titleText.Opacity = 0;

            Tween.To(titleText, 0.25f, Tween.EaseNone, "delay", 0.1f, "Opacity", 1);
            Tween.To(titleText, 0.25f, Tween.EaseNone, "delay", duration - 1f, "Opacity", 0);

            var lightSprite = Game.SpriteManager.GetLayeredSprite("Effect_LightPillar_Sprite");
            lightSprite.TextureColor = Color.Yellow;
            lightSprite.isPixelSprite = true;
            lightSprite.target = this;
            lightSprite.targetOffsetY = shadowYOffset + 15;
            lightSprite.AnimationSpeed = 0.04f;
            lightSprite.Scale = new Vector2(4);
            lightSprite.Opacity = 0.75f;
            lightSprite.PlayAnimation(false, false);
        }

        /// <summary>
        /// The local player broadcasts the death; remote copies stop their actions. All input is
        /// locked except movement so crawling still works, effects are removed, and health and
        /// revive progress are zeroed.
        /// </summary>
        public void KillPlayer()
        {
            if (player.IsLocal())
            {
                Net.Master.Cast((byte)player.playerIndex, PlayerActions.DIE);
            }
            else
            {
                StopAllActions();
            }

            State = CharacterState.Dying;
            n_deltaRemoteMixSteps = 0;
            CurrentSpeed = 0;
            ellipseCollidable = false;
            Acceleration = Vector2.Zero;
            Opacity = 0.5f;
            IsKilled = true;
            player.inputMap.SetAllLocks(true);
            player.inputMap.SetMovementLocks(false);
            RemoveAllStatusEffects(true);
            CurrentHealth = 0;
            currentRevive = 0f;
        }

        /// <summary>
        /// Called at the end of the death LogicSet. In single player with the other class still up,
        /// input is locked, the doppelganger is placed and the player jumps in as the other class
        /// with 2.5 seconds of invincibility, without upgrades.
        /// </summary>
        public void ActivateDoppleGanger()
        {
            if (Game.PlayerManager.isSinglePlayer)
            {
                if (!player.GetOtherClass().IsKilled)
                {
                    StopAllActions();
                    player.inputMap.SetAllLocks(true);
                    player.ActivateDoppleGanger();

                    player.SwapClass(PlayerSpawnAnimType.JumpInOnly, ClassType.None);

                    player.currentPlayerClass.SetInvincible(2.5f, false);
                }
                else
                {
                    Console.WriteLine("ALL PLAYERS KILLED");
                }
            }
        }
        
        /// <summary>
        /// Only called by master
        /// </summary>
        /// <param name="enemy"></param>
        virtual public void KnockdownPlayer(IDamageObj enemy)
        {
            // The character is flung away from the attacker, or pulled toward it when the
            // attacker's knockdownDistanceMod is negative; without an attacker it flies against
            // its facing. Speed is 425 times the speed mod and distance 225 times the absolute
            // distance mod, so -2 gives 450 units toward the attacker.
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_airborn", this, false, false);

            m_player.StartRumble(0.3f, 0.2f);

            // ResetStates(false) cancels attacks, combos and invincibility before the knockdown
            // starts.
            ResetStates(false);

            State = CharacterState.KnockedDown;

            Vector2 dir;

            if (enemy != null && enemy != this)
            {
                dir = new Vector2(X - enemy.X, Y - enemy.Y);

                if (dir != Vector2.Zero)
                {
                    dir.Normalize();
                }

                if (enemy.knockdownDistanceMod < 0)
                {
                    dir.X = -dir.X;
                    dir.Y = -dir.Y;
                }

                HeadingX = dir.X;
                HeadingY = dir.Y;
            }
            else
            {
                HeadingX = -1;

                if (Flip == SpriteEffects.FlipHorizontally)
                {
                    HeadingX = 1;
                }

                HeadingY = 0;
            }


            float psm = 1f;
            float pdm = 1f;

            if (enemy != null)
            {
                psm = enemy.knockdownSpeedMod;
                pdm = enemy.knockdownDistanceMod;
            }

            CurrentSpeed = 425f * psm;

            jumpDistance = 225f * System.Math.Abs(pdm);

            // Derives the arc's starting vertical velocity from the speed and distance just set.
            CalculateFakeAccelerationY();
        }

        /// <summary>
        /// Only called by master.
        /// </summary>
        /// <param name="enemy"></param>
        virtual public void StunPlayer(IDamageObj enemy)
        {
            // Shakes the controller, clears combat state, pushes the character away from the
            // attacker and runs the stun LogicSet. PushTowardsVector doubles the -360, so the push
            // starts at 720 units per second away from the attacker and fades over 0.25 seconds.
            m_player.StartRumble(0.2f, 0.2f);
            
            ResetStates(false);

            if (enemy != null)
            {
                Vector2 heading = CDGMath.VectorBetweenPts(AbsPosition, new Vector2(enemy.X, enemy.Y));

                PushTowardsVector(heading, -360, 0.25f);
            }

            m_currentActiveLS = m_stunLS;
            m_stunLS.Execute();
        }

        // On All
        virtual public void OnSwapIn()
        {
            // Makes the stored direction agree with the current facing on swap-in by mirroring its
            // X when they disagree.
            UpdatePreviousPosition();

            // this logic is used for updating the facing direction
            if ((Flip == SpriteEffects.None && storedLeftStickDirection.X < 0) ||
                Flip == SpriteEffects.FlipHorizontally && storedLeftStickDirection.X > 0)
            {
                m_storedLeftStickDirection.X = -m_storedLeftStickDirection.X;
            }
        }

        // On All
        virtual public void OnSwapOut()
        {
        }

        /// <summary>
        /// The push starts at twice pushAmount along the normalized vector and fades linearly over
        /// duration in Update. When the enemy targeted by the previous cone push already overlaps
        /// this character, the push is cancelled and the target cleared, so the character does not
        /// push into it.
        /// </summary>
        public void PushTowardsVector(Vector2 vector, float pushAmount, float duration)
        {
            if (vector != Vector2.Zero)
            {
                vector.Normalize();
            }

            m_pushVector = vector;
            m_pushAmount = pushAmount * 2;
            m_pushCounter = duration;
            m_pushReduc = duration;

            if (m_enemyToPushTowards != null)
            {
                if (collisionEllipse.Intersects(m_enemyToPushTowards.collisionEllipse))
                {
                    m_enemyToPushTowards = null;
                    m_pushAmount = 0;
                    m_pushCounter = 0;
                    m_pushReduc = 0;
                }
            }
        }

        /// <summary>
        /// Aim assist for attacks: among targetable enemies in front by facing, within 265 units of
        /// the shadow and within 42 degrees either side of the aim direction, the nearest is
        /// chosen. The push goes toward it with the current attack's push amount over 0.2 seconds,
        /// or straight along the aim if none qualifies, and facing turns to match.
        /// </summary>
        virtual public void ConePushTowardClosestEnemy()
        {
            Vector2 tempHeading = leftJoystickDirection;

            if (tempHeading == Vector2.Zero)
            {
                if (Flip == SpriteEffects.None)
                {
                    tempHeading.X = 1;
                }
                else
                {
                    tempHeading.X = -1;
                }
            }

            EnemyObj closestEnemy = null;
            float closestDist = Single.MaxValue;
            float headingAngle = CDGMath.AngleBetweenPts(AbsPosition, AbsPosition + new Vector2(tempHeading.X, tempHeading.Y));

            ArenaScreen arena = Game.ScreenManager.arenaScreen;
            if (arena == null)
            {
                return;
            }
            int enemyCount = arena.currentAndGlobalEnemyArray_count;
            for (int i = 0; i < enemyCount; i++)
            {
                EnemyObj enemyObj = arena.currentAndGlobalEnemyArray[i];

                // if this is an enemy or a hazard that can be hit then go ahead
                if (enemyObj.isNotEnemy == false || enemyObj.objType == 116 || enemyObj.objType == 118)
                {
                    // Enemies that are inactive, dying, knocked down or killed are skipped.
                    if (enemyObj.Active && enemyObj.State != CharacterState.Dying && enemyObj.State != CharacterState.KnockedDown && !enemyObj.IsKilled)
                    {
                        if (Flip == SpriteEffects.None && enemyObj.AbsX > AbsX ||
                            Flip == SpriteEffects.FlipHorizontally && enemyObj.AbsX < AbsX)
                        {
                            float dist = CDGMath.DistanceBetweenPts(shadowPosition, enemyObj.shadowPosition);

                            float angle = CDGMath.AngleBetweenPts(shadowPosition, enemyObj.shadowPosition);

                            if (dist < closestDist && Math.Abs(CDGMath.DistanceBetweenPts(shadowPosition, enemyObj.shadowPosition)) <= 265.0f)
                            {
                                // Facing left, angles near ±180 degrees are shifted by 360 so they
                                // compare with the heading on the same side of the wrap.
                                if (Flip == SpriteEffects.FlipHorizontally)
                                {
                                    if (angle > 0 && headingAngle < 0)
                                    {
                                        angle -= 360;
                                    }
                                    else if (angle < 0 && headingAngle > 0)
                                    {
                                        angle += 360;
                                    }
                                }

                                if (angle > (headingAngle - 42.0f)/*cone size*/ && angle < (headingAngle + 42.0f))
                                {
                                    closestEnemy = enemyObj;
                                    closestDist = dist;
                                }
                            }
                        }
                    }
                }
            }

            if (closestEnemy != null)
            {
                Vector2 closestEnemyHeading = CDGMath.VectorBetweenPts(shadowPosition, closestEnemy.shadowPosition);

                float pushAmount = m_currentAttack.pushPlayerAmount;

                PushTowardsVector(closestEnemyHeading, pushAmount, 0.2f);

                m_enemyToPushTowards = closestEnemy;

                tempHeading = closestEnemyHeading;
            }
            else
            {
                float pushAmount = m_currentAttack.pushPlayerAmount;

                PushTowardsVector(tempHeading, pushAmount, 0.2f);

                m_enemyToPushTowards = null;
            }

            if (tempHeading.X < 0 && Flip == SpriteEffects.None)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }
            else if (tempHeading.X > 0 && Flip == SpriteEffects.FlipHorizontally)
            {
                Flip = SpriteEffects.None;
            }
        }

        /// <summary>
        /// The old blink is cancelled first; upgrades add the host's Invuln_Time_All skill, so 2.5
        /// with 0.5 gives 3 seconds. The blink interval duration / (10 × duration) is 0.1 seconds
        /// for any non-zero duration.
        /// </summary>
        virtual public void SetInvincible(float duration, bool useUpgrades)
        {
            // Remove blink, as there is a conflict issue.
            CancelBlink();

            if (useUpgrades)
            {
                duration += Game.PlayerManager.hostPlayer.GetSkillAmount(SkillType.Invuln_Time_All);
            }

            m_invincibilityCounter = duration;
            Blink(0, duration, duration / (10 * duration));
        }

        /// <summary>
        /// Returns the class to a neutral Idle: attacks and LogicSets stopped, combo and
        /// invincibility cleared, effects and input locks lifted. With resetDeathState it also
        /// revives to full health, restores collision and visibility, resets cooldowns and removes
        /// status effects and pending texts.
        /// </summary>
        virtual public void ResetStates(bool resetDeathState)
        {
            m_smallHUD.RefreshRegenLine();
            StopAllActions();
            m_flavourCounter = RNG.get(1099).RandomFloat(PlayerEV.PLAYER_FLAVOUR_DELAY.X, PlayerEV.PLAYER_FLAVOUR_DELAY.Y);
            ResetPreviousAnimationState();
            m_comboResetDurationCounter = 0;
            m_invincibilityCounter = 0;
            m_nextAttackQueued = false;
            NextComboAttackNum = 0;
            continueCombo = false;
            CurrentSpeed = 0;
            Acceleration = Vector2.Zero;
            AnimationSpeed = m_storedAnimSpeed;
            playingInstrument = false;
            disableShaderEffects = false;
            CancelBlink();
            CancelColourChange();
            player.inputMap.SetAllLocks(false);
            LockFlip = false;
            lockLayer = false;

            State = CharacterState.Idle;
            m_displayHelpSpeechBubble = false;

            if (resetDeathState)
            {
                GameController.soundManager.StopEvent(m_reviveEvent);
                jumpDistance = 0;
                jumpAnchorOffset = Vector2.Zero;
                player.invertYInput = false;
                Visible = true;
                ResetCooldowns();
                Collidable = true;
                ellipseCollidable = true;
                IsKilled = false;
                CurrentHealth = MaxHealth;
                RemoveAllStatusEffects(false);
                m_fadeUpTextList.Clear();
            }
        }
		
		virtual public void ResetCooldowns()
        {
            m_spellACDCounter = 0;
            m_spellBCDCounter = 0;
        }

        /// <summary>
        /// Resets state, unlocks input, reloads class data and calls the base reset; a full reset
        /// also clears the deferred special ability flag.
        /// </summary>
        override public void Reset(bool resetDeathState, bool stopAllTweens)
        {
            ResetStates(resetDeathState);
            playingInstrument = false;
            disableACDCounter = false;
            disableBCDCounter = false;
            player.inputMap.SetAllLocks(false);

            InitializeData();

            if (resetDeathState)
            {
                activateSpecialAfterSwap = false;
            }

            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// Saves the current direction as the stored one and zeroes the live value.
        /// </summary>
        virtual public void ResetJoystickDirection()
        {
            m_storedLeftStickDirection = leftJoystickDirection;
            m_leftJoystickDirection = Vector2.Zero;
        }

        /// <summary>
        /// Places the aim arrow on an ellipse around the shadow with a horizontal radius of
        /// targetSpriteDistance and a vertical radius of that divided by the ratio. Engineer,
        /// Sniper and Fighter aim with their stored direction. The heading angle is turned into the
        /// ellipse's parametric angle, with π added or removed for the back half. Distance 100
        /// gives (100, 0) at 0 degrees and about (0, 37.7) near 90.
        /// </summary>
        void UpdateMiscSprites(float elapsedSeconds)
        {
            if (targetSpriteDistance > 0)
            {
                Vector2 tempHeading = leftJoystickDirection;

                if (tempHeading == Vector2.Zero)
                {
                    if (Flip == SpriteEffects.None)
                    {
                        tempHeading.X = 1;
                    }
                    else
                    {
                        tempHeading.X = -1;
                    }
                }

                PlayerClassObj_Engineer engineer = this as PlayerClassObj_Engineer;

                if (engineer != null)
                {
                    tempHeading = engineer.storedLeftStickDirection;
                }

                PlayerClassObj_Sniper sniper = this as PlayerClassObj_Sniper;

                if (sniper != null)
                {
                    tempHeading = sniper.storedLeftStickDirection;
                }

                PlayerClassObj_Fighter fighter = this as PlayerClassObj_Fighter;

                if (fighter != null)
                {
                    tempHeading = fighter.storedLeftStickDirection;
                }

                float headingAngle = CDGMath.VectorToAngle(tempHeading);

                // The atan covers only the front half-plane; the corrections below put headings
                // past ±90 degrees on the back half of the ellipse.
                double t = Math.Atan((targetSpriteDistance * Math.Tan(headingAngle * Math.PI / 180.0)) / (targetSpriteDistance * (1f / targetSpriteEllipseRatio)));

                if (headingAngle > 90)
                {
                    t += Math.PI;
                }
                else if (headingAngle < -90)
                {
                    t -= Math.PI;
                }

                Vector2 offsetVector = new Vector2((float)(targetSpriteDistance * Math.Cos(t)), (float)(targetSpriteDistance * (1f / targetSpriteEllipseRatio) * Math.Sin(t)));

                Vector2 finalPosition = shadowPosition + offsetVector;

                m_arrowSprite.Position = finalPosition;
                m_arrowSprite.indicatorSprite.Position = finalPosition;
                // In the arena the arrow's draw layer comes from its Y, so it sorts with the
                // scenery.
                if (Game.ScreenManager.CurrentScreenType == ScreenType.Arena)
                {
                    m_arrowSprite.Layer = (Game.ScreenManager.CurrentScreen as ArenaScreen).getLayerValue(m_arrowSprite.Y);
                }
            }
        }

        /// <summary>
        /// Takes the same amount off both running cooldowns unless frozen; the result can drop
        /// below zero, which reads as ready.
        /// </summary>
        public void ReduceCooldowns(float amount)
        {
            if (m_spellACDCounter > 0 && !disableACDCounter)
            {
                m_spellACDCounter -= amount;
            }

            if (m_spellBCDCounter > 0 && !disableBCDCounter)
            {
                m_spellBCDCounter -= amount;
            }
        }

        /// <summary>
        /// Draws up to three layers: haste afterimages, a coloured outline while boosted, then the
        /// character. Silence draws it fully desaturated, and remote players get an extra faint
        /// pass before the normal draw. Bubbles are drawn last.
        /// </summary>
        override public void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (!IsKilled && !disableShaderEffects)
            {
                if (hasStatusEffect(StatusEffect.Haste) || hasStatusEffect(StatusEffect.SuperHaste) || hasStatusEffect(StatusEffect.CronusHaste))
                {
                    Color fillColor = classColour;
                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, true);

                    for (int i = 0; i < m_prevFrameCount; i++)
                    {
                        // Afterimage alpha drops by 0.2 per slot: 229, 178, 127 and 76 out of 255
                        // from newest to oldest.
                        float alphaMultiplier = 0.9f - i * 0.2f;

                        fillColor.A = (byte)(255 * alphaMultiplier);

                        Game.shaderManager.SetColourFillShaderColour(fillColor);

                        m_hasteSprite.Position = m_previousStoredPositions[i];
                        m_hasteSprite.GoToFrame(m_previousStoredFrames[i]);
                        m_hasteSprite.Flip = m_previousStoredFlips[i];

                        m_hasteSprite.Draw(camera, elapsedSeconds);
                    }

                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, false);
                }
            }

            if (!disableShaderEffects)
            {
                // The boost outline is four copies shifted 2 pixels left, right, up and down in a
                // fill colour: red for power, sky blue for tech, purple for both.
                if (hasStatusEffect(StatusEffect.PowerBoost) || hasStatusEffect(StatusEffect.TechBoost))
                {
                    if (hasStatusEffect(StatusEffect.PowerBoost) && !hasStatusEffect(StatusEffect.TechBoost))
                    {
                        Game.shaderManager.SetColourFillShaderColour(Color.Red);
                    }
                    else if (hasStatusEffect(StatusEffect.TechBoost) && !hasStatusEffect(StatusEffect.PowerBoost))
                    {
                        Game.shaderManager.SetColourFillShaderColour(Color.SkyBlue);
                    }
                    else
                    {
                        Game.shaderManager.SetColourFillShaderColour(Color.MediumPurple);
                    }

                    Vector2 drawPosition = this.Position - Anchor * Scale;

                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, true);
                    m_hasteSprite.GoToFrame(this.CurrentFrame);
                    m_hasteSprite.Flip = Flip;

                    m_hasteSprite.Position = drawPosition;
                    m_hasteSprite.X = drawPosition.X - 2;
                    m_hasteSprite.Draw(camera, elapsedSeconds);
                    m_hasteSprite.X = drawPosition.X + 2;
                    m_hasteSprite.Draw(camera, elapsedSeconds);

                    m_hasteSprite.Position = drawPosition;
                    m_hasteSprite.Y = drawPosition.Y - 2;
                    m_hasteSprite.Draw(camera, elapsedSeconds);
                    m_hasteSprite.Y = drawPosition.Y + 2;
                    m_hasteSprite.Draw(camera, elapsedSeconds);

                    Game.shaderManager.ToggleGlobalShader(ShaderType.ColourFill, false);
                }
            }

            if (hasStatusEffect(StatusEffect.Silence))
            {
                // Save time, for silenced enemies, heavy shader is not required to tell how much silence lasts.
                Game.shaderManager.SetHSVProperties(0.0f, 0.0f, 0.0f, 0.0f);

                Game.shaderManager.SetHSVShaderOpacity(Opacity);

                Game.shaderManager.Begin(ShaderType.HSV);

                base.Draw(camera, elapsedSeconds);

                Game.shaderManager.End();
            }
            else
            {
                // Remote players get an extra desaturated pass at 40 percent opacity before the
                // normal draw; the position is saved and restored around it.
                if (!player.IsLocal())
                {
                    Vector2 oldPosition = this.Position;

                    Game.shaderManager.SetHSVProperties(0.0f, 0.0f, 0.0f, 0.0f);

                    Game.shaderManager.SetHSVShaderOpacity(0.4f);
 
                    Game.shaderManager.Begin(ShaderType.HSV);

                    base.Draw(camera, elapsedSeconds);

                    Game.shaderManager.SetHSVShaderOpacity(Opacity);

                    Game.shaderManager.End();

                    this.Position = oldPosition;
                }

                base.Draw(camera, elapsedSeconds);
            }

            camera.ResetSpriteBatchDrawCall();

            if (m_displayHelpSpeechBubble && !disableShaderEffects)
            {
                m_helpSpeechBubble.UpdateTargetPos();
                m_helpSpeechBubble.Draw(camera,elapsedSeconds);
            }

            if (!player.IsLocal() && n_isInPauseMenu && !disableShaderEffects) {
                m_menuSpeechBubble.UpdateTargetPos();
                m_menuSpeechBubble.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Draws the cooldown countdowns below the shadow in screen space. The one finishing sooner
        /// takes the upper slot, 20 pixels down, and the other the slot at 40; on a tie A goes
        /// lower. The icon sits left of the number, and the counters are shown raw, rounded to two
        /// decimals: 3.456 shows as 3.46.
        /// </summary>
        public void DrawSpellIcons(Camera2D camera, float elapsedSeconds)
        {
            if (hasStatusEffect(StatusEffect.Silence))
            {
                return;
            }

            Vector2 zoom = new Vector2(camera.Zoom);
            if (m_spellACDCounter > 0 && !disableACDCounter)
            {
                if (m_spellBCDCounter <= 0 || (m_spellBCDCounter > 0 && m_spellBCDCounter > m_spellACDCounter) || disableBCDCounter)
                {
                    m_spellACDIcon.Position = (shadowPosition - camera.RelTopLeftCorner) * zoom + new Vector2(-15 * zoom.X, 20);
                }
                else
                {
                    m_spellACDIcon.Position = (shadowPosition - camera.RelTopLeftCorner) * zoom + new Vector2(-15 * zoom.X, 40);
                }

                m_spellCDText.Text = BrawlerHelper.BlitSingleFormatHelper(m_spellACDCounter, "0.##");
                m_spellCDText.Position = m_spellACDIcon.Position;

                m_spellACDIcon.X -= m_spellACDIconWidth / 2 + 5;
                m_spellCDBG.Position = m_spellACDIcon.Position;
                m_spellCDBG.Y += 1;

                m_spellCDBG.Draw(camera, elapsedSeconds);
                m_spellACDIcon.Draw(camera, elapsedSeconds);
                m_spellCDText.Draw(camera, elapsedSeconds);
            }

            if (m_spellBCDCounter > 0 && !disableBCDCounter)
            {
                if (m_spellACDCounter <= 0 || ((m_spellACDCounter > 0 && m_spellACDCounter >= m_spellBCDCounter) || disableACDCounter))
                {
                    m_spellBCDIcon.Position = (shadowPosition - camera.RelTopLeftCorner) * zoom + new Vector2(-15 * zoom.X, 20);
                }
                else
                {
                    m_spellBCDIcon.Position = (shadowPosition - camera.RelTopLeftCorner) * zoom + new Vector2(-15 * zoom.X, 40);
                }

                m_spellCDText.Text = BrawlerHelper.BlitSingleFormatHelper(m_spellBCDCounter, "0.##");
                m_spellCDText.Position = m_spellBCDIcon.Position;

                m_spellBCDIcon.X -= m_spellBCDIconWidth / 2 + 5;
                m_spellCDBG.Position = m_spellBCDIcon.Position;
                m_spellCDBG.Y += 1;

                m_spellCDBG.Draw(camera, elapsedSeconds);
                m_spellBCDIcon.Draw(camera, elapsedSeconds);
                m_spellCDText.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Advances the time used for the icon bobbing. A downed class draws its revive bar and
        /// prompt, and any killed class skips the small HUD.
        /// </summary>
        override public void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
            m_totalElapsedTime += elapsedSeconds;

            if (State == CharacterState.Dying)
            {
                if (currentRevive >= 0)
                {
                    DrawReviveBar(camera, elapsedSeconds);
                }

                DrawReviveIcon(camera, elapsedSeconds);
            }

            if (IsKilled)
            {
                return;
            }

            DrawSmallHUD(camera, elapsedSeconds);
        }

        /// <summary>
        /// Converts the sprite's top-left corner to screen space and lifts the HUD by the class
        /// height times zoom plus 6 × ScaleX.
        /// </summary>
        public void DrawSmallHUD(Camera2D camera, float elapsedSeconds)
        {
            float offset = 6 * ScaleX;

            m_smallHUD.Layer = Layer;
            m_smallHUD.Position = (this.Position - camera.RelTopLeftCorner - Anchor * Scale) * camera.Zoom;
            m_smallHUD.Y -= m_smallHUDHeight * camera.Zoom;
            m_smallHUD.Y -= offset;

            m_smallHUD.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// Draws "Revive!" UI
        /// </summary>
        public void DrawReviveIcon(Camera2D camera, float elapsedSeconds)
        {
            // Not drawn in single player, where revives happen at the doppelganger. The icon sits
            // above the revive HUD, so DrawReviveBar must run first in the frame, and it bobs 3
            // pixels up and down about every 0.42 seconds. While paused its position is left as it
            // was.
            if (!displayReviveIcon)
            {
                return;
            }

            if (Game.PlayerManager.isSinglePlayer)
            {
                return;
            }

            ArenaScreen arena = Game.ScreenManager.arenaScreen;

            if (arena != null && !arena.IsPaused)
            {
                float offset = 5 * ScaleX;

                m_reviveIcon.Layer = Layer;
                m_reviveIcon.Position = m_reviveHUDObj.Position;

                m_reviveIcon.Y -= 10 * camera.Zoom;
                m_reviveIcon.Y -= offset;
                m_reviveIcon.Y += (float)Math.Sin(m_totalElapsedTime * 15f) * 3f;
            }

            m_reviveIcon.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// Debug-only aim cone: two red 265-pixel lines at ±42 degrees around the aim, the same
        /// range and angle ConePushTowardClosestEnemy uses.
        /// </summary>
        virtual public void DrawAimingCone(Camera2D camera, float elapsedSeconds)
        {
            if (TrailerEV.displayDebug && classType != ClassType.Engineer)
            {
                Vector2 tempHeading = leftJoystickDirection;

                if (tempHeading == Vector2.Zero)
                {
                    if (Flip == SpriteEffects.None)
                    {
                        tempHeading.X = 1;
                    }
                    else
                    {
                        tempHeading.X = -1;
                    }
                }

                float headingAngle = CDGMath.AngleBetweenPts(AbsPosition, AbsPosition + tempHeading);

                Vector2 rel = this.Position;

                camera.Draw(GameController.GenericTexture, new Rectangle((int)rel.X, (int)rel.Y, 265, 1), null,
                    Color.Red, MathHelper.ToRadians(headingAngle - 42), Vector2.Zero, SpriteEffects.None, 1);

                camera.Draw(GameController.GenericTexture, new Rectangle((int)rel.X, (int)rel.Y, 265, 1), null,
                    Color.Red, MathHelper.ToRadians(headingAngle + 42), Vector2.Zero, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// The ring is drawn twice: a black 25 percent copy 2 pixels lower as its shadow, then the
        /// class colour on top. The colour and opacity are restored afterwards.
        /// </summary>
        public override void DrawShadow(Camera2D camera, float elapsedSeconds)
        {
            base.DrawShadow(camera, elapsedSeconds);

            m_ringSprite.Position = shadowSprite.Position;

            Vector2 oldPosition = m_ringSprite.Position;
            Color oldColour = m_ringSprite.TextureColor;
            m_ringSprite.TextureColor = Color.Black;
            m_ringSprite.Opacity = 0.25f;
            m_ringSprite.Y += 2;
            m_ringSprite.Draw(camera, elapsedSeconds);

            m_ringSprite.Position = oldPosition;
            m_ringSprite.TextureColor = oldColour;
            m_ringSprite.Opacity = 1.0f;
            m_ringSprite.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// Places the revive bar at the character's screen position, lifted by 5 times zoom plus 7
        /// × ScaleX.
        /// </summary>
        public void DrawReviveBar(Camera2D camera, float elapsedSeconds)
        {
            float offset = 7 * ScaleX;

            m_reviveHUDObj.Layer = Layer;
            m_reviveHUDObj.Position = (this.Position - camera.RelTopLeftCorner) * camera.Zoom;
            m_reviveHUDObj.Y -= 5 * camera.Zoom;
            m_reviveHUDObj.Y -= offset;

            m_reviveHUDObj.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// The ring and small HUD pause and resume with the character so they stay in step.
        /// </summary>
        override public void PauseAnimation()
        {
            m_ringSprite.PauseAnimation();
            m_smallHUD.PauseAnimation();
            base.PauseAnimation();
        }

        override public void ResumeAnimation()
        {
            m_ringSprite.ResumeAnimation();
            m_smallHUD.ResumeAnimation();
            base.ResumeAnimation();
        }

        /// <summary>
        /// Pickups within the 1 second window (0.25 × 2 + 0.5) add up: 5 then 3 gold shows "8 g".
        /// UpdateAbilityCDCounters clears the total when the window ends; each pickup restarts the
        /// slide and scale tweens.
        /// </summary>
        public void RunCoinCollectAnimation(int amount)
        {
            Tween.StopAllContaining(m_coinCollectTextObj, false);
            int moveDist = 20;
            float time = 0.25f;
            float delay = 0.5f;
            m_coinCollectCounter = time * 2.0f + delay;

            m_coinCollectTotal += amount;
            m_coinCollectTextObj.Text = m_coinCollectTotal + " g";

            m_coinCollectTextObj.targetOffset = Vector2.Zero;
            m_coinCollectTextObj.targetOffsetY -= moveDist;
            m_coinCollectTextObj.targetOffsetX -= moveDist;
            m_coinCollectTextObj.WidthAnchorAlign = WidthAlign.Right;

            Tween.By(m_coinCollectTextObj, time, Ease.Expo.EaseOut, "targetOffsetX", -moveDist);
            Tween.By(m_coinCollectTextObj, time, Ease.Expo.EaseIn, "delay", delay, "targetOffsetX", moveDist);

            Tween.To(m_coinCollectTextObj, time, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(m_coinCollectTextObj, time, Ease.Expo.EaseIn, "delay", delay, "ScaleX", 0, "ScaleY", 0);
        }

        /// <summary>
        /// Same accumulation as coins with a 0.5 second window, plus four health sparkles at 0,
        /// 0.25, 0.5 and 0.75 seconds.
        /// </summary>
        public void RunHealthCollectAnimation(int amount)
        {
            Tween.StopAllContaining(m_healthCollectTextObj, false);
            int moveDist = 10;
            float delay = 0.5f;
            m_healthCollectCounter = delay;

            m_healthCollectTotal += amount;
            m_healthCollectTextObj.Text = m_healthCollectTotal + " HP";

            m_healthCollectTextObj.targetOffset = Vector2.Zero;
            m_healthCollectTextObj.targetOffsetY += moveDist;
            m_healthCollectTextObj.Opacity = 1;
            m_healthCollectTextObj.TextureColor = Color.White;
            m_healthCollectTextObj.targetOffsetX -= 20;
            m_healthCollectTextObj.Scale = Vector2.Zero;

            m_healthCollectTextObj.WidthAnchorAlign = WidthAlign.Right;

            Tween.By(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseOut, "targetOffsetX", -moveDist);
            Tween.By(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseIn, "delay", 0.5f, "targetOffsetX", -moveDist);

            Tween.To(m_healthCollectTextObj, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(m_healthCollectTextObj, 0.1f, Ease.Expo.EaseIn, "delay", delay + 0.15f, "Opacity", 0);

            for (int i = 0; i < 4; i++)
            {
                Tween.RunFunction(i * 0.25f, this, "HealthEffect");
            }
        }

        /// <summary>
        /// Starts the cooldown shortened by the player's Cooldown_All skill: 10 seconds with 0.2
        /// becomes 8. The online cheat setting sets it to 0.1.
        /// </summary>
        virtual public void SetSpellBCounter(float amount)
        {
            float cdlevel = 1.0f - player.GetSkillAmount(SkillType.Cooldown_All);

            m_spellBCDCounter = amount * cdlevel;

            #region DEBUG
            if (GlobalEV.ENABLE_ONLINE_CHEAT)
            {
                m_spellBCDCounter = 0.1f;
            }
            #endregion
        }

        /// <summary>
        /// Spell A counterpart of SetSpellBCounter.
        /// </summary>
        virtual public void SetSpellACounter(float amount)
        {
            float cdlevel = 1.0f - player.GetSkillAmount(SkillType.Cooldown_All);

            m_spellACDCounter = amount * cdlevel;

            #region DEBUG
            if (GlobalEV.ENABLE_ONLINE_CHEAT)
            {
                m_spellACDCounter = 0.1f;
            }
            #endregion
        }

        /// <summary>
        /// Sets health to MaxHealth, refreshes the HUD regeneration line and clears every stat
        /// cache so the next reads recompute.
        /// </summary>
        virtual public void RefreshAllStats()
        {
            CurrentHealth = MaxHealth;
            m_smallHUD.RefreshRegenLine();
            SetAllCachedStates(false);
        }

        public void RefreshTextObjs()
        {
            m_helpSpeechBubble.RefreshTextObjs();
        }

        public override void PopulateClone(object obj)
        {
            base.PopulateClone(obj);
        }
#endregion

        /// <summary>
        /// Releases the attack list, the knockdown LogicSet and references to other objects; the
        /// IsDisposed check stops a repeated call from disposing them twice.
        /// </summary>
        override public void Dispose()
        {
            if (!IsDisposed)
            {
                m_closestEnemyObj = null;
                m_closestPlayerObj = null;

                m_currentAttack = null;

                // Each attack is disposed and its slot nulled before the list is cleared.
                for (int i = 0; i < m_attackList.Count; i++)
                {
                    m_attackList[i].Dispose();
                    m_attackList[i] = null;
                }

                m_attackList.Clear();

                m_knockdownLS.Dispose();
                m_knockdownLS = null;
                m_currentActiveLS = null;
            }
        }
    }
}
