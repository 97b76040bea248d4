namespace PlaybackLibrary
{
    /// <summary>
    /// An audio stream of the current title.
    /// </summary>
    public struct AudioStreamInfo
    {
        /// <summary>
        /// Gets or sets the language of the audio stream.
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// Gets or sets the audio format tag of the stream (see <see cref="DiscPlayerHelper"/>).
        /// </summary>
        public string AudioFormat { get; set; }

        /// <summary>
        /// Gets or sets the number of channels of the stream.
        /// </summary>
        public int ChannelCount { get; set; }
    }
}
