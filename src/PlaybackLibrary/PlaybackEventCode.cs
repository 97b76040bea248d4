using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace PlaybackLibrary
{
    /// <summary>
    /// Notification for the PlaybackEvent delegate.
    /// </summary>
    public enum PlaybackEventCode
    {
        /// <summary>
        /// Event type is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Playback has been completed.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Complete..{CBE3E365-61C5-45d0-A224-240D357C5136}")]
        Complete,

        /// <summary>
        /// Playback has been stopped.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Playback.Stop..{968ECE70-8982-4a08-97A3-959C32654F0A}")]
        Stop,

        /// <summary>
        /// Playback as been paused.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Playback.Pause..{563F8DB4-3873-4af1-9C2E-C26E358B65E4}")]
        Pause,

        /// <summary>
        /// Playback has been started.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Playback.Play..{8B571065-6334-4c1d-82AF-46F1C5588053}")]
        Play,

        /// <summary>
        /// Video size has changed.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Playback.Video.SizeChanged..{F857397C-09FF-4b21-A168-2DE0E8B7703A}")]
        VideoSizeChanged,

        /// <summary>
        /// Playback speed has changed.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Playback.SpeedChanged..{9EFA2512-5EB4-47bc-A0E6-0E73646B8256}")]
        SpeedChanged,

        /// <summary>
        /// Reading a file caused an error.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Error.Read..{5D6A9DB9-FA42-454f-A97B-BF68E2BCFD11}")]
        ErrorRead,

        /// <summary>
        /// An unknown error occured
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Error.Unknown..{16156207-12D0-472a-922E-0B319ECD67EB}")]
        ErrorUnknown,

        /// <summary>
        /// The media is copy protected.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Error.CopyProtection..{62093C9A-433D-4388-B203-6D7A1D9A4985}")]
        CopyProtection,

        /// <summary>
        /// Dialog to enter CPRM license has been triggered.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.CPRM.License.Dialog..{B5F662FF-AFB3-4024-8E8F-853D333DC5EF}")]
        CPRMLicenseDialog,

        /// <summary>
        /// The title that is currently playing has changed
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.TitleChanged..{D6DE2D81-9A35-4575-B157-E60B389858BE}")]
        TitleChanged,

        /// <summary>
        /// The chapter that is currently playing has changed
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.ChapterStart..{F87781F7-F15E-4a77-9586-AF39652FC424}")]
        ChapterStart,

        /// <summary>
        /// The disc has changed its domain.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.DomainChanged..{712E8759-B303-4ce3-A9D6-7E3E09559FA5}")]
        DomainChanged,

        /// <summary>
        /// The numbers of angles has changed.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Update.Available.Angles..{217D8239-528E-4f5d-9C42-1CBC0EC3DE02}")]
        NumberOfAnglesChanged,

        /// <summary>
        /// The numbers of audio streams has changed.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Update.Available.AudioStreams..{3EF4D51C-35CC-4727-B3C6-1127C6441C5B}")]
        NumberOfAudioStreamsChanged,

        /// <summary>
        /// Notification that one or multiple of the DisplayType properties / other playback state relevant stuff has changed. 
        /// Ideally page the DisplayType after receiving this message or calling ForceUpdateVideoRenderWindow.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Update..{4AE69135-1451-4073-8810-B5BD446A7F7F}")]
        SignalUpdate,

        /// <summary>
        /// Signal is raised if playback has been stopped because disk got ejected.
        /// </summary>
        [PTTPlaybackEvent("NMPC.Signal.Error.DiskEjected..{36A11A1C-75A0-4a15-B16D-DE98AE35AD00}")]
        Ejected,
    }

}
