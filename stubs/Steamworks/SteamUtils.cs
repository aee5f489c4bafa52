// Stand-in for Steamworks.NET's SteamUtils. Without the Steam client no app is running under Steam, so the app id is
// the invalid id 0, which the callbacks' game ids then carry as well.
namespace Steamworks
{
    public static class SteamUtils
    {
        public static AppId_t GetAppID()
        {
            return new AppId_t(0);
        }
    }
}
