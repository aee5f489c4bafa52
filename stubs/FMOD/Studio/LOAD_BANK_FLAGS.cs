// Stand-in for FMOD Studio's LOAD_BANK_FLAGS (fmod_studio.cs). The stand-in reads nothing from a bank, so a
// NONBLOCKING load is complete at once, as FMOD allows.
using System;

namespace FMOD.Studio
{
    [Flags]
    public enum LOAD_BANK_FLAGS
    {
        NORMAL = 0x00000000,
        NONBLOCKING = 0x00000001,
    }
}
