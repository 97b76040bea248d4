// Part of the engine stand-in for NMPlaybackComponentLib (see README): the tag strings the engine answers to, copied from the library's callers.
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// Element selection names, menu tags, event names, rendering modes and speaker configurations of the engine.
    /// </summary>
    internal static class EngineTags
    {
        public const string Titles = "NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}";
        public const string VideoTracks = "NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}";
        public const string AudioPrimary = "NMPC.ElementSelection.AudioPrimary..{913C1397-C6FE-4C72-906B-75D4D706D646}";
        public const string AudioSecondary = "NMPC.ElementSelection.AudioSecondary..{D6C7BB98-D1FE-4CD0-8163-D466A8C38283}";
        public const string SubpicturePrimary = "NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}";
        public const string Angles = "NMPC.ElementSelection.Angles..{0022D56F-34AC-4ECA-B49E-DD593FA143F7}";
        public const string VideoPrimary = "NMPC.ElementSelection.VideoPrimary..{4149147B-8CE9-42FE-9D8E-DE9DE7D97447}";
        public const string VideoSecondary = "NMPC.ElementSelection.VideoSecondary..{4950898D-2864-48A7-92EC-A100C91F3EB0}";

        public const string RootMenu = "NMPC.Menu.Root..{503EF12F-E217-473d-B539-826753F21355}";
        public const string TitleMenu = "NMPC.Menu.Title..{3BDAB908-FE51-418b-BBAE-4DBB0C3372B4}";
        public const string ReturnMenu = "NMPC.Menu.Return..{C8E31A06-7833-43db-819C-6715E26585C2}";

        public const string Complete = "NMPC.Signal.Complete..{CBE3E365-61C5-45d0-A224-240D357C5136}";
        public const string Stop = "NMPC.Signal.Playback.Stop..{968ECE70-8982-4a08-97A3-959C32654F0A}";
        public const string Pause = "NMPC.Signal.Playback.Pause..{563F8DB4-3873-4af1-9C2E-C26E358B65E4}";
        public const string Play = "NMPC.Signal.Playback.Play..{8B571065-6334-4c1d-82AF-46F1C5588053}";
        public const string SpeedChanged = "NMPC.Signal.Playback.SpeedChanged..{9EFA2512-5EB4-47bc-A0E6-0E73646B8256}";
        public const string TitleChanged = "NMPC.Signal.TitleChanged..{D6DE2D81-9A35-4575-B157-E60B389858BE}";
        public const string ChapterStart = "NMPC.Signal.ChapterStart..{F87781F7-F15E-4a77-9586-AF39652FC424}";
        public const string DomainChanged = "NMPC.Signal.DomainChanged..{712E8759-B303-4ce3-A9D6-7E3E09559FA5}";

        /// <summary>The renderer's rendering modes, in the renderer's order.</summary>
        public static readonly string[] RenderingModes =
        {
            "NMPC.RenderingMode.Stretch..{B571BEB6-EABD-49AD-B6FB-37236A312E1E}",
            "NMPC.RenderingMode.StretchAuto..{CAF8B9D2-CED1-4889-83E0-F5E9F608D171}",
            "NMPC.RenderingMode.StretchFreeAr..{41BE1B72-984D-4082-96F8-B9E5FA0D336A}",
            "NMPC.RenderingMode.StretchNonlinear..{DC9A548B-DBF6-4303-9E63-722951A2DEE2}",
            "NMPC.RenderingMode.Free..{D43F5B11-8F6F-4bd5-B67F-947594732211}",
        };

        /// <summary>The two-channel speaker configuration, exactly as the library writes it (without the closing brace).</summary>
        public const string TwoChannelSpeakers = "NMPC.Settings.Value.Preferred.Output.Hardware.Two.Channel..{48DC5550-04C7-4639-B4B5-C692C93B3676";

        /// <summary>The prefix of the audio format tags; the name after it, up to the next '.', names the stream type.</summary>
        public const string AudioFormatPrefix = "NMPC.Audio.Format.";
    }
}
