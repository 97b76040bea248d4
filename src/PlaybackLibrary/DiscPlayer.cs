/*
 * Adds disc handling to the base playback builder for media such as DVDs. It remembers the drive,
 * volume label and path of the loaded source, keeps titles, chapters, angles and menu flags in
 * step with the current player, and stores bookmarks for each disc. SetPlaybackUri records the
 * source identity, IsMediaInUseOrInvalid later compares a new URI against it, and
 * OnEjectCompleted, SetupFinalized and ResetPlayback clear it. Player events arrive through
 * OnEvent, which refreshes the exposed properties; each setter raises its change notification only
 * when the value really changes. Public commands run player calls inside delegates given to
 * Playback_Invoke or Playback_BeginInvoke, and they trace exceptions instead of rethrowing them.
 */
using Ellemex.Framework.MediaLibrary.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Ellemex.Library.Extensions;
using Olymp.Features.Playback;
using Olymp.Sdk.Helper;

namespace PlaybackLibrary
{
    /// <summary>
    /// Provides a capability to play a media that can be a disc-object such as a dvd or a vcd.
    /// </summary>
    public class DiscPlayer : PlaybackBuilder
    {
        #region Fields

        /// <summary>
        /// Shared empty collections that mean "nothing loaded" for Titles and Angles. Because of
        /// them those properties are never null, and the reset paths can assign them without
        /// allocating a new list.
        /// </summary>
        private static readonly ReadOnlyCollection<TitleInfo> EmptyTitles = new ReadOnlyCollection<TitleInfo>(new List<TitleInfo>());
        private static readonly ReadOnlyCollection<AngleInfo> EmptyAngle = new ReadOnlyCollection<AngleInfo>(new List<AngleInfo>());

        /// <summary>
        /// The volume label, drive letter and local path together identify the loaded source. They
        /// start null and become empty strings when the source is dropped.
        /// </summary>
        private string currentVolumeLabel;

        private string currentDriveLetter;

        private string currentPath;

        /// <summary>
        /// Set back to zero with Interlocked.Exchange when the current player is disposed, together
        /// with the timer below.
        /// </summary>
        private int transitionCounter;

        private DispatcherTimer transitionTimer;

        private bool isMenuActive;

        private bool canResume;

        private bool canSelectRootMenu;

        private bool canSelectTitleMenu;

        private bool isRootMenuExisting;

        private bool isTitleMenuExisting;

        private bool isTransiting;

        private TimeSpan titleDuration;

        private TimeSpan chapterDuration;

        /// <summary>
        /// Holds at most one entry per non-empty media id, because DoSetBookmark replaces an entry
        /// with a matching id instead of adding a second one. The list owns the COM stream of each
        /// entry. Every access goes through SyncObject, and each stream is released before its
        /// entry is overwritten, removed or cleared.
        /// </summary>
        private List<Bookmark> bookmarks = new List<Bookmark>();

        /// <summary>
        /// -1 means no current angle is known. The title and chapter numbers below use the same
        /// value.
        /// </summary>
        private int currentAngleIndex = -1;

        private ReadOnlyCollection<AngleInfo> angles = EmptyAngle;

        private ReadOnlyCollection<TitleInfo> titles = EmptyTitles;

        private int currentTitleNumber = -1;

        private int currentChapterNumber = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DiscPlayer class.
        /// </summary>
        /// <param name="type"> the type of rendering target. </param>
        public DiscPlayer(RenderingTargetType type) : base(type)
        {
            // Sets a default of one second; the public setter can change it afterwards.
            LazyTransitionSkip = TimeSpan.FromMilliseconds(1000);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Serves as the lock for the bookmark list. Every read and write of bookmarks in this
        /// class takes it, including the snapshot that Bookmarks returns.
        /// </summary>
        private object SyncObject
        {
            get
            {
                return syncObject;
            }
        }

        private readonly object syncObject = new object();

        /// <summary>
        /// Gets or sets the transition skip time for stop lazy when button was pressed.
        /// </summary>
        public TimeSpan LazyTransitionSkip { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// A mandatory override of the super's method called always when the eject is completed.
        /// </summary>
        /// <param name="e"> the instance of EjectCompletedEventArgs.</param>
        protected override void OnEjectCompleted(EjectCompletedEventArgs e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            // Only a successful eject clears the stored source identity, so a later offer of the
            // same path is no longer matched as in use by IsMediaInUseOrInvalid. After a failed
            // eject the identity stays. The base handler runs in both cases.
            if (e.IsSuccessful)
            {
                currentPath = "";
                currentDriveLetter = "";
                currentVolumeLabel = "";
            }
            base.OnEjectCompleted(e);
        }

        /// <summary>
        /// Called to start a playback.
        /// </summary>
        protected override void DoStart()
        {
            // The base start runs first so that CurrentPlayer exists before DoResumeBookmark
            // applies any stored bookmark for this disc. Titles and angles are read only after
            // that, so they reflect the resumed position.
            base.DoStart();

            DoResumeBookmark();

            //
            // restore angle and title after start playback
            //
            LoadTitles();
            LoadAngles();

            InternalPlaybackBase playback = CurrentPlayer;
            if (null != playback)
            {
                // Menu availability is queried only here. With no player the previous values are
                // kept.
                IsRootMenuExisting = playback.IsRootMenuExisting();
                IsTitleMenuExisting = playback.IsTitleMenuExisting();
            }
        }

        /// <summary>
        /// Override to validate region code
        /// </summary>
        protected override void SetupFinalized()
        {
            base.SetupFinalized();

            // Region codes are checked only when setup succeeded and the path resolves to a CD-ROM
            // drive. A path that DriveInfo rejects skips the check. So does a null currentPath,
            // because ArgumentNullException derives from ArgumentException and the catch below
            // handles it.
            if (PlaybackErrorCode.Success == ErrorCode)
            {
                DriveInfo driveInfo = null;
                try
                {
                    driveInfo = new DriveInfo(currentPath);
                }
                catch (ArgumentException)
                {
                    // It's not a drive path, i.e. it's directory path or file path
                }

                // ValidateRegionCode returns false when there is no current player, so without a
                // player a CD-ROM source also ends in RegionCodeError. Clearing the identity keeps
                // the rejected disc from matching later in IsMediaInUseOrInvalid.
                if ((null != driveInfo) && (DriveType.CDRom == driveInfo.DriveType) && (false == ValidateRegionCode()))
                {
                    currentPath = "";
                    currentDriveLetter = "";
                    currentVolumeLabel = "";
                    ErrorCode = PlaybackErrorCode.RegionCodeError;
                }
            }
        }

        protected override void OnDisposingCurrentPlayer()
        {
            base.OnDisposingCurrentPlayer();

            // The timer is stopped and the counter zeroed so that transition state does not carry
            // over from the disposed player to the next one. Setting IsTransiting to false raises
            // its notification only if it was true.
            if (null != transitionTimer)
            {
                transitionTimer.Stop();
                transitionTimer = null;
            }
            Interlocked.Exchange(ref transitionCounter, 0);
            IsTransiting = false;
        }

        /// <summary>
        /// Validates self in uri.
        /// </summary>
        /// <param name="uri"> the uri to validate. </param>
        /// <param name="sourceType">the type of media source to determine which properties to compare</param>
        /// <returns> true if uri as source is in use. </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override bool IsMediaInUseOrInvalid(Uri uri, MediaDiscType sourceType)
        {
            if (null == uri)
            {
                throw new ArgumentNullException("uri");
            }

            // The drive letter and label are derived with the same rules SetPlaybackUri uses to
            // fill currentDriveLetter and currentVolumeLabel. The two methods must stay in step,
            // or the comparison below can never match.
            string driveLetter = null;
            string volumeLabel = null;
            try
            {
                try
                {
                    DriveInfo driveInfo = new DriveInfo(uri.LocalPath);
                    if ((null != driveInfo) && (DriveType.CDRom == driveInfo.DriveType))
                    {
                        // Reading the label of a drive that is not ready would fail. An unready CD
                        // drive therefore yields "", which matches only an identity that
                        // SetPlaybackUri also stored while the drive was not ready.
                        if (driveInfo.IsReady)
                        {
                            // can only check volume label when the drive is ready
                            volumeLabel = driveInfo.VolumeLabel;
                        }
                        else
                        {
                            volumeLabel = "";
                        }
                    }
                    else
                    {
                        // For drives that are not optical, the whole local path serves as the
                        // label, so two folders on the same drive compare as different sources.
                        volumeLabel = uri.LocalPath;
                    }
                    driveLetter = driveInfo.Name;
                }
                catch (ArgumentException)
                {
                    // It's not a drive path, i.e. it's directory path or file path
                    volumeLabel = uri.LocalPath;
                    // When DriveInfo rejects the path, both values take the full local path.
                    // Matching then depends on the path alone.
                    driveLetter = uri.LocalPath;
                }

                if (((driveLetter == currentDriveLetter) && (volumeLabel == currentVolumeLabel)) &&
                    (null != currentPath) && (currentPath == uri.LocalPath))
                {
                    // for current disc, the drive letter, volume label and disc path are all the same as one previously offered.
                    return true;
                }
            }
            catch (Exception exception)
            {
                // Any other exception while reading drive information is traced and sets ErrorCode
                // to IOException. The method then returns true, so the caller treats the URI as
                // unusable.
                MHStackTrace.Instance.Trace(exception);

                ErrorCode = PlaybackErrorCode.IOException;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the path to the disc-object by Uri and prepare for new playback.
        /// </summary>
        /// <param name="uri"> the uri to set into media source.</param>
        protected override void SetPlaybackUri(Uri uri)
        {
            if (null == uri)
            {
                throw new ArgumentNullException("uri");
            }

            // Stores the identity that IsMediaInUseOrInvalid matches later, using the same rules.
            // The drive letter is the drive's root name, or the whole path when DriveInfo rejects
            // it. The label is the CD label when the drive is ready, "" when it is not, or the
            // path for drives that are not optical. Only ArgumentException is caught here; any
            // other exception reaches the caller.
            DriveInfo driveInfo = null;
            try
            {
                driveInfo = new DriveInfo(uri.LocalPath);
                currentDriveLetter = driveInfo.Name;
            }
            catch (ArgumentException)
            {
                // It's not a drive path, i.e. it's directory path or file path
                currentDriveLetter = uri.LocalPath;
            }

            if ((null != driveInfo) && (DriveType.CDRom == driveInfo.DriveType))
            {
                if (driveInfo.IsReady)
                {
                    // can only check volume label when the drive is ready
                    currentVolumeLabel = driveInfo.VolumeLabel;
                }
                else
                {
                    currentVolumeLabel = "";
                }
            }
            else
            {
                currentVolumeLabel = uri.LocalPath;
            }
            currentPath = uri.LocalPath;
        }

        /// <summary>
        /// Resets playback and raises property changed events.
        /// </summary>
        /// <param name="isTerminated"> if true reset all else just the current player.</param>
        protected override void ResetPlayback(bool isTerminated)
        {
            // Only a terminating reset drops the source identity, titles, angles, chapter, menu
            // state and durations. A non-terminating reset leaves them and lets the base reset
            // just the player. The values are assigned through the properties, so listeners are
            // notified of each real change before the base reset runs.
            if (isTerminated)
            {
                currentDriveLetter = "";
                currentVolumeLabel = "";
                currentPath = "";

                Angles = EmptyAngle;
                CurrentAngleIndex = -1;

                Titles = EmptyTitles;
                CurrentTitleNumber = -1;
                CurrentChapterNumber = -1;

                IsMenuActive = false;
                TitleDuration = TimeSpan.FromSeconds(0);
                ChapterDuration = TimeSpan.FromSeconds(0);
            }
            base.ResetPlayback(isTerminated);
        }

        /// <summary>
        /// Handles the playback events.
        /// Overrides the base implementation to handle also other events.
        /// </summary>
        /// <param name="code"> the event code to pass to the events.</param>
        protected override void OnEvent(PlaybackEventCode code)
        {
            // The player is captured once, so the TitleChanged branch reads CanResume from the
            // same instance the switch started with.
            InternalPlaybackBase playback = CurrentPlayer;
            switch (code)
            {
                // A completed title and a stop both map to End.
                case PlaybackEventCode.Complete:
                    PlayState = MediaPlayerState.End;
                    break;
                case PlaybackEventCode.Stop:
                    PlayState = MediaPlayerState.End;
                    break;
                case PlaybackEventCode.Pause:
                    PlayState = MediaPlayerState.Paused;
                    break;
                // Play also pulls every control flag, plus position and duration, from the player
                // through SetPlaybackControlState.
                case PlaybackEventCode.Play:
                    PlayState = MediaPlayerState.Play;
                    SetPlaybackControlState();
                    break;
                // Read errors and unknown errors both become UnknownError and stop the current
                // playback. They pass the same argument to DoStopCurrentPlayback as copy
                // protection and eject do.
                case PlaybackEventCode.ErrorRead:
                case PlaybackEventCode.ErrorUnknown:
                    PlayState = MediaPlayerState.End;
                    ErrorCode = PlaybackErrorCode.UnknownError;
                    DoStopCurrentPlayback(true);
                    break;
                // Copy protection sets CopyProtected and stops playback. The license limitation
                // query is then handed to CustomExtensions.AsyncPatentActivation as a lambda
                // instead of being called inline in this switch.
                case PlaybackEventCode.CopyProtection:
                    PlayState = MediaPlayerState.End;
                    ErrorCode = PlaybackErrorCode.CopyProtected;
                    DoStopCurrentPlayback(true);
                    // do not block the playback thread : start a thread to handle this
                    CustomExtensions.AsyncPatentActivation(null, new Action(() =>
                    {
                        LicenseHelper.GetLimitation(Ellemex.License.LicenseLimitationId.NS_DIR_DVD_CAPABILITY, Ellemex.License.GetLimitation_Flag.Unlimited);
                    }));
                    break;
                case PlaybackEventCode.CPRMLicenseDialog:
                    OnCPRMLicenseDialogOpened();
                    break;
                case PlaybackEventCode.TitleChanged:
                    // The explicit notification fires even when the setter saw the same number.
                    // Listeners therefore still hear of a title switch that kept the same title
                    // number.
                    OnTitleChanged();
                    BeginReportPropertyChanged("CurrentTitleNumber");

                    if (null != playback)
                    {
                        CanResume = playback.CanResume;
                    }
                    break;
                case PlaybackEventCode.ChapterStart:
                    // The chapter notification is raised explicitly for the same reason as the
                    // title one: the setter stays silent when the number is unchanged.
                    OnChapterStart();
                    BeginReportPropertyChanged("CurrentChapterNumber");
                    break;
                case PlaybackEventCode.SignalUpdate:
                    SetPlaybackControlState();
                    break;
                case PlaybackEventCode.NumberOfAnglesChanged:
                    // A change in the number of angles reloads Angles, and LoadAngles resets
                    // CurrentAngleIndex before it reads the player's value.
                    LoadAngles();
                    break;
                case PlaybackEventCode.Ejected:
                    // An eject ends and stops playback. The stored source identity is cleared
                    // separately, in OnEjectCompleted.
                    PlayState = MediaPlayerState.End;
                    DoStopCurrentPlayback(true);
                    break;
            }

            // The base handler always runs after the switch, including for codes not listed here.
            base.OnEvent(code);//handle real events
        }

        private void OnTitleChanged()
        {
            // SetPlaybackControlState runs first and sets Position and Duration from the player.
            // The lines below then reset Position to zero for the new title and copy Duration into
            // TitleDuration. Example: if the player reports title 2, CurrentTitleNumber becomes 2
            // and the chapter becomes 0. If it reports a negative number, the chapter becomes -1.
            // Angles are then reloaded for the new title.
            SetPlaybackControlState();

            InternalPlaybackBase playback = CurrentPlayer;
            if (null != playback)
            {
                CanSeek = playback.CanSeek();

                Duration = playback.Duration;
                Position = TimeSpan.FromSeconds(0);
                TitleDuration = Duration;
                CurrentTitleNumber = playback.CurrentTitleNumber;
                if (CurrentTitleNumber < 0)
                {
                    CurrentChapterNumber = -1;
                }
                else
                {
                    CurrentChapterNumber = 0;
                }

                LoadAngles();
            }
            else
            {
                // With no player, seeking is disabled and every duration, position and number goes
                // back to its empty value.
                CanSeek = false;

                Duration = TimeSpan.FromMilliseconds(0);
                TitleDuration = TimeSpan.FromMilliseconds(0);
                Position = TimeSpan.FromSeconds(0);
                CurrentTitleNumber = -1;
                CurrentChapterNumber = -1;
            }
        }

        private void OnChapterStart()
        {
            // Refreshes the control flags first and then copies the title and chapter numbers from
            // the player. ChapterDuration is not changed here.
            SetPlaybackControlState();

            InternalPlaybackBase playback = CurrentPlayer;
            if (null != playback)
            {
                CurrentTitleNumber = playback.CurrentTitleNumber;
                CurrentChapterNumber = playback.CurrentChapterNumber;
            }
            else
            {
                CurrentTitleNumber = -1;
                CurrentChapterNumber = -1;
            }
        }

        /// <summary>
        /// Copies every capability flag, plus position and duration, from the current player; with
        /// no player, all flags become false and the times become zero. Play, SignalUpdate, title
        /// changes and chapter starts call it. Each assignment goes through a property setter, so
        /// only values that differ raise notifications.
        /// </summary>
        private void SetPlaybackControlState()
        {
            InternalPlaybackBase playback = CurrentPlayer;
            if (null != playback)
            {
                CanPause = playback.CanPause();
                CanStop = playback.CanStop();

                CanSelectTitleMenu = playback.CanSelectTitleMenu;

                Position = playback.Position;
                Duration = playback.Duration;

                CanResume = playback.CanResume;

                IsMenuActive = playback.IsMenuActive();
                CanSelectRootMenu = playback.CanSelectRootMenu;

                CanPrevious = playback.CanPrevious();
                CanNext = playback.CanNext();

                CanFastForward = playback.CanForward();
                CanFastBackward = playback.CanBackward();
            }
            else
            {
                CanPause = false;
                CanStop = false;
                CanFastForward = false;
                CanFastBackward = false;

                CanSelectRootMenu = false;
                CanSelectTitleMenu = false;
                IsMenuActive = false;

                CanPrevious = false;
                CanNext = false;

                CanResume = false;

                Position = TimeSpan.FromMilliseconds(0);
                Duration = TimeSpan.FromMilliseconds(0);
            }
        }

        #region Region code

        /// <summary>
        /// Gets the drive region codes.
        /// </summary>
        public IList<int> DriveRegionCodes
        {
            get
            {
                // Returns the player's list, or a new empty list on each call when no player
                // exists.
                InternalPlaybackBase playback = CurrentPlayer;
                if (null != playback)
                {
                    return playback.DriveRegionCodes;
                }
                else
                {
                    return new List<int>();
                }
            }
        }

        /// <summary>
        /// Gets the drive region changed counter.
        /// </summary>
        public int DriveRegionCounter
        {
            get
            {
                // Reports 0 when there is no player.
                InternalPlaybackBase playback = CurrentPlayer;
                if (null != playback)
                {
                    return playback.DriveRegionCounter;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the disc region codes.
        /// </summary>
        public IList<int> DiscRegionCodes
        {
            get
            {
                InternalPlaybackBase playback = CurrentPlayer;
                if (null != playback)
                {
                    return playback.DiscRegionCodes;
                }
                else
                {
                    return new List<int>();
                }
            }
        }

        /// <summary>
        /// Changes the region code.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ChangeRegionCode(int oldRegionCode, int newRegionCode)
        {
            // Unlike the other commands, this one goes through Playback_Invoke. Exceptions from
            // the player are traced and not rethrown.
            Playback_Invoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback)
                    {
                        playback.ChangeRegionCode(oldRegionCode, newRegionCode);
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Returns false when there is no player, and SetupFinalized treats that as a failed check.
        /// The three region properties are announced only when a player performed the validation.
        /// </summary>
        private bool ValidateRegionCode()
        {
            bool ret = false;
            InternalPlaybackBase playback = CurrentPlayer;
            if (null != playback)
            {
                ret = playback.ValidateRegionCode();

                // report region code changed event since ValidateRegionCode may change region code database in the idrive
                BeginReportPropertyChanged("DriveRegionCodes", "DriveRegionCounter", "DiscRegionCodes");
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// Gets the value indicating if the menu is active.
        /// </summary>
        public bool IsMenuActive
        {
            get
            {
                return isMenuActive;
            }
            private set
            {
                // Focus is requested on RenderSurface, through BeginInvoke, only when the value
                // changes to true. Leaving a menu does not move focus.
                if (isMenuActive != value)
                {
                    isMenuActive = value;
                    BeginReportPropertyChanged("IsMenuActive");

                    if (value)
                    {
                        BeginInvoke(new Action(() =>
                        {
                            RenderSurface.SetFocus();
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Goes to root menu.
        /// </summary>
        /// <remarks>
        /// If the current media does not contains root menu then it stops at the last title.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void GoToRootMenu()
        {
            // The player call runs inside a delegate given to Playback_BeginInvoke. CurrentPlayer
            // is read when the delegate runs, not when the method is called. Exceptions are traced
            // and not rethrown; the menu and resume commands below follow the same pattern.
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback)
                    {
                        playback.GoToRootMenu();
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Goes to title menu.
        /// </summary>
        /// <remarks>
        /// If the current media does not contains title menu then it stops at the last title.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void GoToTitleMenu()
        {
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback)
                    {
                        playback.GoToTitleMenu();
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Plays from last choose point
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Resume()
        {
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback)
                    {
                        playback.Resume();
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Refreshed from the player by SetPlaybackControlState and on TitleChanged events. Other
        /// code in the same assembly may also set it through the internal setter.
        /// </summary>
        public bool CanResume
        {
            get
            {
                return canResume;
            }
            internal set
            {
                if (canResume != value)
                {
                    canResume = value;
                    BeginReportPropertyChanged("CanResume");
                }
            }
        }

        /// <summary>
        /// Leaves the current still state.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void StillOff()
        {
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback)
                    {
                        playback.StillOff();
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Refreshed by SetPlaybackControlState, which sets it to false when no player exists.
        /// </summary>
        public bool CanSelectRootMenu
        {
            get
            {
                return canSelectRootMenu;
            }
            private set
            {
                if (canSelectRootMenu != value)
                {
                    canSelectRootMenu = value;
                    BeginReportPropertyChanged("CanSelectRootMenu");
                }
            }
        }

        public bool CanSelectTitleMenu
        {
            get
            {
                return canSelectTitleMenu;
            }
            private set
            {
                if (canSelectTitleMenu != value)
                {
                    canSelectTitleMenu = value;
                    BeginReportPropertyChanged("CanSelectTitleMenu");
                }
            }
        }

        /// <summary>
        /// Assigned only in DoStart. ResetPlayback does not clear it, so the value from the last
        /// start remains until the next start.
        /// </summary>
        public bool IsRootMenuExisting
        {
            get
            {
                return isRootMenuExisting;
            }
            private set
            {
                if (isRootMenuExisting != value)
                {
                    isRootMenuExisting = value;
                    BeginReportPropertyChanged("IsRootMenuExisting");
                }
            }
        }

        public bool IsTitleMenuExisting
        {
            get
            {
                return isTitleMenuExisting;
            }
            private set
            {
                if (isTitleMenuExisting != value)
                {
                    isTitleMenuExisting = value;
                    BeginReportPropertyChanged("IsTitleMenuExisting");
                }
            }
        }

        /// <summary>
        /// Cleared when the current player is disposed; the setter raises a notification only on a
        /// real change.
        /// </summary>
        public bool IsTransiting
        {
            get
            {
                return isTransiting;
            }
            private set
            {
                if (isTransiting != value)
                {
                    isTransiting = value;
                    BeginReportPropertyChanged("IsTransiting");
                }
            }
        }

        /// <summary>
        /// Sends a mouse event to the current player.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void SendMouseEvent(MouseEventParameter args)
        {
            // Mouse events reach the player only while a menu is active. IsMenuActive is read when
            // the delegate runs, not when the event is sent. Keyboard events below are forwarded
            // whether or not a menu is active.
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback && IsMenuActive)
                    {
                        playback.SendMouseEvent(args);
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Sends a keyboard event to the current player.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void SendKeyboardEvent(bool isPressed, Key key)
        {
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback)
                    {
                        playback.SendKeyboardEvent(isPressed, key);
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Selects the title.
        /// </summary>
        /// <param name="titleNumber"> A title number in [0, Titles.Count). </param>
        public void GoTo(int titleNumber)
        {
            // Passes -1 as the chapter and -1 as the position, meaning that no specific chapter or
            // position is requested.
            Playback_BeginInvoke(new Action(() =>
            {
                ImplementSelectionChange(titleNumber, -1, -1);
            }
            ));
        }

        /// <summary>
        /// Goes the title.
        /// </summary>
        /// <param name="titleNumber"> A title number in [0, Titles.Count). </param>
        /// <param name="chapterNumber"> A chapter number in [0, Chapters.Count] or -1 if no specific chapter is required. </param>
        public void GoTo(int titleNumber, int chapterNumber)
        {
            Playback_BeginInvoke(new Action(() =>
            {
                // Passes the given chapter with position -1, so the player chooses the position
                // within that chapter.
                ImplementSelectionChange(titleNumber, chapterNumber, -1);
            }
            ));
        }

        /// <summary>
        /// Implements the selction change.
        /// </summary>
        /// <param name="titleNumber"> The title number. </param>
        /// <param name="chapterNumber"> The chapter number. </param>
        /// <param name="position"> The position. </param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ImplementSelectionChange(int titleNumber, int chapterNumber, long position)
        {
            // Always runs inside a delegate from GoTo. A missing player makes it do nothing, and
            // player exceptions are traced.
            try
            {
                InternalPlaybackBase playback = CurrentPlayer;
                if (null != playback)
                {
                    playback.ImplementSelectionChange(titleNumber, chapterNumber, position);
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }

        #region Bookmark

        /// <summary>
        /// Gets the bookmarks.
        /// </summary>
        /// <value> The bookmarks. </value>
        public ReadOnlyCollection<Bookmark> Bookmarks
        {
            // Returns a copy made under the lock, so callers can enumerate it while DoSetBookmark
            // changes the list. The entries are the same objects as in the list, so their stream
            // fields can still change or be released later.
            get
            {
                lock (SyncObject)
                {
                    return new List<Bookmark>(bookmarks).AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Sets one bookmark
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void SetBookmark()
        {
            // Takes the bookmark through the delegate passed to Playback_BeginInvoke. Exceptions
            // from DoSetBookmark are traced there as well as inside it.
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    DoSetBookmark();
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Resumes the bookmark at current loaded drive and volume.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ResumeBookmark()
        {
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    DoResumeBookmark();
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
            ));
        }

        /// <summary>
        /// Determines whether given media ID has a bookmark.
        /// </summary>
        /// <param name="mediaId">
        /// The media ID to check for.
        /// </param>
        /// <returns>
        /// Returns true if the given media ID has a bookmark, else false.
        /// </returns>
        public bool HasMediaBookmark(string mediaId)
        {
            // Compares ids with the string == operator, which is ordinal and case-sensitive. The
            // lock keeps the scan consistent with concurrent additions and removals.
            lock (SyncObject)
            {
                foreach (Bookmark item in bookmarks)
                {
                    if (item.MediaId == mediaId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Implements the SetBookmark.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual void DoSetBookmark()
        {
            // Asks the player for a bookmark at the current position and merges it into the list
            // under the lock. Example: if an entry already exists for id "A", a new bookmark for
            // "A" replaces that entry's stream. A bookmark for "B" is added as a new entry. A
            // bookmark with an empty id is discarded and its stream is released.
            InternalPlaybackBase playback = CurrentPlayer;
            if (null == playback)
            {
                return;
            }

            try
            {
                Bookmark newBookmark = playback.CreateBookmarksAtCurrentPosition();
                if (null == newBookmark)
                {
                    // invalid to add an empty bookmark
                    return;
                }

                lock (SyncObject)
                {
                    Bookmark oldBookmark = this.bookmarks.Find(delegate(Bookmark item)
                    {
                        // A match needs a non-empty id, so bookmarks without an id never replace
                        // an existing entry.
                        return (0 < item.MediaId.Length) && (item.MediaId == newBookmark.MediaId);
                    });

                    // The existing entry object is kept, so references held by earlier Bookmarks
                    // snapshots see the new stream. Its DVD name and drive letter are updated to
                    // the current source.
                    if (null != oldBookmark)
                    {
                        // release the previous done
                        if (null != oldBookmark.BookmarkStream)
                        {
                            // must release it
                            // to release the string memory
                            Marshal.ReleaseComObject(oldBookmark.BookmarkStream);
                            oldBookmark.BookmarkStream = null;
                        }

                        // replace the new done
                        oldBookmark.BookmarkStream = newBookmark.BookmarkStream;
                        oldBookmark.DVDName = currentVolumeLabel;
                        oldBookmark.DriveLetter = currentDriveLetter;
                    }
                    else
                    {
                        // A bookmark with an id is stored with the current label and drive letter.
                        // One without an id could never be found again by DoResumeBookmark or
                        // DeleteBookmark, so its stream is released and nothing is stored.
                        if (newBookmark.MediaId.Length > 0) {
                            newBookmark.DVDName = currentVolumeLabel;
                            newBookmark.DriveLetter = currentDriveLetter;
                            bookmarks.Add(newBookmark);
                        } else {
                            if (null != newBookmark.BookmarkStream) {
                                // release the new done
                                // must release it
                                // to release the string memory
                                Marshal.ReleaseComObject(newBookmark.BookmarkStream);
                                newBookmark.BookmarkStream = null;
                            }
                        }
                    }

                    // The notification is raised in every branch, including the one where an
                    // empty-id bookmark was discarded and the list did not change.
                    BeginReportPropertyChanged("Bookmarks");
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }

        /// <summary>
        /// Runs directly on the calling thread, not through Playback_BeginInvoke, and has no
        /// exception handler. The entry is found by the player's current media id. Because
        /// DoSetBookmark never stores an empty id, an empty id here finds nothing and no
        /// notification is raised.
        /// </summary>
        public void DeleteBookmark()
        {
            InternalPlaybackBase playback = CurrentPlayer;
            if (null == playback)
            {
                return;
            }

            lock (SyncObject)
            {
                string mediaId = playback.BookmarkGetMediaID();

                Bookmark oldBookmark = this.bookmarks.Find(delegate(Bookmark item)
                {
                    return item.MediaId == mediaId;
                });

                if (null != oldBookmark)
                {
                    // release the previous done
                    if (null != oldBookmark.BookmarkStream)
                    {
                        // must release it
                        // to release the string memory
                        Marshal.ReleaseComObject(oldBookmark.BookmarkStream);
                        oldBookmark.BookmarkStream = null;
                    }

                    bookmarks.Remove(oldBookmark);

                    BeginReportPropertyChanged("Bookmarks");
                }
            }
        }

        /// <summary>
        /// Clears all bookmarks
        /// </summary>
        public void ClearAllBookmarks()
        {
            // Releases every stored stream before clearing the list. Dispose relies on this to
            // free the COM streams.
            lock (SyncObject)
            {
                foreach (Bookmark item in this.bookmarks)
                {
                    // release the previous done
                    if (null != item.BookmarkStream)
                    {
                        // must release it
                        // to release the string memory
                        Marshal.ReleaseComObject(item.BookmarkStream);
                        item.BookmarkStream = null;
                    }
                }
                bookmarks.Clear();

                BeginReportPropertyChanged("Bookmarks");
            }
        }

        /// <summary>
        /// Implements the ResumeBookmark.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual void DoResumeBookmark()
        {
            // Looks up the stored bookmark for the disc the player reports. It wraps that entry's
            // stream in a separate reference under the lock, and only after leaving the lock hands
            // the stream to the player. An empty media id, a missing entry or an entry without a
            // stream leaves playback unchanged.
            InternalPlaybackBase playback = CurrentPlayer;
            if (null == playback)
            {
                return;
            }

            try
            {
                string mediaId = playback.BookmarkGetMediaID();

                // do serialize
                if (mediaId.Length > 0)
                {
                    // The AutoComPtr is disposed when the using block ends, after the player has
                    // read from the stream.
                    using (AutoComPtr<IStream> bookmarkStreamPtr = new AutoComPtr<IStream>())
                    {
                        lock (SyncObject)
                        {
                            Bookmark bookmark = this.bookmarks.Find(delegate(Bookmark item)
                            {
                                return item.MediaId == mediaId;
                            });

                            // duplicate the stream
                            if (null != bookmark)
                            {
                                IStream srcBookmarkStream = bookmark.BookmarkStream;
                                if (null != srcBookmarkStream)
                                {
                                    // GetIUnknownForObject adds a reference and returns a raw
                                    // pointer. That pointer is wrapped as an IStream and attached
                                    // to the AutoComPtr. Marshal.Release then drops the reference
                                    // GetIUnknownForObject added, so the extra count is balanced.
                                    IntPtr pStream = Marshal.GetIUnknownForObject(srcBookmarkStream);
                                    bookmarkStreamPtr.Attach(Marshal.GetObjectForIUnknown(pStream) as IStream);
                                    Marshal.Release(pStream);
                                }
                            }
                        }

                        if (null != bookmarkStreamPtr.Ptr)
                        {
                            // The player is called outside the lock, so the bookmark list is not
                            // held while the player unserializes the stream.
                            playback.BookmarkUnserializeFromStream(bookmarkStreamPtr.Ptr);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }

        #endregion

        #region angle

        /// <summary>
        /// -1 means no angle is known. Subclasses may set it; SelectAngle and LoadAngles set it
        /// here.
        /// </summary>
        public int CurrentAngleIndex
        {
            get
            {
                return currentAngleIndex;
            }
            protected set
            {
                if (currentAngleIndex != value)
                {
                    currentAngleIndex = value;
                    BeginReportPropertyChanged("CurrentAngleIndex");
                }
            }
        }

        public ReadOnlyCollection<AngleInfo> Angles
        {
            get
            {
                return angles;
            }
            private set
            {
                // The collection is replaced, and Angles announced, only when EqualAll reports
                // that its contents differ.
                if (false == angles.EqualAll(value))
                {
                    angles = value;
                    BeginReportPropertyChanged("Angles");
                }
            }
        }

        public bool CanSelectAngle(int number)
        {
            // Returns the result of the delegate run through Playback_Invoke, and false when there
            // is no player.
            return this.Playback_Invoke<bool>(delegate()
            {
                InternalPlaybackBase playback = CurrentPlayer;
                return (null != playback) && playback.CanSelectAngle(number);
            }
           );
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void SelectAngle(int number)
        {
            Playback_BeginInvoke(new Action(() =>
            {
                try
                {
                    InternalPlaybackBase playback = CurrentPlayer;
                    if (null != playback)
                    {
                        // CurrentAngleIndex changes only when the player reports that the
                        // selection succeeded, so a refused angle leaves the old index in place.
                        if (playback.SelectAngle(number))
                        {
                            CurrentAngleIndex = number;
                        }
                    }
                }
                catch (Exception exception)
                {
                    MHStackTrace.Instance.Trace(exception);
                }
            }
           ));
        }

        private void LoadAngles()
        {
            // The index is reset first, so it stays -1 when there is no player or no view. With no
            // player, Angles keeps its previous contents.
            CurrentAngleIndex = -1;

            InternalPlaybackBase playback = CurrentPlayer;
            if (null != playback)
            {
                ICollectionView view = playback.GetAngles();
                if (null != view)
                {
                    // The view's source list becomes Angles, and the view's current position
                    // becomes CurrentAngleIndex.
                    Angles = (view.SourceCollection as List<AngleInfo>).AsReadOnly();
                    CurrentAngleIndex = view.CurrentPosition;
                }
                else
                {
                    Angles = EmptyAngle;
                }
            }
        }

        #endregion

        #region title

        /// <summary>
        /// Copied from Duration when the title changes, and reset to zero by a terminating reset.
        /// </summary>
        public TimeSpan TitleDuration
        {
            get
            {
                return titleDuration;
            }
            private set
            {
                if (titleDuration != value)
                {
                    titleDuration = value;
                    BeginReportPropertyChanged("TitleDuration");
                }
            }
        }

        /// <summary>
        /// Reset to zero by a terminating reset; the setter raises a notification only on a real
        /// change.
        /// </summary>
        public TimeSpan ChapterDuration
        {
            get
            {
                return chapterDuration;
            }
            private set
            {
                if (chapterDuration != value)
                {
                    chapterDuration = value;
                    BeginReportPropertyChanged("ChapterDuration");
                }
            }
        }

        public ReadOnlyCollection<TitleInfo> Titles
        {
            get
            {
                return titles;
            }
            private set
            {
                // As with Angles, the collection is replaced and announced only when EqualAll
                // reports a difference.
                if (false == titles.EqualAll(value))
                {
                    titles = value;
                    BeginReportPropertyChanged("Titles");
                }
            }
        }

        public int CurrentTitleNumber
        {
            get
            {
                return currentTitleNumber;
            }
            // Set on title changes, chapter starts and loads; -1 means no title is known.
            private set
            {
                if (currentTitleNumber != value)
                {
                    currentTitleNumber = value;
                    BeginReportPropertyChanged("CurrentTitleNumber");
                }
            }
        }

        public string CurrentTitleName
        {
            get
            {
                try
                {
                    // Example: with 3 titles, number 1 returns the name of the second title, while
                    // number 3 or -1 returns null. The catch also turns an out-of-range index into
                    // null.
                    if (currentTitleNumber < 0)
                        return null;

                    if (currentTitleNumber < titles.Count)
                        return titles[currentTitleNumber].TitleName;
                }
                catch (ArgumentOutOfRangeException)
                {
                    // nop
                }
                return null;
            }
        }

        public bool IsCurrentTitleHidden
        {
            get
            {
                try
                {
                    // Returns false whenever the current title number is outside the loaded Titles
                    // list.
                    if (currentTitleNumber < 0)
                        return false;

                    if (currentTitleNumber < titles.Count)
                        return titles[currentTitleNumber].IsHidden;
                }
                catch (ArgumentOutOfRangeException)
                {
                    // nop
                }
                return false;
            }
        }

        public int CurrentChapterNumber
        {
            get
            {
                return currentChapterNumber;
            }
            // 0 is set at the start of a title and -1 when no title is known.
            private set
            {
                if (currentChapterNumber != value)
                {
                    currentChapterNumber = value;
                    BeginReportPropertyChanged("CurrentChapterNumber");
                }
            }
        }

        public string CurrentChapterName
        {
            get
            {
                try
                {
                    // Example: with title 0 holding 4 chapters, chapter 2 returns the third
                    // chapter name, while chapter 4 or -1 returns null. Both the title and the
                    // chapter must lie inside the loaded lists.
                    if (currentTitleNumber < 0)
                        return null;

                    if (currentChapterNumber < 0)
                        return null;

                    if (currentTitleNumber < titles.Count && currentChapterNumber < titles[currentTitleNumber].Chapters.Count)
                        return titles[currentTitleNumber].Chapters[currentChapterNumber];
                }
                catch (ArgumentOutOfRangeException)
                {
                    // nop
                }
                return null;
            }
        }

        public string TheFirstChapterNameOfCurrentTitle
        {
            get
            {
                try
                {
                    // Indexes the first chapter without checking the chapter count. When that
                    // index is out of range and throws ArgumentOutOfRangeException, the catch
                    // returns null.
                    if (currentTitleNumber < 0)
                        return null;

                    if (currentTitleNumber < titles.Count)
                        return titles[currentTitleNumber].Chapters[0];
                }
                catch (ArgumentOutOfRangeException)
                {
                    // nop
                }
                return null;
            }
        }

        public bool CanSelectChapter(int titleNumber, int chapterNumber)
        {
            // Asks the player inside Playback_Invoke and returns its answer, or false without a
            // player.
            return this.Playback_Invoke<bool>(delegate()
            {
                InternalPlaybackBase playback = CurrentPlayer;
                return (null != playback) && playback.CanSelectChapter(titleNumber, chapterNumber);
            });
        }

        public bool CanSelectTitle(int index)
        {
            return this.Playback_Invoke<bool>(delegate()
            {
                InternalPlaybackBase playback = CurrentPlayer;
                // The range is checked against Titles before the player is asked. Example: with 4
                // titles, index 4 or -1 returns false, and short-circuit evaluation means the
                // player is never queried.
                return (null != playback) && ((index >= 0) && (index < Titles.Count)) && playback.CanSelectTitle(index);
            });
        }

        /// <summary>
        /// Unlike LoadAngles, this changes nothing when there is no player. On success the chapter
        /// number is left as it was.
        /// </summary>
        private void LoadTitles()
        {
            InternalPlaybackBase playback = CurrentPlayer;
            if (null != playback)
            {
                ICollectionView view = playback.GetTitles();
                if (null != view)
                {
                    Titles = (view.SourceCollection as List<TitleInfo>).AsReadOnly();
                    CurrentTitleNumber = view.CurrentPosition;
                }
                else
                {
                    Titles = EmptyTitles;
                    CurrentTitleNumber = -1;
                    CurrentChapterNumber = -1;
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void ImplementPrevious()
        {
            // Called through the base class. A missing player makes it do nothing, and exceptions
            // from the player are traced.
            try
            {
                InternalPlaybackBase playback = CurrentPlayer;
                if (null != playback)
                {
                    playback.Previous();
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void ImplementNext()
        {
            // Mirrors ImplementPrevious for the next step.
            try
            {
                InternalPlaybackBase playback = CurrentPlayer;
                if (null != playback)
                {
                    playback.Next();
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Bookmark streams are released before the base disposes the player, whatever the
            // disposing flag is.
            this.ClearAllBookmarks();

            base.Dispose(disposing);
        }

        #endregion
    }
}
