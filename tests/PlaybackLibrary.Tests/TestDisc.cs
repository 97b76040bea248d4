/*
 * Builds a temporary disc folder and a player on it for one test. The constructor writes disc.txt,
 * creates a VCDPlayback or DVDPlayback, records each PlaybackEvent code in Events, and calls Setup
 * on the folder. Tests drive Player, reach the engine through Engine, and call PumpEvents to let
 * queued events arrive. Dispose releases the player and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Threading;
using NMPlaybackComponentLib;
using PlaybackLibrary;

namespace PlaybackLibrary.Tests
{
    /// <summary>
    /// A disc folder with a disc.txt for the engine stand-in, and a player set up on it as PlaybackBuilder.BuildPlayback does.
    /// </summary>
    internal sealed class TestDisc : IDisposable
    {
        public const string Demo = @"id: DEMO_DISC
title: Main Feature | 01:30:00 | Opening; Chase; Finale
title: Extras | 00:05:00 | Making of
audio: en | NMPC.Audio.Format.AC3..{3CEA60F9-7153-4a73-AA63-493AAEC5DD3D} | 6
audio: de | NMPC.Audio.Format.LPCM..{462500D0-A495-4985-9ABA-980EF0C56B14} | 2
subtitle: en |
subtitle: fr | NMPC.LanguageExtension.Forced..{66900929-9172-41b3-8675-2D2A8F534572}
angle: Front
angle: Side
menu: Root; Title
buttons: 2
video: MPEG2 | 720x576 | 25
region: 2
drive: 2; 4 | 5
";

        public const string Vcd = @"title: Track 1 | 00:04:00
title: Track 2 | 00:03:00
title: Track 3 | 00:05:00
menu: Return
buttons: 3
";

        /// <summary>
        /// Grows for the whole life of the disc; tests clear it to see only later events.
        /// </summary>
        public readonly List<PlaybackEventCode> Events = new List<PlaybackEventCode>();

        private TestDisc(string discText, MediaDiscType discType)
        {
            Folder = Path.Combine(Path.GetTempPath(), "PlaybackLibrary.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // A null text leaves the folder without disc.txt, which TransportTests expects Setup
            // to report as an IOException.
            if (discText != null)
            {
                File.WriteAllText(Path.Combine(Folder, "disc.txt"), discText);
            }

            // Both player types are used through their PTTPlayback base.
            Player = (discType == MediaDiscType.VCD) ? (PTTPlayback)new VCDPlayback(RenderingTargetType.WinHandle) : new DVDPlayback(RenderingTargetType.WinHandle);
            // Subscribed before Setup so that events raised by the setup are recorded too.
            Player.PlaybackEvent += (sender, e) => Events.Add(e.eventCode);
            SetupResult = Player.Setup(IntPtr.Zero, new Uri(Folder), discType, 0);
        }

        public string Folder { get; private set; }

        public PTTPlayback Player { get; private set; }

        public PlaybackErrorCode SetupResult { get; private set; }

        /// <summary>
        /// Gets the engine the player drives.
        /// </summary>
        public NMPCAdvancedMediaPlaybackClass Engine
        {
            get
            {
                // MediaPlayback is a non-public instance property of PTTPlayback, read by
                // reflection. The cast expects the engine the player created to be an
                // NMPCAdvancedMediaPlaybackClass.
                PropertyInfo property = typeof(PTTPlayback).GetProperty("MediaPlayback", BindingFlags.Instance | BindingFlags.NonPublic);
                return (NMPCAdvancedMediaPlaybackClass)property.GetValue(Player, null);
            }
        }

        public static TestDisc Dvd(string discText = Demo)
        {
            return new TestDisc(discText, MediaDiscType.DVDVideo);
        }

        public static TestDisc VideoCd(string discText = Vcd)
        {
            return new TestDisc(discText, MediaDiscType.VCD);
        }

        /// <summary>
        /// Runs what is queued on this thread's dispatcher: the engine's events reach the player there.
        /// </summary>
        public List<PlaybackEventCode> PumpEvents()
        {
            var frame = new DispatcherFrame();
            // The callback is queued at Background priority, so it runs after queued work of
            // higher priority and then ends the frame.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            // PushFrame runs the dispatcher loop and returns only after the callback sets Continue
            // to false.
            Dispatcher.PushFrame(frame);
            // Returns the live Events list, not a copy.
            return Events;
        }

        public void Dispose()
        {
            // The player is disposed before the folder and its disc.txt are deleted recursively.
            Player.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
