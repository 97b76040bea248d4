// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTRenderingModeControl, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("DC5B1BBF-25BA-4F45-85C7-2F1BC4FB2860")]
    public interface INMPCRTRenderingModeControl
    {
        int GetRenderingModeCount();
        string GetRenderingModeByIndex(int index);
        void SetCurrentRenderingMode(string mode, object aspectRatio);
        void GetCurrentRenderingMode(out string mode, out object aspectRatio);
    }
}
