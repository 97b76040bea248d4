// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTBookmark, which is not available here (see README).
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace NMPlaybackComponentLib
{
    [Guid("CCACC031-6EC8-4D77-BED0-8E872F3D66AE")]
    public interface INMPCRTBookmark
    {
        string BookmarkGetMediaID();
        void BookmarkSerializeToStream(IStream stream);
        void BookmarkUnserializeFromStream(IStream stream);
    }
}
