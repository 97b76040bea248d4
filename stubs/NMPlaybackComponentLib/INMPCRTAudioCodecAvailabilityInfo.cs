// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTAudioCodecAvailabilityInfo, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("AF68A932-0E01-4221-A010-AD1895FB2726")]
    public interface INMPCRTAudioCodecAvailabilityInfo
    {
        void GetLastCheckedAudioStreamType(out NMPC_AUDIOSTREAMINFO_STREAMTYPE streamType, out bool available);
    }
}
