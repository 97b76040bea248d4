// Stand-in for the licence service's Ellemex.License.GetLimitation_Flag, which is not available here (see README).
using System;

namespace Ellemex.License
{
    [Flags]
    public enum GetLimitation_Flag
    {
        NormalCheck = 0,
        CheckWithQueryLimitation = 1,
        NoDialog = 2,
        ExactMatch = 4,
        Unlimited = 8,
    }
}
