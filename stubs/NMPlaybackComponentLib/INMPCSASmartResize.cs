// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSASmartResize, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("B2792446-E306-4955-A795-C79F54B3B059")]
    public interface INMPCSASmartResize
    {
        bool EnableSmartResizePlugin { get; set; }
        bool UseNonLinearStretching { get; set; }
        bool SmartResizeSplitScreen { get; set; }
        double EnhancedResizeSharpness { get; set; }
    }
}
