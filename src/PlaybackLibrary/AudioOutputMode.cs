namespace PlaybackLibrary
{
    /// <summary>
    /// Advanced audio output mode selection.
    /// </summary>
    public enum AudioOutputMode
    {
        /// <summary>
        /// Current Operation System configuration is used.
        /// </summary>
        UseWindowsAudioSettings,

        /// <summary>
        /// Stereo Enhanced output mode (up-mix).
        /// </summary>
        NeroSurround20,

        /// <summary>
        /// Provides hardware Dolby ProLogic II with AC3 audio format.
        /// </summary>
        AC3SurroundCompatible20,

        /// <summary>
        /// Surround 5.1 Channel output mode (up-mix).
        /// </summary>
        NeroSurround51,

        /// <summary>
        /// Provides hardware Dolby Pro Logic with AC3 audio format.
        /// </summary>
        AC3ProLogic51,

        /// <summary>
        /// Surround 7.1 Channel output mode (up-mix).
        /// </summary>
        NeroSurround71,

        /// <summary>
        /// Provides hardware Dolby ProLogic IIx with AC3 audio format.
        /// </summary>
        AC3EX71,

        /// <summary>
        /// Pass through output (Bitstreaming).
        /// </summary>
        SPDIF,

        /// <summary>
        /// Pass through output, with also high definition audio formats (Bitstreaming).
        /// </summary>
        HDMI,
    }
}
