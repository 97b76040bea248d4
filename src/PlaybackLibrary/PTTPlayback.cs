/*
 * Adapts a COM media playback component to the player interface of InternalPlaybackBase. Each
 * override fetches the lazily created MediaPlayback object, asks PTTHelper for a runtime-control
 * or settings interface on it, and calls that interface inside a using scope; most query methods
 * turn any exception into a traced default value. Setup must run first: it captures the calling
 * thread's dispatcher, builds the content handler, and registers an EventQueue whose pushed events
 * are marshalled back to that dispatcher and reported as playback event codes. Key releases and
 * mouse events drive menu navigation, with typed digits buffered until a two-second timer fires.
 * Terminate or Dispose shuts the component down and clears the shared fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using NMPlaybackComponentLib;
using NMCoFoundationLib;
using Ellemex.Framework.MediaLibrary.Helper;
using System.ComponentModel;

namespace PlaybackLibrary
{
    /// <summary>
    /// Base class for non-proactive playbacks
    /// </summary>
    abstract class PTTPlayback : InternalPlaybackBase
    {
        /// <summary>
        /// Backing field for MediaPlayback. It stays null until first access and is set back to
        /// null by DisposePlaybackComponent, after which the next access creates a new component
        /// with no content handler.
        /// </summary>
        NMPCAdvancedMediaPlaybackClass mediaPlayback;
        /// <summary>
        /// Dispatcher of the thread that last called Setup. PushEvent posts component events to it,
        /// and events are dropped while it is null, which is the case before Setup and after
        /// disposal.
        /// </summary>
        Dispatcher playbackDispatcher;
        /// <summary>
        /// Created on the first digit key release and reused for later numbers;
        /// DisposePlaybackComponent stops it and sets it to null. Its tick sends the buffered
        /// number to the component.
        /// </summary>
        DispatcherTimer selectMenuTimer;
        /// <summary>
        /// Menu number typed so far, built up in base 10 by SendKeyboardEvent and reset to 0 after
        /// each timer tick.
        /// </summary>
        int selectNumber;
        /// <summary>
        /// Created by the first Setup and reused by any later Setup call. It is not cleared on
        /// disposal, and it forwards component events back to this instance.
        /// </summary>
        EventQueue eventQueue;
        #region public method

        /// <summary>
        /// Initializes a new instance of the PTTPlayback class.
        /// </summary>
        /// <param name="type">Type of the rendering target.</param>
        public PTTPlayback(RenderingTargetType type)
            : base(type)
        {
        }

        /// <summary>
        /// Gets the MediaPlayback instance we are using, lazily created on demand.
        /// </summary>
        protected NMPCAdvancedMediaPlaybackClass MediaPlayback
        {
            get
            {
                // Every override goes through this getter, so the first call of any kind creates
                // the component. After DisposePlaybackComponent clears the field, the next call
                // creates a fresh component that has not been through Setup.
                if (mediaPlayback == null)
                {
                    mediaPlayback = new NMPCAdvancedMediaPlaybackClass();
                }
                return mediaPlayback;
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Setup">PlayerInterface.Setup</see> for details.
        /// </summary>
        public override PlaybackErrorCode Setup(IntPtr referenceWnd, Uri uri, MediaDiscType sourceType, double startPosition)
        {
            // Captured before the component is configured, so events the component raises during
            // setup can already be posted back to this thread by PushEvent.
            playbackDispatcher = Dispatcher.CurrentDispatcher;
            // The first delegate removes the content handler and the second performs the whole
            // setup sequence. The returned error code is whatever
            // CustomExtensions.PatentActivation produces from running them.
            return CustomExtensions.PatentActivation(
                () => MediaPlayback.RemoveContentHandler(),
                delegate()
                {
                    // The source comes from the uri and disc type, and the target from the
                    // rendering target type and reference window. Both wrappers are disposed as
                    // soon as CreateContentHandler has used them.
                    using (AutoComPtr<INMPCMediaSource> source = new AutoComPtr<INMPCMediaSource>(PTTHelper.GetMediaSource(uri, sourceType)))
                    {
                        using (AutoComPtr<INMPCMediaTarget> target = new AutoComPtr<INMPCMediaTarget>(PTTHelper.GetMediaTarget(TargetType, referenceWnd)))
                        {
                            MediaPlayback.CreateContentHandler(source.Ptr, target.Ptr);
                        }
                    }

                    // Setup interfaces are requested only after CreateContentHandler, so the event
                    // queue and renderer options apply to the handler just created.
                    using (AutoComPtr<INMPCSetupEventQueue> setupEventQueue = PTTHelper.RequestSetupInterface<INMPCSetupEventQueue>(MediaPlayback))
                    {
                        // Reuses the existing queue when Setup runs again on the same instance
                        // instead of registering a second forwarding object.
                        if (eventQueue == null)
                        {
                            eventQueue = new EventQueue(this);
                        }

                        // Registers the forwarding queue with the component; the second argument
                        // is passed as null.
                        setupEventQueue.Ptr.SetupEventQueue(eventQueue, null);
                    }

                    // Only windowless targets switch the video renderer to windowless mode and
                    // allow overlay rendering; other target types keep the component's renderer
                    // defaults.
                    if (TargetType == RenderingTargetType.Windowless)
                    {
                        using (AutoComPtr<INMPCSAVideoRendererSelection> videoRenderSelection = PTTHelper.RequestSettingsInterface<INMPCSAVideoRendererSelection>(MediaPlayback))
                        {
                            videoRenderSelection.Ptr.UseWindowlessMode = true;
                            videoRenderSelection.Ptr.AllowOverlayRendering = true;
                        }
                    }

                    EnableSmartResize();
                    // EndSetup closes the setup phase, so the event queue, renderer mode and smart
                    // resize must all be applied before this call.
                    MediaPlayback.EndSetup();
                });
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Terminate">PlayerInterface.Terminate</see> for details.
        /// </summary>
        public override void Terminate()
        {
            // Stop runs first, so the Stop playback event is reported while the component still
            // exists. DisposePlaybackComponent then shuts the component down and clears the
            // fields.
            Stop();
            DisposePlaybackComponent();
        }

        #endregion

        #region private functions
        void EnableSmartResize()
        {
            PTTHelper.EnableSmartResize(MediaPlayback);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void PushEvent(INMCFEvent coreEvent)
        {
            // Copied to a local so that DisposePlaybackComponent setting the field to null on
            // another thread cannot change the value between the null check and BeginInvoke.
            Dispatcher dispatcher = playbackDispatcher;
            if (dispatcher != null)
            {
                // The component may push from any thread. BeginInvoke returns at once, and the
                // name lookup and ReportPlaybackEvent run later on the Setup thread at Normal
                // priority, in the order the events were posted.
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    try
                    {
                        // If the event does not implement INMCFNamedEvent, namedEvent is null and
                        // GetName throws. The catch below traces that and drops the event, as it
                        // does for any failure in the code conversion or in ReportPlaybackEvent.
                        INMCFNamedEvent namedEvent = coreEvent as INMCFNamedEvent;
                        String eventName = namedEvent.GetName();
                        ReportPlaybackEvent(PlaybackEventHelper.ToPlaybackEventCode(eventName));
                    }
                    catch (Exception error)
                    {
                        MHStackTrace.Instance.Trace(error);
                    }
                }));
            }
        }

        #endregion

        #region PlayerInterface

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetDisplayArea">PlayerInterface.SetDisplayArea</see> for details.
        /// </summary>
        public override void SetDisplayArea(int x, int y, int width, int height)
        {
            // This and the following display and window overrides are pass-throughs to PTTHelper
            // with the current MediaPlayback. They add no exception handling, so failures reach
            // the caller.
            PTTHelper.SetDisplayArea(MediaPlayback, x, y, width, height);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetTarget">PlayerInterface.SetTarget</see> for details.
        /// </summary>
        public override void SetTarget(IntPtr targetWindow)
        {
            PTTHelper.SetTarget(MediaPlayback, targetWindow);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetReferenceResolution">PlayerInterface.SetReferenceResolution</see> for details.
        /// </summary>
        public override void SetReferenceResolution(Size resolution)
        {
            PTTHelper.SetReferenceResolution(MediaPlayback, resolution);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.DisplayChanged">PlayerInterface.DisplayChanged</see> for details.
        /// </summary>
        public override void DisplayChanged()
        {
            PTTHelper.DisplayChanged(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.NotifyRepaintWindow">PlayerInterface.NotifyRepaintWindow</see> for details.
        /// </summary>
        public override void NotifyRepaintWindow(IntPtr userData)
        {
            // The userData argument is not forwarded; only the component is passed to the helper.
            PTTHelper.NotifyRepaintWindow(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.NotifyWindowPositionChanged">PlayerInterface.NotifyWindowPositionChanged</see> for details.
        /// </summary>
        public override void NotifyWindowPositionChanged()
        {
            PTTHelper.NotifyWindowPositionChanged(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.NotifyResizeWindow">PlayerInterface.NotifyResizeWindow</see> for details.
        /// </summary>
        public override void NotifyResizeWindow()
        {
            PTTHelper.NotifyResizeWindow(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetRenderingModes">PlayerInterface.GetRenderingModes</see> for details.
        /// </summary>
        public override IEnumerable<String> GetRenderingModes()
        {
            // The rendering mode names come from PTTHelper; the strings returned here are the ones
            // SetCurrentRenderingMode expects back.
            return PTTHelper.GetRenderingModes(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetCurrentRenderingMode">PlayerInterface.SetCurrentRenderingMode</see> for details.
        /// </summary>
        public override void SetCurrentRenderingMode(String mode)
        {
            PTTHelper.SetCurrentRenderingMode(MediaPlayback, mode);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetCurrentMode">PlayerInterface.GetCurrentMode</see> for details.
        /// </summary>
        public override string GetCurrentMode()
        {
            return PTTHelper.GetCurrentMode(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.UseNonLinearStretch">PlayerInterface.UseNonLinearStretch</see> for details.
        /// </summary>
        public override void UseNonLinearStretch(bool isNonLinearStretch)
        {
            PTTHelper.UseNonLinearStretch(MediaPlayback, isNonLinearStretch);
        }        

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsPlaying">PlayerInterface.IsPlaying</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool IsPlaying()
        {
            // Any failure, including failure to obtain the runtime playback interface, is traced
            // and reported as false. A false result therefore means either not playing or state
            // unknown, and IsPaused and IsStopped below follow the same rule.
            try
            {
                using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
                {
                    return playback.Ptr.IsPlaying();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsPaused">PlayerInterface.IsPaused</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool IsPaused()
        {
            try
            {
                using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
                {
                    return playback.Ptr.IsPaused();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsStopped">PlayerInterface.IsStopped</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool IsStopped()
        {
            try
            {
                using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
                {
                    return playback.Ptr.IsStopped();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.StartPlayback">PlayerInterface.StartPlayback</see> for details.
        /// </summary>
        public override void StartPlayback()
        {
            // Queued on the application's UI dispatcher, so the render-mode change runs
            // asynchronously and usually after Play below has already been issued.
            Application.Current.Dispatcher.BeginInvoke(new Action(
            () =>
            {
                HwndSource source = (HwndSource)PresentationSource.FromDependencyObject(Application.Current.MainWindow);
                // Only when the OS version is exactly 6.1 is the main window's composition target
                // switched to software-only WPF rendering; every other version leaves the render
                // mode as it is.
                if ((Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1))
                {
                    source.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
                }
            }));

            // Play is not wrapped in try/catch, so a failure to reach the component propagates to
            // the caller of StartPlayback.
            Play();
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.PlayIgnorePlaybackStatus">PlayerInterface.PlayIgnorePlaybackStatus</see> for details.
        /// </summary>
        public override void PlayIgnorePlaybackStatus()
        {
            // Calls Play without the IsPlaying check that Play() performs, so the request reaches
            // the component even when it already reports playing.
            using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
            {
                    playback.Ptr.Play();
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Play">PlayerInterface.Play</see> for details.
        /// </summary>
        public override void Play()
        {
            using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
            {
                // Skips the call when the component already reports playing, so repeated Play
                // requests do not reach the component twice.
                if (!playback.Ptr.IsPlaying())
                {
                    playback.Ptr.Play();
                }
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Pause">PlayerInterface.Pause</see> for details.
        /// </summary>
        public override void Pause()
        {
            using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
            {
                // Same guard as Play: Pause is only sent when the component does not already
                // report paused. There is no try/catch, so interface failures propagate.
                if (!playback.Ptr.IsPaused())
                {
                    playback.Ptr.Pause();
                }
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Stop">PlayerInterface.Stop</see> for details.
        /// </summary>
        public override void Stop()
        {
            using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
            {
                // Stop is only sent when the component does not already report stopped.
                if (!playback.Ptr.IsStopped())
                {
                    playback.Ptr.Stop();
                }
                // The Stop event is reported whether or not a stop was needed, so each successful
                // call yields exactly one Stop notification. It is skipped only if requesting the
                // interface or the state check throws.
                ReportPlaybackEvent(PlaybackEventCode.Stop);
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.StopTitle">PlayerInterface.StopTitle</see> for details.
        /// </summary>
        public override void StopTitle()
        {
            // StopTitle is handled as a full Stop, including the reported Stop event.
            Stop();
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanPlay">PlayerInterface.CanPlay</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanPlay()
        {
            try
            {
                // Like the state queries, CanPlay, CanPause and CanStop return false on any
                // exception, so a component that cannot be reached reports that no transport
                // action is possible.
                using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
                {
                    return playback.Ptr.CanPlay();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanPause">PlayerInterface.CanPause</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanPause()
        {
            try
            {
                using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
                {
                    return playback.Ptr.CanPause();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanStop">PlayerInterface.CanStop</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanStop()
        {
            try
            {
                using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
                {
                    return playback.Ptr.CanStop();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Duration">PlayerInterface.Duration</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override TimeSpan Duration
        {
            get
            {
                try
                {
                    using (AutoComPtr<INMPCRTSeeking> seek = PTTHelper.RequestRuntimeControlInterface<INMPCRTSeeking>(MediaPlayback))
                    {
                        // The component's duration value goes straight into TimeSpan.FromTicks, so
                        // it is treated as a count of 100-nanosecond units. On failure the
                        // duration reads as zero.
                        return TimeSpan.FromTicks(seek.Ptr.GetDuration());
                    }
                }
                catch (Exception error)
                {
                    MHStackTrace.Instance.Trace(error);
                }
                return TimeSpan.FromSeconds(0);
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Position">PlayerInterface.Position</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override TimeSpan Position
        {
            get
            {
                try
                {
                    using (AutoComPtr<INMPCRTSeeking> seek = PTTHelper.RequestRuntimeControlInterface<INMPCRTSeeking>(MediaPlayback))
                    {
                        // Same unit handling as Duration. A failed query reports position zero,
                        // which cannot be told apart from the true start of the media.
                        return TimeSpan.FromTicks(seek.Ptr.GetCurrentPosition());
                    }
                }
                catch (Exception error)
                {
                    MHStackTrace.Instance.Trace(error);
                }
                return TimeSpan.FromSeconds(0);
            }
            set
            {
                // The setter has no try/catch, so failures propagate. When CanSeek is false the
                // requested value is ignored and no seek is made.
                using (AutoComPtr<INMPCRTSeeking> seek = PTTHelper.RequestRuntimeControlInterface<INMPCRTSeeking>(MediaPlayback))
                {
                    if (seek.Ptr.CanSeek())
                    {
                        long min = 0, max = 0;
                        long seekTime = value.Ticks;
                        seek.Ptr.GetSeekRange(out min, out max);
                        // Clamps the request into the seek range. Example: with min 0 and max
                        // 36,000,000,000 ticks (one hour), a value of 90 minutes seeks to
                        // 36,000,000,000 and a value of -5 seconds seeks to 0. Both checks compare
                        // the original value, so the max check is applied last.
                        if (value.Ticks < min)
                        {
                            seekTime = min;
                        }
                        if (value.Ticks > max)
                        {
                            seekTime = max;
                        }
                        seek.Ptr.Seek(seekTime);
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSeek">PlayerInterface.CanSeek</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanSeek()
        {
            try
            {
                using (AutoComPtr<INMPCRTSeeking> seek = PTTHelper.RequestRuntimeControlInterface<INMPCRTSeeking>(MediaPlayback))
                {
                    return seek.Ptr.CanSeek();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetSeekRange">PlayerInterface.GetSeekRange</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool GetSeekRange(out TimeSpan min, out TimeSpan max)
        {
            try
            {
                using (AutoComPtr<INMPCRTSeeking> seek = PTTHelper.RequestRuntimeControlInterface<INMPCRTSeeking>(MediaPlayback))
                {
                    long minTime = 0, maxTime = 0;
                    seek.Ptr.GetSeekRange(out minTime, out maxTime);
                    min = TimeSpan.FromTicks(minTime);
                    max = TimeSpan.FromTicks(maxTime);
                }
                // True means both bounds were read from the component.
                return true;
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            // Reached only after an exception. Both outputs are set to zero here because C#
            // requires out parameters to be assigned on every path; the earlier assignments happen
            // only after the COM call succeeds.
            min = TimeSpan.FromTicks(0);
            max = TimeSpan.FromTicks(0);
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSetSpeed">PlayerInterface.CanSetSpeed</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanSetSpeed(double value)
        {
            try
            {
                using (AutoComPtr<INMPCRTPlaybackSpeed> speed = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlaybackSpeed>(MediaPlayback))
                {
                    // A pure query for one specific speed value; nothing is changed. On any
                    // exception the speed is reported as not settable.
                    return speed.Ptr.CanSetPlaybackSpeed(value);
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetSpeed">PlayerInterface.SetSpeed</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool SetSpeed(double value, bool isCallPlay)
        {
            try
            {
                using (AutoComPtr<INMPCRTPlaybackSpeed> speed = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlaybackSpeed>(MediaPlayback))
                {
                    // Returns true only when the speed is accepted and, if isCallPlay is set,
                    // playback can also be started. Example: speed 2.0 accepted with isCallPlay
                    // true but CanPlay false leaves the speed at 2.0 and returns false; with
                    // isCallPlay false the same request returns true without starting playback.
                    if (speed.Ptr.CanSetPlaybackSpeed(value))
                    {
                        speed.Ptr.SetPlaybackSpeed(value);
                        if (isCallPlay)
                        {
                            using (AutoComPtr<INMPCRTPlayback> playback = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlayback>(MediaPlayback))
                            {
                                if (playback.Ptr.CanPlay())
                                {
                                    // Play is sent even if playback is already running, without
                                    // the IsPlaying check used by Play().
                                    playback.Ptr.Play();
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Speed">PlayerInterface.Speed</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override double Speed
        {
            get
            {
                try
                {
                    using (AutoComPtr<INMPCRTPlaybackSpeed> speed = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlaybackSpeed>(MediaPlayback))
                    {
                        return speed.Ptr.GetCurrentPlaybackSpeed();
                    }
                }
                catch (Exception error)
                {
                    MHStackTrace.Instance.Trace(error);
                }
                // On failure the getter reports normal speed from Constants.playbackNormalSpeed
                // rather than zero, so callers see an ordinary value instead of a stalled one.
                return Constants.playbackNormalSpeed;
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanForward">PlayerInterface.CanForward</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanForward()
        {
            try
            {
                using (AutoComPtr<INMPCRTPlaybackSpeed> speed = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlaybackSpeed>(MediaPlayback))
                {
                    // Tells whether forward speed can be changed at all. CanSetSpeed is the check
                    // for a particular speed value.
                    return speed.Ptr.CanChangeForwardsSpeed();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanBackward">PlayerInterface.CanBackward</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanBackward()
        {
            try
            {
                using (AutoComPtr<INMPCRTPlaybackSpeed> speed = PTTHelper.RequestRuntimeControlInterface<INMPCRTPlaybackSpeed>(MediaPlayback))
                {
                    // Backward counterpart of CanForward; it also returns false when the interface
                    // cannot be obtained.
                    return speed.Ptr.CanChangeBackwardsSpeed();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }
        #endregion

        #region DVD spec

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsMenuActive">PlayerInterface.IsMenuActive</see> for details.
        /// </summary>
        public override bool IsMenuActive()
        {
            // Menu queries and menu jumps in this region are delegated to PTTHelper with no local
            // exception handling, so any failure there reaches the caller.
            return PTTHelper.IsMenuActive(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.Resume">PlayerInterface.Resume</see> for details.
        /// </summary>
        public override bool Resume()
        {
            return PTTHelper.Resume(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.StillOff">PlayerInterface.StillOff</see> for details.
        /// </summary>
        public override void StillOff()
        {
            //not support
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSelectRootMenu">PlayerInterface.CanSelectRootMenu</see> for details.
        /// </summary>
        public override bool CanSelectRootMenu
        {
            get
            {
                return PTTHelper.CanSelectRootMenu(MediaPlayback);
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSelectTitleMenu">PlayerInterface.CanSelectTitleMenu</see> for details.
        /// </summary>
        public override bool CanSelectTitleMenu
        {
            get
            {
                return PTTHelper.CanSelectTitleMenu(MediaPlayback);
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GoToRootMenu">PlayerInterface.GoToRootMenu</see> for details.
        /// </summary>
        public override void GoToRootMenu()
        {
            PTTHelper.GoToRootMenu(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GoToTitleMenu">PlayerInterface.GoToTitleMenu</see> for details.
        /// </summary>        
        public override void GoToTitleMenu()
        {
            PTTHelper.GoToTitleMenu(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanResume">PlayerInterface.CanResume</see> for details.
        /// </summary>
        public override bool CanResume
        {
            get { return PTTHelper.CanResume(MediaPlayback); }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsRootMenuExisting">PlayerInterface.IsRootMenuExisting</see> for details.
        /// </summary>
        public override bool IsRootMenuExisting()
        {
            return PTTHelper.IsRootMenuExisting(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsTitleMenuExisting">PlayerInterface.IsTitleMenuExisting</see> for details.
        /// </summary>   
        public override bool IsTitleMenuExisting()
       {
            return PTTHelper.IsTitleMenuExisting(MediaPlayback);
        }
        #endregion


        #region Video
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetVideoStreams">PlayerInterface.GetVideoStreams</see> for details.
        /// </summary>
        public override ICollectionView GetVideoStreams()
        {
            return PTTHelper.GetVideoStreams(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SelectVideo">PlayerInterface.SelectVideo</see> for details.
        /// </summary>
        public override bool SelectVideo(Int32 number)
        {
            //not support
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetSecondaryVideoStreams">PlayerInterface.GetSecondaryVideoStreams</see> for details.
        /// </summary>
        public override ICollectionView GetSecondaryVideoStreams()
        {
            // Secondary video is not supported. Each call builds a new empty view, with -1 passed
            // to PlaybackEventHelper.GetNewView for the current index.
            return PlaybackEventHelper.GetNewView(new List<VideoStreamInfo>(), -1);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SelectSecondaryVideo">PlayerInterface.SelectSecondaryVideo</see> for details.
        /// </summary> 
        public override bool SelectSecondaryVideo(int number)
        {
            //not support
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.EnableSecondaryVideo">PlayerInterface.EnableSecondaryVideo</see> for details.
        /// </summary>
        public override bool EnableSecondaryVideo(bool isActive)
        {
            //not support
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsSecondaryVideoEnabled">PlayerInterface.IsSecondaryVideoEnabled</see> for details.
        /// </summary>
        public override bool IsSecondaryVideoEnabled
        {
            get
            {
                //not support
                return false;
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentVideoIndex">PlayerInterface.CurrentVideoIndex</see> for details.
        /// </summary>
        public override int CurrentVideoIndex
        {
            get
            {
                // The key string selects which element list PTTHelper reads.
                // CurrentSecondaryVideoIndex uses a different key of the same form, so the two
                // indices come from separate lists.
                return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.VideoPrimary..{4149147B-8CE9-42FE-9D8E-DE9DE7D97447}");
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentSecondaryVideoIndex">PlayerInterface.CurrentSecondaryVideoIndex</see> for details.
        /// </summary>
        public override int CurrentSecondaryVideoIndex
        {
            get
            {
                return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.VideoSecondary..{4950898D-2864-48A7-92EC-A100C91F3EB0}");
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetCurrentVideoStreamInfo">PlayerInterface.GetCurrentVideoStreamInfo</see> for details.
        /// </summary>
        public override VideoStreamInfo? GetCurrentVideoStreamInfo()
        {
            return PTTHelper.GetCurrentVideoStreamInfo(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetVideoResolution">PlayerInterface.GetVideoResolution</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override Size GetVideoResolution()
        {
            // Both values start at zero, so a failed query returns a 0 by 0 Size instead of
            // throwing.
            Int32 w = 0;
            Int32 h = 0;
            try
            {
                using (AutoComPtr<INMPCRTVideoWindow2> videoWindow = PTTHelper.RequestRuntimeControlInterface<INMPCRTVideoWindow2>(MediaPlayback))
                {
                    videoWindow.Ptr.GetVideoResolution(out w, out h);
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }

            return new Size(w, h);
        }
        #endregion

        #region Audio
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSelectAudio">PlayerInterface.CanSelectAudio</see> for details.
        /// </summary>
        public override bool CanSelectAudio(Int32 number)
        {
            // CanSelectAudio, SelectAudio and CurrentAudioIndex pass the identical key string, so
            // they test, change and read the same element list. Keep the three in step if the key
            // ever changes.
            return PTTHelper.CanSelectElement(MediaPlayback, "NMPC.ElementSelection.AudioPrimary..{913C1397-C6FE-4C72-906B-75D4D706D646}", number);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SelectAudio">PlayerInterface.SelectAudio</see> for details.
        /// </summary>
        public override bool SelectAudio(Int32 number)
        {
            return PTTHelper.SelectElement(MediaPlayback, "NMPC.ElementSelection.AudioPrimary..{913C1397-C6FE-4C72-906B-75D4D706D646}", number);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetAudioStreams">PlayerInterface.GetAudioStreams</see> for details.
        /// </summary>
        public override ICollectionView GetAudioStreams()
        {
            return PTTHelper.GetAudioStreams(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SelectSecondaryAudio">PlayerInterface.SelectSecondaryAudio</see> for details.
        /// </summary>
        public override bool SelectSecondaryAudio(Int32 number)
        {
            //not support
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetSecondaryAudioStreams">PlayerInterface.GetSecondaryAudioStreams</see> for details.
        /// </summary> 
        public override ICollectionView GetSecondaryAudioStreams()
        {
            // Secondary audio lists are not supported; a new empty view with -1 as current index
            // is returned on every call.
            return PlaybackEventHelper.GetNewView(new List<AudioStreamInfo>(), -1);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.EnableSecondaryAudio">PlayerInterface.EnableSecondaryAudio</see> for details.
        /// </summary> 
        public override bool EnableSecondaryAudio(bool isActive)
        {
            //not support
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsSecondaryAudioEnabled">PlayerInterface.IsSecondaryAudioEnabled</see> for details.
        /// </summary>
        public override bool IsSecondaryAudioEnabled
        {
            get
            {
                //not support
                return false;
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetCurrentAudioCodecInfo">PlayerInterface.GetCurrentAudioCodecInfo</see> for details.
        /// </summary>
        public override AudioCodecInfo? GetCurrentAudioCodecInfo()
        {
            return PTTHelper.GetCurrentAudioCodecInfo(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentAudioIndex">PlayerInterface.CurrentAudioIndex</see> for details.
        /// </summary>
        public override int CurrentAudioIndex
        {
            get
            {
                return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.AudioPrimary..{913C1397-C6FE-4C72-906B-75D4D706D646}");
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentSecondaryAudioIndex">PlayerInterface.CurrentSecondaryAudioIndex</see> for details.
        /// </summary>
        public override int CurrentSecondaryAudioIndex
        {
            get
            {
                // Read through PTTHelper like the primary index, but with its own key string.
                return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.AudioSecondary..{D6C7BB98-D1FE-4CD0-8163-D466A8C38283}");
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsDefaultDigitalAudioSetting">PlayerInterface.IsDefaultDigitalAudioSetting</see> for details.
        /// </summary>
        public override bool IsDefaultDigitalAudioSetting()
        {
            // The check is done by PTTHelper on the current component; nothing is cached here.
            return PTTHelper.IsDefaultDigitalAudioSetting(MediaPlayback);
        }
        #endregion


        #region Subtitle
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSetSubtitleState">PlayerInterface.CanSetSubtitleState</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanSetSubtitleState()
        {
            try
            {
                // The provider hands out a selection object for one key string. Both wrappers are
                // in using scopes, so each is disposed when the check ends.
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
                {
                    using (AutoComPtr<INMPCRTElementSelection> selection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}")))
                    {
                        // Checks the element that is currently selected, not any particular
                        // subtitle number. Any exception, including a missing subtitle list,
                        // yields false.
                        return selection.Ptr.CanSetElementState(selection.Ptr.GetCurrentElement());
                    }
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetSubtitleState">PlayerInterface.SetSubtitleState</see> for details.
        /// </summary>
        public override void SetSubtitleState(bool isActive)
        {
            using (AutoComPtr<INMPCRTElementSelectionProvider> provider = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
            {
                using (AutoComPtr<INMPCRTElementSelection> selection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}")))
                {
                    // Turns the currently selected subtitle element on or off. There is no
                    // try/catch here, unlike CanSetSubtitleState, so failures propagate to the
                    // caller.
                    selection.Ptr.SetElementState(selection.Ptr.GetCurrentElement(), isActive);
                }
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetDefaultSubtitleState">PlayerInterface.SetDefaultSubtitleState</see> for details.
        /// </summary>   
        public override void SetDefaultSubtitleState(bool isEnable)
        {
            // The default state is applied to the current stream immediately through
            // SetSubtitleState, and no separate default is stored.
            SetSubtitleState(isEnable);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSelectSubtitle">PlayerInterface.CanSelectSubtitle</see> for details.
        /// </summary>
        public override bool CanSelectSubtitle(Int32 number)
        {
            // Uses the same key string as SelectSubtitle, IsSubtitleActive and
            // CurrentSubtitleIndex, so all subtitle members act on one element list.
            return PTTHelper.CanSelectElement(MediaPlayback, "NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}", number);           
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SelectSubtitle">PlayerInterface.SelectSubtitle</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool SelectSubtitle(Int32 number)
        {
            try
            {
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
                {
                    using (AutoComPtr<INMPCRTElementSelection> selection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}")))
                    {
                        if (selection.Ptr.CanSelectElement(number))
                        {
                            // Selecting a subtitle also sets that element's state to true, so
                            // choosing a subtitle enables it. Example: SelectSubtitle(2) where
                            // element 2 is selectable selects element 2, sets its state to true
                            // and returns true; an unselectable number changes nothing and returns
                            // false.
                            selection.Ptr.SelectElement(number);
                            selection.Ptr.SetElementState(number, true);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetSubtitleStreams">PlayerInterface.GetSubtitleStreams</see> for details.
        /// </summary>
        public override ICollectionView GetSubtitleStreams()
        {
            return PTTHelper.GetSubtitleStreams(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.IsSubtitleActive">PlayerInterface.IsSubtitleActive</see> for details.
        /// </summary>    
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool IsSubtitleActive
        {
            get
            {
                try
                {
                    using (AutoComPtr<INMPCRTElementSelectionProvider> provider = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
                    {
                        using (AutoComPtr<INMPCRTElementSelection> selection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}")))
                        {
                            // With no subtitle elements there is no current element to ask about,
                            // so false is returned without calling GetElementState.
                            if (selection.Ptr.GetElementCount() > 0)
                            {
                                return selection.Ptr.GetElementState(selection.Ptr.GetCurrentElement());
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                catch (Exception error)
                {
                    MHStackTrace.Instance.Trace(error);
                }
                return false;
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentSubtitleIndex">PlayerInterface.CurrentSubtitleIndex</see> for details.
        /// </summary> 
        public override int CurrentSubtitleIndex
        {
            get
            {
                return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}");
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetSubtitleStyleStreams">PlayerInterface.GetSubtitleStyleStreams</see> for details.
        /// </summary>  
        public override ICollectionView GetSubtitleStyleStreams()
        {
            // Subtitle styles are not supported: an empty list view with -1 as current index,
            // consistent with CurrentSubtitleStyleIndex returning -1.
            return PlaybackEventHelper.GetNewView(new List<Int32>(), -1);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentSubtitleStyleIndex">PlayerInterface.CurrentSubtitleStyleIndex</see> for details.
        /// </summary>  
        public override int CurrentSubtitleStyleIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SelectSubtitleStyle">PlayerInterface.SelectSubtitleStyle</see> for details.
        /// </summary>
        public override void SelectSubtitleStyle(int index)
        {

        }
        #endregion

        #region Angle
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.GetAngles">PlayerInterface.GetAngles</see> for details.
        /// </summary>     
        public override ICollectionView GetAngles()
        {
            // The angle list comes from PTTHelper; CanSelectAngle, SelectAngle and
            // CurrentAngleIndex below share one key string so they address the same list.
            return PTTHelper.GetAngles(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSelectAngle">PlayerInterface.CanSelectAngle</see> for details.
        /// </summary> 
        public override bool CanSelectAngle(Int32 number)
        {
            return PTTHelper.CanSelectElement(MediaPlayback, "NMPC.ElementSelection.Angles..{0022D56F-34AC-4ECA-B49E-DD593FA143F7}", number);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SelectAngle">PlayerInterface.SelectAngle</see> for details.
        /// </summary> 
        public override bool SelectAngle(Int32 number)
        {           
            return PTTHelper.SelectElement(MediaPlayback, "NMPC.ElementSelection.Angles..{0022D56F-34AC-4ECA-B49E-DD593FA143F7}", number);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentAngleIndex">PlayerInterface.CurrentAngleIndex</see> for details.
        /// </summary>  
        public override int CurrentAngleIndex
        {
            get
            {
                return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.Angles..{0022D56F-34AC-4ECA-B49E-DD593FA143F7}");
            }
        }
        #endregion

        #region Chapter
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CanSelectChapter">PlayerInterface.CanSelectChapter</see> for details.
        /// </summary>  
        public override bool CanSelectChapter(int titleNumber, int chapterNumber)
        {
            //not support
            return false;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CurrentChapterNumber">PlayerInterface.CurrentChapterNumber</see> for details.
        /// </summary>  
        public override int CurrentChapterNumber
        {
            // Always -1; chapter data is not provided by this class, and CanSelectChapter always
            // returns false.
            get { return -1; }
        }
        #endregion

        #region Bookmark
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.CreateBookmarksAtCurrentPosition">PlayerInterface.CreateBookmarksAtCurrentPosition</see> for details.
        /// </summary>  
        public override Bookmark CreateBookmarksAtCurrentPosition()
        {
            // Bookmark creation, media ID lookup and restoring from a stream are all delegated to
            // PTTHelper with the current component.
            return PTTHelper.CreateBookmarksAtCurrentPosition(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.BookmarkGetMediaID">PlayerInterface.BookmarkGetMediaID</see> for details.
        /// </summary>  
        public override string BookmarkGetMediaID()
        {
            return PTTHelper.BookmarkGetMediaID(MediaPlayback);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.BookmarkUnserializeFromStream">PlayerInterface.BookmarkUnserializeFromStream</see> for details.
        /// </summary>  
        public override void BookmarkUnserializeFromStream(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            PTTHelper.BookmarkUnserializeFromStream(MediaPlayback, stream);
        }
        #endregion
        #region Volume
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetMute">PlayerInterface.SetMute</see> for details.
        /// </summary>  
        public override bool SetMute(bool isMute)
        {
            // Mute and volume results are whatever PTTHelper returns; no state is kept here.
            return PTTHelper.SetMute(MediaPlayback, isMute);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.ChangeVolume">PlayerInterface.ChangeVolume</see> for details.
        /// </summary>  
        public override bool ChangeVolume(double vol)
        {
            return PTTHelper.ChangeVolume(MediaPlayback, vol);
        }
        #endregion
        #region Region code

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.DriveRegionCodes">PlayerInterface.DriveRegionCodes</see> for details.
        /// </summary>  
        public override IList<Int32> DriveRegionCodes
        {
            // Region codes are not handled. Both code lists are new and empty on each read, the
            // counter is 0, and ValidateRegionCode always accepts.
            get { return new List<Int32>(); }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.DiscRegionCodes">PlayerInterface.DiscRegionCodes</see> for details.
        /// </summary>  
        public override IList<Int32> DiscRegionCodes
        {
            get { return new List<Int32>(); }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.DriveRegionCounter">PlayerInterface.DriveRegionCounter</see> for details.
        /// </summary>  
        public override Int32 DriveRegionCounter
        {
            get { return 0; }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.ValidateRegionCode">PlayerInterface.ValidateRegionCode</see> for details.
        /// </summary>  
        public override Boolean ValidateRegionCode()
        {
            return true;
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.ChangeRegionCode">PlayerInterface.ChangeRegionCode</see> for details.
        /// </summary>  
        public override void ChangeRegionCode(Int32 oldRegionCode, Int32 newRegionCode)
        {
            //not support
        }
        #endregion

        #region Settings

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetHighDefUpscale">PlayerInterface.SetHighDefUpscale</see> for details.
        /// </summary> 
        public override void SetHighDefUpscale(Boolean enabled)
        {
            // TryEnableSmartSharpen runs on every call, even when disabling. The non-short-circuit
            // & then keeps the feature off unless both the request and the enable attempt succeed.
            // Example: enabled true with ret false sets false; enabled false sets false whatever
            // ret is.
            bool ret = PTTHelper.TryEnableSmartSharpen(MediaPlayback);
            PTTHelper.SetSmartSharpen(MediaPlayback, enabled & ret);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetAutoColor">PlayerInterface.SetAutoColor</see> for details.
        /// </summary> 
        public override void SetAutoColor(bool enabled)
        {
            // Same pattern as SetHighDefUpscale for the colour enhancement: the enable attempt
            // always runs, and the result is ANDed with the request.
            bool ret = PTTHelper.TryEnableSmartColor(MediaPlayback);
            PTTHelper.SetSmartColor(MediaPlayback, enabled & ret);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetFrameRateOptimization">PlayerInterface.SetFrameRateOptimization</see> for details.
        /// </summary> 
        public override void SetFrameRateOptimization(Boolean enabled)
        {
            // Passed through unchanged; any result of the attempt is not reported to the caller.
            PTTHelper.TrySetFrameRateOptimization(MediaPlayback, enabled);
        }
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetDefaultAudioLanguage">PlayerInterface.SetDefaultAudioLanguage</see> for details.
        /// </summary> 
        public override void SetDefaultAudioLanguage(Int32 languageId)
        {
            // Language IDs for audio, subtitle and menu defaults are handed to PTTHelper
            // unchanged, with no validation here.
            PTTHelper.SetDefaultAudioLanguage(MediaPlayback, languageId);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetDefaultSubtitleLanguage">PlayerInterface.SetDefaultSubtitleLanguage</see> for details.
        /// </summary> 
        public override void SetDefaultSubtitleLanguage(Int32 languageId)
        {
            PTTHelper.SetDefaultSubtitleLanguage(MediaPlayback, languageId);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetDefaultMenuLanguage">PlayerInterface.SetDefaultMenuLanguage</see> for details.
        /// </summary> 
        public override void SetDefaultMenuLanguage(Int32 languageId)
        {
            PTTHelper.SetDefaultMenuLanguage(MediaPlayback, languageId);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetAudioOutputMode">PlayerInterface.SetAudioOutputMode</see> for details.
        /// </summary>
        public override void SetAudioOutputMode(AudioOutputMode mode)
        {
            PTTHelper.SetAudioOutputMode(MediaPlayback, mode);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetDynamicRangeControl">PlayerInterface.SetDynamicRangeControl</see> for details.
        /// </summary>
        public override void SetDynamicRangeControl(String mode, Int32 level)
        {
            PTTHelper.SetDynamicRangeControl(MediaPlayback, mode, level);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetAudioPostProcessing">PlayerInterface.SetAudioPostProcessing</see> for details.
        /// </summary>
        public override void SetAudioPostProcessing(Boolean isDisabled)
        {
            PTTHelper.SetAudioPostProcessing(MediaPlayback, isDisabled);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetHardwareAcceleration">PlayerInterface.SetHardwareAcceleration</see> for details.
        /// </summary>
        public override void SetHardwareAcceleration(Boolean isEnabled)
        {
            PTTHelper.SetHardwareAcceleration(MediaPlayback, isEnabled);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetDeinterlacing">PlayerInterface.SetDeinterlacing</see> for details.
        /// </summary>
        public override void SetDeinterlacing(String mode)
        {
            PTTHelper.SetDeinterlacing(MediaPlayback, mode);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetSplitScreen">PlayerInterface.SetSplitScreen</see> for details.
        /// </summary>
        public override void SetSplitScreen(Boolean isEnabled)
        {
            PTTHelper.SetSplitScreen(MediaPlayback, isEnabled);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SetEnhancedResizeSharpness">PlayerInterface.SetEnhancedResizeSharpness</see> for details.
        /// </summary>
        public override void SetEnhancedResizeSharpness(Double value)
        {
            PTTHelper.SetEnhancedResizeSharpness(MediaPlayback, value);
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.EjectDisc">PlayerInterface.EjectDisc</see> for details.
        /// </summary>
        public override bool EjectDisc()
        {
            // No disc operation is made. The completion event is raised synchronously before the
            // method returns.
            base.OnEjectCompleted(new EjectCompletedEventArgs { IsSuccessful = true });
            return false;
        }
        #endregion settings

        #region Customized osd

        public override void SetOSDAlphaBitmap(IntPtr hdcOsd, System.Drawing.RectangleF destinationRectangle, System.Drawing.Rectangle sourceRectangle, float alpha)
        {
            using (AutoComPtr<INMPCVideoRendererMixerBitmap> alphaBitmap = PTTHelper.RequestRuntimeControlInterface<INMPCVideoRendererMixerBitmap>(MediaPlayback))
            {
                // The component receives the source rectangle before the destination, the reverse
                // of this method's parameter order. Both are converted to edge-based rectangles by
                // ToRect.
                alphaBitmap.Ptr.SetAlphaBitmap(hdcOsd, ToRect(sourceRectangle), ToRect(destinationRectangle), alpha);
            }
        }

        public override void UpdateOSDAlphaBitmap(IntPtr hdcOsd, System.Drawing.RectangleF destinationRectangle, System.Drawing.Rectangle sourceRectangle, float alpha)
        {
            using (AutoComPtr<INMPCVideoRendererMixerBitmap> alphaBitmap = PTTHelper.RequestRuntimeControlInterface<INMPCVideoRendererMixerBitmap>(MediaPlayback))
            {
                // Same argument order and conversion as SetOSDAlphaBitmap, but updates the bitmap
                // through UpdateAlphaBitmap.
                alphaBitmap.Ptr.UpdateAlphaBitmap(hdcOsd, ToRect(sourceRectangle), ToRect(destinationRectangle), alpha);
            }
        }

        private static tagRECT ToRect(System.Drawing.Rectangle rectangle)
        {
            // Converts position and size into edge coordinates. Example: Rectangle(10, 20, 100,
            // 50) becomes left 10, top 20, right 110, bottom 70.
            return new tagRECT { left = rectangle.Left, top = rectangle.Top, right = rectangle.Right, bottom = rectangle.Bottom };
        }

        private static tagRECTF ToRect(System.Drawing.RectangleF rectangle)
        {
            // Floating-point version of the same conversion, used for the destination rectangle;
            // fractional edges are kept.
            return new tagRECTF { left = rectangle.Left, top = rectangle.Top, right = rectangle.Right, bottom = rectangle.Bottom };
        }

        public override void ClearOSDAlphaBitmap()
        {
            using (AutoComPtr<INMPCVideoRendererMixerBitmap> alphaBitmap = PTTHelper.RequestRuntimeControlInterface<INMPCVideoRendererMixerBitmap>(MediaPlayback))
            {
                // Clears the bitmap placed by SetOSDAlphaBitmap or UpdateOSDAlphaBitmap.
                alphaBitmap.Ptr.ClearAlphaBitmap();
            }
        }
        #endregion

        #region Keyboard and Mouse event
        private void selectMenuTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the timer fires only once per typed number. The buffer is cleared
            // afterwards so the next digit starts a new number.
            selectMenuTimer.Stop();
            NavigationActivateByNumber(selectNumber);
            selectNumber = 0;
        }
        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SendKeyboardEvent">PlayerInterface.SendKeyboardEvent</see> for details.
        /// </summary>
        public override void SendKeyboardEvent(bool isPressed, Key key)
        {
            // Only key releases act; presses are ignored, so each keystroke is handled once.
            if (!isPressed)
            {
                if ((key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9))
                {
                    if (key >= Key.D0 && key <= Key.D9)
                    {
                        // The digit is the key's offset from D0, which relies on D0 to D9 being
                        // consecutive. Example: releasing D1 then NumPad2 gives 0*10+1 = 1, then
                        // 1*10+2 = 12.
                        selectNumber = selectNumber * 10 + (key - Key.D0);
                    }
                    else
                    {
                        selectNumber = selectNumber * 10 + (key - Key.NumPad0);
                    }

                    if (selectMenuTimer == null)
                    {
                        // Bound to the dispatcher of the thread that sends the first digit, at
                        // Background priority with a two-second interval.
                        selectMenuTimer = new DispatcherTimer(TimeSpan.FromSeconds(2), DispatcherPriority.Background, selectMenuTimer_Tick, Dispatcher.CurrentDispatcher);
                    }
                    // Started on each digit; when it ticks, the whole buffered number is sent
                    // through NavigationActivateByNumber.
                    selectMenuTimer.Start();
                }
                else
                {
                    switch (key)
                    {
                        case Key.Enter:
                        case Key.Space:
                        case Key.Select:
                            // Enter, Space and Select all activate the currently highlighted menu
                            // button.
                            NavigationActivateSelectedButton();
                            break;

                        case Key.Left:
                            NavigationSelectRelativeButton(NavigationDirection.Left);
                            break;

                        case Key.Right:
                            NavigationSelectRelativeButton(NavigationDirection.Right);
                            break;

                        case Key.Down:
                            NavigationSelectRelativeButton(NavigationDirection.Down);
                            break;

                        case Key.Up:
                            NavigationSelectRelativeButton(NavigationDirection.Up);
                            break;

                        // Page and Home/End keys are recognised but do nothing. Any key not listed
                        // falls out of the switch with no effect.
                        case Key.Prior:
                        case Key.Next:
                        case Key.End:
                        case Key.Home:
                            break;
                    }
                }
            }
        }

        private void NavigationSelectRelativeButton(NavigationDirection direction)
        {
            NMPC_NAVIGATION_DIRECTION nmpcDir;
            // Maps the local direction enum to the component's enum; any value outside the four
            // directions falls back to Down.
            switch (direction)
            {
                case NavigationDirection.Up:
                    nmpcDir = NMPC_NAVIGATION_DIRECTION.NMPC_NAVIGATION_DIRECTION_UP;
                    break;
                case NavigationDirection.Down:
                    nmpcDir = NMPC_NAVIGATION_DIRECTION.NMPC_NAVIGATION_DIRECTION_DOWN;
                    break;
                case NavigationDirection.Left:
                    nmpcDir = NMPC_NAVIGATION_DIRECTION.NMPC_NAVIGATION_DIRECTION_LEFT;
                    break;
                case NavigationDirection.Right:
                    nmpcDir = NMPC_NAVIGATION_DIRECTION.NMPC_NAVIGATION_DIRECTION_RIGHT;
                    break;
                default:
                    nmpcDir = NMPC_NAVIGATION_DIRECTION.NMPC_NAVIGATION_DIRECTION_DOWN;
                    break;
            }

            using (AutoComPtr<INMPCRTNavigation> navigation = PTTHelper.RequestRuntimeControlInterface<INMPCRTNavigation>(MediaPlayback))
            {
                // Moves only when the component reports that relative selection is possible. The
                // beginning flag it returns is not used.
                if (navigation.Ptr.NavigationCanSelectRelative())
                {
                    Boolean beginning;
                    navigation.Ptr.NavigationSelectRelativeButton(nmpcDir, out beginning);
                }
            }
        }

        private void NavigationActivateSelectedButton()
        {
            using (AutoComPtr<INMPCRTNavigation> navigation = PTTHelper.RequestRuntimeControlInterface<INMPCRTNavigation>(MediaPlayback))
            {
                // Activation is skipped when the component's current selection index is negative.
                if (navigation.Ptr.NavigationGetCurrentSelection() >= 0)
                {
                    navigation.Ptr.NavigationActivateSelectedButton();
                }
            }
        }

        private void NavigationSelectAtPosition(Point position)
        {
            // Negative coordinates are rejected before the component is contacted. Fractional
            // coordinates are truncated toward zero by the casts, so (12.7, 40.2) becomes (12,
            // 40).
            if (position.X < 0 || position.Y < 0)
            {
                return;
            }

            using (AutoComPtr<INMPCRTNavigation> navigation = PTTHelper.RequestRuntimeControlInterface<INMPCRTNavigation>(MediaPlayback))
            {
                if (navigation.Ptr.NavigationCanSelectAtPosition())
                {
                    navigation.Ptr.NavigationSelectAtPosition((Int32)position.X, (Int32)position.Y);
                }
            }
        }

        private void NavigationActivateAtPosition(Point position)
        {
            // if the mouse position is unvalid, then return directly
            if (position.X < 0 || position.Y < 0)
            {
                return;
            }

            using (AutoComPtr<INMPCRTNavigation> navigation = PTTHelper.RequestRuntimeControlInterface<INMPCRTNavigation>(MediaPlayback))
            {
                // Unlike NavigationSelectAtPosition, there is no check with the component that
                // activation at a position is possible before the call.
                navigation.Ptr.NavigationActivateAtPosition((Int32)position.X, (Int32)position.Y);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void NavigationActivateByNumber(int number)
        {
            using (AutoComPtr<INMPCRTNavigation> navigation = PTTHelper.RequestRuntimeControlInterface<INMPCRTNavigation>(MediaPlayback))
            {
                // Only the activation call is guarded. A failure to obtain the navigation
                // interface still propagates, into the timer tick when called from there.
                try
                {
                    navigation.Ptr.NavigationActivateByNumber(number);
                }
                catch (Exception error)
                {
                    MHStackTrace.Instance.Trace(error);
                }
            }
        }

        /// <summary>
        /// See <see cref="PlayerInterfaceDoc.SendMouseEvent">PlayerInterface.SendMouseEvent</see> for details.
        /// </summary>    
        public override void SendMouseEvent(MouseEventParameter parameter)
        {

#pragma warning disable 618
            switch(parameter.mouseEvent)
            {
                 case MouseEvent.MouseClick:
#pragma warning restore 618
                    NavigationActivateAtPosition(parameter.position);
                    break;
                case MouseEvent.MouseMove:
                    NavigationSelectAtPosition(parameter.position);
                    break;
            }
        }
        #endregion
       
        #region the implicit interface methods
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DisposePlaybackComponent()
        {
            try
            {
                // A null field means nothing was created or the component was already disposed, so
                // repeated calls skip straight to clearing the fields.
                if (mediaPlayback != null)
                {
                    // The content handler is removed only if one exists, and always before
                    // Shutdown.
                    if (mediaPlayback.HasContentHandler())
                    {
                        mediaPlayback.RemoveContentHandler();
                    }

                    mediaPlayback.Shutdown();
                }
            }
            catch (Exception error)
            {
                MHStackTrace.Instance.Trace(error);
            }
            finally
            {
                // Runs even when removal or shutdown throws, so the instance ends with no
                // component, no dispatcher (later pushed events are dropped) and no running menu
                // timer. eventQueue is kept for a later Setup.
                mediaPlayback = null;
                playbackDispatcher = null;
                if (selectMenuTimer != null)
                {
                    selectMenuTimer.Stop();
                    selectMenuTimer = null;
                }
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            // Only a disposing call releases the component. A finalizer path (disposing false)
            // goes straight to the base implementation.
            if (disposing)
            {
                DisposePlaybackComponent();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Member
        /// <summary>
        /// Push-only implementation of the component's event queue interface. Pushed events go
        /// straight to the owning player, and the polling members report an empty queue.
        /// </summary>
        internal sealed class EventQueue : INMCFEventQueue
        {
            private PTTPlayback player;

            public EventQueue(PTTPlayback player)
            {
                this.player = player;
            }

            public bool HasEvents()
            {
                // Nothing is stored, so HasEvents, PeekEvent and WaitEvent never return events and
                // the timeout is not used.
                return false;
            }

            public INMCFEvent PeekEvent()
            {
                return null;
            }

            public void PushEvent(INMCFEvent coreEvent)
            {
                // Calls the private PushEvent of the owning PTTPlayback, which is reachable
                // because this class is nested inside it.
                player.PushEvent(coreEvent);
            }

            public bool GetNonBlockingMode()
            {
                // Always reports blocking mode; SetNonBlockingMode ignores its argument, so the
                // reported mode never changes.
                return false;
            }

            public void SetNonBlockingMode(bool vbNonBLockingMode)
            {
            }

            public INMCFEvent WaitEvent(int nTimeOutMillis)
            {
                return null;
            }
        }

        #endregion
    }
}
