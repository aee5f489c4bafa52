namespace JalmeVik
{
    /// <summary>
    /// NetScope kind: LogicSets executed in it run on this peer whatever its network authority, and send nothing to
    /// the other peers (their MNetUpdateMaster actions still wait for the authority).
    /// </summary>
    public class Forced
    {
    }
}
