// Stand-in for FMOD's RESULT (fmod.cs): the result codes that the FMOD Studio stand-in returns.
namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_FILE_NOTFOUND,
        ERR_EVENT_NOTFOUND,
        ERR_INVALID_HANDLE,
        ERR_STUDIO_UNINITIALIZED,
    }
}
