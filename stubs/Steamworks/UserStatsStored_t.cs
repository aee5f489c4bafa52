// Stand-in for Steamworks.NET's UserStatsStored_t: posted when StoreStats has stored the stats.
namespace Steamworks
{
    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }
}
