namespace JalmeVik
{
    /// <summary>
    /// Marks a LogicAction whose completion the network authority of its LogicSet decides: on the other peers the set
    /// waits at it until the authority's "next" message arrives.
    /// </summary>
    public interface MNetUpdateMaster
    {
    }
}
