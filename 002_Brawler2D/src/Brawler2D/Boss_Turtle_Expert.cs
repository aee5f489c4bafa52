namespace Brawler2D
{
    /// <summary>
    /// The upgrading Coeus of Boss_Turtle_Advanced, with the Turtle_Expert data of EnemyEV.
    /// </summary>
    public class Boss_Turtle_Expert : Boss_Turtle_Advanced
    {
        public Boss_Turtle_Expert(GameController game)
            : base(game)
        {
            Name = "Turtle_Expert";
            m_objType = (int)EnemyType.Boss_Turtle_Expert;
        }
    }
}
