// Stand-in for the NMPlaybackComponentLib COM interop type tagRECTF, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    public struct tagRECTF
    {
        public float left;
        public float top;
        public float right;
        public float bottom;
    }
}
