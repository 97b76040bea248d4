// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTPlayback, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("68950606-3BE6-4DD2-9279-1969F545F83C")]
    public interface INMPCRTPlayback
    {
        bool IsPlaying();
        bool IsPaused();
        bool IsStopped();
        bool CanPlay();
        bool CanPause();
        bool CanStop();
        void Play();
        void Pause();
        void Stop();
    }
}
