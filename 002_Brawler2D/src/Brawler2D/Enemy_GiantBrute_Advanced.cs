/*
 * A tougher GiantBrute variant that keeps all of the basic brute's behaviour. It changes only its
 * name, type id and sprite, and retunes the smash and jump-attack numbers after the base data is
 * set.
 */
using Microsoft.Xna.Framework;
using JalmeVik;
using InputSystem2;

namespace Brawler2D
{
    public class Enemy_GiantBrute_Advanced : Enemy_GiantBrute_Basic
    {
        public Enemy_GiantBrute_Advanced(GameController game) : base(game)
        {
            Name = "GiantBrute_Advanced";
            m_objType = (int)EnemyType.Enemy_GiantBrute_Advanced;
            ChangeSprite("Enemy_GiantBrute_Advanced");
        }

        protected override void InitializeData()
        {
            // Base runs first so that the assignments below replace its values instead of being
            // replaced by them.
            base.InitializeData();

            m_smashWaveDelay = 0.05f;
            m_smashTotalAmount = 35;
            m_smashShockwaveSize = 0.5f;
            m_smashShockwaveScale = 0.07f;
            m_smashExitDelay = 0.5f;
            m_smashIdleDelay = 0.5f;
            m_smashAttackCD = 2;
            m_attackRangeX = new Vector2(75, 150);
            m_attackRangeY = new Vector2(-18, 18);
            m_jumpAttackExitDelay = 0.5f;
            m_jumpAttackIdleDelay = 0f;
            m_jumpAttackAmount = 2;
            m_jumpAttackShockwaveSize = 1.5f;
            m_jumpAttackMultiJumpDelay = 0.15f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }
    }
}
