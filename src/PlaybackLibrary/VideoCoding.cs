using System.Diagnostics.CodeAnalysis;

namespace PlaybackLibrary
{
    /// <summary>
    /// https://www01.sys-con.com/demo/196/mpeg-4/003.gif
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    public enum VideoCoding
    {
        /// <summary>
        /// Values are sequential from Any = 0, so the numbers depend on declaration order. The
        /// CA1027 suppression marks these as single values, not combinable flags. The underscore
        /// names are public, so renaming them changes callers.
        /// </summary>
        Any = 0,

        /// <summary>
        /// Uncompressed is 1, and each later member is one more than the previous, e.g. MPEG1 is 2
        /// and WMV9 is 11.
        /// </summary>
        Uncompressed,

        ///<summary>
        /// MPEG1, Compliance with ISO 11172-2, Video-CD / CD-i compatible
        ///</summary>
        MPEG1,

        ///<summary>
        /// MPEG2, Compliance with ISO 13818-2
        ///</summary>
        MPEG2,

        /// <summary>
        /// Compliances with the Simple Profile (SP) specified in ISO 14496 part 2 (MPEG4).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        MPEG4_SP,

        /// <summary>
        /// Compliance with the Advanced Simple Profile (ASP) specified in ISO 14496 part 2 (MPEG4). 
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ASP")]
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        MPEG4_ASP,

        /// <summary>
        /// H.261
        /// </summary>
        H261,

        /// <summary>
        /// H.263, ITU-T H.263 Recomendation 
        /// </summary>
        H263,

        /// <summary>
        /// H.263 in Sorensson compliance
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SORENSSON")]
        H263_SORENSSON,

        /// <summary>
        /// MPEG-4 AVC, ISO 14496 part 10 compliant
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        AVC_H264,

        /// <summary>
        /// SMTP 421M
        /// </summary>
        VC1,

        /// <summary>
        /// V9 / WMV9
        /// </summary>
        WMV9, 
    }
}
