// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSAAudioRemixSystemSettings, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("3B4600E3-691F-4DFF-A233-B182B0F95C6D")]
    public interface INMPCSAAudioRemixSystemSettings
    {
        string SystemSpeakerConfig { get; }
    }
}
