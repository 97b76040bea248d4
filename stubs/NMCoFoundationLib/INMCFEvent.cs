// Stand-in for the NMCoFoundationLib COM interop type INMCFEvent, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMCoFoundationLib
{
    [Guid("7577BE8A-7F7A-484C-8E63-1E04D4C26908")]
    public interface INMCFEvent
    {
    }
}
