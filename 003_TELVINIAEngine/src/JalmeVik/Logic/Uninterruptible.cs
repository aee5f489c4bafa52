namespace JalmeVik
{
    /// <summary>
    /// NetScope kind: a LogicSet executed in it is uninterruptible until it completes or stops.
    /// </summary>
    public class Uninterruptible
    {
    }
}
