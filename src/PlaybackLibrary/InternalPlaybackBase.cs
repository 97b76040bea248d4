using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Input;
using Size = System.Windows.Size;

namespace PlaybackLibrary
{
    /// <summary>
    /// Base class of every player: what PlaybackBuilder drives a player through.
    /// </summary>
    internal abstract class InternalPlaybackBase : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the InternalPlaybackBase class.
        /// </summary>
        /// <param name="type">Type of the rendering target.</param>
        protected InternalPlaybackBase(RenderingTargetType type)
        {
            // TargetType has a private setter and is set only here, so it stays fixed for the life
            // of the player. The base constructor runs before a derived constructor's body, so
            // TargetType is already set when that body runs.
            TargetType = type;
        }

        /// <summary>
        /// Raised for each event of the player.
        /// </summary>
        public event EventHandler<PlaybackEventArgs> PlaybackEvent;

        /// <summary>
        /// Raised when an eject of the disc ended.
        /// </summary>
        public event EventHandler<EjectCompletedEventArgs> EjectCompleted;

        /// <summary>
        /// Gets the type of the rendering target.
        /// </summary>
        public RenderingTargetType TargetType { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the disc was ejected.
        /// </summary>
        public bool IsEjected { get; private set; }

        /// <summary>
        /// Sets the player up for the media, drawing into the given window.
        /// </summary>
        public abstract PlaybackErrorCode Setup(IntPtr referenceWnd, Uri uri, MediaDiscType sourceType, double startPosition);

        /// <summary>
        /// Stops the playback and releases the playback engine.
        /// </summary>
        public abstract void Terminate();

        /// <summary>
        /// Sets the area of the window that the video is drawn into.
        /// </summary>
        public abstract void SetDisplayArea(int x, int y, int width, int height);

        /// <summary>
        /// Sets the window that the video is drawn into.
        /// </summary>
        public abstract void SetTarget(IntPtr targetWindow);

        /// <summary>
        /// Sets the reference resolution of the rendering surface.
        /// </summary>
        public abstract void SetReferenceResolution(Size resolution);

        /// <summary>
        /// Tells the player that the display settings changed.
        /// </summary>
        public abstract void DisplayChanged();

        /// <summary>
        /// Tells the player that the window needs repainting.
        /// </summary>
        public abstract void NotifyRepaintWindow(IntPtr userData);

        /// <summary>
        /// Tells the player that the window moved.
        /// </summary>
        public abstract void NotifyWindowPositionChanged();

        /// <summary>
        /// Tells the player that the window was resized.
        /// </summary>
        public abstract void NotifyResizeWindow();

        /// <summary>
        /// Gets the rendering modes the renderer offers.
        /// </summary>
        public abstract IEnumerable<String> GetRenderingModes();

        /// <summary>
        /// Sets the rendering mode.
        /// </summary>
        public abstract void SetCurrentRenderingMode(String mode);

        /// <summary>
        /// Gets the current rendering mode.
        /// </summary>
        public abstract string GetCurrentMode();

        /// <summary>
        /// Sets whether the video is stretched non-linearly.
        /// </summary>
        public abstract void UseNonLinearStretch(bool isNonLinearStretch);

        /// <summary>
        /// Tells whether the media plays.
        /// </summary>
        public abstract bool IsPlaying();

        /// <summary>
        /// Tells whether the media is paused.
        /// </summary>
        public abstract bool IsPaused();

        /// <summary>
        /// Tells whether the media is stopped.
        /// </summary>
        public abstract bool IsStopped();

        /// <summary>
        /// Starts the playback after the setup.
        /// </summary>
        public abstract void StartPlayback();

        /// <summary>
        /// Plays, whatever the current state.
        /// </summary>
        public abstract void PlayIgnorePlaybackStatus();

        /// <summary>
        /// Plays, unless the media plays already.
        /// </summary>
        public abstract void Play();

        /// <summary>
        /// Pauses, unless the media is paused already.
        /// </summary>
        public abstract void Pause();

        /// <summary>
        /// Stops the playback.
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Stops the current title.
        /// </summary>
        public abstract void StopTitle();

        /// <summary>
        /// Tells whether Play is possible.
        /// </summary>
        public abstract bool CanPlay();

        /// <summary>
        /// Tells whether Pause is possible.
        /// </summary>
        public abstract bool CanPause();

        /// <summary>
        /// Tells whether Stop is possible.
        /// </summary>
        public abstract bool CanStop();

        /// <summary>
        /// Gets the duration of the current title.
        /// </summary>
        public abstract TimeSpan Duration { get; }

        /// <summary>
        /// Gets or sets the position in the current title.
        /// </summary>
        public abstract TimeSpan Position { get; set; }

        /// <summary>
        /// Tells whether the position can be set.
        /// </summary>
        public abstract bool CanSeek();

        /// <summary>
        /// Gets the range the position can be set in.
        /// </summary>
        public abstract bool GetSeekRange(out TimeSpan min, out TimeSpan max);

        /// <summary>
        /// Tells whether the speed can be set to the value.
        /// </summary>
        public abstract bool CanSetSpeed(double value);

        /// <summary>
        /// Sets the speed, and plays when asked to.
        /// </summary>
        public abstract bool SetSpeed(double value, bool isCallPlay);

        /// <summary>
        /// Gets the current speed.
        /// </summary>
        public abstract double Speed { get; }

        /// <summary>
        /// Tells whether the forward speed can change.
        /// </summary>
        public abstract bool CanForward();

        /// <summary>
        /// Tells whether the backward speed can change.
        /// </summary>
        public abstract bool CanBackward();

        /// <summary>
        /// Tells whether a disc menu is shown.
        /// </summary>
        public abstract bool IsMenuActive();

        /// <summary>
        /// Goes back from a menu to where the title was left.
        /// </summary>
        public abstract bool Resume();

        /// <summary>
        /// Leaves a still picture.
        /// </summary>
        public abstract void StillOff();

        /// <summary>
        /// Gets a value indicating whether the root menu can be selected.
        /// </summary>
        public abstract bool CanSelectRootMenu { get; }

        /// <summary>
        /// Gets a value indicating whether the title menu can be selected.
        /// </summary>
        public abstract bool CanSelectTitleMenu { get; }

        /// <summary>
        /// Goes to the root menu.
        /// </summary>
        public abstract void GoToRootMenu();

        /// <summary>
        /// Goes to the title menu.
        /// </summary>
        public abstract void GoToTitleMenu();

        /// <summary>
        /// Gets a value indicating whether Resume is possible.
        /// </summary>
        public abstract bool CanResume { get; }

        /// <summary>
        /// Tells whether the disc has a root menu.
        /// </summary>
        public abstract bool IsRootMenuExisting();

        /// <summary>
        /// Tells whether the disc has a title menu.
        /// </summary>
        public abstract bool IsTitleMenuExisting();

        /// <summary>
        /// Gets the video streams.
        /// </summary>
        public abstract ICollectionView GetVideoStreams();

        /// <summary>
        /// Selects a video stream.
        /// </summary>
        public abstract bool SelectVideo(Int32 number);

        /// <summary>
        /// Gets the secondary video streams.
        /// </summary>
        public abstract ICollectionView GetSecondaryVideoStreams();

        /// <summary>
        /// Selects a secondary video stream.
        /// </summary>
        public abstract bool SelectSecondaryVideo(int number);

        /// <summary>
        /// Turns the secondary video on or off.
        /// </summary>
        public abstract bool EnableSecondaryVideo(bool isActive);

        /// <summary>
        /// Gets a value indicating whether the secondary video is on.
        /// </summary>
        public abstract bool IsSecondaryVideoEnabled { get; }

        /// <summary>
        /// Gets the index of the current video stream.
        /// </summary>
        public abstract int CurrentVideoIndex { get; }

        /// <summary>
        /// Gets the index of the current secondary video stream.
        /// </summary>
        public abstract int CurrentSecondaryVideoIndex { get; }

        /// <summary>
        /// Gets the current video stream.
        /// </summary>
        public abstract VideoStreamInfo? GetCurrentVideoStreamInfo();

        /// <summary>
        /// Gets the resolution of the video.
        /// </summary>
        public abstract Size GetVideoResolution();

        /// <summary>
        /// Tells whether the audio stream can be selected.
        /// </summary>
        public abstract bool CanSelectAudio(Int32 number);

        /// <summary>
        /// Selects an audio stream.
        /// </summary>
        public abstract bool SelectAudio(Int32 number);

        /// <summary>
        /// Gets the audio streams.
        /// </summary>
        public abstract ICollectionView GetAudioStreams();

        /// <summary>
        /// Selects a secondary audio stream.
        /// </summary>
        public abstract bool SelectSecondaryAudio(Int32 number);

        /// <summary>
        /// Gets the secondary audio streams.
        /// </summary>
        public abstract ICollectionView GetSecondaryAudioStreams();

        /// <summary>
        /// Turns the secondary audio on or off.
        /// </summary>
        public abstract bool EnableSecondaryAudio(bool isActive);

        /// <summary>
        /// Gets a value indicating whether the secondary audio is on.
        /// </summary>
        public abstract bool IsSecondaryAudioEnabled { get; }

        /// <summary>
        /// Gets the decoder's input and output for the current audio stream.
        /// </summary>
        public abstract AudioCodecInfo? GetCurrentAudioCodecInfo();

        /// <summary>
        /// Gets the index of the current audio stream.
        /// </summary>
        public abstract int CurrentAudioIndex { get; }

        /// <summary>
        /// Gets the index of the current secondary audio stream.
        /// </summary>
        public abstract int CurrentSecondaryAudioIndex { get; }

        /// <summary>
        /// Tells whether the system's speakers are set to digital output.
        /// </summary>
        public abstract bool IsDefaultDigitalAudioSetting();

        /// <summary>
        /// Tells whether the current subtitle can be turned on or off.
        /// </summary>
        public abstract bool CanSetSubtitleState();

        /// <summary>
        /// Turns the current subtitle on or off.
        /// </summary>
        public abstract void SetSubtitleState(bool isActive);

        /// <summary>
        /// Turns the subtitle on or off by default.
        /// </summary>
        public abstract void SetDefaultSubtitleState(bool isEnable);

        /// <summary>
        /// Tells whether the subtitle can be selected.
        /// </summary>
        public abstract bool CanSelectSubtitle(Int32 number);

        /// <summary>
        /// Selects a subtitle and turns it on.
        /// </summary>
        public abstract bool SelectSubtitle(Int32 number);

        /// <summary>
        /// Gets the subtitles.
        /// </summary>
        public abstract ICollectionView GetSubtitleStreams();

        /// <summary>
        /// Gets a value indicating whether the current subtitle is on.
        /// </summary>
        public abstract bool IsSubtitleActive { get; }

        /// <summary>
        /// Gets the index of the current subtitle.
        /// </summary>
        public abstract int CurrentSubtitleIndex { get; }

        /// <summary>
        /// Gets the subtitle styles.
        /// </summary>
        public abstract ICollectionView GetSubtitleStyleStreams();

        /// <summary>
        /// Gets the index of the current subtitle style.
        /// </summary>
        public abstract int CurrentSubtitleStyleIndex { get; }

        /// <summary>
        /// Selects a subtitle style.
        /// </summary>
        public abstract void SelectSubtitleStyle(int index);

        /// <summary>
        /// Gets the angles.
        /// </summary>
        public abstract ICollectionView GetAngles();

        /// <summary>
        /// Tells whether the angle can be selected.
        /// </summary>
        public abstract bool CanSelectAngle(Int32 number);

        /// <summary>
        /// Selects an angle.
        /// </summary>
        public abstract bool SelectAngle(Int32 number);

        /// <summary>
        /// Gets the index of the current angle.
        /// </summary>
        public abstract int CurrentAngleIndex { get; }

        /// <summary>
        /// Tells whether the chapter of the title can be selected.
        /// </summary>
        public abstract bool CanSelectChapter(int titleNumber, int chapterNumber);

        /// <summary>
        /// Gets the number of the current chapter.
        /// </summary>
        public abstract int CurrentChapterNumber { get; }

        /// <summary>
        /// Creates a bookmark at the current position.
        /// </summary>
        public abstract Bookmark CreateBookmarksAtCurrentPosition();

        /// <summary>
        /// Gets the id of the disc that bookmarks are kept for.
        /// </summary>
        public abstract string BookmarkGetMediaID();

        /// <summary>
        /// Goes to the position kept in a bookmark's stream.
        /// </summary>
        public abstract void BookmarkUnserializeFromStream(System.Runtime.InteropServices.ComTypes.IStream stream);

        /// <summary>
        /// Mutes or unmutes the audio.
        /// </summary>
        public abstract bool SetMute(bool isMute);

        /// <summary>
        /// Sets the volume.
        /// </summary>
        public abstract bool ChangeVolume(double vol);

        /// <summary>
        /// Gets the region codes of the drive.
        /// </summary>
        public abstract IList<Int32> DriveRegionCodes { get; }

        /// <summary>
        /// Gets the region codes of the disc.
        /// </summary>
        public abstract IList<Int32> DiscRegionCodes { get; }

        /// <summary>
        /// Gets the number of region code changes left to the drive.
        /// </summary>
        public abstract Int32 DriveRegionCounter { get; }

        /// <summary>
        /// Reads the region codes and tells whether the disc plays in the drive.
        /// </summary>
        public abstract Boolean ValidateRegionCode();

        /// <summary>
        /// Changes a region code of the drive.
        /// </summary>
        public abstract void ChangeRegionCode(Int32 oldRegionCode, Int32 newRegionCode);

        /// <summary>
        /// Turns the high definition upscaling on or off.
        /// </summary>
        public abstract void SetHighDefUpscale(Boolean enabled);

        /// <summary>
        /// Turns the automatic colour enhancement on or off.
        /// </summary>
        public abstract void SetAutoColor(bool enabled);

        /// <summary>
        /// Turns the frame rate optimization on or off.
        /// </summary>
        public abstract void SetFrameRateOptimization(Boolean enabled);

        /// <summary>
        /// Sets the default audio language.
        /// </summary>
        public abstract void SetDefaultAudioLanguage(Int32 languageId);

        /// <summary>
        /// Sets the default subtitle language.
        /// </summary>
        public abstract void SetDefaultSubtitleLanguage(Int32 languageId);

        /// <summary>
        /// Sets the default menu language.
        /// </summary>
        public abstract void SetDefaultMenuLanguage(Int32 languageId);

        /// <summary>
        /// Sets the audio output mode.
        /// </summary>
        public abstract void SetAudioOutputMode(AudioOutputMode mode);

        /// <summary>
        /// Sets the dynamic range control.
        /// </summary>
        public abstract void SetDynamicRangeControl(String mode, Int32 level);

        /// <summary>
        /// Turns the audio post-processing off or on.
        /// </summary>
        public abstract void SetAudioPostProcessing(Boolean isDisabled);

        /// <summary>
        /// Turns the hardware acceleration on or off.
        /// </summary>
        public abstract void SetHardwareAcceleration(Boolean isEnabled);

        /// <summary>
        /// Sets the deinterlacing mode.
        /// </summary>
        public abstract void SetDeinterlacing(String mode);

        /// <summary>
        /// Turns the split screen on or off.
        /// </summary>
        public abstract void SetSplitScreen(Boolean isEnabled);

        /// <summary>
        /// Sets the sharpness of the enhanced resize.
        /// </summary>
        public abstract void SetEnhancedResizeSharpness(Double value);

        /// <summary>
        /// Ejects the disc.
        /// </summary>
        public abstract bool EjectDisc();

        /// <summary>
        /// Sets the bitmap that is blended over the video.
        /// </summary>
        public abstract void SetOSDAlphaBitmap(IntPtr hdcOsd, RectangleF destinationRectangle, Rectangle sourceRectangle, float alpha);

        /// <summary>
        /// Updates the bitmap that is blended over the video.
        /// </summary>
        public abstract void UpdateOSDAlphaBitmap(IntPtr hdcOsd, RectangleF destinationRectangle, Rectangle sourceRectangle, float alpha);

        /// <summary>
        /// Removes the bitmap that is blended over the video.
        /// </summary>
        public abstract void ClearOSDAlphaBitmap();

        /// <summary>
        /// Hands a key on to the disc menu.
        /// </summary>
        public abstract void SendKeyboardEvent(bool isPressed, Key key);

        /// <summary>
        /// Hands a mouse event on to the disc menu.
        /// </summary>
        public abstract void SendMouseEvent(MouseEventParameter parameter);

        /// <summary>
        /// Gets the titles with their chapters.
        /// </summary>
        public abstract ICollectionView GetTitles();

        /// <summary>
        /// Goes to a title, chapter or position.
        /// </summary>
        public abstract void ImplementSelectionChange(int titleNumber, int chapterNumber, long position);

        /// <summary>
        /// Gets the number of the current title.
        /// </summary>
        public abstract int CurrentTitleNumber { get; }

        /// <summary>
        /// Tells whether the title can be selected.
        /// </summary>
        public abstract bool CanSelectTitle(int index);

        /// <summary>
        /// Tells whether Next is possible.
        /// </summary>
        public abstract bool CanNext();

        /// <summary>
        /// Tells whether Previous is possible.
        /// </summary>
        public abstract bool CanPrevious();

        /// <summary>
        /// Goes to the next chapter or track.
        /// </summary>
        public abstract void Next();

        /// <summary>
        /// Goes to the previous chapter or track.
        /// </summary>
        public abstract void Previous();

        /// <summary>
        /// Releases the player.
        /// </summary>
        public void Dispose()
        {
            // The base Dispose(bool) does nothing, so all real cleanup lives in overrides of it.
            // Nothing here stops a second Dispose call from reaching Dispose(true) again, so
            // overrides must cope with being called more than once.
            Dispose(true);
            // No finalizer is declared here. The call matters only if a derived class adds one:
            // after an explicit Dispose, that finalizer would then not run Dispose(false) a second
            // time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the player's resources.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Raises <see cref="PlaybackEvent"/> with this player as sender.
        /// </summary>
        /// <param name="code">The event that happened.</param>
        protected void ReportPlaybackEvent(PlaybackEventCode code)
        {
            // Copy the delegate to a local before the null check. If another thread removes the
            // last handler between the check and the call, the local still holds the handlers as
            // they were, so the call cannot throw a NullReferenceException. Delegates are
            // immutable, so later subscriptions do not change this copy.
            EventHandler<PlaybackEventArgs> handler = PlaybackEvent;
            // The delegate is null while nobody has subscribed, and then an event is dropped
            // without error.
            if (handler != null)
            {
                // The sender is always this player, so a listener on several players can tell
                // which one reported. Each call builds a new PlaybackEventArgs, so handlers never
                // share args between events.
                handler(this, new PlaybackEventArgs(code));
            }
        }

        /// <summary>
        /// Keeps whether the disc was ejected and raises <see cref="EjectCompleted"/>.
        /// </summary>
        /// <param name="e">How the eject ended.</param>
        protected virtual void OnEjectCompleted(EjectCompletedEventArgs e)
        {
            // IsEjected is set before any handler runs, so a handler that reads it already sees
            // this result. A failed eject sets it back to false even if an earlier eject
            // succeeded. The setter is private, so a derived class can only change IsEjected
            // through this method. An override that does not call the base leaves IsEjected as it
            // was and raises no event. A null e throws here, before any handler is called.
            IsEjected = e.IsSuccessful;
            // Local copy for the same reason as in ReportPlaybackEvent: a handler removed on
            // another thread after the check must not turn this into a call on null.
            EventHandler<EjectCompletedEventArgs> handler = EjectCompleted;
            // No subscribers means the eject result is only kept in IsEjected and nobody is told.
            if (handler != null)
            {
                // Every handler gets the same args instance. IsEjected was taken from it before
                // this call, so a handler that changes e.IsSuccessful does not change IsEjected.
                handler(this, e);
            }
        }
    }
}
