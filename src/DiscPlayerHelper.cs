namespace PlaybackLibrary
{
    /// <summary>
    /// Holds the NMP framework tag strings for audio formats and sub-picture language extensions.
    /// Each tag is a dotted name, a double dot and a braced GUID. They are identifiers rather than
    /// display text: a tag that differs in any character, including GUID letter case, is a
    /// different string.
    /// </summary>
    public static class DiscPlayerHelper
    {
        #region Tags for audio format

        /// <summary>
        /// Unknown and Other are separate tags, and one cannot stand in for the other.
        /// </summary>
        public const string AudioFormatUnknown = "NMPC.Audio.Format.Unknown..{CA8A70CB-C5A5-4e20-82F9-AC853D671EDA}";

        public const string AudioFormatAC3 = "NMPC.Audio.Format.AC3..{3CEA60F9-7153-4a73-AA63-493AAEC5DD3D}";

        public const string AudioFormatHDA = "NMPC.Audio.Format.HDA..{482B8CD0-34AD-4845-8661-9743EA3CC93A}";

        public const string AudioFormatLinePulseCodeModulation = "NMPC.Audio.Format.LPCM..{462500D0-A495-4985-9ABA-980EF0C56B14}";

        public const string AudioFormatMPEG1 = "NMPC.Audio.Format.MPEG1..{D65D4A6C-4F58-41ab-8962-C1E58428C93D}";

        /// <summary>
        /// The DRC variants are tags of their own, not flags combined with the plain MPEG1 or MPEG2
        /// tags.
        /// </summary>
        public const string AudioFormatMPEG1DRC = "NMPC.Audio.Format.MPEG1.DRC..{0532FDBA-DAD0-45e3-B28C-5FBDAB9E3780}";

        public const string AudioFormatMPEG2 = "NMPC.Audio.Format.MPEG2..{A58ED8A2-3775-4c90-A249-39D9B75EBEE9}";

        public const string AudioFormatMPEG2DRC = "NMPC.Audio.Format.MPEG2.DRC..{0D6712AE-2188-45f3-A256-1FBE7C37510F}";

        public const string AudioFormatOther = "NMPC.Audio.Format.Other..{762B008F-CC9E-479f-8067-9456D73F7BF1}";

        public const string AudioFormatSonyDynamicDigitalSound = "NMPC.Audio.Format.SDDS..{D8978C56-C128-45b3-9A04-8AE86BB8C1D5}";

        #endregion

        #region Tags for sub-picture language extensions

        /// <summary>
        /// Caption, Normal size
        /// </summary>
        public const string LanguageExtensionCaptionNormal = "NMPC.LanguageExtension.Caption.Normal..{42E5FF2D-DCE4-4ac4-8F12-FE6E2CD09EE4}";

        /// <summary>
        /// Caption, Big
        /// </summary>
        public const string LanguageExtensionCaptionBig = "NMPC.LanguageExtension.Caption.Big..{E1E4B100-A3AD-4bbd-B023-BCC9B21A3C7F}";

        /// <summary>
        /// Caption, for children
        /// </summary>
        public const string LanguageExtensionCaptionChildren = "NMPC.LanguageExtension.Caption.Children..{4235CB3A-A231-449f-9B84-18138FCB8C1A}";

        /// <summary>
        /// Caption, for broadcast with closed caption, Normal size
        /// </summary>
        public const string LanguageExtensionCaptionCCNormal = "NMPC.LanguageExtension.CC.Normal..{AF243364-6D10-4a63-BFE5-F268C7A67464}";

        /// <summary>
        /// Caption, for broadcast with closed caption, Big
        /// </summary>
        public const string LanguageExtensionCaptionCCBig = "NMPC.LanguageExtension.CC.Big..{AE226B7D-747A-4887-BC62-2330D64B39A4}";

        /// <summary>
        /// Caption, for broadcast with closed caption, for children
        /// </summary>
        public const string LanguageExtensionCaptionCCChildren = "NMPC.LanguageExtension.CC.Children..{452DBEFF-CCA0-485f-8F92-3A8AE4B0C7E8}";

        /// <summary>
        /// To be displayed during forced subtitle playback, for example the part just for the scene.
        /// </summary>
        public const string LanguageExtensionForced = "NMPC.LanguageExtension.Forced..{66900929-9172-41b3-8675-2D2A8F534572}";

        /// <summary>
        /// Directors' comments, Normal size
        /// </summary>
        public const string LanguageExtensionDirectorSCommentsNormal = "NMPC.LanguageExtension.DirectorsComments.Normal..{A60662A1-1EE3-4b40-9E89-D6E11EEE6CA3}";

        /// <summary>
        /// Directors' comments, Big
        /// </summary>
        public const string LanguageExtensionDirectorsCommentsBig = "NMPC.LanguageExtension.DirectorsComments.Big..{25ABB16A-47E2-4cac-A94A-F5E6D635B80B}";

        /// <summary>
        /// Directors' comments, for children
        /// </summary>
        public const string LanguageExtensionDirectorsCommentsChildren = "NMPC.LanguageExtension.DirectorsComments.Children..{BC7577B7-2AF5-406c-977F-9AD7B49835B8}";
        #endregion
    }
}
