// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSABasicAudio, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("A5526C6F-BEE1-4E38-9FE5-070E9B00EF8B")]
    public interface INMPCSABasicAudio
    {
        bool Mute { get; set; }
        double Volume { get; set; }
        double Volume_Min { get; }
        double Volume_Max { get; }
    }
}
