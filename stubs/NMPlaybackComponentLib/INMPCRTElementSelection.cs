// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTElementSelection, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("CC27B2F3-602D-443C-A948-3976742B4634")]
    public interface INMPCRTElementSelection
    {
        int GetElementCount();
        int GetCurrentElement();
        string GetElementDescription(int index);
        INMPCRTElementInfo GetElementInfo(int index);
        INMPCRTElementSelection GetElementSelection(int index);
        bool CanSelectElement(int index);
        void SelectElement(int index);
        bool CanSelectNextElement();
        void SelectNextElement();
        bool CanSelectPrevElement();
        void SelectPrevElement();
        bool CanSetElementState(int index);
        void SetElementState(int index, bool isActive);
        bool GetElementState(int index);
    }
}
