// Stand-in for FMOD Studio's INITFLAGS (fmod_studio.cs): LIVEUPDATE opens the profiler connection in real FMOD.
using System;

namespace FMOD.Studio
{
    [Flags]
    public enum INITFLAGS
    {
        NORMAL = 0x00000000,
        LIVEUPDATE = 0x00000001,
    }
}
