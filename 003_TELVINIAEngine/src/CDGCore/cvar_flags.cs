using System;

namespace CDGCore
{
    [Flags]
    public enum cvar_flags
    {
        CVAR_SYSTEM = 0x01,     // an engine variable
        CVAR_GAME = 0x02,       // a game variable
        CVAR_CHEAT = 0x04,      // a debugging cheat
        CVAR_FLOAT = 0x08,      // holds a float
        CVAR_READONLY = 0x10,   // the console cannot change it
    }
}
