// Stand-in for FMOD Studio's PLAYBACK_STATE (fmod_studio.cs).
namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        SUSTAINING,
        STOPPED,
        STARTING,
        STOPPING,
    }
}
