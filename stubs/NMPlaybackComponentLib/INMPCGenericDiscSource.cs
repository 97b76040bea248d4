// Stand-in for the NMPlaybackComponentLib COM interop type INMPCGenericDiscSource, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("1F45CCB0-B12C-46B8-B902-84E8145B5F2C")]
    public interface INMPCGenericDiscSource
    {
        void SetDiscType(NMPC_DISC_TYPE discType);
        void SetDiscUri(string uri);
    }
}
