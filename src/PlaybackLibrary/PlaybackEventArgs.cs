using System;
using System.Diagnostics.CodeAnalysis;

namespace PlaybackLibrary
{
    /// <summary>
    /// Carries an event of a player.
    /// </summary>
    public class PlaybackEventArgs : EventArgs
    {
        /// <summary>
        /// The event that happened.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public PlaybackEventCode eventCode;

        /// <summary>
        /// Initializes a new instance of the PlaybackEventArgs class.
        /// </summary>
        /// <param name="code">The event that happened.</param>
        public PlaybackEventArgs(PlaybackEventCode code)
        {
            eventCode = code;
        }
    }
}
