// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTAudioStreamInfo, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("A76954A1-91E2-47D2-BD39-0FB62DFED694")]
    public interface INMPCRTAudioStreamInfo
    {
        NMPC_AUDIOSTREAMINFO_STREAMTYPE GetStreamType();
        int GetBitRate();
        int GetChannelMask();
    }
}
