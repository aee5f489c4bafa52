// Stand-in for Steamworks.NET's EResult: the results that the stats callbacks carry.
namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8,
    }
}
