// Stand-in for Steamworks.NET's UserAchievementStored_t: posted by StoreStats for each achievement it unlocked
// (no progress: an unlock carries a maximum progress of 0).
namespace Steamworks
{
    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }
}
