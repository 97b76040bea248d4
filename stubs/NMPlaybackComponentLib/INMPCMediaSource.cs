// Stand-in for the NMPlaybackComponentLib COM interop type INMPCMediaSource, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("65EA5532-98E7-449A-985A-6B992D89DA35")]
    public interface INMPCMediaSource
    {
    }
}
