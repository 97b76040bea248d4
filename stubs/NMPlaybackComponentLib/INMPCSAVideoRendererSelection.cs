// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSAVideoRendererSelection, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("4247C5FF-B397-4B7E-AA8B-2A1698011198")]
    public interface INMPCSAVideoRendererSelection
    {
        bool UseWindowlessMode { get; set; }
        bool AllowOverlayRendering { get; set; }
    }
}
