/*
 * Runs a Stygian arena whose boss HP bar shows a hidden dummy Hoplite, whose health drains as a
 * timer rather than from damage. The dummy is built in LoadContent and set to full health in
 * Initialize. It only appears once ChangeHPBar puts it in the bar list and starts the 50-second
 * count, and Update then rescales its health each frame. StartCameraZoomEffect clears any running
 * time slowdown before it applies its own time scale and zoom.
 */
using JalmeVik;
using FMOD.Studio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    internal class Level_W04_Special_01 : StygianArenaScreen
    {
        private Enemy_Hoplite_Basic m_dummyObj;
        /// <summary>
        /// Seconds left in the count; Update stops draining once this reaches zero or below.
        /// </summary>
        private float m_countDownCounter;

        private const float ARENA_DURATION = 50f;

        public Level_W04_Special_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Flex_Subboss;
            m_templateLevel = "";
        }

        public override IEnumerable<object> LoadContent()
        {
            // Built before the base content loads so that Initialize can set it up.
            m_dummyObj = new Enemy_Hoplite_Basic(Game);

            foreach (var obj in base.LoadContent())
                yield return null;
        }

        public override void Initialize()
        {
            m_dummyObj.Initialize();
            m_dummyObj.CurrentHealth = m_dummyObj.MaxHealth;
            // The bar's opacity change and white fill animation are turned off, so it follows the
            // dummy's health directly.
            m_bossHPBar.disableOpacityChange = true;
            m_bossHPBar.disableWhiteFillAnim = true;
            base.Initialize();
        }

        public void ChangeHPBar()
        {
            m_countDownCounter = ARENA_DURATION;
            m_bossHPBarEnemyList.Clear();
            m_bossHPBarEnemyList.Add(m_dummyObj);
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_countDownCounter > 0)
            {
                m_countDownCounter -= elapsedSeconds;
                // Health falls linearly with time: 25 seconds left gives MaxHealth * 25 / 50, half
                // the bar.
                m_dummyObj.CurrentHealth = m_dummyObj.MaxHealth * (m_countDownCounter / ARENA_DURATION);
            }

            base.Update(elapsedSeconds);
        }

        public void StartCameraZoomEffect(float timeScale, float duration, CameraTargetType targetType)
        {
            // Stops the slowdown tweens and resets time scale and pitch, so this effect starts
            // from normal speed.
            Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale", false);
            Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch", false);
            GameController.timeScaleMod = 1;
            GameController.soundManager.globalPitch = 1;

            hsvOpacity = 1;
            var playerManager = Game.PlayerManager;
            for (int i = 0; i < playerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                // Any active Sniper class has its slow-time snapshot stopped, with fade-out
                // allowed.
                var sniper = player.currentPlayerClass as PlayerClassObj_Sniper;
                if (sniper != null)
                    sniper.StopSlowTimeSnapshot(STOP_MODE.ALLOWFADEOUT);
            }

            if (targetType == CameraTargetType.LastKilledEnemy)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death_enemy");
            else
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death");

            GameController.timeScaleMod = timeScale;
            // The zoom counter is scaled by timeScale: a duration of 2 at timeScale 0.5 gives 1.
            m_cameraZoomCounter = duration * timeScale;
        }

        public override void Dispose()
        {
            // This guard keeps a second Dispose from using the dummy after it has been set to
            // null.
            if (!IsDisposed)
            {
                m_dummyObj.Dispose();
                m_dummyObj = null;
                base.Dispose();
            }
        }
    }
}
