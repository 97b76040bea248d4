using System.Windows;

namespace PlaybackLibrary
{
    /// <summary>
    /// A video stream of the current title.
    /// </summary>
    public struct VideoStreamInfo
    {
        /// <summary>
        /// Gets or sets the coding of the video stream.
        /// </summary>
        public VideoCoding Coding { get; set; }

        /// <summary>
        /// Gets or sets the native resolution of the video stream.
        /// </summary>
        public Size Resolution { get; set; }

        /// <summary>
        /// Gets or sets the frame rate of the video stream.
        /// </summary>
        public double FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the frame rate of the video as it is played.
        /// </summary>
        public double OutputFrameRate { get; set; }
    }
}
