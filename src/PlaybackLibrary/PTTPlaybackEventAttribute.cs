using System;

namespace PlaybackLibrary
{
    /// <summary>
    /// Names the playback engine's event that a <see cref="PlaybackEventCode"/> stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class PTTPlaybackEventAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the PTTPlaybackEventAttribute class.
        /// </summary>
        /// <param name="eventName">The name of the engine's event.</param>
        public PTTPlaybackEventAttribute(string eventName)
        {
            EventName = eventName;
        }

        /// <summary>
        /// Gets the name of the engine's event.
        /// </summary>
        public string EventName { get; private set; }
    }
}
