/*
 * Runs a timed arena where the boss health bar follows a dummy hoplite enemy instead of the
 * level's enemies. The dummy is created in LoadContent and set to full health in Initialize. Once
 * ChangeHPBar is called, Update drains the dummy's health in step with a 46-second countdown, so
 * the bar empties as time runs out. StartCameraZoomEffect cancels any running time slow-down
 * tweens and sniper slow-time sound, plays a final-kill sound, then applies the requested time
 * scale.
 */
#region Using Statements

using System.Collections;
using System.Collections.Generic;

using JalmeVik;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion // Using Statements

namespace Brawler2D
{
    class Level_W01_Special_01 : ArenaScreen
    {
        /// <summary>
        /// Seconds the countdown takes to empty the bar from full.
        /// </summary>
        private const float ARENA_DURATION = 46;

        private Enemy_Hoplite_Basic m_dummyObj;
        private float m_countDownCounter = 0;

        public Level_W01_Special_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.None;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dummyObj = new Enemy_Hoplite_Basic(Game);

            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            m_dummyObj.Initialize();

            m_dummyObj.CurrentHealth = m_dummyObj.MaxHealth;

            m_bossHPBar.disableOpacityChange = true;
            m_bossHPBar.disableWhiteFillAnim = true;

            base.Initialize();
        }

        public void ChangeHPBar()
        {
            // Calling this again restarts the countdown and refills the bar.
            m_countDownCounter = ARENA_DURATION;

            // The bar then tracks only the dummy, replacing any enemies it listed before.
            m_bossHPBarEnemyList.Clear();
            m_bossHPBarEnemyList.Add(m_dummyObj);
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_countDownCounter > 0)
            {
                m_countDownCounter -= elapsedSeconds;
                // Health is proportional to the time left: with 23 of 46 seconds remaining it is
                // half of MaxHealth. On the last frame the counter can drop just below zero, and
                // the health is set from that value before updates stop.
                m_dummyObj.CurrentHealth = m_dummyObj.MaxHealth * (m_countDownCounter / ARENA_DURATION);
            }

            base.Update(elapsedSeconds);
        }

        public void StartCameraZoomEffect(float timeScale, float duration, CameraTargetType targetType)
        {
            // Resets time scale, pitch and HSV opacity to normal first, so the new zoom starts
            // from a clean state.
            Tweener.Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale", false);
            Tweener.Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch", false);
            GameController.timeScaleMod = 1;
            GameController.soundManager.globalPitch = 1;
            hsvOpacity = 1;
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];

                PlayerClassObj_Sniper sniper = player.currentPlayerClass as PlayerClassObj_Sniper;
                if (sniper != null)
                {
                    sniper.StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                }
            }

            if (targetType == CameraTargetType.LastKilledEnemy)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death_enemy");
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death");
            }

            GameController.timeScaleMod = timeScale;
            // For example, a 2-second zoom at time scale 0.25 sets the counter to 0.5.
            m_cameraZoomCounter = duration * timeScale; // This needs to be modified to account for the slow down rate.
        }

        public override void Dispose()
        {
            // m_dummyObj is null after the first call, so this guard prevents disposing it twice.
            if (!IsDisposed)
            {
                m_dummyObj.Dispose();
                m_dummyObj = null;

                base.Dispose();
            }
        }
    }
}
