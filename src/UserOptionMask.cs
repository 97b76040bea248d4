using System.Diagnostics.CodeAnalysis;


namespace PlaybackLibrary
{
    /// <summary>
    /// Supported user operations..
    /// </summary>
    public enum UserOptionMask
    {
        /// <summary>
        /// Operation is unspecified.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Jump to chapter.
        /// </summary>
        ChapterSearch = 1,

        /// <summary>
        /// Jump to time.
        /// </summary>
        TimeSearch = 2,

        /// <summary>
        /// Skip to next point.
        /// </summary>
        SkipToNextPoint = 3,

        /// <summary>
        /// Skip to previous point.
        /// </summary>
        SkipToPreviousPoint = 4,

        /// <summary>
        /// Stop playback.
        /// </summary>
        Stop = 5,

        /// <summary>
        /// Pause playback.
        /// </summary>
        PauseOn = 6,

        /// <summary>
        /// Still off.
        /// </summary>
        StillOff = 7,

        /// <summary>
        /// Forward play.
        /// </summary>
        ForwardPlay = 8,

        /// <summary>
        /// Backward play.
        /// </summary>
        BackwardPlay = 9,

        /// <summary>
        /// Resume.
        /// </summary>
        Resume = 10,

        /// <summary>
        /// Move up the selected button.
        /// </summary>
        MoveUpSelectedButton = 11,

        /// <summary>
        /// Move down the selected button.
        /// </summary>
        MoveDownSelectedButton = 12,

        /// <summary>
        /// Move left the selected button.
        /// </summary>
        MoveLeftSelectedButton = 13,

        /// <summary>
        /// Move right the selected button.
        /// </summary>
        MoveRightSelectedButton = 14,

        /// <summary>
        /// Select button.
        /// </summary>
        SelectButton = 15,

        /// <summary>
        /// Activate button.
        /// </summary>
        ActivateButton = 16,

        /// <summary>
        /// Select and Activate the button.
        /// </summary>
        SelectButtonAndActivate = 17,

        /// <summary>
        /// Change the audio stream number
        /// </summary>
        PrimaryAudioStreamNumberChanged = 18,

        /// <summary>
        /// Change the angle number.
        /// </summary>
        AngleNumberChange = 19,

        /// <summary>
        /// Display popup menu.
        /// </summary>
        PopupOn = 20,

        /// <summary>
        /// Hide popup menu.
        /// </summary>
        PopupOff = 21,

        /// <summary>
        /// Enable / disable PG or text subtitle.
        /// </summary>
        PGTextSTEnableDisable = 22,

        /// <summary>
        /// Change PG or text subtitle stream number.
        /// </summary>
        PGTextSTStreamNumberChange = 23,

        /// <summary>
        /// Enable / disable Secondary Video
        /// </summary>
        SecondaryVideoEnableDisable = 24,

        /// <summary>
        /// Change Secondary Video stream number.
        /// </summary>
        SecondaryVideoStreamNumberChange = 25,

        /// <summary>
        /// Enable / disable Secondary Audio.
        /// </summary>
        SecondaryAudioEnableDisable = 26,

        /// <summary>
        /// Change Secondary Audio stream number.
        /// </summary>
        SecondaryAudioStreamNumberChange = 27,

        /// <summary>
        /// Change Picture In Picture PG or text subtitle stream number.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "PIPPG")]
        PIPPGTextSTStreamNumberChange = 28,
    }
}
