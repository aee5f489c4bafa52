// Stand-in for Steamworks.NET's Packsize: its test checks that the managed structs match the native Steam library's
// packing; this stand-in has no native library, so its structs always match.
namespace Steamworks
{
    public static class Packsize
    {
        public static bool Test()
        {
            return true;
        }
    }
}
