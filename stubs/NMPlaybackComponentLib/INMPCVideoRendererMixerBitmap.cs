// Stand-in for the NMPlaybackComponentLib COM interop type INMPCVideoRendererMixerBitmap, which is not available here (see README).
using System;
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("88F61B7A-629F-4A65-B816-A13D1B46A9DF")]
    public interface INMPCVideoRendererMixerBitmap
    {
        void SetAlphaBitmap(IntPtr hdc, tagRECT sourceRectangle, tagRECTF destinationRectangle, float alpha);
        void UpdateAlphaBitmap(IntPtr hdc, tagRECT sourceRectangle, tagRECTF destinationRectangle, float alpha);
        void ClearAlphaBitmap();
    }
}
