/*
 * Builds a disc player for the requested media type and wraps it behind observable properties for
 * streams, subtitles, timing, speed, rendering mode and stored settings. BuildPlayback picks and
 * sets up the player object, subscribes to its events and replays every stored setting onto it;
 * events from that player then refresh the cached properties through OnEvent. Most public commands
 * are handed to Playback_BeginInvoke and reach the player only if one exists, and their exceptions
 * are traced instead of rethrown. Two DispatcherTimers run after OnStarted: one polls position
 * every 0.1 s and applies pending seeks, the other optionally refreshes codec info every 3 s.
 * Stop, Complete, disposal and player replacement stop both timers and clear the cached state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using Ellemex.Framework.MediaLibrary.Helper;
using Ellemex.Library.Helper;
using System.Collections;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Ellemex.License;
using Olymp.Sdk.Helper;
using System.ComponentModel;
using Ellemex.Library.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace PlaybackLibrary
{
  /// <summary>
  /// Derived classes supply only Previous/Next navigation; everything else is routed to the
  /// InternalPlaybackBase held in currentPlayer.
  /// </summary>
  public abstract class PlaybackBuilder : BasicPlayback
  {
    /// <summary>
    /// Runs through Playback_BeginInvoke from Previous(); implementations are expected to use
    /// CurrentPlayer and may update CanPrevious.
    /// </summary>
    protected abstract void ImplementPrevious();

    /// <summary>
    /// Runs through Playback_BeginInvoke from Next(); the counterpart of ImplementPrevious.
    /// </summary>
    protected abstract void ImplementNext();

    #region Internal Member Variables

    /// <summary>
    /// The single live player; replaced in BuildPlayback and set to null when DoStopCurrentPlayback
    /// disposes it. Event handlers compare the sender against it to ignore a player that has
    /// already been replaced.
    /// </summary>
    private InternalPlaybackBase currentPlayer;
    /// <summary>
    /// Created in OnStarted with a 0.1 s interval; its tick either applies a pending seek or copies
    /// the player position into Position, ElapsedTime and RemainTime.
    /// </summary>
    private DispatcherTimer seekingTimer;
    /// <summary>
    /// Exists only while IsUpdateVideoAndAudioStreamEnabled is true and playback has started; it
    /// refreshes CurrentVideoStreamInfo and CurrentAudioCodecInfo every 3 s.
    /// </summary>
    private DispatcherTimer getVideoAndAudioInfoTimer;
    private bool isUpdateVideoAndAudioStreamEnabled = false;

    /// <summary>
    /// Format of the last stream passed to CheckAudioLicense. DoStart restores this same starting
    /// value, so the license check runs again for the first stream found after each start.
    /// </summary>
    private string lastAudioFormat = "NMPC.Audio.Format.Unknown..{CA8A70CB-C5A5-4e20-82F9-AC853D671EDA}";
    
    private Nullable<AudioCodecInfo> currentAudioCodecInfo;
    private int currentAudioIndex = -1;
    /// <summary>
    /// Initialized from the static empty collection, so bindings never see null before the first
    /// load; the static field is set before any instance initializer reads it.
    /// </summary>
    private ReadOnlyCollection<AudioStreamInfo> audioStreams = EmptyAudio;
    private bool isSecondaryAudioOn;
    private int currentSecondaryAudioIndex = -1;
    private ReadOnlyCollection<AudioStreamInfo> secondaryAudioStreams = EmptyAudio;

    private bool isSubtitleEnabled;
    private int currentSubtitleIndex = -1;
    private ReadOnlyCollection<SubtitleInfo> subtitles = EmptySubtitle;
    /// <summary>
    /// Only changes through its public setter; nothing in this class reads the player to fill it,
    /// and SelectSubtitleStyle does not update it.
    /// </summary>
    private int currentSubtitleStyleIndex = -1;

    private Nullable<VideoStreamInfo> currentVideoStreamInfo;
    private ReadOnlyCollection<VideoStreamInfo> videoStreams = EmptyVideo;
    private int currentVideoIndex = -1;
    private bool isSecondaryVideoOn;
    private ReadOnlyCollection<VideoStreamInfo> secondaryVideoStreams = EmptyVideo;
    private int currentSecondaryVideoIndex = -1;

    private bool isMuted;

    private bool canFastForward;
    private bool canFastBackward;
    private bool canPrevious;
    private bool canNext;

    /// <summary>
    /// Stays null until SetRenderingModeControl runs after setup; SetRenderingMode does nothing
    /// while it is null.
    /// </summary>
    private IEnumerable<string> renderingModes;
    private string renderingMode;
    /// <summary>
    /// Mode that SetRenderingModeControl tries to apply to each newly set up player, if that player
    /// lists it.
    /// </summary>
    private string defaultRenderingMode = "NMPC.RenderingMode.Stretch..{B571BEB6-EABD-49AD-B6FB-37236A312E1E}";
    private RenderingPanel renderSurface;
    /// <summary>
    /// Last size requested through DisplayArea; kept so BuildPlayback can pass it to a player
    /// created later. A zero width or height means no size is applied.
    /// </summary>
    private Size displayArea = new Size(0, 0);

    private TimeSpan duration;
    private TimeSpan position;
    private bool canSeek;
    private TimeSpan remainTime;
    private TimeSpan elapsedTime;
    /// <summary>
    /// Pending seek target in milliseconds, or -1 when none is pending. Seek writes it, and the
    /// seeking timer takes and clears it atomically with Interlocked.Exchange.
    /// </summary>
    private long toSeekPosition = -1;

    /// <summary>
    /// Maps an audio format string to the license limitation CheckAudioLicense must check. Some
    /// keys are a format with its channel count appended as decimal digits; CheckAudioLicense tries
    /// the plain format first and then format plus channel count, so the same format with 2 or 6
    /// channels resolves to its own entry.
    /// </summary>
    private static readonly Dictionary<string, LicenseLimitationId> AudioFormatToLicenseIdMap = new Dictionary<string, LicenseLimitationId>
    {
      { "NMPC.Audio.Format.MPEG1..{D65D4A6C-4F58-41ab-8962-C1E58428C93D}",          LicenseLimitationId.NDL_BM_DOLBY_DIGITAL_PLUS },
      { "NMPC.Audio.Format.MPEG1.DRC..{0532FDBA-DAD0-45e3-B28C-5FBDAB9E3780}",      LicenseLimitationId.NDL_BM_DOLBY_DIGITAL_PLUS },
      { "NMPC.Audio.Format.MPEG2..{A58ED8A2-3775-4c90-A249-39D9B75EBEE9}",          LicenseLimitationId.NDL_BM_DOLBY_DIGITAL_PLUS },
      { "NMPC.Audio.Format.MPEG2.DRC..{0D6712AE-2188-45f3-A256-1FBE7C37510F}",      LicenseLimitationId.NDL_BM_DOLBY_DIGITAL_PLUS },
      { "NMPC.Audio.Format.AC3..{3CEA60F9-7153-4a73-AA63-493AAEC5DD3D}2",           LicenseLimitationId.NDL_BM_DOLBY_AudioAC3_AsDivX },
      { "NMPC.Audio.Format.AC3..{3CEA60F9-7153-4a73-AA63-493AAEC5DD3D}6",           LicenseLimitationId.NDL_BM_DOLBY_AudioAC3_AsDivX },
    };

    /// <summary>
    /// Reset to the normal speed on Stop, Complete and termination; otherwise it changes only
    /// through OnSpeedChanged when the player reports a new speed.
    /// </summary>
    private double speed = Constants.playbackNormalSpeed;
    
    private int defaultAudioLanguage = Constants.defaultLanguageCode; // English
    private int defaultSubtitleLanguage = Constants.defaultLanguageCode; // English
    private int defaultMenuLanguage = Constants.defaultLanguageCode; // English
    /// <summary>
    /// The fields from here to the end of the region keep settings made before a player exists;
    /// BuildPlayback pushes every one of them onto each new player.
    /// </summary>
    private AudioOutputMode audioOutputMode;
    private int compressionLevel;
    
    private string dynamicRangeControl = "";
    private bool isAudioPostProcessingDisabled;
    
    private bool isHardwareAccelerationEnabled;
    private string deinterlacingMode;

    private bool isSplitScreenEnabled;
    private double enhancedResizeSharpness;
    #endregion


    #region Constructors
    /// <summary>
    /// The target type is fixed for the object's lifetime and decides, through CanSetRenderingMode,
    /// whether rendering modes may be changed. The rendering panel is created at once, so
    /// RenderSurface is available before any playback.
    /// </summary>
    protected PlaybackBuilder(RenderingTargetType type)
    {
      TargetType = type;
      renderSurface = new RenderingPanel(this);
    }

    /// <summary>
    /// Defaults to a window-handle target, on which rendering modes can be changed.
    /// </summary>
    protected PlaybackBuilder()
      : this(RenderingTargetType.WinHandle)
    {
    }
    #endregion // Constructors

    /// <summary>
    /// Set by BuildPlayback only when a player was created for the type, and reset to Unknown when
    /// DoStopCurrentPlayback disposes the player.
    /// </summary>
    public MediaDiscType CurrentDiscType { get; private set; }
    
    internal InternalPlaybackBase CurrentPlayer {get{ return currentPlayer;}}

    /// <summary>
    /// The flag changes at once, but starting or stopping the 3 s info timer is queued through
    /// Playback_BeginInvoke. Turning it on while stopped only records the wish: OnStarted creates
    /// the timer later. Setting the same value again does nothing.
    /// </summary>
    public bool IsUpdateVideoAndAudioStreamEnabled
    {
      get
      {
        return isUpdateVideoAndAudioStreamEnabled;
      }
      set
      {
        if (isUpdateVideoAndAudioStreamEnabled != value)
        {
          isUpdateVideoAndAudioStreamEnabled = value;
          Playback_BeginInvoke(new Action(() =>
          {
            if (isUpdateVideoAndAudioStreamEnabled && getVideoAndAudioInfoTimer == null)
            {
              // The timer is bound to Dispatcher.CurrentDispatcher, the dispatcher of the thread
              // running this queued action, so its ticks arrive on that thread.
              getVideoAndAudioInfoTimer = new DispatcherTimer(TimeSpan.FromSeconds(3), DispatcherPriority.Background, GetVideoAndAudioInfoTimer_Tick, Dispatcher.CurrentDispatcher);
              getVideoAndAudioInfoTimer.Start();
            }
            else if (!isUpdateVideoAndAudioStreamEnabled && getVideoAndAudioInfoTimer != null)
            {
              getVideoAndAudioInfoTimer.Stop();
              getVideoAndAudioInfoTimer = null;
            }
          }));
        }
      }
    }
    
    #region PlaybackEvent
    /// <summary>
    /// Events from any object other than the current player are dropped, so a replaced player that
    /// still raises events cannot change state. When CheckPlaybackAccess fails, the event code is
    /// copied into the queued call instead of being handled on the raising thread.
    /// </summary>
    private void currentPlayer_PlaybackEvent(object sender, PlaybackEventArgs e)
    {
      if (sender == currentPlayer)
        if (CheckPlaybackAccess())
        {
          OnPlaybackEvent(e.eventCode);
        }
        else
          Playback_BeginInvoke(new Action<PlaybackEventCode>((PlaybackEventCode eventCode) =>
          {
            OnPlaybackEvent(eventCode);
          }), new object[] { e.eventCode });
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void OnPlaybackEvent(PlaybackEventCode code)
    {
      try
      {
        OnEvent(code);
      }
      catch (Exception ex)
      {
        MHStackTrace.Instance.Trace(ex);
      }
    }

    /// <summary>
    /// Complete and Stop end the timers and clear timing, speed, mute and navigation flags; stream
    /// lists are left in place until ResetPlayback. A title change reloads every stream list, a
    /// speed change re-reads the speed, and a change in audio stream count reloads only the primary
    /// audio list. Overrides should call this base to keep that state current.
    /// </summary>
    protected virtual void OnEvent(PlaybackEventCode code)
    {
      if (CurrentPlayer == null)
        return;

      if ((code == PlaybackEventCode.Complete) || (code == PlaybackEventCode.Stop))
      {
        if (seekingTimer != null)
        {
          seekingTimer.Stop();
          seekingTimer = null;
        }

        if (getVideoAndAudioInfoTimer != null)
        {
          getVideoAndAudioInfoTimer.Stop();
          getVideoAndAudioInfoTimer = null;
        }

        CanSeek = false;
        Duration = TimeSpan.FromSeconds(0);
        Position = TimeSpan.FromSeconds(0);
        RemainTime = TimeSpan.FromSeconds(0);
        ElapsedTime = TimeSpan.FromSeconds(0);
        Speed = Constants.playbackNormalSpeed;

        // Only the cached flag is cleared here; no SetMute call is sent to the player.
        Mute = false; // Added the changing of mute to the playback lib

        // Fast playtiming
        CanFastBackward = false;
        CanFastForward = false;

        CanPrevious = false;
        CanNext = false;
      }
      else if (code == PlaybackEventCode.TitleChanged)
      {
        LoadVideoStream();
        LoadAudioStreams();
        LoadSecondaryVideoStreams();
        LoadSecondaryAudioStreams();
        LoadSubtitles();
      }
      else if (code == PlaybackEventCode.SpeedChanged)
      {
        OnSpeedChanged();
      }
      else if(code == PlaybackEventCode.NumberOfAudioStreamsChanged)
      {
        LoadAudioStreams();
      }
    }
    #endregion // PlaybackEvent

    #region Audio

    /// <summary>
    /// Settable callback; this class never invokes it.
    /// </summary>
    public Func<object, bool> ShortcutCallback { get; set; }

    /// <summary>
    /// Index into AudioStreams, or -1 when no stream is current. It is set from the player's
    /// collection position on load and after a successful selection.
    /// </summary>
    public int CurrentAudioIndex
    {
      get
      {
        return currentAudioIndex;
      }
      private set
      {
        if (currentAudioIndex != value)
        {
          currentAudioIndex = value;
          BeginReportPropertyChanged("CurrentAudioIndex");
        }
      }
    }

    /// <summary>
    /// Raises the change notification only when EqualAll reports that the new collection differs,
    /// so reloading an identical list does not notify bindings.
    /// </summary>
    public ReadOnlyCollection<AudioStreamInfo> AudioStreams
    {
      get
      {
        return audioStreams;
      }
      private set
      {
        if (!audioStreams.EqualAll(value))
        {
          audioStreams = value;
          BeginReportPropertyChanged("AudioStreams");
        }
      }
    }

    /// <summary>
    /// A notification is raised when the value changes between null and non-null, or when both have
    /// a value and Equals reports a difference; two nulls or equal values stay silent.
    /// </summary>
    public Nullable<AudioCodecInfo> CurrentAudioCodecInfo
    {
      get
      {
        return currentAudioCodecInfo;
      }
      private set
      {
        if ((currentAudioCodecInfo.HasValue != value.HasValue) || (currentAudioCodecInfo.HasValue && (!currentAudioCodecInfo.Value.Equals(value.Value))))
        {
          currentAudioCodecInfo = value;
          BeginReportPropertyChanged("CurrentAudioCodecInfo");
        }
      }
    }

    /// <summary>
    /// Waits for the answer through Playback_Invoke and returns false when no player exists.
    /// </summary>
    public bool CanSelectAudio(int number)
    {
      return Playback_Invoke<bool>(new Func<bool>(() =>
      {
        InternalPlaybackBase player = CurrentPlayer;
        if (player != null)
        {
          return player.CanSelectAudio(number);
        }

        return false;
      }));
    }

    /// <summary>
    /// Queued and does not report success; CurrentAudioIndex changes later, and only if the player
    /// accepts the index.
    /// </summary>
    public void SelectAudio(int number)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        DoSelectAudio(number);
      }));
    }

    /// <summary>
    /// Only ResetPlayback writes this, always to false; secondary audio switching in this class
    /// does not update it.
    /// </summary>
    public bool IsSecondaryAudioOn
    {
      get
      {
        return isSecondaryAudioOn;
      }
      private set
      {
        if (isSecondaryAudioOn != value)
        {
          isSecondaryAudioOn = value;
          BeginReportPropertyChanged("IsSecondaryAudioOn");
        }
      }
    }

    public int CurrentSecondaryAudioIndex
    {
      get { return currentSecondaryAudioIndex; }
      set
      {
        if (currentSecondaryAudioIndex != value)
        {
          currentSecondaryAudioIndex = value;
          BeginReportPropertyChanged("CurrentSecondaryAudioIndex");
        }
      }
    }

    /// <summary>
    /// Returns null for a negative index, and also when the index is past the end of the list,
    /// because the ReadOnlyCollection indexer then throws ArgumentOutOfRangeException.
    /// </summary>
    public AudioStreamInfo? CurrentSecondaryAudioStreamInfo
    {
      get
      {
        try
        {
          return currentSecondaryAudioIndex >= 0 ? secondaryAudioStreams[currentSecondaryAudioIndex] : (AudioStreamInfo?)null;
        }
        catch (ArgumentOutOfRangeException)
        {
          return null;
        }
      }
    }

    public ReadOnlyCollection<AudioStreamInfo> SecondaryAudioStreams
    {
      get
      {
        return secondaryAudioStreams;
      }
      private set
      {
        if (!secondaryAudioStreams.EqualAll(value))
        {
          secondaryAudioStreams = value;
          BeginReportPropertyChanged("SecondaryAudioStreams");
        }
      }
    }

    public void SelectSecondaryAudio(int number)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        DoSelectSecondaryAudio(number);
      }));
    }

    /// <summary>
    /// Forwards the on/off request to the player without updating IsSecondaryAudioOn.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SwitchSecondaryAudioState(bool isActive)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            player.EnableSecondaryAudio(isActive);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    
    /// <summary>
    /// Rebuilds AudioStreams from the player's collection view and takes the view's current
    /// position as the active index. If that stream's format contains "HDA" (case-sensitive) or
    /// equals "UNKNOWN" (any case), the first stream that is neither is chosen and selected on the
    /// player. A license check then runs when the active format differs from the last one checked.
    /// Codec info is refreshed in every case where a player exists.
    /// </summary>
    protected void LoadAudioStreams()
    {
      // Cleared first so that bindings never see an index from the previous title paired with the
      // new list.
      CurrentAudioIndex = -1;
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        ICollectionView audioStreams = player.GetAudioStreams();

        if (audioStreams != null)
        {
          // The view's SourceCollection is expected to be a List of AudioStreamInfo; AsReadOnly
          // wraps that list rather than copying it.
          AudioStreams = (audioStreams.SourceCollection as List<AudioStreamInfo>).AsReadOnly();
          CurrentAudioIndex = audioStreams.CurrentPosition;
          if (CurrentAudioIndex >= 0 && CurrentAudioIndex < AudioStreams.Count 
            && (AudioStreams[CurrentAudioIndex].AudioFormat.Contains("HDA") || string.Compare(AudioStreams[CurrentAudioIndex].AudioFormat, "UNKNOWN", StringComparison.OrdinalIgnoreCase) == 0))
          {
            // Example: streams [HDA, unknown, plain] with position 0 scan to index 1, skip it
            // because it is unknown, and pick index 2. If every stream is HDA or unknown, the loop
            // finds nothing and the original index stays.
            for (int i = 0; i < AudioStreams.Count; i++)
            {
              if (!AudioStreams[i].AudioFormat.Contains("HDA") 
                  && 0 != string.Compare(AudioStreams[i].AudioFormat, "UNKNOWN", StringComparison.OrdinalIgnoreCase))
              {
                CurrentAudioIndex = i;
                // SelectAudio queues the switch on the player; the index is already set above so
                // the license check below looks at the replacement stream.
                SelectAudio(i);
                break;
              }
            }
          }

          // Comparing with lastAudioFormat means reloading the same format again, for example
          // after a title change, does not repeat the license check.
          if (CurrentAudioIndex >= 0 && CurrentAudioIndex < AudioStreams.Count 
              && AudioStreams[CurrentAudioIndex].AudioFormat != lastAudioFormat)
          {
            CheckAudioLicense(AudioStreams[CurrentAudioIndex].AudioFormat, AudioStreams[CurrentAudioIndex].ChannelCount);
            lastAudioFormat = AudioStreams[CurrentAudioIndex].AudioFormat;
          }
        }
        else
        {
          AudioStreams = EmptyAudio;
          CurrentAudioIndex = -1;
        }

        CurrentAudioCodecInfo = player.GetCurrentAudioCodecInfo();
      }
    }

    /// <summary>
    /// Same load pattern as LoadAudioStreams for the secondary list, without format substitution or
    /// license checks.
    /// </summary>
    private void LoadSecondaryAudioStreams()
    {
      CurrentSecondaryAudioIndex = -1;
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        ICollectionView audioStreams = player.GetSecondaryAudioStreams();

        if (audioStreams != null)
        {
          SecondaryAudioStreams = (audioStreams.SourceCollection as List<AudioStreamInfo>).AsReadOnly();
          CurrentSecondaryAudioIndex = audioStreams.CurrentPosition;
        }
        else
        {
          SecondaryAudioStreams = EmptyAudio;
          CurrentSecondaryAudioIndex = -1;
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void DoSelectAudio(int number)
    {
      try
      {
        InternalPlaybackBase player = CurrentPlayer;
        if (player != null)
        {
          if (player.SelectAudio(number))
          {
            CurrentAudioIndex = number;
            CurrentAudioCodecInfo = player.GetCurrentAudioCodecInfo();
          }
        }
      }
      catch (Exception ex)
      {
        MHStackTrace.Instance.Trace(ex);
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void DoSelectSecondaryAudio(int number)
    {
      try
      {
        InternalPlaybackBase player = CurrentPlayer;
        if (player != null)
        {
          if (player.SelectSecondaryAudio(number))
          {
            CurrentSecondaryAudioIndex = number;
          }
        }
      }
      catch (Exception ex)
      {
        MHStackTrace.Instance.Trace(ex);
      }
    }

    /// <summary>
    /// Checks whether the audio settings in the player are set to default digital output.
    /// </summary>
    /// <returns>true, if the settings are default</returns>
    public bool IsDefaultDigitalAudioSetting()
    {
      // Called directly rather than through Playback_Invoke; returns false when no player exists.
      InternalPlaybackBase player = CurrentPlayer;
      return player != null && player.IsDefaultDigitalAudioSetting();
    }
    
    /// <summary>
    /// Resolves the limitation id for a format from the map, trying the exact format and then
    /// format plus channel count. Formats with no entry are ignored. For a mapped format, it
    /// decides whether activation is needed, runs the asynchronous patent activation, and restarts
    /// playback from position 0 once activation has lifted the limitation.
    /// </summary>
    private void CheckAudioLicense(string audioFormat, int channelCount)
    {
      var foundLicense = false;
      
      var lookupId = audioFormat;
      // Example: with format F and 6 channels, F is tried first; if missing, F6 is tried and
      // becomes lookupId.
      if (AudioFormatToLicenseIdMap.ContainsKey(audioFormat))
      {
        foundLicense = true;
      }
      else if (AudioFormatToLicenseIdMap.ContainsKey(audioFormat + channelCount))
      {
        foundLicense = true;
        lookupId += channelCount;
      }

      if (foundLicense)
      {
        LicenseLimitationId licenseLimitationId;
        if(AudioFormatToLicenseIdMap.TryGetValue(lookupId, out licenseLimitationId))
        {
          // For the id that the channel-suffixed entries map to: when that exact limitation is not
          // granted but the general decode limitation is, the general id is used for the rest of
          // the check.
          if (licenseLimitationId == LicenseLimitationId.NDL_BM_DOLBY_AudioAC3_AsDivX
              && !LicenseHelper.GetLimitation(LicenseLimitationId.NDL_BM_DOLBY_AudioAC3_AsDivX, GetLimitation_Flag.CheckWithQueryLimitation | GetLimitation_Flag.NoDialog | GetLimitation_Flag.ExactMatch)
              && LicenseHelper.GetLimitation(LicenseLimitationId.NDL_BM_DOLBY_DigitalDecode, GetLimitation_Flag.CheckWithQueryLimitation | GetLimitation_Flag.NoDialog))
          {
            licenseLimitationId = LicenseLimitationId.NDL_BM_DOLBY_DigitalDecode;
          }

          // Activation is needed only when the limitation is not currently granted and the license
          // helper reports it can be activated for this id.
          var needActive = !LicenseHelper.GetLimitation(licenseLimitationId, GetLimitation_Flag.CheckWithQueryLimitation)
                           && LicenseHelper.GetActivatableFor(licenseLimitationId);

          var isLimited = false;
          // isLimited is written inside the callback and read only there; the method returns
          // before the callback necessarily runs.
          CustomExtensions.AsyncPatentActivation(null, () =>
          {
            isLimited = !LicenseHelper.GetLimitation(licenseLimitationId, GetLimitation_Flag.NormalCheck);
            if (needActive && !isLimited)
            {
              // Restart runs on a worker thread with the current URI and source type, starting
              // from position 0, so the newly licensed decoder is used; the last argument is
              // passed as true.
              SimpleTaskThreadPool.QueueUserWorkItem(() => StartPlayback(PlayUri, PlaySourceType, 0, true));
            }
          });
        }
      }
    }
    #endregion // Audio

    #region Subtitle
    /// <summary>
    /// Protected setter so derived players can report state; changes come from LoadSubtitles, the
    /// subtitle commands and ResetPlayback.
    /// </summary>
    public bool IsSubtitleEnabled
    {
      get
      {
        return isSubtitleEnabled;
      }
      protected set
      {
        if (isSubtitleEnabled != value)
        {
          isSubtitleEnabled = value;
          BeginReportPropertyChanged("IsSubtitleEnabled");
        }
      }
    }

    /// <summary>
    /// Index into Subtitles, or -1 when none; set from the player's position on load and after a
    /// successful SelectSubtitle.
    /// </summary>
    public int CurrentSubtitleIndex
    {
      get
      {
        return currentSubtitleIndex;
      }
      set
      {
        if (currentSubtitleIndex != value)
        {
          currentSubtitleIndex = value;
          BeginReportPropertyChanged("CurrentSubtitleIndex");
        }
      }
    }

    public ReadOnlyCollection<SubtitleInfo> Subtitles
    {
      get
      {
        return subtitles;
      }
      private set
      {
        if (!subtitles.EqualAll(value))
        {
          subtitles = value;
          BeginReportPropertyChanged("Subtitles");
        }
      }
    }

    public int CurrentSubtitleStyleIndex
    {
      get { return currentSubtitleStyleIndex; }
      set
      {
        if (currentSubtitleStyleIndex != value)
        {
          currentSubtitleStyleIndex = value;
          BeginReportPropertyChanged("CurrentSubtitleStyleIndex");
        }
      }
    }

    /// <summary>
    /// Forwards the style index only; CurrentSubtitleStyleIndex is not updated here.
    /// </summary>
    public void SelectSubtitleStyle(int index)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        InternalPlaybackBase player = CurrentPlayer;
        if (player != null)
          player.SelectSubtitleStyle(index);
      }));
    }

    /// <summary>
    /// Synchronous query through Playback_Invoke; false when no player exists.
    /// </summary>
    public bool CanSetSubtitleState()
    {
      return Playback_Invoke<bool>(new Func<bool>(() =>
      {
        InternalPlaybackBase player = CurrentPlayer;
        if (player != null)
        {
          return player.CanSetSubtitleState();
        }

        return false;
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetEnableSubtitle(bool isEnable)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            if (CurrentSubtitleIndex >= 0 && CurrentSubtitleIndex < Subtitles.Count)
            {
              player.SetSubtitleState(isEnable);
            }
            IsSubtitleEnabled = isEnable;
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetDefaultSubtitleState(bool isEnable)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            if (CurrentSubtitleIndex >= 0 && CurrentSubtitleIndex < Subtitles.Count)
            {
              player.SetSubtitleState(isEnable);
            }
            IsSubtitleEnabled = isEnable;
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    /// <summary>
    /// Synchronous query; false when no player exists.
    /// </summary>
    public bool CanSelectSubtitle(int number)
    {
      return Playback_Invoke<bool>(new Func<bool>(() =>
      {
        InternalPlaybackBase player = CurrentPlayer;
        if (player != null)
        {
          return player.CanSelectSubtitle(number);
        }

        return false;
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SelectSubtitle(int number)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            if (player.SelectSubtitle(number))
            {
              CurrentSubtitleIndex = number;
              IsSubtitleEnabled = true;
            }
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    /// <summary>
    /// The index is cleared first; when the player returns no view the list becomes empty, while
    /// IsSubtitleEnabled keeps its previous value.
    /// </summary>
    private void LoadSubtitles()
    {
      CurrentSubtitleIndex = -1;
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        ICollectionView subtitles = player.GetSubtitleStreams();

        if (subtitles != null)
        {
          Subtitles = (subtitles.SourceCollection as List<SubtitleInfo>).AsReadOnly();
          // The enabled flag is taken from the player before the index, so both reflect the
          // player's state after loading.
          IsSubtitleEnabled = player.IsSubtitleActive;
          CurrentSubtitleIndex = subtitles.CurrentPosition;
        }
        else
        {
          Subtitles = EmptySubtitle;
        }
      }
    }
    #endregion // Subtitle

    #region Video
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public Size GetVideoResolution
    {
      get 
      {
        Size videoResolution = new Size(0, 0);
        Playback_Invoke(new Action(() =>
        {
          try
          {
            InternalPlaybackBase player = CurrentPlayer;
            if (player != null)
              videoResolution = player.GetVideoResolution();
          }
          catch (Exception ex)
          {
            MHStackTrace.Instance.Trace(ex);
          }
        }));
        return videoResolution;
      }
    }

    /// <summary>
    /// Notifies only when EqualAll reports a difference, as for the audio lists.
    /// </summary>
    public ReadOnlyCollection<VideoStreamInfo> VideoStreams
    {
      get
      {
        return videoStreams;
      }
      private set
      {
        if (!videoStreams.EqualAll(value))
        {
          videoStreams = value;
          BeginReportPropertyChanged("VideoStreams");
        }
      }
    }

    public int CurrentVideoIndex
    {
      get
      {
        return currentVideoIndex;
      }
      private set
      {
        if (currentVideoIndex != value)
        {
          currentVideoIndex = value;
          BeginReportPropertyChanged("CurrentVideoIndex");
        }
      }
    }

    /// <summary>
    /// Same null-aware change test as CurrentAudioCodecInfo; the 3 s info timer may refresh it
    /// while playing.
    /// </summary>
    public VideoStreamInfo? CurrentVideoStreamInfo
    {
      get
      {
        return currentVideoStreamInfo;
      }
      private set
      {
        if ((currentVideoStreamInfo.HasValue != value.HasValue) || (currentVideoStreamInfo.HasValue && (!currentVideoStreamInfo.Value.Equals(value.Value))))
        {
          currentVideoStreamInfo = value;
          BeginReportPropertyChanged("CurrentVideoStreamInfo");
        }
      }
    }

    public ReadOnlyCollection<VideoStreamInfo> SecondaryVideoStreams
    {
      get
      {
        return secondaryVideoStreams;
      }
      private set
      {
        if (!secondaryVideoStreams.EqualAll(value))
        {
          secondaryVideoStreams = value;
          BeginReportPropertyChanged("SecondaryVideoStreams");
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SelectVideo(int number)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            if (player.SelectVideo(number))
            {
              CurrentVideoIndex = number;
              CurrentVideoStreamInfo = player.GetCurrentVideoStreamInfo();
            }
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    /// <summary>
    /// Only ResetPlayback writes this, always to false; SwitchSecondaryVideoState does not update
    /// it.
    /// </summary>
    public bool IsSecondaryVideoOn
    {
      get
      {
        return isSecondaryVideoOn;
      }
      private set
      {
        if (isSecondaryVideoOn != value)
        {
          isSecondaryVideoOn = value;
          BeginReportPropertyChanged("IsSecondaryVideoOn");
        }
      }
    }

    public int CurrentSecondaryVideoIndex
    {
      get { return currentSecondaryVideoIndex; }
      private set
      {
        if (currentSecondaryVideoIndex != value)
        {
          currentSecondaryVideoIndex = value;
          BeginReportPropertyChanged("CurrentSecondaryVideoIndex");
        }
      }
    }

    /// <summary>
    /// Returns null for a negative index or one past the end of the list, the latter through the
    /// caught ArgumentOutOfRangeException.
    /// </summary>
    public VideoStreamInfo? CurrentSecondaryVideoStreamInfo
    {
      get
      {
        try
        {
          return currentSecondaryVideoIndex >= 0 ? secondaryVideoStreams[currentSecondaryVideoIndex] : (VideoStreamInfo?)null;
        }
        catch (ArgumentOutOfRangeException)
        {
          return null;
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SelectSecondaryVideo(int number)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            if (player.SelectSecondaryVideo(number))
            {
              CurrentSecondaryVideoIndex = number;
            }
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SwitchSecondaryVideoState(bool isActive)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            player.EnableSecondaryVideo(isActive);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    /// <summary>
    /// Unlike the audio and subtitle loaders, the index is not cleared first; with a view it comes
    /// from the view's position, otherwise it becomes -1 together with an empty list and null
    /// stream info.
    /// </summary>
    private void LoadVideoStream()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        ICollectionView videoStreams = player.GetVideoStreams();

        if (videoStreams != null)
        {
          VideoStreams = (videoStreams.SourceCollection as List<VideoStreamInfo>).AsReadOnly();
          CurrentVideoIndex = videoStreams.CurrentPosition;
          CurrentVideoStreamInfo = player.GetCurrentVideoStreamInfo();
        }
        else
        {
          VideoStreams = EmptyVideo;
          CurrentVideoIndex = -1;
          CurrentVideoStreamInfo = null;
        }

      }
    }

    /// <summary>
    /// Secondary video counterpart of LoadVideoStream; an absent view clears the list and sets the
    /// index to -1.
    /// </summary>
    private void LoadSecondaryVideoStreams()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        ICollectionView videoStreams = player.GetSecondaryVideoStreams();

        if (videoStreams != null)
        {
          SecondaryVideoStreams = (videoStreams.SourceCollection as List<VideoStreamInfo>).AsReadOnly();
          CurrentSecondaryVideoIndex = videoStreams.CurrentPosition;
        }
        else
        {
          SecondaryVideoStreams = EmptyVideo;
          CurrentSecondaryVideoIndex = -1;
        }
      }
    }
    #endregion // Video

    #region Mute

    /// <summary>
    /// Cached state only; setting it does not reach the player, which SetMute does. OnEvent and
    /// ResetPlayback clear it.
    /// </summary>
    public bool Mute
    {
      get
      {
        return isMuted;
      }
      set
      {
        if (isMuted != value)
        {
          isMuted = value;
          BeginReportPropertyChanged("Mute");
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetMute(bool mute)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            if (player.SetMute(mute))
            {
              Mute = mute;
            }
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    /// <summary>
    /// Sets the new player volume.
    /// </summary>
    /// <param name="newValue">The new value for the player volume</param>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void ChangeVolume(double newValue)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            player.ChangeVolume(newValue);
          }
        }
        catch(Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetHighDefinitionUpscale(bool enabled)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            player.SetHighDefUpscale(enabled);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetAutoColor(bool enabled)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            player.SetAutoColor(enabled);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetFrameRateOptimization(bool enabled)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            player.SetFrameRateOptimization(enabled);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion // Mute

    #region Playback Controls
    /// <summary>
    /// Restores the last-checked format so the first audio load after this start always runs the
    /// license check. The player is started before the stream lists are read, so the lists reflect
    /// the started title.
    /// </summary>
    protected override void DoStart()
    {
        lastAudioFormat = "NMPC.Audio.Format.Unknown..{CA8A70CB-C5A5-4e20-82F9-AC853D671EDA}";

      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        player.StartPlayback();
        LoadAudioStreams();
        LoadSubtitles();
      }

      base.DoStart();
    }

    /// <summary>
    /// Starts the seeking timer on each start, and the info timer only when updates are enabled and
    /// it is not already running.
    /// </summary>
    protected override void OnStarted()
    {
      base.OnStarted();

      seekingTimer = new DispatcherTimer(TimeSpan.FromSeconds(0.1), DispatcherPriority.Background, seekingTimer_Tick, Dispatcher.CurrentDispatcher);
      seekingTimer.Start();

      if (isUpdateVideoAndAudioStreamEnabled && getVideoAndAudioInfoTimer == null)
      {
        getVideoAndAudioInfoTimer = new DispatcherTimer(TimeSpan.FromSeconds(3), DispatcherPriority.Background, GetVideoAndAudioInfoTimer_Tick, Dispatcher.CurrentDispatcher);
        getVideoAndAudioInfoTimer.Start();
      }
    }

    /// <summary>
    /// Asks the rendering panel for a new render window; the previous one is handed back through
    /// old.
    /// </summary>
    private System.Windows.Forms.UserControl GetRenderWindowInternal(out System.Windows.Forms.UserControl old)
    {
      return RenderSurface.CreateNewRenderWindow(out old);
    }

    /// <summary>
    /// On the dispatcher thread the window is created directly. From another thread the work goes
    /// through Invoke, and because a lambda cannot use an out parameter, the old window is captured
    /// into a local and copied to old afterwards.
    /// </summary>
    internal override System.Windows.Forms.UserControl GetRenderWindow(MediaDiscType sourceType, out System.Windows.Forms.UserControl old)
    {
      if (Dispatcher.CheckAccess())
      {
        return GetRenderWindowInternal(out old);
      }

      System.Windows.Forms.UserControl oldRenderWindow = null;
      var surface = (System.Windows.Forms.UserControl)Invoke(new Func<System.Windows.Forms.UserControl>(() => GetRenderWindowInternal(out oldRenderWindow)));
      old = oldRenderWindow;
      return surface;
    }

    /// <summary>
    /// Picks a player class from the disc type, replaces the current player, replays stored
    /// settings, then sets it up and applies target and display area on success. SetupFinalized
    /// runs whenever a player exists, even if setup failed, so rendering modes are always read.
    /// </summary>
    protected override void BuildPlayback(IntPtr renderWindowHandle, Uri uri, MediaDiscType sourceType, double startPosition)
    {
      InternalPlaybackBase newCurrentPlayer = null;

      switch (sourceType)
      {
        case MediaDiscType.VCD:
        case MediaDiscType.SVCD:
          newCurrentPlayer = new VCDPlayback(TargetType);
          break;
        case MediaDiscType.DVDVideo:
        case MediaDiscType.DVDAudio:
        case MediaDiscType.DVDDashVR:
        case MediaDiscType.DVDPlusVR:
          newCurrentPlayer = new DVDPlayback(TargetType);
          break;
        // SACD and every unlisted type produce no player and set InvalidArgument; the old player
        // is still disposed below and currentPlayer becomes null.
        case MediaDiscType.SACD:
        default:
          ErrorCode = PlaybackErrorCode.InvalidArgument;
          break;
      }

      // A new instance always differs from the old one, so the old player is detached and disposed
      // on every build. OnDisposingCurrentPlayer must run first so its events are unsubscribed and
      // the timers stopped before Dispose.
      if (currentPlayer != newCurrentPlayer)
      {
        if (currentPlayer != null)
        {
          OnDisposingCurrentPlayer();

          currentPlayer.Dispose();
        }

        currentPlayer = newCurrentPlayer;

        if (currentPlayer != null)
        {
          #region PlaybackEvent
          currentPlayer.PlaybackEvent += currentPlayer_PlaybackEvent;
          currentPlayer.EjectCompleted += currentPlayer_EjectCompleted;
          #endregion // PlaybackEvent
        }
      }

      if (currentPlayer != null)
      {
        CurrentDiscType = sourceType;

        // Every stored setting is pushed before Setup, so values chosen while no player existed
        // take effect on this one.
        currentPlayer.SetDefaultAudioLanguage(defaultAudioLanguage);
        currentPlayer.SetDefaultSubtitleLanguage(defaultSubtitleLanguage);
        currentPlayer.SetDefaultMenuLanguage(defaultMenuLanguage);
        
        currentPlayer.SetAudioOutputMode(audioOutputMode);
        currentPlayer.SetAudioPostProcessing(isAudioPostProcessingDisabled);
        currentPlayer.SetDynamicRangeControl(dynamicRangeControl, compressionLevel);

        currentPlayer.SetHardwareAcceleration(isHardwareAccelerationEnabled);
        currentPlayer.SetDeinterlacing(deinterlacingMode);
        currentPlayer.SetSplitScreen(isSplitScreenEnabled);

        currentPlayer.SetEnhancedResizeSharpness(enhancedResizeSharpness);

        // Setup runs only if nothing earlier set an error. If ErrorCode changes while Setup runs,
        // that error is kept and Setup's result is dropped.
        if (ErrorCode == PlaybackErrorCode.Success)
        {
          PlaybackErrorCode result = currentPlayer.Setup(renderWindowHandle, uri, sourceType, startPosition);
          if (ErrorCode == PlaybackErrorCode.Success)
          {
            ErrorCode = result;
            if (result == PlaybackErrorCode.Success)
            {
              // Can avoid some flickering in the window in case there is a size defined before startup and
              // the player starts immediatelly
              currentPlayer.SetTarget(renderWindowHandle);

              // Display Area
              Size newSize = displayArea;
              // A stored size of 0 in either dimension means none was set; fractional sizes are
              // truncated, so 640.7 becomes 640.
              if (newSize.Width > 0 && newSize.Height > 0)
              {
                currentPlayer.SetDisplayArea(0, 0, (int)newSize.Width, (int)newSize.Height);
              }
            }
          }
        }

        SetupFinalized();
      }
    }

    #region PlaybackEvent

    /// <summary>
    /// Forwards eject completion only from the current player, as with PlaybackEvent.
    /// </summary>
    private void currentPlayer_EjectCompleted(object sender, EjectCompletedEventArgs e)
    {
      if (currentPlayer == sender)
      {
        OnEjectCompleted(e);
      }
    }

    /// <summary>
    /// Stops both timers and unsubscribes from the current player's events. Callers invoke it
    /// before disposing the player; overrides should call this base.
    /// </summary>
    protected virtual void OnDisposingCurrentPlayer()
    {
      if (seekingTimer != null)
      {
        seekingTimer.Stop();
        seekingTimer = null;
      }

      if (getVideoAndAudioInfoTimer != null)
      {
        getVideoAndAudioInfoTimer.Stop();
        getVideoAndAudioInfoTimer = null;
      }

      if (currentPlayer != null)
      {
        #region PlaybackEvent
        currentPlayer.PlaybackEvent -= currentPlayer_PlaybackEvent;
        currentPlayer.EjectCompleted -= currentPlayer_EjectCompleted;
        #endregion // PlaybackEvent
      }
    }

    /// <summary>
    /// Called at the end of BuildPlayback when a player exists; the base version fills
    /// RenderingModes and CurrentRenderingMode from that player.
    /// </summary>
    protected virtual void SetupFinalized()
    {
      SetRenderingModeControl();
    }
    #endregion // PlaybackEvent

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected override void DoStopCurrentPlayback(bool disposing)
    {
      InternalPlaybackBase playbackObject = currentPlayer;

      if (disposing)
      {
        try
        {
          if (playbackObject != null)
          {
            playbackObject.Terminate();
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }
      
      base.DoStopCurrentPlayback(disposing);

      if (seekingTimer != null)
      {
        seekingTimer.Stop();
        seekingTimer = null;
      }

      if (getVideoAndAudioInfoTimer != null)
      {
        getVideoAndAudioInfoTimer.Stop();
        getVideoAndAudioInfoTimer = null;
      }

      if (disposing)
      {
        CurrentDiscType = MediaDiscType.Unknown;
        if (playbackObject != null)
        {
          OnDisposingCurrentPlayer();
          playbackObject.Dispose();
          playbackObject = null;
          currentPlayer = null;
        }
      }
    }

    /// <summary>
    /// When there is no player or the disc is already out, completion is raised at once with empty
    /// arguments and false is returned, so listeners waiting for completion still get it.
    /// </summary>
    protected override bool DoEjectDisc()
    {
      InternalPlaybackBase playbackObject = currentPlayer;
      if ((playbackObject != null) && !playbackObject.IsEjected)
      {
        return playbackObject.EjectDisc();
      }
      else
      {
        OnEjectCompleted(new EjectCompletedEventArgs());
        return false;
      }
    }

    /// <summary>
    /// On termination, clears every cached value, including stream lists, indices and the rendering
    /// mode, before the base reset; without termination only the base reset runs.
    /// </summary>
    protected override void ResetPlayback(bool isTerminated)
    {
      if (isTerminated)
      {
        CanSeek = false;
        Duration = TimeSpan.FromSeconds(0);
        Position = TimeSpan.FromSeconds(0);
        RemainTime = TimeSpan.FromSeconds(0);
        ElapsedTime = TimeSpan.FromSeconds(0);
        Speed = Constants.playbackNormalSpeed;

        Mute = false; // Added the changing of mute to the playback lib

        // Fast playtiming
        CanFastBackward = false;
        CanFastForward = false;

        CanPrevious = false;
        CanNext = false;

        IsSubtitleEnabled = false;
        Subtitles = EmptySubtitle;
        CurrentSubtitleIndex = -1;

        AudioStreams = EmptyAudio;
        SecondaryAudioStreams = EmptyAudio;
        CurrentAudioIndex = -1;
        CurrentSecondaryAudioIndex = -1;
        IsSecondaryAudioOn = false;

        VideoStreams = EmptyVideo;
        SecondaryVideoStreams = EmptyVideo;
        CurrentVideoIndex = -1;
        CurrentSecondaryVideoIndex = -1;
        IsSecondaryVideoOn = false;

        // Goes through the private setter, so bindings are notified that no mode is current.
        CurrentRenderingMode = null;
      }

      base.ResetPlayback(isTerminated);
    }

    public bool CanFastForward
    {
      get
      {
        return canFastForward;
      }
      protected set
      {
        if (canFastForward != value)
        {
          canFastForward = value;
          BeginReportPropertyChanged("CanFastForward");
        }
      }
    }

    public bool CanFastBackward
    {
      get
      {
        return canFastBackward;
      }
      protected set
      {
        if (canFastBackward != value)
        {
          canFastBackward = value;
          BeginReportPropertyChanged("CanFastBackward");
        }
      }
    }

    #region Internal Methods
    /// <summary>
    /// No-op without a player; no base call is made here.
    /// </summary>
    protected override void DoPlay()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player == null)
        return;

      player.Play();
    }

    protected override void DoPlayIgnorePlaybackStatus()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player == null)
        return;

      player.PlayIgnorePlaybackStatus();
    }

    /// <summary>
    /// The base DoPause runs even when no player exists.
    /// </summary>
    protected override void DoPause()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        player.Pause();
      }

      base.DoPause();
    }

    /// <summary>
    /// The player is stopped before the base stop, and the timers are stopped afterwards, so no
    /// position poll follows the stop.
    /// </summary>
    protected override void DoStop()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        player.Stop();
      }

      base.DoStop();

      if (seekingTimer != null)
      {
        seekingTimer.Stop();
        seekingTimer = null;
      }

      if (getVideoAndAudioInfoTimer != null)
      {
        getVideoAndAudioInfoTimer.Stop();
        getVideoAndAudioInfoTimer = null;
      }
    }

    protected override void DoStopTitle()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        player.StopTitle();
      }

      base.DoStopTitle();
    }

    /// <summary>
    /// Suspend is carried out with the player's Stop, followed by the base suspend; the timers are
    /// left running.
    /// </summary>
    protected override void DoSuspend()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        player.Stop();
      }

      base.DoSuspend();
    }

    /// <summary>
    /// Internal setter so the concrete players in this library can report whether previous
    /// navigation is possible.
    /// </summary>
    public bool CanPrevious
    {
      get
      {
        return canPrevious;
      }
      internal set
      {
        if (value != canPrevious)
        {
          canPrevious = value;
          BeginReportPropertyChanged("CanPrevious");
        }
      }
    }

    /// <summary>
    /// Queues the derived ImplementPrevious and returns immediately.
    /// </summary>
    public void Previous()
    {
      Playback_BeginInvoke(new Action(ImplementPrevious));
    }

    public bool CanNext
    {
      get
      {
        return canNext;
      }
      internal set
      {
        if (value != canNext)
        {
          canNext = value;
          BeginReportPropertyChanged("CanNext");
        }
      }
    }

    /// <summary>
    /// Queues the derived ImplementNext and returns immediately.
    /// </summary>
    public void Next()
    {
      Playback_BeginInvoke(new Action(ImplementNext));
    }
    #endregion // Internal Methods
    #endregion

    #region RenderingSurface
    public RenderingTargetType TargetType { get; private set; }

    /// <summary>
    /// Changing it tries to apply the mode at once through SetRenderingMode; the value is kept even
    /// if the mode cannot be applied now, and SetRenderingModeControl uses it for the next player.
    /// </summary>
    public string DefaultRenderingMode
    {
      get
      {
        return defaultRenderingMode;
      }
      set
      {
        if(defaultRenderingMode != value)
        {
          defaultRenderingMode = value;
          SetRenderingMode(defaultRenderingMode);
        }
      }
    }

    /// <summary>
    /// Compared by reference, so the new sorted sequence built on each SetRenderingModeControl call
    /// always raises a notification.
    /// </summary>
    public IEnumerable<string> RenderingModes
    {
      get
      {
        return renderingModes;
      }
      private set
      {
        if (!ReferenceEquals(renderingModes, value))
        {
          renderingModes = value;
          BeginReportPropertyChanged("RenderingModes");
        }
      }
    }
    public string CurrentRenderingMode
    {
      get
      {
        return renderingMode;
      }
      private set
      {
        if(renderingMode != value)
        {
          renderingMode = value;
          BeginReportPropertyChanged("CurrentRenderingMode");
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetRenderingMode(string mode)
    {
      var modes = RenderingModes;
      if (modes == null)
      {
        return;
      }

      if (CanSetRenderingMode() && !string.IsNullOrEmpty(mode) && modes.Contains(mode))
      {
        Playback_BeginInvoke(new Action(() =>
        {
          try
          {
            InternalPlaybackBase player = CurrentPlayer;
            if(player != null)
            {
              player.SetCurrentRenderingMode(mode);
              CurrentRenderingMode = player.GetCurrentMode();
            }
            defaultRenderingMode = mode;
          }
          catch (Exception ex)
          {
            MHStackTrace.Instance.Trace(ex);
          }
        }));
      }
    }

    /// <summary>
    /// Rendering modes cannot be changed on a D3DImage target; all other target types allow it.
    /// </summary>
    internal bool CanSetRenderingMode()
    {
      return (TargetType != RenderingTargetType.D3DImage);
    }

    /// <summary>
    /// Switches the player to DefaultRenderingMode when it is listed, not already current and
    /// allowed by the target, then publishes the sorted mode list and the resulting current mode.
    /// </summary>
    internal void SetRenderingModeControl()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if(player != null)
      {
        var mode = player.GetCurrentMode();
        var modes = player.GetRenderingModes();
        if(mode != DefaultRenderingMode && !string.IsNullOrEmpty(DefaultRenderingMode) && CanSetRenderingMode() && modes.Contains(DefaultRenderingMode))
        {
          player.SetCurrentRenderingMode(DefaultRenderingMode);
          mode = DefaultRenderingMode;
        }

        RenderingModes = SortRenderingModes(modes);
        CurrentRenderingMode = mode;
      }
    }

    /// <summary>
    /// Moves the four known stretch modes to the front in fixed order, followed by the rest.
    /// Example: [A, StretchAuto, Stretch] gives [Stretch, StretchAuto, A]. The result is lazy, and
    /// Except also drops duplicates from the remaining modes. Throws ArgumentNullException for
    /// null.
    /// </summary>
    internal static IEnumerable<string> SortRenderingModes(IEnumerable<string> modes)
    {
      if (modes == null)
      {
          throw new ArgumentNullException("modes");
      }

      var preferred = from mode in new []
      {
        "NMPC.RenderingMode.Stretch..{B571BEB6-EABD-49AD-B6FB-37236A312E1E}",
        "NMPC.RenderingMode.StretchAuto..{CAF8B9D2-CED1-4889-83E0-F5E9F608D171}",
        "NMPC.RenderingMode.StretchFreeAr..{41BE1B72-984D-4082-96F8-B9E5FA0D336A}",
        "NMPC.RenderingMode.StretchNonlinear..{DC9A548B-DBF6-4303-9E63-722951A2DEE2}"
      }
      where modes.Contains(mode)
      select mode;

      return preferred.Concat(modes.Except(preferred));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal void NotifyRepaintWindow(IntPtr userData)
    {
      Playback_Invoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.NotifyRepaintWindow(userData);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal void NotifyWindowMoved()
    {
      Playback_Invoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.NotifyWindowPositionChanged();
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal void NotifyResizeWindow()
    {
      Playback_Invoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.NotifyResizeWindow();
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion // RenderingSurface

    /// <summary>
    /// Moves the existing rendering panel into another WPF panel; the player is not rebuilt.
    /// </summary>
    public void MoveRenderingSurfaceTo(System.Windows.Controls.Panel panel)
    {
      RenderSurface.MoveTo(panel);
    }

    internal RenderingPanel RenderSurface
    {
      get { return renderSurface; }
    }

    #region WPF Control Size based Rendering
    /// <summary>
    /// Write-only; the value is stored and forwarded through SetDisplayArea.
    /// </summary>
    internal Size DisplayArea
    {
      set
      {
        SetDisplayArea(value);
      }
    }

    #region WPF Control Size
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void SetDisplayArea(Size newSize)
    {
      displayArea = newSize;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null && newSize.Width > 0 && newSize.Height > 0)
          {
            player.SetDisplayArea(0, 0, (int)newSize.Width, (int)newSize.Height);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion // WPF Control Size
    #endregion // WPF Control Size based Rendering

    #region DisplayChanged
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal void DisplayChanged()
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if (player != null)
          {
            player.DisplayChanged();
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    #endregion // DisplayChanged

    #region Position
    public TimeSpan Duration 
    {
      get
      {
        return duration;
      }
      protected set
      {
        if (duration != value)
        {
          duration = value;
          BeginReportPropertyChanged("Duration");
        }
      }
    }

    /// <summary>
    /// Public setter only updates the cached value and notifies; it does not move the player, which
    /// Seek does.
    /// </summary>
    public TimeSpan Position
    {
      get
      {
        return position;
      }
      set
      {
        if (position != value)
        {
          position = value;
          BeginReportPropertyChanged("Position");
        }
      }
    }

    public bool CanSeek
    {
      get
      {
        return canSeek;
      }
      protected set
      {
        if (canSeek != value)
        {
          canSeek = value;
          BeginReportPropertyChanged("CanSeek");
        }
      }
    }

    public TimeSpan RemainTime
    {
      get
      {
        return remainTime;
      }
      protected set
      {
        if (remainTime != value)
        {
          remainTime = value;
          BeginReportPropertyChanged("RemainTime");
        }
      }
    }

    public TimeSpan ElapsedTime
    {
      get
      {
        return elapsedTime;
      }
      protected set
      {
        if (elapsedTime != value)
        {
          elapsedTime = value;
          BeginReportPropertyChanged("ElapsedTime");
        }
      }
    }

    /// <summary>
    /// Records the target without touching the player; the next seeking-timer tick applies it.
    /// Several calls between ticks leave only the last one. Before OnStarted has created the timer,
    /// the request waits.
    /// </summary>
    public void Seek(TimeSpan newPosition)
    {
      toSeekPosition = (long)newPosition.TotalMilliseconds;
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void GetVideoAndAudioInfoTimer_Tick(object sender, EventArgs e)
    {
      try
      {
        InternalPlaybackBase player = currentPlayer;
        if (player != null)
        {
          CurrentVideoStreamInfo = player.GetCurrentVideoStreamInfo();
          CurrentAudioCodecInfo = player.GetCurrentAudioCodecInfo();
        }
      }
      catch (Exception ex)
      {
        MHStackTrace.Instance.Trace(ex);
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void seekingTimer_Tick(object sender, EventArgs e)
    {
      try
      {
        InternalPlaybackBase player = CurrentPlayer;
        if (player != null)
        {
          var seekPosition = Interlocked.Exchange(ref toSeekPosition, -1);
          if (seekPosition >= 0)
          {
            player.Position = TimeSpan.FromMilliseconds(seekPosition);
          }
          else
          {
            Position = player.Position;

            ElapsedTime = Position;
            // Stops RemainTime from going negative when the reported position passes the cached
            // duration.
            if (Duration >= ElapsedTime)
            {
              RemainTime = Duration - ElapsedTime;
            }
            else
            {
              RemainTime = TimeSpan.FromMilliseconds(0);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MHStackTrace.Instance.Trace(ex);
      }
    }
    #endregion // Position

    #region Speed
    /// <summary>
    /// Called for SpeedChanged events; reads the actual speed back from the player instead of
    /// trusting a requested value.
    /// </summary>
    private void OnSpeedChanged()
    {
      InternalPlaybackBase player = CurrentPlayer;
      if (player != null)
      {
        Speed = player.Speed;
      }
    }

    public double Speed
    {
      get
      {
        return speed;
      }
      private set
      {
        if (speed != value)
        {
          speed = value;
          BeginReportPropertyChanged("Speed");
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public bool SetSpeed(double newSpeed, bool isCallPlay)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = CurrentPlayer;
          if(player != null)
          {
            player.SetSpeed(newSpeed, isCallPlay);
          }
        }
        catch(Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));

      return true;
    }
    #endregion // Speed

    #region Setup Configuration Values

    /// <summary>
    /// Stores the value and forwards it to the player only when it changes; BuildPlayback replays
    /// the stored value onto each new player.
    /// </summary>
    public int DefaultAudioLanguage
    {
      get
      {
        return defaultAudioLanguage;
      }
      set
      {
        if(defaultAudioLanguage != value)
        {
          defaultAudioLanguage = value;
          SetDefaultAudioLanguage(value);
        }
      }
    }
    /// <summary>
    /// Same store-and-forward rule as DefaultAudioLanguage, for subtitles.
    /// </summary>
    public int DefaultSubtitleLanguage
    {
      get
      {
        return defaultSubtitleLanguage;
      }
      set
      {
        if (defaultSubtitleLanguage != value)
        {
          defaultSubtitleLanguage = value;
          SetDefaultSubtitleLanguage(value);
        }
      }
    }
    /// <summary>
    /// Same store-and-forward rule as DefaultAudioLanguage, for menus.
    /// </summary>
    public int DefaultMenuLanguage
    {
      get
      {
        return defaultMenuLanguage;
      }
      set
      {
        if (defaultMenuLanguage != value)
        {
          defaultMenuLanguage = value;
          SetDefaultMenuLanguage(value);
        }
      }
    }

    /// <summary>
    /// Stores the value and then calls SetAudioOutputMode, which stores it again and forwards it.
    /// </summary>
    public AudioOutputMode DefaultAudioOutputMode
    {
      get
      {
        return audioOutputMode;
      }
      set
      {
        if(audioOutputMode != value)
        {
          audioOutputMode = value;
          SetAudioOutputMode(value);
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetDynamicRangeControl(string mode, int level)
    {
      compressionLevel = level;
      dynamicRangeControl = mode;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetDynamicRangeControl(mode, level);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void SetDefaultAudioLanguage(int languageId)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetDefaultAudioLanguage(languageId);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void SetDefaultSubtitleLanguage(int languageId)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetDefaultSubtitleLanguage(languageId);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void SetDefaultMenuLanguage(int languageId)
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetDefaultMenuLanguage(languageId);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetAudioOutputMode(AudioOutputMode mode)
    {
      audioOutputMode = mode;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetAudioOutputMode(mode);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetAudioPostProcessing(bool isDisabled)
    {
      isAudioPostProcessingDisabled = isDisabled;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetAudioPostProcessing(isDisabled);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion // Setup Configuration Values

    #region Hardware Acceleration
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetHardwareAcceleration(bool isEnabled)
    {
      isHardwareAccelerationEnabled = isEnabled;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetHardwareAcceleration(isEnabled);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion // Hardware Acceleration

    #region Deinterlacing
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetDeinterlacing(string mode)
    {
      deinterlacingMode = mode;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetDeinterlacing(mode);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion // Deinterlacing

    #region SplitScreen
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetSplitScreen(bool isEnabled)
    {
      isSplitScreenEnabled = isEnabled;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetSplitScreen(isEnabled);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion

    #region EnhancedResizeSharpness
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetEnhancedResizeSharpness(double value)
    {
      enhancedResizeSharpness = value;

      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.SetEnhancedResizeSharpness(value);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion

    #region OSD
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void SetOSDAlphaBitmap(IntPtr hdcOsd, System.Drawing.RectangleF destinationRectangle, System.Drawing.Rectangle sourceRectangle, float alpha)
    {
      Playback_Invoke(new Action(() =>
        {
          try
          {
            InternalPlaybackBase player = currentPlayer;
            if (player != null)
            {
              player.SetOSDAlphaBitmap(hdcOsd, destinationRectangle, sourceRectangle, alpha);
            }
          }
          catch (Exception ex)
          {
            MHStackTrace.Instance.Trace(ex);
          }
        }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void UpdateOSDAlphaBitmap(IntPtr hdcOsd, System.Drawing.RectangleF destinationRectangle, System.Drawing.Rectangle sourceRectangle, float alpha)
    {
      Playback_Invoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.UpdateOSDAlphaBitmap(hdcOsd, destinationRectangle, sourceRectangle, alpha);
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void ClearOSDAlphaBitmap()
    {
      Playback_BeginInvoke(new Action(() =>
      {
        try
        {
          InternalPlaybackBase player = currentPlayer;
          if (player != null)
          {
            player.ClearOSDAlphaBitmap();
          }
        }
        catch (Exception ex)
        {
          MHStackTrace.Instance.Trace(ex);
        }
      }));
    }
    #endregion // OSD

    /// <summary>
    /// Playback is stopped with disposing set to true through Playback_Invoke before the rendering
    /// panel goes away, so the player is terminated and disposed while its render window still
    /// exists.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      Playback_Invoke(new Action(() =>
          {
            DoStopCurrentPlayback(true);
          }));

      if (renderSurface != null)
      {
        renderSurface.Dispose();
        renderSurface = null;
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Shared empty collections used instead of null for the stream lists; they are static, so they
    /// are ready before the instance field initializers above read them.
    /// </summary>
    static readonly ReadOnlyCollection<SubtitleInfo> EmptySubtitle = new ReadOnlyCollection<SubtitleInfo>(new List<SubtitleInfo>());
    static readonly ReadOnlyCollection<AudioStreamInfo> EmptyAudio = new ReadOnlyCollection<AudioStreamInfo>(new List<AudioStreamInfo>());
    static readonly ReadOnlyCollection<VideoStreamInfo> EmptyVideo = new ReadOnlyCollection<VideoStreamInfo>(new List<VideoStreamInfo>());
    
  }
}
