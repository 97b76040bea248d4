// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTDisplayControl, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("9EFE2E19-162F-4D42-BA9B-2605435F18A8")]
    public interface INMPCRTDisplayControl
    {
        void DisplayChanged();
        void RepaintWindow();
        void MoveWindow();
        void ResizeWindow();
    }
}
