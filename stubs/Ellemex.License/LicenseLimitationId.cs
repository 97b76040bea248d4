// Stand-in for the licence service's Ellemex.License.LicenseLimitationId, which is not available here (see README).
namespace Ellemex.License
{
    public enum LicenseLimitationId
    {
        NDL_BM_DOLBY_DIGITAL_PLUS,
        NDL_BM_DOLBY_AudioAC3_AsDivX,
        NDL_BM_DOLBY_DigitalDecode,
        NS_DIR_DVD_CAPABILITY,
    }
}
