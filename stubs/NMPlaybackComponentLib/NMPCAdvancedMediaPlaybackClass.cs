// Stand-in for the NMPlaybackComponentLib COM class NMPCAdvancedMediaPlaybackClass, which is not available here (see README): it plays a disc described by disc.txt, without decoding or drawing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using NMCoFoundationLib;
using static NMPlaybackComponentLib.NMPC_ELEMENTINFO_VALUE_TYPE;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// The playback engine. CreateContentHandler loads the disc.txt in the source's folder; the engine then keeps the
    /// playback state (transport, position on the real clock, title and chapter, streams, menus, region) and pushes the
    /// matching NMPC.Signal.* events to the event queue. The engine itself implements every interface it hands out.
    /// While in a menu no title is current; the title and position the menu was entered from are kept for Resume.
    /// </summary>
    public class NMPCAdvancedMediaPlaybackClass :
        INMPCSetupEventQueue,
        INMPCRTPlayback, INMPCRTPlaybackSpeed, INMPCRTSeeking, INMPCRTElementSelectionProvider,
        INMPCRTMenuSelection2, INMPCRTNavigation, INMPCRTRegionCode, INMPCRTBookmark,
        INMPCRTVideoCodecInfo, INMPCRTAudioCodecInfo, INMPCRTAudioCodecAvailabilityInfo,
        INMPCRTRenderingModeControl, INMPCRTVideoWindow, INMPCRTVideoWindow2, INMPCRTD3D9SurfaceRendering,
        INMPCRTDisplayControl, INMPCVideoRendererMixerBitmap,
        INMPCSAAudioDrc, INMPCSAAudioRemix, INMPCSAAudioRemixSystemSettings, INMPCSABasicAudio, INMPCSABasicVideo,
        INMPCSADefaultDVDLanguages, INMPCSADeinterlacing, INMPCSAForcedFramerate, INMPCSASmartColor,
        INMPCSASmartResize, INMPCSASmartSharpen, INMPCSAVideoRendererSelection
    {
        readonly Stopwatch clock = Stopwatch.StartNew();
        long lastUpdate;
        INMCFEventQueue eventQueue;
        DiscDescription disc;

        // Transport (stopped when neither playing nor paused); the position is in TimeSpan ticks within the current title.
        bool playing, paused;
        double speed = 1.0;
        int title = -1, chapter = -1;
        long position;

        // Current streams, and the subtitles' on/off states.
        int audio = -1, subpicture = -1, angle = -1;
        bool[] subpictureStates = new bool[0];

        // Menus: the title and position kept for Resume, and the selected button.
        bool inMenu;
        int resumeTitle = -1, button;
        long resumePosition;

        // The drive's region codes and the changes left.
        List<int> driveRegions = new List<int>();
        int driveChanges;

        // Display: the area the menu buttons are laid out in, and the rendering mode.
        int areaX, areaY, areaWidth, areaHeight;
        string renderingMode = EngineTags.RenderingModes[0];
        object renderingAspectRatio = 1.0;

        // Kept as given: nothing is drawn.
        internal IntPtr windowHandle;
        internal tagSIZE referenceResolution;
        internal bool setupEnded;

        // ---- Setup

        /// <summary>
        /// Loads the disc.txt in the source's folder (FileNotFoundException without one) and resets the playback:
        /// stopped at the start of title 0, with the first audio, subtitle and angle current.
        /// </summary>
        public void CreateContentHandler(INMPCMediaSource source, INMPCMediaTarget target)
        {
            string path = Path.Combine(((GenericDiscSource)source).Folder, "disc.txt");
            if (!File.Exists(path)) throw new FileNotFoundException("The disc has no disc.txt: " + path, path);
            disc = DiscDescription.Load(path);
            windowHandle = ((WindowMediaTarget)target).WindowHandle;
            Reset();
        }

        public bool HasContentHandler() => disc != null;

        /// <summary>Unloads the disc, if any.</summary>
        public void RemoveContentHandler()
        {
            disc = null;
            Reset();
        }

        /// <summary>Ends the setup (TitleChanged when a title is current).</summary>
        public void EndSetup()
        {
            setupEnded = true;
            if (title >= 0) Push(EngineTags.TitleChanged);
        }

        /// <summary>Unloads the disc and drops the event queue.</summary>
        public void Shutdown()
        {
            RemoveContentHandler();
            eventQueue = null;
        }

        public object RequestSetupInterface(Guid iid) => IsInterfaceSupported(iid) ? this : null;
        public object RequestRuntimeControlInterface(Guid iid) => IsInterfaceSupported(iid) ? this : null;
        public object RequestSettingsInterface(Guid iid) => IsInterfaceSupported(iid) ? this : null;

        /// <summary>Whether the engine implements the interface with the given IID.</summary>
        public bool IsInterfaceSupported(Guid iid) => GetType().GetInterfaces().Any(i => i.GUID == iid);

        public void SetupEventQueue(INMCFEventQueue eventQueue, object context) => this.eventQueue = eventQueue;

        // ---- Playback state

        void Reset()
        {
            playing = paused = inMenu = false;
            speed = 1.0;
            resumeTitle = -1;
            button = 0;
            title = First(disc?.Titles.Count);
            position = 0;
            chapter = ChapterAt(0);
            audio = First(disc?.Audio.Count);
            subpicture = First(disc?.Subtitles.Count);
            angle = First(disc?.Angles.Count);
            subpictureStates = new bool[disc?.Subtitles.Count ?? 0];
            driveRegions = disc == null ? new List<int>() : new List<int>(disc.DriveRegions);
            driveChanges = disc?.DriveChanges ?? 0;
            lastUpdate = clock.Elapsed.Ticks;
        }

        /// <summary>The first index of a list of the given length: 0, or -1 when it is empty.</summary>
        static int First(int? count) => count > 0 ? 0 : -1;

        void RequireDisc()
        {
            if (disc == null) throw new InvalidOperationException("No disc is loaded.");
        }

        DiscTitle CurrentTitle => title >= 0 ? disc.Titles[title] : null;
        long Duration => CurrentTitle?.Duration ?? 0;
        int ChapterAt(long at) => CurrentTitle?.ChapterAt(at) ?? -1;
        DiscAudio CurrentAudio => audio >= 0 ? disc.Audio[audio] : null;

        void Push(string name) => eventQueue?.PushEvent(new NamedEvent(name));

        /// <summary>
        /// Brings the position up to date: while playing it advances with the clock, times the speed, and stops at 0
        /// going backwards; reaching the end of the title stops the playback (Complete).
        /// </summary>
        void Update()
        {
            long now = clock.Elapsed.Ticks, elapsed = now - lastUpdate;
            lastUpdate = now;
            if (!playing || title < 0) return;
            position = Math.Min(Math.Max(0, position + (long)(elapsed * speed)), Duration);
            UpdateChapter();
            if (position == Duration)
            {
                playing = false;
                Push(EngineTags.Complete);
            }
        }

        /// <summary>Makes the chapter follow the position (ChapterStart when it changes).</summary>
        void UpdateChapter()
        {
            int now = ChapterAt(position);
            if (now == chapter) return;
            chapter = now;
            Push(EngineTags.ChapterStart);
        }

        /// <summary>Goes to the start of chapter k of title t, leaving the menu if in one (TitleChanged when the title changes, ChapterStart).</summary>
        void SelectTitle(int t, int k)
        {
            RequireDisc();
            if (t < 0 || t >= disc.Titles.Count) throw new ArgumentOutOfRangeException(nameof(t), t, "The disc has no such title.");
            Update();
            if (inMenu) LeaveMenu();
            bool changed = t != title;
            title = t;
            position = CurrentTitle.ChapterStart(k);
            chapter = ChapterAt(position);
            if (changed) Push(EngineTags.TitleChanged);
            Push(EngineTags.ChapterStart);
        }

        /// <summary>Leaves the current title at its end, as Next at its last chapter does.</summary>
        void LeaveTitle()
        {
            Update();
            playing = paused = false;
            position = Duration;
            UpdateChapter();
            Push(EngineTags.Complete);
        }

        void SetTransport(bool play, bool pause, string signal)
        {
            RequireDisc();
            Update();
            bool changed = playing != play || paused != pause;
            playing = play;
            paused = pause;
            if (changed) Push(signal);
        }

        // ---- INMPCRTPlayback, INMPCRTPlaybackSpeed, INMPCRTSeeking

        public bool IsPlaying()
        {
            Update();
            return playing;
        }

        public bool IsPaused()
        {
            Update();
            return paused;
        }

        public bool IsStopped() => !IsPlaying() && !paused;
        public bool CanPlay() => disc != null && !IsPlaying();
        public bool CanPause() => IsPlaying();
        public bool CanStop() => !IsStopped();
        public void Play() => SetTransport(true, false, EngineTags.Play);
        public void Pause() => SetTransport(false, true, EngineTags.Pause);

        /// <summary>Stops and goes back to position 0.</summary>
        public void Stop()
        {
            SetTransport(false, false, EngineTags.Stop);
            position = 0;
            UpdateChapter();
        }

        public bool CanSetPlaybackSpeed(double speed) => speed != 0 && speed >= -32 && speed <= 32;

        public void SetPlaybackSpeed(double speed)
        {
            if (!CanSetPlaybackSpeed(speed)) throw new ArgumentOutOfRangeException(nameof(speed), speed, "The speed must be within -32..32 and not 0.");
            Update();
            this.speed = speed;
            Push(EngineTags.SpeedChanged);
        }

        public double GetCurrentPlaybackSpeed() => speed;
        public bool CanChangeForwardsSpeed() => disc != null && !IsStopped();
        public bool CanChangeBackwardsSpeed() => disc != null && !IsStopped();

        /// <summary>The duration of the current title (0 when none is current).</summary>
        public long GetDuration()
        {
            RequireDisc();
            return Duration;
        }

        public long GetCurrentPosition()
        {
            RequireDisc();
            Update();
            return position;
        }

        public bool CanSeek() => disc != null && title >= 0;

        public void GetSeekRange(out long min, out long max)
        {
            RequireDisc();
            min = 0;
            max = Duration;
        }

        public void Seek(long position)
        {
            if (!CanSeek()) throw new InvalidOperationException("No title is current.");
            if (position < 0 || position > Duration) throw new ArgumentOutOfRangeException(nameof(position), position, "The position is outside the title.");
            Update();
            this.position = position;
            UpdateChapter();
        }

        // ---- INMPCRTElementSelectionProvider

        public INMPCRTElementSelection GetElementSelection(string elementType)
        {
            RequireDisc();
            switch (elementType)
            {
                case EngineTags.Titles:
                case EngineTags.VideoTracks:
                    return new ElementSelection(disc.Titles.Select(t => t.Name).ToList(), () => title, t => SelectTitle(t, 0)) { Children = ChapterSelection };
                case EngineTags.AudioPrimary:
                    return new ElementSelection(disc.Audio.Select(a => a.Language).ToList(), () => audio, i => audio = i) { Info = AudioInfo };
                case EngineTags.SubpicturePrimary:
                    return new ElementSelection(disc.Subtitles.Select(s => s.Language).ToList(), () => subpicture, i => subpicture = i)
                    {
                        Info = SubtitleInfo,
                        States = subpictureStates,
                    };
                case EngineTags.Angles:
                    return new ElementSelection(disc.Angles, () => angle, i => angle = i);
                case EngineTags.VideoPrimary:
                    string[] videos = disc.Video == null ? new string[0] : new[] { disc.Video.Type.ToString().Replace("NMPC_VIDEOSTREAMINFO_STREAMTYPE_", "") };
                    return new ElementSelection(videos, () => First(videos.Length), i => { });
                case EngineTags.VideoSecondary:
                case EngineTags.AudioSecondary:
                    return new ElementSelection(new string[0], () => -1, i => { });
                default:
                    throw new ArgumentException("Unknown element selection: " + elementType, nameof(elementType));
            }
        }

        /// <summary>The chapters of title t: none is current unless t is; Next at the last chapter leaves the title.</summary>
        INMPCRTElementSelection ChapterSelection(int t)
        {
            RequireDisc();
            if (t < 0 || t >= disc.Titles.Count) throw new ArgumentOutOfRangeException(nameof(t), t, "The disc has no such title.");
            Func<int> current = () =>
            {
                Update();
                return t == title ? chapter : -1;
            };
            return new ElementSelection(disc.Titles[t].Chapters, current, k => SelectTitle(t, k)) { LeaveAtEnd = LeaveTitle };
        }

        INMPCRTElementInfo AudioInfo(int index) => new ElementInfo
        {
            [NMPC_ELEMENTINFO_LANGUAGE_ID] = disc.Audio[index].Language,
            [NMPC_ELEMENTINFO_AUDIO_CODEC_NAME] = disc.Audio[index].Format,
            [NMPC_ELEMENTINFO_AUDIO_CHANNELCOUNT] = disc.Audio[index].Channels,
        };

        INMPCRTElementInfo SubtitleInfo(int index) => new ElementInfo
        {
            [NMPC_ELEMENTINFO_LANGUAGE_ID] = disc.Subtitles[index].Language,
            [NMPC_ELEMENTINFO_LANGUAGE_EXTENSION] = disc.Subtitles[index].Extension,
        };

        // ---- INMPCRTMenuSelection2, INMPCRTNavigation

        public bool IsInMenu() => inMenu;

        public INMCFConstStringList GetMenuList()
        {
            RequireDisc();
            return new ConstStringList(disc.Menus);
        }

        public bool CanSelectMenu(string menu) => disc != null && disc.Menus.Contains(menu, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Enters a menu of the disc (DomainChanged); entered from a title, that title and position are kept for Resume
        /// (TitleChanged).
        /// </summary>
        public void SelectMenu(string menu)
        {
            RequireDisc();
            if (!CanSelectMenu(menu)) throw new ArgumentException("The disc has no such menu: " + menu, nameof(menu));
            Update();
            bool fromTitle = !inMenu && title >= 0;
            if (!inMenu)
            {
                inMenu = true;
                resumeTitle = title;
                resumePosition = position;
                title = chapter = -1;
                position = 0;
            }
            button = 0;
            Push(EngineTags.DomainChanged);
            if (fromTitle) Push(EngineTags.TitleChanged);
        }

        public bool CanResume() => inMenu && resumeTitle >= 0;

        /// <summary>Leaves the menu for the title and position it was entered from (DomainChanged, TitleChanged).</summary>
        public void Resume()
        {
            if (!CanResume()) throw new InvalidOperationException("There is nothing to resume.");
            Update();
            title = resumeTitle;
            position = resumePosition;
            chapter = ChapterAt(position);
            LeaveMenu();
            Push(EngineTags.TitleChanged);
        }

        void LeaveMenu()
        {
            inMenu = false;
            Push(EngineTags.DomainChanged);
        }

        public int NavigationGetButtonsCount() => inMenu ? disc.Buttons : 0;
        public int NavigationGetCurrentSelection() => NavigationGetButtonsCount() > 0 ? button : -1;
        public bool NavigationCanSelectRelative() => NavigationGetButtonsCount() > 0;
        public bool NavigationCanSelectAtPosition() => NavigationGetButtonsCount() > 0;

        /// <summary>Moves the selection left or right along the row of buttons; up and down don't move it.</summary>
        public void NavigationSelectRelativeButton(NMPC_NAVIGATION_DIRECTION direction, out bool beginning)
        {
            if (NavigationGetButtonsCount() == 0) throw new InvalidOperationException("No menu with buttons is shown.");
            if (direction == NMPC_NAVIGATION_DIRECTION.NMPC_NAVIGATION_DIRECTION_LEFT) button = Math.Max(0, button - 1);
            if (direction == NMPC_NAVIGATION_DIRECTION.NMPC_NAVIGATION_DIRECTION_RIGHT) button = Math.Min(disc.Buttons - 1, button + 1);
            beginning = button == 0;
        }

        public void NavigationSelectAtPosition(int x, int y)
        {
            int hit = ButtonAt(x, y);
            if (hit >= 0) button = hit;
        }

        public void NavigationActivateAtPosition(int x, int y)
        {
            int hit = ButtonAt(x, y);
            if (hit >= 0) Activate(hit);
        }

        public void NavigationActivateSelectedButton()
        {
            if (NavigationGetButtonsCount() == 0) throw new InvalidOperationException("No menu with buttons is shown.");
            Activate(button);
        }

        /// <summary>Activates button number 1..buttons.</summary>
        public void NavigationActivateByNumber(int number)
        {
            if (number < 1 || number > NavigationGetButtonsCount()) throw new ArgumentOutOfRangeException(nameof(number), number, "No such button is shown.");
            Activate(number - 1);
        }

        /// <summary>The button under the point, the buttons forming one row of equal width across the display area; -1 for none.</summary>
        int ButtonAt(int x, int y)
        {
            int count = NavigationGetButtonsCount();
            if (count == 0 || x < areaX || x >= areaX + areaWidth || y < areaY || y >= areaY + areaHeight) return -1;
            return (int)((long)(x - areaX) * count / areaWidth);
        }

        /// <summary>Button k leaves the menu and plays title k.</summary>
        void Activate(int k)
        {
            SelectTitle(k, 0);
            Play();
        }

        // ---- INMPCRTRegionCode

        public int GetDriveRegionCodesCount() => DriveRegions.Count;
        public int GetDriveRegionCode(int index) => DriveRegions[index];
        public int GetDiscRegionCodesCount() => DiscRegions.Count;
        public int GetDiscRegionCode(int index) => DiscRegions[index];

        public void GetDriveRegionCounter(out int counter)
        {
            RequireDisc();
            counter = driveChanges;
        }

        /// <summary>Whether the disc is region free or shares a region code with the drive.</summary>
        public bool IsRegionCodeCompatible() => DiscRegions.Count == 0 || DiscRegions.Intersect(DriveRegions).Any();

        /// <summary>Replaces the drive's region code oldRegionCode by newRegionCode, using up one change.</summary>
        public void ChangeDriveRegionCode(int oldRegionCode, int newRegionCode)
        {
            RequireDisc();
            if (driveChanges == 0) throw new COMException("The drive's region code can't be changed any more.");
            int index = driveRegions.IndexOf(oldRegionCode);
            if (index < 0) throw new ArgumentException("The drive has no region code " + oldRegionCode + ".", nameof(oldRegionCode));
            driveRegions[index] = newRegionCode;
            driveChanges--;
        }

        List<int> DiscRegions
        {
            get
            {
                RequireDisc();
                return disc.DiscRegions;
            }
        }

        List<int> DriveRegions
        {
            get
            {
                RequireDisc();
                return driveRegions;
            }
        }

        // ---- INMPCRTBookmark

        /// <summary>The disc's id ("" when disc.txt has none).</summary>
        public string BookmarkGetMediaID()
        {
            RequireDisc();
            return disc.Id;
        }

        /// <summary>Writes the title, the chapter and the position.</summary>
        public void BookmarkSerializeToStream(IStream stream)
        {
            RequireDisc();
            Update();
            byte[] data = BitConverter.GetBytes(title).Concat(BitConverter.GetBytes(chapter)).Concat(BitConverter.GetBytes(position)).ToArray();
            stream.Write(data, data.Length, IntPtr.Zero);
        }

        /// <summary>Reads what BookmarkSerializeToStream wrote and goes there: the title and chapter, then the position.</summary>
        public void BookmarkUnserializeFromStream(IStream stream)
        {
            var data = new byte[16];
            stream.Read(data, data.Length, IntPtr.Zero);
            SelectTitle(BitConverter.ToInt32(data, 0), BitConverter.ToInt32(data, 4));
            Seek(BitConverter.ToInt64(data, 8));
        }

        // ---- Stream and codec info

        public INMPCRTVideoStreamInfo GetVideoStreamInfo()
        {
            RequireDisc();
            if (disc.Video == null) throw new InvalidOperationException("The disc has no video stream.");
            return new VideoStreamInfo(disc.Video);
        }

        /// <summary>The native video resolution (0x0 without video).</summary>
        public void GetVideoResolution(out int width, out int height)
        {
            width = disc?.Video?.Width ?? 0;
            height = disc?.Video?.Height ?? 0;
        }

        public INMPCRTAudioStreamInfo GetSourceAudioStreamInfo()
        {
            RequireDisc();
            if (CurrentAudio == null) throw new InvalidOperationException("The disc has no audio stream.");
            return new AudioStreamInfo(CurrentAudio);
        }

        /// <summary>The same as the source: nothing is decoded.</summary>
        public INMPCRTAudioStreamInfo GetOutputAudioStreamInfo() => GetSourceAudioStreamInfo();

        public void GetLastCheckedAudioStreamType(out NMPC_AUDIOSTREAMINFO_STREAMTYPE streamType, out bool available)
        {
            available = CurrentAudio != null;
            streamType = CurrentAudio?.StreamType ?? NMPC_AUDIOSTREAMINFO_STREAMTYPE.NMPC_AUDIOSTREAMINFO_STREAMTYPE_UNKNOWN;
        }

        // ---- Rendering, window and display

        public int GetRenderingModeCount() => EngineTags.RenderingModes.Length;
        public string GetRenderingModeByIndex(int index) => EngineTags.RenderingModes[index];

        public void SetCurrentRenderingMode(string mode, object aspectRatio)
        {
            if (!EngineTags.RenderingModes.Contains(mode)) throw new ArgumentException("Unknown rendering mode: " + mode, nameof(mode));
            renderingMode = mode;
            renderingAspectRatio = aspectRatio;
        }

        public void GetCurrentRenderingMode(out string mode, out object aspectRatio)
        {
            mode = renderingMode;
            aspectRatio = renderingAspectRatio;
        }

        public void SetDisplayArea(int x, int y, int width, int height)
        {
            areaX = x;
            areaY = y;
            areaWidth = width;
            areaHeight = height;
        }

        public void SetWindowHandle(IntPtr windowHandle) => this.windowHandle = windowHandle;
        public void SetReferenceResolution(tagSIZE resolution) => referenceResolution = resolution;
        public void DisplayChanged() { }
        public void RepaintWindow() { }
        public void MoveWindow() { }
        public void ResizeWindow() { }

        // ---- INMPCVideoRendererMixerBitmap: the OSD bitmap is kept as given

        public bool HasAlphaBitmap { get; private set; }
        public IntPtr AlphaBitmapDC { get; private set; }
        public tagRECT AlphaBitmapSource { get; private set; }
        public tagRECTF AlphaBitmapDestination { get; private set; }
        public float AlphaBitmapAlpha { get; private set; }

        public void SetAlphaBitmap(IntPtr hdc, tagRECT sourceRectangle, tagRECTF destinationRectangle, float alpha)
        {
            HasAlphaBitmap = true;
            AlphaBitmapDC = hdc;
            AlphaBitmapSource = sourceRectangle;
            AlphaBitmapDestination = destinationRectangle;
            AlphaBitmapAlpha = alpha;
        }

        public void UpdateAlphaBitmap(IntPtr hdc, tagRECT sourceRectangle, tagRECTF destinationRectangle, float alpha)
            => SetAlphaBitmap(hdc, sourceRectangle, destinationRectangle, alpha);

        public void ClearAlphaBitmap()
        {
            HasAlphaBitmap = false;
            AlphaBitmapDC = IntPtr.Zero;
            AlphaBitmapSource = default(tagRECT);
            AlphaBitmapDestination = default(tagRECTF);
            AlphaBitmapAlpha = 0;
        }

        // ---- Settings (INMPCSA*): kept as set

        /// <summary>The dynamic range control mode (INMPCSAAudioDrc).</summary>
        public string Mode { get; set; }
        public int ScaleLow { get; set; }
        public int ScaleHigh { get; set; }

        public string PreferredOutputHardware { get; set; }
        public string DownmixMode { get; set; }
        public string UpmixMode { get; set; }

        /// <summary>disc.txt's speakers, else the two-channel configuration.</summary>
        public string SystemSpeakerConfig => disc?.Speakers ?? EngineTags.TwoChannelSpeakers;

        public bool Mute { get; set; }
        public double Volume { get; set; } = 1.0;
        public double Volume_Min => 0.0;
        public double Volume_Max => 1.0;

        public bool UseHardwareAcceleration { get; set; }

        public int DefaultAudioLanguage { get; set; }
        public int DefaultSubtitleLanguage { get; set; }
        public int DefaultMenuLanguage { get; set; }

        public string DeinterlacingMode { get; set; }

        public string FramerateConversionMethod { get; set; }
        public bool MatchFramerateToRefreshrate { get; set; }

        public bool EnableSmartColorPlugin { get; set; }
        public bool UseAutoEnhancement { get; set; }

        public bool EnableSmartResizePlugin { get; set; }
        public bool UseNonLinearStretching { get; set; }
        public bool SmartResizeSplitScreen { get; set; }
        public double EnhancedResizeSharpness { get; set; }

        public bool EnableSmartSharpenPlugin { get; set; }
        public int SmartSharpenStrength { get; set; }
        public int SmartSharpenStrength_Min => 0;
        public int SmartSharpenStrength_Max => 100;

        public bool UseWindowlessMode { get; set; }
        public bool AllowOverlayRendering { get; set; }
    }
}
