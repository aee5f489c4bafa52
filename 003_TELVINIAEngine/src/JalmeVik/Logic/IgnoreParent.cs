namespace JalmeVik
{
    /// <summary>
    /// NetScope kind: a LogicSet executed in it by a running set's action is not that set's child (it neither runs by
    /// the parent's leave on other peers nor stops when the parent stops).
    /// </summary>
    public class IgnoreParent
    {
    }
}
