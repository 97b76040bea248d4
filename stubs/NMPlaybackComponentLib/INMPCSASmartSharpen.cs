// Stand-in for the NMPlaybackComponentLib COM interop type INMPCSASmartSharpen, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("3DC3769C-3FBA-4210-8012-7E62F72E55F6")]
    public interface INMPCSASmartSharpen
    {
        bool EnableSmartSharpenPlugin { get; set; }
        int SmartSharpenStrength { get; set; }
        int SmartSharpenStrength_Min { get; }
        int SmartSharpenStrength_Max { get; }
    }
}
