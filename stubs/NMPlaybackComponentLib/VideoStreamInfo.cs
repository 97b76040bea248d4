// Part of the engine stand-in for NMPlaybackComponentLib (see README): the video stream information of the disc's video line.
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// Stream type, native resolution and frame rates of the disc's video stream.
    /// </summary>
    internal sealed class VideoStreamInfo : INMPCRTVideoStreamInfo
    {
        readonly DiscVideo video;

        public VideoStreamInfo(DiscVideo video)
        {
            this.video = video;
        }

        public NMPC_VIDEOSTREAMINFO_STREAMTYPE GetStreamType() => video.Type;
        public tagSIZE GetNativeResolution() => new tagSIZE { cx = video.Width, cy = video.Height };
        public double GetStreamFrameRate() => video.FrameRate;
        public double GetPlaybackFrameRate() => video.PlaybackFrameRate;
    }
}
