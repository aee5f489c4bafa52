/*
 * Reuses the advanced wall cannon unchanged apart from name, enemy type id and sprite; its
 * InitializeData and InitializeLogic overrides only call the base, so it fires straight at its
 * configured angle.
 */
using Tweener;
using Tweener.Ease;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Brawler2D
{
    public class Enemy_WallCannon_Miniboss : Enemy_WallCannon_Advanced
    {
        public Enemy_WallCannon_Miniboss(GameController game)
            : base(game)
        {
            Name = "WallCannon_Miniboss";
            m_objType = (int)EnemyType.Enemy_WallCannon_Miniboss;

            ChangeSprite("Enemy_WallCannon_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }
    }
}
