// Part of the engine stand-in for NMPlaybackComponentLib (see README): the video stream of the disc described by disc.txt.
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// The video stream: type, native resolution, and the stream and playback frame rates.
    /// </summary>
    internal sealed class DiscVideo
    {
        public DiscVideo(NMPC_VIDEOSTREAMINFO_STREAMTYPE type, int width, int height, double frameRate, double playbackFrameRate)
        {
            Type = type;
            Width = width;
            Height = height;
            FrameRate = frameRate;
            PlaybackFrameRate = playbackFrameRate;
        }

        public NMPC_VIDEOSTREAMINFO_STREAMTYPE Type { get; }
        public int Width { get; }
        public int Height { get; }
        public double FrameRate { get; }
        public double PlaybackFrameRate { get; }
    }
}
