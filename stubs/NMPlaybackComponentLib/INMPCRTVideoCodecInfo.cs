// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTVideoCodecInfo, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("0FDD43C4-817B-4303-B100-262A2DC76E5D")]
    public interface INMPCRTVideoCodecInfo
    {
        INMPCRTVideoStreamInfo GetVideoStreamInfo();
    }
}
