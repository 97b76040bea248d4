// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTVideoWindow, which is not available here (see README).
using System;
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("3CB7DFD5-3DA9-43B4-A86E-4C22B0B07698")]
    public interface INMPCRTVideoWindow
    {
        void SetDisplayArea(int x, int y, int width, int height);
        void SetWindowHandle(IntPtr windowHandle);
    }
}
