// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSADeinterlacing, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("DCE06827-C6EE-4FAB-8C59-0C186887696E")]
    public interface INMPCSADeinterlacing
    {
        string DeinterlacingMode { get; set; }
    }
}
