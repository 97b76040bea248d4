// Stand-in for the NMPlaybackComponentLib COM interop type tagRECT, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
