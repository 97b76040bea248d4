// Stand-in for the NMPlaybackComponentLib COM interop type NMPCMediaSourceFactory, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("915AFCD4-A41B-42BD-BE3E-1CECE262D7C6")]
    public interface NMPCMediaSourceFactory
    {
        INMPCMediaSource CreateGenericMediaSource();
    }
}
