// Stand-in for FMOD Studio's STOP_MODE (fmod_studio.cs).
namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE,
    }
}
