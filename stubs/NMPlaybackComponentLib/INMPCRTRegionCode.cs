// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTRegionCode, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("25B690B3-BF8C-41E0-9C64-5BD466F62527")]
    public interface INMPCRTRegionCode
    {
        int GetDriveRegionCodesCount();
        int GetDriveRegionCode(int index);
        int GetDiscRegionCodesCount();
        int GetDiscRegionCode(int index);
        void GetDriveRegionCounter(out int counter);
        bool IsRegionCodeCompatible();
        void ChangeDriveRegionCode(int oldRegionCode, int newRegionCode);
    }
}
