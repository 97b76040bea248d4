// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTD3D9SurfaceRendering, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("F8E1EFF1-5D83-4F40-AAA0-A917BF5A13CB")]
    public interface INMPCRTD3D9SurfaceRendering
    {
        void SetReferenceResolution(tagSIZE resolution);
    }
}
