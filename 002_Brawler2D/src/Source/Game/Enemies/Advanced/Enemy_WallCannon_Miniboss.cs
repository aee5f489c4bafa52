using JalmeVik.Core;
using JalmeVik.Managers;
using Tweener;
using Tweener.Ease;
using JalmeVik;
using Direct3D = Microsoft.Xna.Framework.Graphics;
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
            m_objType = (int)ObjTypes.ENEMY_WALL_CANNON_MINIBOSS;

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
