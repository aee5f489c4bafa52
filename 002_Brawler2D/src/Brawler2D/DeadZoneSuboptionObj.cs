/*
 * Lets a player nudge their input map's radial dead zone up or down in steps of 0.01 with the menu
 * left and right actions, and shows it as a whole percentage. OnEnter keeps the current value so
 * HandleCancel can put it back, and OnExit saves the player's controls. HandleInput and Update
 * share flags to give auto-repeat. HandleInput records whether a direction is held and steps on a
 * fresh press or when m_forceInput is set. Update times the hold and sets m_forceInput. OnEnter,
 * HandleCancel and the step methods read m_player without a null check, so SetPlayer has to run
 * first.
 */
using InputSystem2;

namespace Brawler2D
{
    class DeadZoneSuboptionObj : ChoiceSuboptionObj
    {
        /// <summary>
        /// Seconds counted while a direction is held. It is reset by every step and each time a
        /// timing threshold in Update is reached.
        /// </summary>
        float m_inputPressCounter;
        /// <summary>
        /// False during the first 0.5 s of a hold and true once repeating has begun. Releasing any
        /// left or right action clears it, so the next hold waits the full delay again.
        /// </summary>
        bool m_changeValueOnPress;
        bool m_inputHeld;
        /// <summary>
        /// Set by Update each time the repeat interval passes. The next LeftPressed or RightPressed
        /// clears it.
        /// </summary>
        bool m_forceInput;

        PlayerObj m_player;

        /// <summary>
        /// The value captured in OnEnter, which HandleCancel writes back.
        /// </summary>
        float m_storedDeadZone;

        public DeadZoneSuboptionObj(OptionsObj parent) : base(parent, "LOC_ID_MENU_DEAD_ZONE")
        {
            // The step methods play the switch sound themselves on each change.
            m_playSwitchSound = false;
        }

        public override void OnDisplay()
        {
            if (m_player != null)
            {
                UpdateDeadZoneText();
            }
            base.OnDisplay();
        }

        public override void OnEnter()
        {
            m_storedDeadZone = m_player.inputMap.radialDeadZone;
            m_changeValueOnPress = false;
            m_forceInput = false;
            m_inputHeld = false;
            m_inputPressCounter = 0;
            base.OnEnter();
        }

        public void SetPlayer(PlayerObj player)
        {
            m_player = player;
            if (m_player != null)
            {
                UpdateDeadZoneText();
            }
        }

        private void UpdateDeadZoneText()
        {
            float testedValue = m_player.inputMap.radialDeadZone;
            // Values at or below zero show as "0%". Positive values are truncated, not rounded:
            // for example, 0.257 becomes 25.7 and shows as "25%".
            if (testedValue > 0)
            {
                this.m_optionTextObj.Text = (int)(testedValue * 100) + "%";
            }
            else
            {
                this.m_optionTextObj.Text = "0%";
            }
        }

        public override void HandleConfirm()
        {
            // Confirming keeps the edited value. Only HandleCancel restores m_storedDeadZone.
            m_parentOptionObj.DeselectAllSuboptions(true);
            base.HandleConfirm();
        }

        public override void HandleCancel()
        {
            m_player.inputMap.radialDeadZone = m_storedDeadZone;
            UpdateDeadZoneText();
            base.HandleCancel();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            // Cleared every call so that it reflects only this frame. Update reads it afterwards
            // to drive the repeat timer.
            m_inputHeld = false;
            if (inputMap.JustReleased(PlayerAction.Menu_Left) || inputMap.JustReleased(PlayerAction.Menu_AltLeft)
                || inputMap.JustReleased(PlayerAction.Menu_Right) || inputMap.JustReleased(PlayerAction.Menu_AltRight))
            {
                m_changeValueOnPress = false;
            }
            // Left wins when both directions are held. A mouse increment counts only as a held
            // right.
            if (inputMap.Pressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.Pressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                if (m_forceInput)
                {
                    LeftPressed();
                }
                m_inputHeld = true;
            }
            else if (inputMap.Pressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.Pressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE)
                || CheckMouseIncrement(inputMap))
            {
                if (m_forceInput)
                {
                    RightPressed();
                }
                m_inputHeld = true;
            }

            // A fresh press steps once at once, without waiting for the hold delay.
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                LeftPressed();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
            {
                RightPressed();
            }

            base.HandleInput(inputMap);
        }

        private void LeftPressed()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch");
            m_forceInput = false;
            m_inputPressCounter = 0;
            // The value is not bounded here. UpdateDeadZoneText shows anything at or below zero as
            // "0%".
            m_player.inputMap.radialDeadZone -= 0.01f;
            UpdateDeadZoneText();
        }

        private void RightPressed()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch");
            m_forceInput = false;
            m_inputPressCounter = 0;
            m_player.inputMap.radialDeadZone += 0.01f;
            UpdateDeadZoneText();
        }

        public override void Update(float elapsedSeconds)
        {
            // Example: after holding for 0.5 s the counter resets and repeat mode starts. Then
            // every 0.05 s m_forceInput is set, which gives about 20 steps per second while the
            // direction stays held.
            if (m_inputHeld)
            {
                if (!m_changeValueOnPress)
                {
                    m_inputPressCounter += elapsedSeconds;

                    if (m_inputPressCounter >= 0.5f)
                    {
                        m_inputPressCounter = 0;
                        m_changeValueOnPress = true;
                    }
                }
                else
                {
                    m_inputPressCounter += elapsedSeconds;
                    if (m_inputPressCounter >= 0.05f)
                    {
                        m_inputPressCounter = 0;
                        m_forceInput = true;
                    }
                }
            }
            base.Update(elapsedSeconds);
        }

        public override void OnExit()
        {
            // Writes the player's control settings, dead zone included, when leaving this
            // suboption.
            SaveManager.SaveControls(m_player);
            base.OnExit();
        }

        public override void Reset()
        {
        }
    }
}
