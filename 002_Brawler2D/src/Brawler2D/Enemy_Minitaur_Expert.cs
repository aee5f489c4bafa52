/*
 * The expert Minitaur widens its shadow and collision ellipse and retunes its firing values over
 * the base data. On spawn it gets a rainbow shield sized by the number of active players, then a
 * random commander effect.
 */
namespace Brawler2D
{
    using JalmeVik;

    public class Enemy_Minitaur_Expert : Enemy_Minitaur_Basic
    {
        public Enemy_Minitaur_Expert(GameController game)
            : base(game)
        {
            Name = "Minitaur_Expert";

            m_objType = 21;

            this.ChangeSprite("Enemy_Minitaur_Expert");
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = 115;
            // Copies the width set just above, so the shadow and the collision ellipse are both
            // 115.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 40;
            shadowXOffset = -5;

            ENRAGE_HP_TRIGGER = 0.5f;
            shieldType = ShieldRotationType.Rainbow;
            m_summonShieldHP = 0.25f;
            m_firingAngleRandomCap = 40;
            m_fireAmount = 26;
            m_fireAngle = 30;
            m_bulletDelay = 0.035f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            var count = Game.PlayerManager.numActivePlayers;
            if (count > 0)
            {
                // The table is read at count minus one, so two players read element 1; with zero
                // players the shield is skipped, but the commander effect below still applies.
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[count - 1], true);
            }

            ApplyRandomCommanderEffect();
        }
    }
}
