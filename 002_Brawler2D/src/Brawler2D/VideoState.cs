namespace Brawler2D
{
    public enum VideoState
    {
        Stopped,
        Playing
    }
}
