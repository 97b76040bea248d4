// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSAAudioRemix, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("8F9B2789-8CBC-4006-8140-AAD5403F1FF9")]
    public interface INMPCSAAudioRemix
    {
        string PreferredOutputHardware { get; set; }
        string DownmixMode { get; set; }
        string UpmixMode { get; set; }
    }
}
