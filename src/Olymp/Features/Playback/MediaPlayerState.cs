namespace Olymp.Features.Playback
{
    /// <summary>
    /// The state of a media player.
    /// </summary>
    public enum MediaPlayerState
    {
        /// <summary>
        /// Nothing plays.
        /// </summary>
        End,

        /// <summary>
        /// The media plays.
        /// </summary>
        Play,

        /// <summary>
        /// The media is paused.
        /// </summary>
        Paused,
    }
}
