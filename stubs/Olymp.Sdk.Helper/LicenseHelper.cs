// Stand-in for the licence service's Olymp.Sdk.Helper.LicenseHelper, which is not available here (see README).
// It refuses every licence and every activation: nothing in the project passes the licence check.
using Ellemex.License;

namespace Olymp.Sdk.Helper
{
    public static class LicenseHelper
    {
        /// <summary>
        /// Asks whether the licence for the given limitation is held: always refused.
        /// </summary>
        public static bool GetLimitation(LicenseLimitationId id, GetLimitation_Flag flags)
        {
            return false;
        }

        /// <summary>
        /// Asks whether the given limitation can be activated: always refused.
        /// </summary>
        public static bool GetActivatableFor(LicenseLimitationId id)
        {
            return false;
        }
    }
}
