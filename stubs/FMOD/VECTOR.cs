// Stand-in for FMOD's VECTOR (fmod.cs): a position or direction in FMOD's 3D space (y up, z into the screen).
namespace FMOD
{
    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;
    }
}
