namespace Brawler2D
{
    /// <summary>
    /// A player that the PlayerManager can act on, as a PlayerObj (see DeactivatePlayer).
    /// </summary>
    public interface IPlayerAction
    {
    }
}
