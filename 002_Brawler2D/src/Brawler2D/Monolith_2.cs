/*
 * A monolith variant that swaps in the Stone2 sprite and its own object type, and sets its shadow
 * X offset to 5.
 */
namespace Brawler2D
{
    public class Monolith_2 : Monolith_1
    {
        public Monolith_2(GameController game)
            : base(game)
        {
            m_objType = 161;
            ChangeSprite("Stone2_Outline_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            shadowYOffset = 0;
            shadowXOffset = 5;
        }
    }
}
