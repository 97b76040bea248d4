using System;

namespace PlaybackLibrary
{
    /// <summary>
    /// Tells how an eject of the disc ended.
    /// </summary>
    public class EjectCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the disc was ejected.
        /// </summary>
        public bool IsSuccessful { get; set; }
    }
}
