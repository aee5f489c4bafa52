/*
 * An expert GiantBrute with a wider shadow and collision ellipse and stronger smash and jump
 * shockwaves. On spawn it adds a rainbow shield sized by the number of active players, then a
 * random commander effect.
 */
namespace Brawler2D
{
    public class Enemy_GiantBrute_Expert : Enemy_GiantBrute_Basic
    {
        public Enemy_GiantBrute_Expert(GameController game) : base(game)
        {
            Name = "GiantBrute_Expert";
            m_objType = (int)EnemyType.Enemy_GiantBrute_Expert;
            ChangeSprite("Enemy_GiantBrute_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 140;
            // Copies the shadow width, so the collision ellipse is also 140 wide, which only works
            // because shadowWidth is assigned first.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 68;

            m_smashWaveDelay = 0.05f;
            m_smashTotalAmount = 35;
            m_smashShockwaveSize = 1f;
            m_smashShockwaveScale = 0.075f;
            m_smashIdleDelay = 1.25f;
            m_jumpAttackExitDelay = 0.5f;
            m_jumpAttackShockwaveSize = 2;
            m_jumpAttackMultiJumpDelay = 0.15f;
            m_jumpAttackAmount = 3;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            int playerNum = Game.PlayerManager.numActivePlayers;
            // The shield table is read at player count minus one, so two players read entry 1.
            // With no players the shield is skipped to avoid index -1, but the commander effect is
            // still applied.
            if(playerNum > 0)
            {
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[playerNum - 1], true);
            }

            ApplyRandomCommanderEffect();
        }
    }
}
