using JalmeVik;
using Tweener;

namespace Brawler2D
{
    public class Chest_Advanced : Chest_Basic
    {
        //This object is the Advanced Chest
        public Chest_Advanced(GameController game)
            : base(game)
        {
            Name = "Chest_Advanced"; m_objType = 120;
            ChangeSprite("Chest_Advanced_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData(); //NOTE: ALWAYS call the base's last code.
            shadowWidth = 85;
            collisionEllipseWidth = 85;
            shadowYOffset = 8;

            AnimationSpeed = 0.05f;

            StopAnimation();
        }
    }
}
