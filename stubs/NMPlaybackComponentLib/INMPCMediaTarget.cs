// Stand-in for the NMPlaybackComponentLib COM interop type INMPCMediaTarget, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("390F595C-FD59-4873-88FB-53718D6420D3")]
    public interface INMPCMediaTarget
    {
    }
}
