// Stand-in for FMOD's ATTRIBUTES_3D (fmod.cs): where an event instance sounds from and how it is oriented.
namespace FMOD
{
    public struct ATTRIBUTES_3D
    {
        public VECTOR position;
        public VECTOR velocity;
        public VECTOR forward;
        public VECTOR up;
    }
}
