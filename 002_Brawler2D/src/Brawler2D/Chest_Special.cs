using JalmeVik;
using Tweener;

namespace Brawler2D
{
    public class Chest_Special : Chest_Basic
    {
        //This object is the Special Chest
        public Chest_Special(GameController game)
            : base(game)
        {
            Name = "Chest_Special"; m_objType = 123;
            ChangeSprite("Chest_Special_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData(); //NOTE: ALWAYS call the base's last code.
            shadowWidth = 75f;
            collisionEllipseWidth = 75f;
            shadowYOffset = 7f;
            shadowXOffset = -1;

            AnimationSpeed = 0.05f;

            StopAnimation();
        }
    }
}
