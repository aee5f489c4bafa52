// Stand-in for Steamworks.NET's UserStatsReceived_t: posted when the stats that RequestCurrentStats asked for arrive.
namespace Steamworks
{
    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }
}
