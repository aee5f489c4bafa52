namespace JalmeVik
{
    /// <summary>
    /// How a LogicSet goes on after starting an action: Serial waits for it to complete, Parallel starts the next one
    /// in the same frame.
    /// </summary>
    public enum SequenceType
    {
        Serial,
        Parallel
    }
}
