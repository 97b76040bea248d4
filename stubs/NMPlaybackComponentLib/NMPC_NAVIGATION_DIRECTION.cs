// Stand-in for the NMPlaybackComponentLib COM interop type NMPC_NAVIGATION_DIRECTION, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    public enum NMPC_NAVIGATION_DIRECTION
    {
        NMPC_NAVIGATION_DIRECTION_UP,
        NMPC_NAVIGATION_DIRECTION_DOWN,
        NMPC_NAVIGATION_DIRECTION_LEFT,
        NMPC_NAVIGATION_DIRECTION_RIGHT,
    }
}
