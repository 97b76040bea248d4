namespace PlaybackLibrary
{
    /// <summary>
    /// A subtitle stream of the current title.
    /// </summary>
    public struct SubtitleInfo
    {
        /// <summary>
        /// Gets or sets the language of the subtitle.
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// Gets or sets the language extension tag of the subtitle (see <see cref="DiscPlayerHelper"/>).
        /// </summary>
        public string LanguageExtend { get; set; }
    }
}
