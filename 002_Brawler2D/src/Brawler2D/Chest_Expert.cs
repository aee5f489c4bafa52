using JalmeVik;
using Tweener;

namespace Brawler2D
{
    public class Chest_Expert : Chest_Basic
    {
        //This object is the Expert Chest
        public Chest_Expert(GameController game)
            : base(game)
        {
            Name = "Chest_Expert"; m_objType = 121;
            ChangeSprite("Chest_Expert_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData(); //NOTE: ALWAYS call the base's last code.
            shadowWidth = 100;
            collisionEllipseWidth = 100;
            shadowYOffset = 15;
            shadowXOffset = 3;

            AnimationSpeed = 0.05f;

            StopAnimation();
        }
    }
}
