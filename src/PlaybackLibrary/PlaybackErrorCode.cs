namespace PlaybackLibrary
{
    /// <summary>
    /// Types of errors that can appear, after playback has been started.
    /// </summary>
    public enum PlaybackErrorCode
    {
        /// <summary>
        /// No error occured
        /// </summary>
        Success = 0,

        /// <summary>
        /// A fatal error occurred during startup.
        /// </summary>
        FatalOnStartup,

        /// <summary>
        /// The argument used was invalid.
        /// </summary>
        InvalidArgument,

        /// <summary>
        /// The disc does not match the country region
        /// </summary>
        RegionCodeError,

        /// <summary>
        /// The media is copy protected.
        /// </summary>
        CopyProtected,

        /// <summary>
        /// An unknown error occured
        /// </summary>
        UnknownError,

        /// <summary>
        /// An I/O error occured.
        /// </summary>
        IOException,

        /// <summary>
        /// A windows Component Object Model error occured.
        /// </summary>
        ComException,

        /// <summary>
        /// A Patent Activation Timeout occured before playback has been started
        /// </summary>
        PatentActivationTimeout,

        /// <summary>
        /// A License failure occured while trying to start playback.
        /// </summary>
        LicenseFailure,

        /// <summary>
        /// Something hit the internal error fan, which is only allowed to be hit for "impossible" situations.
        /// </summary>
        InternalError
    }

}
