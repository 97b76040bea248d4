// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTElementInfo, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("08BBA4A1-98C4-4FD9-882F-F5DB8CE25576")]
    public interface INMPCRTElementInfo
    {
        object GetValue(NMPC_ELEMENTINFO_VALUE_TYPE valueType);
    }
}
