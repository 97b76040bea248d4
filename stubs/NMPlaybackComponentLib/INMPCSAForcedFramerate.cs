// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSAForcedFramerate, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("E00AC0CB-843E-48A6-9519-8A6BEDEE7AEA")]
    public interface INMPCSAForcedFramerate
    {
        string FramerateConversionMethod { get; set; }
        bool MatchFramerateToRefreshrate { get; set; }
    }
}
