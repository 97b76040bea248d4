// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSetupEventQueue, which is not available here (see README).
using System.Runtime.InteropServices;
using NMCoFoundationLib;

namespace NMPlaybackComponentLib
{
    [Guid("924A91D8-F7B0-4756-BD23-4DC7CD06BD3B")]
    public interface INMPCSetupEventQueue
    {
        void SetupEventQueue(INMCFEventQueue eventQueue, object context);
    }
}
