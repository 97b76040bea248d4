namespace PlaybackLibrary
{
    /// <summary>
    /// Disc types.
    /// </summary>
    public enum MediaDiscType
    {
        /// <summary>
        /// Unknown disc.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Folder with video or music files.
        /// </summary>
        Folder,

        /// <summary>
        /// Compact Disc.
        /// </summary>
        CD,

        /// <summary>
        /// Video Compact Disc.
        /// </summary>
        VCD,

        /// <summary>
        /// Super Video Compact Disc.
        /// </summary>
        SVCD,

        /// <summary>
        /// Super Audio Compact Disc.
        /// </summary>
        SACD,

        /// <summary>
        /// DVD-Video disc.
        /// </summary>
        DVDVideo,

        /// <summary>
        /// DVD-Audio disc.
        /// </summary>
        DVDAudio,

        /// <summary>
        /// DVD-DashVR disc.
        /// </summary>
        DVDDashVR,

        /// <summary>
        /// DVD+VR disc.
        /// </summary>
        DVDPlusVR,

        /// <summary>
        /// BD-MTS / BD-ROM Audio/Visual Stream
        /// </summary>
        BDAV,

        /// <summary>
        /// BD-ROM
        /// </summary>
        BDRom,


        /// <summary>
        /// AVCREC, Digital TV recording disc.
        /// </summary>
        AVCREC,

        /// <summary>
        /// AVCHD disc.
        /// </summary>
        AVCHD,
    }
}
