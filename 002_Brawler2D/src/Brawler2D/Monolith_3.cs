/*
 * A monolith variant that swaps in the Stone3 sprite and its own object type, and sets its shadow
 * X offset to 5.
 */
namespace Brawler2D
{
    public class Monolith_3 : Monolith_1
    {
        public Monolith_3(GameController game)
            : base(game)
        {
            m_objType = 162;
            ChangeSprite("Stone3_Outline_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            shadowYOffset = 0;
            shadowXOffset = 5;
        }
    }
}
