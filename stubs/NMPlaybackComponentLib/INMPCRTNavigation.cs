// Stand-in for the NMPlaybackComponentLib COM interop type INMPCRTNavigation, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMPlaybackComponentLib
{
    [Guid("ECA0C383-C371-4C71-9768-B23531ED4963")]
    public interface INMPCRTNavigation
    {
        int NavigationGetButtonsCount();
        int NavigationGetCurrentSelection();
        bool NavigationCanSelectRelative();
        void NavigationSelectRelativeButton(NMPC_NAVIGATION_DIRECTION direction, out bool beginning);
        bool NavigationCanSelectAtPosition();
        void NavigationSelectAtPosition(int x, int y);
        void NavigationActivateAtPosition(int x, int y);
        void NavigationActivateSelectedButton();
        void NavigationActivateByNumber(int number);
    }
}
