// Stand-in for the NMPlaybackComponentLib COM interop type NMPC_ELEMENTINFO_VALUE_TYPE, which is not available here (see README).
namespace NMPlaybackComponentLib
{
    public enum NMPC_ELEMENTINFO_VALUE_TYPE
    {
        NMPC_ELEMENTINFO_LANGUAGE_ID,
        NMPC_ELEMENTINFO_LANGUAGE_EXTENSION,
        NMPC_ELEMENTINFO_AUDIO_CODEC_NAME,
        NMPC_ELEMENTINFO_AUDIO_CHANNELCOUNT,
    }
}
