// Stand-in for Steamworks.NET's DllCheck: its test checks the versions of the Steam binaries beside the game; this
// stand-in ships no binaries, so none can be of the wrong version.
namespace Steamworks
{
    public static class DllCheck
    {
        public static bool Test()
        {
            return true;
        }
    }
}
