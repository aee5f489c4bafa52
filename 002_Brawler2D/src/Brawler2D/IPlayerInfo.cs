namespace Brawler2D
{
    /// <summary>
    /// A player as the network side of the PlayerManager hands it out (a PlayerObj; see ActivateNetworkPlayer).
    /// </summary>
    public interface IPlayerInfo
    {
    }
}
