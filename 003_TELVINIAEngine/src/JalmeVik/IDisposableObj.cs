namespace JalmeVik
{
    /// <summary>
    /// An object that frees what it holds once: Dispose does its work only while IsDisposed is false, then sets it.
    /// </summary>
    public interface IDisposableObj
    {
        bool IsDisposed { get; }
        void Dispose();
    }
}
