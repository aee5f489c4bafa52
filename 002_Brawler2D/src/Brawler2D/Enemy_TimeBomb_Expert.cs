/*
 * Turns the basic time bomb into its expert form: it swaps name, type id and sprite, retunes
 * explosion timing and hit speed, makes it move as soon as it spawns, and gives it a shield on
 * spawn.
 */
using InputSystem2;
using Tweener;
using Tweener.Ease;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Brawler2D
{
    public class Enemy_TimeBomb_Expert : Enemy_TimeBomb_Basic
    {
        public Enemy_TimeBomb_Expert(GameController game)
            : base(game)
        {
            Name = "TimeBomb_Expert";
            m_objType = (int)EnemyType.Enemy_TimeBomb_Expert;

            ChangeSprite("Enemy_TimeBomb_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            m_repeatExplodeDuration = 15;
            m_hitSpeed = 135;

            m_explosionDuration = 15;

            m_moveOnSpawn = true;

        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }
        public override void OnSpawn()
        {
            base.OnSpawn();
            int numPlayers = Game.PlayerManager.numActivePlayers;
            if (numPlayers > 0)
            {
                // The table is indexed by player count minus one, so two active players read entry
                // 1; with no active players the shield is skipped.
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numPlayers - 1], true);
            }
        }
    }
}
