namespace PlaybackLibrary
{
    /// <summary>
    /// The direction of navigation.
    /// </summary>
    internal enum NavigationDirection
    {
        /// <summary>
        /// Navigate up.
        /// </summary>
        Up,

        /// <summary>
        /// Navigate down.
        /// </summary>
        Down,

        /// <summary>
        /// Navigate left.
        /// </summary>
        Left,

        /// <summary>
        /// Navigate right.
        /// </summary>
        Right
    }
}
