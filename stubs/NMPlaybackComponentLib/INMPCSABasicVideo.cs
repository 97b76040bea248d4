// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSABasicVideo, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("EF058F72-151F-467C-9615-18B8057913AB")]
    public interface INMPCSABasicVideo
    {
        bool UseHardwareAcceleration { get; set; }
    }
}
