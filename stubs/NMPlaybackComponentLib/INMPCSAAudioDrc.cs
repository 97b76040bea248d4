// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSAAudioDrc, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("3B71F72E-484C-4CA1-8956-1CD187B96DF9")]
    public interface INMPCSAAudioDrc
    {
        string Mode { get; set; }
        int ScaleLow { get; set; }
        int ScaleHigh { get; set; }
    }
}
