namespace PlaybackLibrary
{
    /// <summary>
    /// See http://www.pcausa.com/Utilities/UnitConverter/compression.htm
    /// </summary>
    public enum AudioCoding
    { 
        /// <summary>
        /// Values are implicit and follow declaration order, so Any is 0 and the default. Inserting
        /// a member shifts the number of every later one, including Unknown.
        /// </summary>
        Any,
        
        MPEG,
       
        AC3,
        
        AMR,

        ///<summary>
        /// Linear PCM
        ///</summary>
        PCM,

        ///<summary>
        /// Advanced Audio Codec
        ///</summary>
        AAC,
        
        /// <summary>
        /// Downmixing
        /// </summary>
        Remix,

        /// <summary>
        /// Pass through output, with HDA. 
        /// </summary>
        HDA,

        /// <summary>
        /// Meridan Lossless Packing, an official audio format from DVD forum for DVD audio.
        /// This might be a replacement for LPCM.
        /// </summary>
        MLP,
        
        LPCM,

        VORBIS,

        EAC3,

        ADPCM,

        MPEG2,

        MPEG3,

        /// <summary>
        /// Monkey's Audio
        /// </summary>
        APE,

        /// <summary>
        /// MPEG4 SLS (Scalable Lossless)
        /// </summary>
        SLS,

        AC3Lossless,

        AC3Plus,

        DTSHD,

        DTSHDXLL,

        SPDIF,

        HDMI,

        Unknown,
    }
}
