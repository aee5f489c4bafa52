/*
 * A spinner enemy variant that reshapes the basic spinner's collision footprint and attack
 * timings. On spawn it adds a rainbow shield sized by the number of active players, then a random
 * commander effect. The data overrides run after the base initialization, so they take precedence.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Enemy_Spinner_Expert : Enemy_Spinner_Basic
    {
        public Enemy_Spinner_Expert(GameController game)
            : base(game)
        {
            Name = "Spinner_Expert";
            m_objType = 45;
            ChangeSprite("Enemy_Spinner_Expert");
        }


        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 50;
            // Collision width copies the shadow width, so it has to follow the shadow assignment
            // to pick up the value 50.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 40;
            m_attackStartDelay =
                new Vector2(0.1f, 0.5f);
            m_attackTellDelay = 0.5f;
            m_spinAttackAnimSpeed = 30;
            m_spinDuration = 2.75f;
            m_spinMoveSpeed = 275;
            m_spinAttackEndDelay = 0.25f;
            m_spinTurnSpeed = 62;
            m_bouncesOffWalls = false;
        }
        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            int playerCount = Game.PlayerManager.numActivePlayers;
            // The shield table is indexed by player count minus one, so one player reads entry 0
            // and four players read entry 3. With no active players the shield is skipped, which
            // also avoids an index of -1.
            if (playerCount > 0)
                ApplyShield(ShieldRotationType.Rainbow, 
                    EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[playerCount - 1], true);

            ApplyRandomCommanderEffect();

        }
    }
}
