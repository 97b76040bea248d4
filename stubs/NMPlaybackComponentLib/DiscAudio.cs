// Part of the engine stand-in for NMPlaybackComponentLib (see README): one audio stream of the disc described by disc.txt.
using System;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// An audio stream: language, format tag (NMPC.Audio.Format.*), channel count and bit rate.
    /// </summary>
    internal sealed class DiscAudio
    {
        public DiscAudio(string language, string format, int channels, int bitRate)
        {
            Language = language;
            Format = format;
            Channels = channels;
            BitRate = bitRate;
        }

        public string Language { get; }
        public string Format { get; }
        public int Channels { get; }
        public int BitRate { get; }

        /// <summary>
        /// The stream type named by the format tag: NMPC.Audio.Format.AC3..{...} is NMPC_AUDIOSTREAMINFO_STREAMTYPE_AC3;
        /// other tags are NMPC_AUDIOSTREAMINFO_STREAMTYPE_UNKNOWN.
        /// </summary>
        public NMPC_AUDIOSTREAMINFO_STREAMTYPE StreamType
        {
            get
            {
                NMPC_AUDIOSTREAMINFO_STREAMTYPE type;
                if (Format.StartsWith(EngineTags.AudioFormatPrefix, StringComparison.Ordinal)
                    && Enum.TryParse("NMPC_AUDIOSTREAMINFO_STREAMTYPE_" + Format.Substring(EngineTags.AudioFormatPrefix.Length).Split('.')[0], out type))
                {
                    return type;
                }
                return NMPC_AUDIOSTREAMINFO_STREAMTYPE.NMPC_AUDIOSTREAMINFO_STREAMTYPE_UNKNOWN;
            }
        }
    }
}
