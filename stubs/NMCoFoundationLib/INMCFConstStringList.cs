// Stand-in for the NMCoFoundationLib COM interop type INMCFConstStringList, which is not available here (see README).
using System.Runtime.InteropServices;

namespace NMCoFoundationLib
{
    [Guid("6756564A-C4B8-437C-AA81-333A61E9AB96")]
    public interface INMCFConstStringList
    {
        int GetCount();
        string GetItem(int index);
    }
}
