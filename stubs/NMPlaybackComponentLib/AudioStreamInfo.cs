// Part of the engine stand-in for NMPlaybackComponentLib (see README): the stream information of an audio stream of the disc.
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// Stream type, bit rate and channel mask (one bit per channel) of an audio stream.
    /// </summary>
    internal sealed class AudioStreamInfo : INMPCRTAudioStreamInfo
    {
        readonly DiscAudio audio;

        public AudioStreamInfo(DiscAudio audio)
        {
            this.audio = audio;
        }

        public NMPC_AUDIOSTREAMINFO_STREAMTYPE GetStreamType() => audio.StreamType;
        public int GetBitRate() => audio.BitRate;
        public int GetChannelMask() => (1 << audio.Channels) - 1;
    }
}
