/*
 * A monolith variant that swaps in the Stone4 sprite and its own object type, and sets its shadow
 * X offset to 5.
 */
namespace Brawler2D
{
    public class Monolith_4 : Monolith_1
    {
        public Monolith_4(GameController game)
            : base(game)
        {
            m_objType = 163;
            ChangeSprite("Stone4_Outline_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            shadowYOffset = 0;
            shadowXOffset = 5;
        }
    }
}
