// Stand-in for the NMPlaybackComponentLib COM interop type NMPC_AUDIOSTREAMINFO_STREAMTYPE, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// The audio stream types of the audio formats (NMPC.Audio.Format.NAME..) that disc.txt's audio lines name;
    /// the values follow PlaybackLibrary.AudioCoding.
    /// </summary>
    public enum NMPC_AUDIOSTREAMINFO_STREAMTYPE
    {
        NMPC_AUDIOSTREAMINFO_STREAMTYPE_MPEG1 = 1,
        NMPC_AUDIOSTREAMINFO_STREAMTYPE_AC3 = 2,
        NMPC_AUDIOSTREAMINFO_STREAMTYPE_HDA = 7,
        NMPC_AUDIOSTREAMINFO_STREAMTYPE_LPCM = 9,
        NMPC_AUDIOSTREAMINFO_STREAMTYPE_MPEG2 = 13,
        NMPC_AUDIOSTREAMINFO_STREAMTYPE_UNKNOWN = 23,
    }
}
