namespace JalmeVik
{
    /// <summary>
    /// The owner's current LogicBlock, held by reference so that a LogicSet executed from the network can make its
    /// own block the owner's current one (see LogicSet.NetworkedScope).
    /// </summary>
    public class BoxedLB
    {
        public LogicBlock logicBlock;
    }
}
