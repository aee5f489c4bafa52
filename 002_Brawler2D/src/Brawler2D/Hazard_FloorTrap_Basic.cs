/*
 * Runs a floor spike trap that fires when a player's body hitbox overlaps it, then retracts and
 * waits before it can fire again. Each Update moves the trigger rectangle to the trap's position
 * plus the shadow offset. While the trigger logic set is idle and the trap is not retracting,
 * Update calls CheckForTrigger. Once the spikes sit on the SpikeEnd frame, the retract animation
 * starts, and its end calls RetractingComplete to begin the retrigger countdown. m_retracting and
 * m_retriggerCounter carry the state across these steps.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SpriteSystem2;
using InputSystem2;
using JalmeVik;

namespace Brawler2D
{
    public class Hazard_FloorTrap_Basic : EnemyObj, IHazardObj, IDamageObj
    {
        #region Fields

        /// <summary>
        /// These are seconds: a touch at 0 s plays the activation sound at 0.4 s, the set then
        /// waits a further 0.15 s, and a finished retraction blocks firing for 3.75 s.
        /// </summary>
        private const float TRIGGER_DELAY = 0.4f;
        private const float RETRACTION_DELAY = 0.15f;
        private const float RETRIGGER_DELAY = 3.75f;

        private bool m_canPassThrough;
        /// <summary>
        /// Keeps the size of SpriteBounds; only X and Y are rewritten each Update.
        /// </summary>
        private CDGRect m_triggerRect;
        private LogicSet m_triggerLS;
        private bool m_retracting;
        /// <summary>
        /// Seconds left before the trap can fire again; any positive value stops CheckForTrigger
        /// from scanning players.
        /// </summary>
        private float m_retriggerCounter;

        /// <summary>
        /// True only while the current frame is the SpikeEnd label frame, and this is what starts
        /// retraction.
        /// </summary>
        public bool extracted { get { return CurrentFrame == GetFrameFromLabel("SpikeEnd"); } }

        public bool canPassThrough { get { return m_canPassThrough; } set { m_canPassThrough = value; } }

        #endregion

        public Hazard_FloorTrap_Basic(GameController game) : base(game, "Enemy_SpikeTrap_Character")
        {
            Name = "Hazard_SpikeTrap_Floor";
            m_objType = (int)EnemyType.Hazard_SpikeTrap_Floor;
            killCountable = false;
            isNotEnemy = true;
            collidesWithCharacterTerrainBox = true;
            lockLayer = true;
            isTargetable = false;
            canPassThrough = true;
            showHealthBar = false;
            Layer = 0;
            rigidBody = true;
            spawnLimitCountable = false;

            forceKnockdown = true;

            displayArrowIndicator = false;
            dropsGold = false;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            hasShadow = false;
            ellipseCollidable = false;
            m_triggerRect = SpriteBounds;
            collidesWithCharacterTerrainBox = true;
            // The trap starts frozen until a player triggers it.
            StopAnimation();
        }

        protected override void InitializeLogic()
        {
            // There is no base.InitializeLogic call, so this one logic set is the trap's whole
            // behaviour.
            m_triggerLS = new LogicSet(GetType().ToString() + ":" + "m_triggerLS");
            LogicSet.Begin(m_triggerLS);
            LogicSet.Add(new PlayAnimationAction(this, "SpikeStart", "SpikeStart", false, false, false));
            LogicSet.Add(new DelayAction(TRIGGER_DELAY));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/SpikeTrap/sfx_enemy_spike_activate", this, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "SpikeStart", "SpikeEnd", false, false, false));
            LogicSet.Add(new DelayAction(RETRACTION_DELAY));
            LogicSet.End();
        }

        public override void Update(float elapsedSeconds)
        {
            m_cooldownDisplayCounter = 0;

            if (m_retriggerCounter > 0)
            {
                m_retriggerCounter -= elapsedSeconds;
            }

            // Status effects advance only while Stop or Dizzy is present.
            if (hasStatusEffect(StatusEffect.Stop) || hasStatusEffect(StatusEffect.Dizzy))
            {
                UpdateStatusEffects(elapsedSeconds);
            }

            m_triggerRect.X = X + shadowXOffset;
            m_triggerRect.Y = Y + shadowYOffset;

            UpdateBlink(elapsedSeconds);
            UpdateColour(elapsedSeconds);
            UpdateShake(elapsedSeconds);

            // Players are checked only while the logic set is idle and no retraction is running;
            // otherwise the set is stepped.
            if (!m_triggerLS.IsActive)
            {
                if (!m_retracting)
                {
                    CheckForTrigger(elapsedSeconds);
                }
            }
            else
            {
                m_triggerLS.Update(elapsedSeconds);
            }

            if (!m_retracting && m_retriggerCounter <= 0)
            {
                // When the trap is neither retracting nor cooling down, frames 1 and 8 are snapped
                // back to the SpikeStart frame and held there.
                if (CurrentFrame == 1 || CurrentFrame == 8)
                {
                    GoToFrame(GetFrameFromLabel("SpikeStart"));
                    StopAnimation();
                }
            }
        }

        private void CheckForTrigger(float elapsedSeconds)
        {
            // Scanning stops at the first overlapping body hitbox, so the logic set is executed
            // once; players without a current class are skipped.
            if (m_retriggerCounter <= 0f && !extracted)
            {
                PlayerManager pm = Game.PlayerManager;
                int activePlayerArrayCount = pm.activePlayerArray_count;
                for (int i = 0; i < activePlayerArrayCount; i++)
                {
                    PlayerObj player = pm.activePlayerArray[i];
                    PlayerClassObj playerClass = player.currentPlayerClass;
                    if (playerClass != null)
                    {
                        Hitbox[] hitboxes = playerClass.HitboxesArray;
                        int length = playerClass.HitboxesCount;
                        for (int j = 0; j < length; j++)
                        {
                            Hitbox otherBox = hitboxes[j];
                            if (otherBox.Type == HitboxType.Body)
                            {
                                if (m_triggerRect.ToRectangle().Intersects(otherBox.ToRect()))
                                {
                                    m_triggerLS.Execute();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            // Reached whenever no trigger fired, so an extended trap begins retracting on the
            // first idle update after its logic set ends.
            if (!m_retracting && extracted)
            {
                m_retracting = true;
                PlayAnimationThenFunction("RetractStart", "RetractEnd", this, "RetractingComplete");
            }
        }

        /// <summary>
        /// Called by name from the PlayAnimationThenFunction call in CheckForTrigger, so renaming
        /// it must update that string.
        /// </summary>
        public void RetractingComplete()
        {
            m_retracting = false;
            m_retriggerCounter = RETRIGGER_DELAY;
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {

        }

        /// <summary>
        /// The countdown is cleared only on a death-state reset, so a plain reset keeps any pending
        /// wait.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            if (resetDeathState)
            {
                m_retriggerCounter = 0;
            }
            base.Reset(resetDeathState, stopAllTweens);
        }

        public override void Dispose()
        {
            // Guarded so a second Dispose does not dispose the logic set again.
            if (!IsDisposed)
            {
                DisposeHelper(m_triggerLS);
                m_triggerLS = null;
                base.Dispose();
            }
        }
    }
}
