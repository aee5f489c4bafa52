/*
 * Runs an arena whose boss HP bar shows a hidden dummy Hoplite rather than a real enemy. After
 * ChangeHPBar puts the dummy in the bar list, Update sets its health each frame. That value is the
 * summed health of every Enemy_BlackMask_Miniboss present, plus a share of MaxHealth for their
 * combined remaining invincibility time.
 */
using System.Collections.Generic;

namespace Brawler2D
{
    internal class Level_W05_04 : ArenaScreen
    {
        private Enemy_Hoplite_Basic m_dummyObj;
        /// <summary>
        /// Set by ChangeHPBar, and nothing here clears it, so the tracking lasts for the rest of
        /// the stage.
        /// </summary>
        private bool m_startCountdown;

        private const float ARENA_DURATION = 64;

        public Level_W05_04(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World5_Main;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dummyObj = new Enemy_Hoplite_Basic(Game);

            foreach (var obj in base.LoadContent())
                yield return null;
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
            m_startCountdown = true;
            m_bossHPBarEnemyList.Clear();
            m_bossHPBarEnemyList.Add(m_dummyObj);
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_startCountdown)
            {
                float hp = 0;
                float duration = 0;
                for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
                {
                    EnemyObj enemy = currentAndGlobalEnemyArray[i];
                    if (enemy is Enemy_BlackMask_Miniboss)
                    {
                        var boss = enemy as Enemy_BlackMask_Miniboss;
                        hp += boss.CurrentHealth;
                        // While a boss dodges, its invincibility time is read from
                        // storedStatusEffects instead of its live status duration.
                        if (boss.State == CharacterState.Dodging && boss.storedStatusEffects != null)
                            duration += boss.storedStatusEffects[(int)StatusEffect.Invincible];
                        else
                            duration += boss.statusEffectDuration(StatusEffect.Invincible);
                    }
                }

                // Example: bosses at 30 and 20 health with 16 seconds of invincibility give 50 +
                // MaxHealth * 16 / 64.
                if (duration > 0)
                    m_dummyObj.CurrentHealth = hp + (m_dummyObj.MaxHealth * (duration / ARENA_DURATION));
                else
                    m_dummyObj.CurrentHealth = hp;
            }

            base.Update(elapsedSeconds);
        }
    }
}
