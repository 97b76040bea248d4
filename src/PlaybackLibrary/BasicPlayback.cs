using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Threading;

using Ellemex.Framework.MediaLibrary.Helper;
using Olymp.Features.Playback;

namespace PlaybackLibrary
{
  /// <summary>
  /// The public base of the playbacks: it starts and steers a playback on its own playback thread,
  /// and reports its state to the application's UI thread.
  /// </summary>
  public abstract class BasicPlayback : DispatcherObject, INotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// Runs a dispatcher loop until Dispose shuts it down. Every Do* method and every playback call
    /// queued below runs on this thread.
    /// </summary>
    private readonly Thread playbackThread;
    private Dispatcher playbackDispatcher;

    private PlaybackErrorCode errorCode;
    private MediaPlayerState playState;
    private bool canPause;
    private bool canStop;
    private Uri playUri;
    private MediaDiscType playSourceType;

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the BasicPlayback class on the application's UI thread,
    /// and starts the playback thread.
    /// </summary>
    protected BasicPlayback()
    {
      // The constructor blocks on this event until the thread has stored its dispatcher. Without
      // that wait, a call made right after construction could find playbackDispatcher still null.
      using (ManualResetEvent started = new ManualResetEvent(false))
      {
        playbackThread = new Thread(() =>
        {
          playbackDispatcher = Dispatcher.CurrentDispatcher;
          started.Set();
          Dispatcher.Run();
        });
        playbackThread.Name = "Playback";
        // As a background thread it does not keep the process alive if Dispose is never called.
        playbackThread.IsBackground = true;
        // This must be set before Start. COM objects created on this thread live in its
        // single-threaded apartment, so they must be used from here.
        playbackThread.SetApartmentState(ApartmentState.STA);
        playbackThread.Start();
        started.WaitOne();
      }
    }
    #endregion // Constructors

    #region Events
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raised on the UI thread when an eject of the disc ended.
    /// </summary>
    public event EventHandler<EjectCompletedEventArgs> EjectCompleted;

    /// <summary>
    /// Raised on the UI thread when the dialog to enter a CPRM license opened.
    /// </summary>
    public event EventHandler CPRMLicenseDialogOpened;
    #endregion // Events

    #region State
    public PlaybackErrorCode ErrorCode
    {
      get
      {
        return errorCode;
      }
      protected set
      {
        // The event is raised only on a real change, and it is queued to the UI thread. A handler
        // may therefore read a value newer than the one that raised it. The other state setters
        // follow the same rule.
        if (errorCode != value)
        {
          errorCode = value;
          BeginReportPropertyChanged("ErrorCode");
        }
      }
    }

    public MediaPlayerState PlayState
    {
      get
      {
        return playState;
      }
      protected set
      {
        if (playState != value)
        {
          playState = value;
          BeginReportPropertyChanged("PlayState");
        }
      }
    }

    public bool CanPause
    {
      get
      {
        return canPause;
      }
      protected set
      {
        if (canPause != value)
        {
          canPause = value;
          BeginReportPropertyChanged("CanPause");
        }
      }
    }

    public bool CanStop
    {
      get
      {
        return canStop;
      }
      protected set
      {
        if (canStop != value)
        {
          canStop = value;
          BeginReportPropertyChanged("CanStop");
        }
      }
    }

    /// <summary>
    /// Gets the media last started.
    /// </summary>
    public Uri PlayUri
    {
      get
      {
        return playUri;
      }
      protected set
      {
        if (playUri != value)
        {
          playUri = value;
          BeginReportPropertyChanged("PlayUri");
        }
      }
    }

    /// <summary>
    /// Gets the type of the media last started.
    /// </summary>
    public MediaDiscType PlaySourceType
    {
      get
      {
        return playSourceType;
      }
      protected set
      {
        if (playSourceType != value)
        {
          playSourceType = value;
          BeginReportPropertyChanged("PlaySourceType");
        }
      }
    }
    #endregion // State

    #region Starting
    /// <summary>
    /// Starts the playback of a media on the playback thread.
    /// </summary>
    /// <param name="uri">The media.</param>
    /// <param name="sourceType">The type of the media.</param>
    /// <param name="startPosition">Where the playback starts.</param>
    /// <param name="restart">true to start the media again even when it is the one in use.</param>
    public void StartPlayback(Uri uri, MediaDiscType sourceType, double startPosition, bool restart)
    {
      // The start is queued, so this returns before the media starts. Calls made from one thread
      // run on the playback thread in the order they were made.
      Playback_BeginInvoke(new Action(() =>
      {
        DoStartPlayback(uri, sourceType, startPosition, restart);
      }));
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void DoStartPlayback(Uri uri, MediaDiscType sourceType, double startPosition, bool restart)
    {
      System.Windows.Forms.UserControl old = null;
      try
      {
        // Unless restart is set, the current playback is left untouched when the media is already
        // in use or can't be played.
        if (!restart && IsMediaInUseOrInvalid(uri, sourceType))
        {
          return;
        }

        // The old player is torn down and the error code cleared first, so an error from the
        // previous media does not stop this start.
        DoStopCurrentPlayback(true);
        ErrorCode = PlaybackErrorCode.Success;
        PlayUri = uri;
        PlaySourceType = sourceType;
        SetPlaybackUri(uri);

        // The render window is a WinForms control, so it is created on the UI thread. The playback
        // thread waits here for it. The UI thread must not be waiting on the playback thread at
        // this moment, or both threads wait on each other.
        IntPtr renderWindowHandle = (IntPtr)Invoke(new Func<IntPtr>(() => GetRenderWindow(sourceType, out old).Handle));
        BuildPlayback(renderWindowHandle, uri, sourceType, startPosition);
        // BuildPlayback reports a setup failure through ErrorCode. In that case the partly built
        // player is torn down again.
        if (ErrorCode == PlaybackErrorCode.Success)
        {
          DoStart();
        }
        else
        {
          DoStopCurrentPlayback(true);
        }
      }
      catch (Exception ex)
      {
        MHStackTrace.Instance.Trace(ex);
        // Any exception thrown during the start ends it with FatalOnStartup.
        ErrorCode = PlaybackErrorCode.FatalOnStartup;
      }
      finally
      {
        // The replaced window is disposed on the UI thread even when the start failed. This
        // happens only after the new window handle was passed to the player.
        if (old != null)
        {
          BeginInvoke(new Action(old.Dispose));
        }
      }
    }

    /// <summary>
    /// Starts the player that BuildPlayback set up.
    /// </summary>
    protected virtual void DoStart()
    {
      OnStarted();
    }

    /// <summary>
    /// Called when the playback has started.
    /// </summary>
    protected virtual void OnStarted()
    {
    }

    /// <summary>
    /// Builds the player for the media and sets it up, drawing into the render window.
    /// </summary>
    protected abstract void BuildPlayback(IntPtr renderWindowHandle, Uri uri, MediaDiscType sourceType, double startPosition);

    /// <summary>
    /// Gets a new render window for the media, and the one it replaces.
    /// </summary>
    internal abstract System.Windows.Forms.UserControl GetRenderWindow(MediaDiscType sourceType, out System.Windows.Forms.UserControl old);

    /// <summary>
    /// Tells whether the media is the one in use, or can't be played.
    /// </summary>
    protected abstract bool IsMediaInUseOrInvalid(Uri uri, MediaDiscType sourceType);

    /// <summary>
    /// Keeps the media that is about to be played.
    /// </summary>
    protected abstract void SetPlaybackUri(Uri uri);
    #endregion // Starting

    #region Steering
    public void Play()
    {
      Playback_BeginInvoke(new Action(DoPlay));
    }

    public void PlayIgnorePlaybackStatus()
    {
      Playback_BeginInvoke(new Action(DoPlayIgnorePlaybackStatus));
    }

    public void Pause()
    {
      Playback_BeginInvoke(new Action(DoPause));
    }

    public void Stop()
    {
      Playback_BeginInvoke(new Action(DoStop));
    }

    public void StopTitle()
    {
      Playback_BeginInvoke(new Action(DoStopTitle));
    }

    public void Suspend()
    {
      Playback_BeginInvoke(new Action(DoSuspend));
    }

    public bool EjectDisc()
    {
      // This is the only steering call that waits. The caller blocks until the playback thread
      // returns the eject result.
      return Playback_Invoke<bool>(new Func<bool>(DoEjectDisc));
    }

    protected abstract void DoPlay();

    protected abstract void DoPlayIgnorePlaybackStatus();

    protected abstract bool DoEjectDisc();

    protected virtual void DoPause()
    {
    }

    protected virtual void DoStop()
    {
      ReportStopped();
    }

    protected virtual void DoStopTitle()
    {
      ReportStopped();
    }

    protected virtual void DoSuspend()
    {
      ReportStopped();
    }

    /// <summary>
    /// Stops the current playback, and disposes its player when disposing.
    /// </summary>
    protected virtual void DoStopCurrentPlayback(bool disposing)
    {
      // The stopped state is reported before the player is reset.
      ReportStopped();
      ResetPlayback(disposing);
    }

    /// <summary>
    /// Resets the state of the playback; all of it when the playback is terminated.
    /// </summary>
    protected virtual void ResetPlayback(bool isTerminated)
    {
    }

    private void ReportStopped()
    {
      PlayState = MediaPlayerState.End;
      CanPause = false;
      CanStop = false;
    }

    /// <summary>
    /// Raises <see cref="EjectCompleted"/> on the UI thread.
    /// </summary>
    protected virtual void OnEjectCompleted(EjectCompletedEventArgs e)
    {
      BeginInvoke(new Action(() =>
      {
        // The handler is copied once, so an unsubscribe between the null check and the call can't
        // leave a null handler to call.
        EventHandler<EjectCompletedEventArgs> handler = EjectCompleted;
        if (handler != null)
        {
          handler(this, e);
        }
      }));
    }

    /// <summary>
    /// Raises <see cref="CPRMLicenseDialogOpened"/> on the UI thread.
    /// </summary>
    protected virtual void OnCPRMLicenseDialogOpened()
    {
      BeginInvoke(new Action(() =>
      {
        EventHandler handler = CPRMLicenseDialogOpened;
        if (handler != null)
        {
          handler(this, EventArgs.Empty);
        }
      }));
    }
    #endregion // Steering

    #region Threads
    /// <summary>
    /// Runs the action on the playback thread and waits for it.
    /// </summary>
    protected void Playback_Invoke(Action action)
    {
      // When the caller is already on the playback thread, the action runs directly instead of
      // going through the dispatcher.
      if (CheckPlaybackAccess())
      {
        action();
      }
      else
      {
        playbackDispatcher.Invoke(action);
      }
    }

    /// <summary>
    /// Runs the function on the playback thread and waits for its result.
    /// </summary>
    protected T Playback_Invoke<T>(Func<T> function)
    {
      return CheckPlaybackAccess() ? function() : playbackDispatcher.Invoke(function);
    }

    /// <summary>
    /// Queues the method on the playback thread.
    /// </summary>
    protected void Playback_BeginInvoke(Delegate method, params object[] args)
    {
      // This always queues, even when called from the playback thread itself.
      playbackDispatcher.BeginInvoke(method, args);
    }

    /// <summary>
    /// Tells whether the caller is on the playback thread.
    /// </summary>
    protected bool CheckPlaybackAccess()
    {
      return playbackDispatcher.CheckAccess();
    }

    /// <summary>
    /// Runs the method on the UI thread, waits for it and returns its result.
    /// </summary>
    protected object Invoke(Delegate method, params object[] args)
    {
      // Dispatcher is the one captured when this object was constructed, which is the UI thread's
      // dispatcher.
      return Dispatcher.Invoke(method, args);
    }

    /// <summary>
    /// Queues the method on the UI thread.
    /// </summary>
    protected void BeginInvoke(Delegate method, params object[] args)
    {
      Dispatcher.BeginInvoke(method, args);
    }

    /// <summary>
    /// Raises <see cref="PropertyChanged"/> for each name on the UI thread, without waiting.
    /// </summary>
    protected void BeginReportPropertyChanged(params string[] names)
    {
      // The names array is captured here and read later on the UI thread, so callers must not
      // change it afterwards.
      BeginInvoke(new Action(() =>
      {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
        {
          foreach (string name in names)
          {
            handler(this, new PropertyChangedEventArgs(name));
          }
        }
      }));
    }
    #endregion // Threads

    #region Disposing
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Shuts the playback thread down; subclasses tear their player down first.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // InvokeShutdown ends Dispatcher.Run, and Join then waits for the thread to exit. Calling
        // this from the playback thread would make Join wait on itself forever.
        playbackDispatcher.InvokeShutdown();
        playbackThread.Join();
      }
    }
    #endregion // Disposing
  }
}
