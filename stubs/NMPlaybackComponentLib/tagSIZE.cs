// Stand-in for the NMPlaybackComponentLib COM interop type tagSIZE, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    public struct tagSIZE
    {
        public int cx;
        public int cy;
    }
}
