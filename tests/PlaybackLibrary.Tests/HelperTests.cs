/*
 * Checks two static helpers with no disc. PlaybackEventHelper turns an engine signal name into a
 * PlaybackEventCode. CustomExtensions.PatentActivation runs a setup action, turns anything it
 * throws into a PlaybackErrorCode, and calls the rollback action when it fails.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace PlaybackLibrary.Tests
{
    public class HelperTests
    {
        [Fact]
        public void EngineEventNamesAreMappedToTheirCodes()
        {
            // The full signal name, suffix included, is passed in. A name the helper does not know
            // is expected to map to Unknown rather than throw.
            Assert.Equal(PlaybackEventCode.ChapterStart, PlaybackEventHelper.ToPlaybackEventCode("NMPC.Signal.ChapterStart..{F87781F7-F15E-4a77-9586-AF39652FC424}"));
            Assert.Equal(PlaybackEventCode.Ejected, PlaybackEventHelper.ToPlaybackEventCode("NMPC.Signal.Error.DiskEjected..{36A11A1C-75A0-4a15-B16D-DE98AE35AD00}"));
            Assert.Equal(PlaybackEventCode.Unknown, PlaybackEventHelper.ToPlaybackEventCode("NMPC.Signal.Unheard.Of"));
        }

        [Fact]
        public void PatentActivationRollsBackAFailedSetupAndMapsItsException()
        {
            // The test expects no rollback after a successful setup and one for each failing setup
            // that has a rollback.
            int rollbacks = 0;
            Action rollback = () => rollbacks++;
            Assert.Equal(PlaybackErrorCode.Success, CustomExtensions.PatentActivation(rollback, () => { }));
            Assert.Equal(0, rollbacks);

            Assert.Equal(PlaybackErrorCode.IOException, CustomExtensions.PatentActivation(rollback, () => { throw new FileNotFoundException(); }));
            Assert.Equal(PlaybackErrorCode.ComException, CustomExtensions.PatentActivation(rollback, () => { throw new COMException(); }));
            // The rollback here is null, so this failure adds nothing to the count. The other
            // three failures leave it at 3.
            Assert.Equal(PlaybackErrorCode.InvalidArgument, CustomExtensions.PatentActivation(null, () => { throw new ArgumentOutOfRangeException(); }));
            Assert.Equal(PlaybackErrorCode.FatalOnStartup, CustomExtensions.PatentActivation(rollback, () => { throw new InvalidOperationException(); }));
            Assert.Equal(3, rollbacks);
        }
    }
}
