using System.Runtime.InteropServices.ComTypes;

namespace PlaybackLibrary
{
    /// <summary>
    /// A position on a disc, kept by the playback engine as a stream.
    /// </summary>
    public class Bookmark
    {
        /// <summary>
        /// Initializes a new instance of the Bookmark class, without a media id.
        /// </summary>
        public Bookmark()
        {
            MediaId = "";
        }

        /// <summary>
        /// Gets or sets the id of the disc the bookmark belongs to; empty when unknown.
        /// </summary>
        public string MediaId { get; set; }

        /// <summary>
        /// Gets or sets the stream that holds the serialized position.
        /// </summary>
        public IStream BookmarkStream { get; set; }

        /// <summary>
        /// Gets or sets the volume label of the disc.
        /// </summary>
        public string DVDName { get; set; }

        /// <summary>
        /// Gets or sets the drive of the disc.
        /// </summary>
        public string DriveLetter { get; set; }
    }
}
