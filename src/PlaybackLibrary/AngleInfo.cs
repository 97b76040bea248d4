namespace PlaybackLibrary
{
    /// <summary>
    /// An angle of the current title.
    /// </summary>
    public struct AngleInfo
    {
        /// <summary>
        /// Gets or sets the name of the angle.
        /// </summary>
        public string AngleName { get; set; }
    }
}
