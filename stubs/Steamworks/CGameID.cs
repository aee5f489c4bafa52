// Stand-in for Steamworks.NET's CGameID: the game id of a Steam app (for an app, its app id).
namespace Steamworks
{
    public struct CGameID
    {
        public ulong m_GameID;

        public CGameID(AppId_t appId)
        {
            m_GameID = appId.m_AppId;
        }
    }
}
