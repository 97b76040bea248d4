// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTMenuSelection, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("593B3B16-9F73-4CB4-B0FF-671194B67EB5")]
    public interface INMPCRTMenuSelection
    {
        bool IsInMenu();
    }
}
