// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTVideoWindow2, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("EEB8C409-91F4-4AA3-BB37-30DEDCB8F8D8")]
    public interface INMPCRTVideoWindow2
    {
        void GetVideoResolution(out int width, out int height);
    }
}
