// Stand-in for the NMPlaybackComponentLib COM interop type NMPC_VIDEOSTREAMINFO_STREAMTYPE, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// The video stream types that disc.txt's video line may name; the values follow PlaybackLibrary.VideoCoding.
    /// </summary>
    public enum NMPC_VIDEOSTREAMINFO_STREAMTYPE
    {
        NMPC_VIDEOSTREAMINFO_STREAMTYPE_MPEG2 = 3,
        NMPC_VIDEOSTREAMINFO_STREAMTYPE_WMV9 = 11,
    }
}
