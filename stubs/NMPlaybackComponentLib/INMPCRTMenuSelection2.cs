// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTMenuSelection2, which is not available here (see README).
using System.Runtime.InteropServices;
using NMCoFoundationLib;

namespace NMPlaybackComponentLib
{
    [Guid("D3417581-2375-4977-BB4E-6B1636BB3026")]
    public interface INMPCRTMenuSelection2 : INMPCRTMenuSelection
    {
        INMCFConstStringList GetMenuList();
        bool CanSelectMenu(string menu);
        void SelectMenu(string menu);
        bool CanResume();
        void Resume();
    }
}
