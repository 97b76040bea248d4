// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTSeeking, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("B18B9B98-9FC2-46F6-81E7-C3C689AD83BD")]
    public interface INMPCRTSeeking
    {
        long GetDuration();
        long GetCurrentPosition();
        bool CanSeek();
        void GetSeekRange(out long min, out long max);
        void Seek(long position);
    }
}
