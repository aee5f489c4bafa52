/*
 * A shield knight variant with a wider shadow and collider, a shorter dash tell, and haste,
 * invulnerability and enrage all enabled. On spawn it adds a rainbow shield sized by the number of
 * active players and a random commander effect.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;
using FMOD;

namespace Brawler2D
{
    public class Enemy_ShieldKnight_Expert : Enemy_ShieldKnight_Basic
    {
        public Enemy_ShieldKnight_Expert(GameController game) : base(game)
        {
            Name = "ShieldKnight_Expert";
            m_objType = (int)EnemyType.Enemy_ShieldKnight_Expert;
            ChangeSprite("Enemy_ShieldKnight_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            // The collision ellipse copies the shadow width, so both are 84.
            shadowWidth = 84;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 34;

            m_dashTellDelay = 2.5f;

            m_displayTimer = false;
            m_applyHaste = true;
            m_applyInvuln = true;
            m_applyEnrage = true;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            // The shield table is indexed by player count minus one, so two active players read
            // index 1. With zero players no shield is applied, but the commander effect still is.
            int playersAlive = Game.PlayerManager.numActivePlayers;

            if(playersAlive > 0)
            {
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[playersAlive - 1], true);
            }

            ApplyRandomCommanderEffect();
        }
    }
}
