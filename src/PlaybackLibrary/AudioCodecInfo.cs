namespace PlaybackLibrary
{
    /// <summary>
    /// The input and output of the audio decoder for the current audio stream.
    /// </summary>
    public struct AudioCodecInfo
    {
        /// <summary>
        /// Gets or sets the bit rate of the audio stream.
        /// </summary>
        public int InputBitrate { get; set; }

        /// <summary>
        /// Gets or sets the number of channels of the audio stream.
        /// </summary>
        public int InputChannelCount { get; set; }

        /// <summary>
        /// Gets or sets the coding of the audio stream.
        /// </summary>
        public AudioCoding InputAudioCoding { get; set; }

        /// <summary>
        /// Gets or sets the coding of the audio output.
        /// </summary>
        public AudioCoding OutputAudioCoding { get; set; }

        /// <summary>
        /// Gets or sets the number of channels of the audio output.
        /// </summary>
        public int OutputChannelCount { get; set; }

        /// <summary>
        /// Gets or sets the bit rate of the audio output.
        /// </summary>
        public int OutputBitrate { get; set; }
    }
}
