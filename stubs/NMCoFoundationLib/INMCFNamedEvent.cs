// Stand-in for the NMCoFoundationLib COM interop type INMCFNamedEvent, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMCoFoundationLib
{
    [Guid("02FCEA0F-83C7-4569-AF75-E661F5734CE1")]
    public interface INMCFNamedEvent : INMCFEvent
    {
        string GetName();
    }
}
