// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTPlaybackSpeed, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("110C6E43-1AAE-4ADB-B141-FEBE34EC8B8E")]
    public interface INMPCRTPlaybackSpeed
    {
        bool CanSetPlaybackSpeed(double speed);
        void SetPlaybackSpeed(double speed);
        double GetCurrentPlaybackSpeed();
        bool CanChangeForwardsSpeed();
        bool CanChangeBackwardsSpeed();
    }
}
