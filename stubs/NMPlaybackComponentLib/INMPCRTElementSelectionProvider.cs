// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTElementSelectionProvider, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("ACBF2659-D823-4BD6-9356-4E5A6C069E64")]
    public interface INMPCRTElementSelectionProvider
    {
        INMPCRTElementSelection GetElementSelection(string elementType);
    }
}
