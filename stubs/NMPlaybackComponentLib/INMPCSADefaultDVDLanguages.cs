// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSADefaultDVDLanguages, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("A9D61291-DB3B-451D-9FAC-2C310BBEAA49")]
    public interface INMPCSADefaultDVDLanguages
    {
        int DefaultAudioLanguage { get; set; }
        int DefaultSubtitleLanguage { get; set; }
        int DefaultMenuLanguage { get; set; }
    }
}
