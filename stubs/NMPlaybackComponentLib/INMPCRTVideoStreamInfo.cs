// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTVideoStreamInfo, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("A7A012BE-DDC6-4C3D-9AE4-223FD1C3BD8C")]
    public interface INMPCRTVideoStreamInfo
    {
        NMPC_VIDEOSTREAMINFO_STREAMTYPE GetStreamType();
        tagSIZE GetNativeResolution();
        double GetStreamFrameRate();
        double GetPlaybackFrameRate();
    }
}
