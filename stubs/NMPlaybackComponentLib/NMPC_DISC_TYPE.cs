// Stand-in for the NMPlaybackComponentLib COM interop type NMPC_DISC_TYPE, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    public enum NMPC_DISC_TYPE
    {
        NMPC_DISC_TYPE_DVD_VIDEO,
        NMPC_DISC_TYPE_DVD_AUDIO,
        NMPC_DISC_TYPE_VCD,
        NMPC_DISC_TYPE_SVCD,
        NMPC_DISC_TYPE_BDAV,
        NMPC_DISC_TYPE_AVCHD,
    }
}
