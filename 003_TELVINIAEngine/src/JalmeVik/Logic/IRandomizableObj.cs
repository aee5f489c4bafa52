using cs.Blit;

namespace JalmeVik
{
    /// <summary>
    /// An object that draws its random numbers from a generator it is given.
    /// </summary>
    public interface IRandomizableObj
    {
        RNG RNG { get; set; }
    }
}
