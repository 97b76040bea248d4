// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTAudioCodecInfo, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("97502EDA-3F6E-43BA-90D1-F3C6591BD1EF")]
    public interface INMPCRTAudioCodecInfo
    {
        INMPCRTAudioStreamInfo GetSourceAudioStreamInfo();
        INMPCRTAudioStreamInfo GetOutputAudioStreamInfo();
    }
}
