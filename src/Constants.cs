/*
 * Constants shared by playback classes; VCDPlayback resets to playbackNormalSpeed before seeking.
 */
namespace PlaybackLibrary
{
    internal static class Constants
    {
        public const double playbackNormalSpeed = 1;
        public const int defaultLanguageCode = 1033;
    }
}
