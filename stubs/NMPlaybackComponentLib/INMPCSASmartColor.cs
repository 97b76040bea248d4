// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSASmartColor, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("9090BEB9-56E3-4F4C-9B40-B388E9F609E9")]
    public interface INMPCSASmartColor
    {
        bool EnableSmartColorPlugin { get; set; }
        bool UseAutoEnhancement { get; set; }
    }
}
