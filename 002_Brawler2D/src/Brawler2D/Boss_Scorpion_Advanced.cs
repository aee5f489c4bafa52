/*
 * Scorpion boss variant that keeps the base behaviour but replaces its health-modifier and
 * gold-drop arrays and its reaction to health-mod index 0.
 */
using SpriteSystem2;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class Boss_Scorpion_Advanced : Boss_Scorpion
    {
        public Boss_Scorpion_Advanced(GameController game) : base(game)
        {
            Name = "Scorpion_Advanced";
            m_objType = (int)EnemyType.Boss_Scorpion_Advanced;
        }

        protected override void InitializeData()
        {
            // Base setup must run first so these one-entry arrays overwrite its values.
            base.InitializeData();
            //Mod for upgraded boss.
            m_healthLBMod = new float[] { 0.5f};
            m_goldDropHealthValues = new float[] { .5f};
        }

        protected override void SetLogic(int healthModIndex)
        {
            switch(healthModIndex)
            {
                case 0:
                    // The invincibility shield is applied before the mode-switch block executes;
                    // any other index does nothing.
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    ExecuteLB(m_switchMode1LB, 100);
                    break;
            }
        }
    }
}
