namespace PlaybackLibrary
{
    /// <summary>
    /// Playback Render modes.
    /// </summary>
    public enum RenderingTargetType
    {
        /// <summary>
        /// The target is a Direct3D image based "redirection"-surface.
        /// </summary>
        D3DImage,

        /// <summary>
        /// The target is a Window handle.
        /// </summary>
        WinHandle,

        /// <summary>
        /// Windowless playback. No video is drawn
        /// </summary>
        Windowless
    }
}
