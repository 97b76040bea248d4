// Stand-in for the NMCoFoundationLib COM interop type INMCFEventQueue, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMCoFoundationLib
{
    [Guid("01A772DA-017B-4750-8B07-737264544186")]
    public interface INMCFEventQueue
    {
        bool HasEvents();
        INMCFEvent PeekEvent();
        void PushEvent(INMCFEvent coreEvent);
        bool GetNonBlockingMode();
        void SetNonBlockingMode(bool vbNonBLockingMode);
        INMCFEvent WaitEvent(int nTimeOutMillis);
    }
}
