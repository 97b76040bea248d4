/*
 * Checks setup success and failure, play, pause and stop with their events, clamped seeking, and
 * speed limits on the Demo DVD.
 */
using System;
using Xunit;

namespace PlaybackLibrary.Tests
{
    public class TransportTests
    {
        [Fact]
        public void SetupOnADiscSucceedsAndAFolderWithoutDiscTxtIsAnIOError()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                Assert.Equal(PlaybackErrorCode.Success, disc.SetupResult);
                // Duration is the first title's length, 01:30:00 in Demo.
                Assert.Equal(TimeSpan.FromMinutes(90), disc.Player.Duration);
                Assert.Contains(PlaybackEventCode.TitleChanged, disc.PumpEvents());
            }

            using (TestDisc empty = TestDisc.Dvd(null))
            {
                Assert.Equal(PlaybackErrorCode.IOException, empty.SetupResult);
                // After a failed setup, no content handler is expected in the engine.
                Assert.False(empty.Engine.HasContentHandler());
            }
        }

        [Fact]
        public void PlayPauseAndStopReportTheirEvents()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                // Pumping and clearing first keeps the setup's TitleChanged out of the
                // single-event check below.
                disc.PumpEvents();
                disc.Events.Clear();
                disc.Player.Play();
                Assert.True(disc.Player.IsPlaying());
                Assert.True(disc.Player.CanPause());
                Assert.Equal(PlaybackEventCode.Play, Assert.Single(disc.PumpEvents()));

                disc.Player.Pause();
                Assert.True(disc.Player.IsPaused());
                Assert.False(disc.Player.CanPause());
                // Events still holds Play, so Pause is expected at index 1.
                Assert.Equal(PlaybackEventCode.Pause, disc.PumpEvents()[1]);

                disc.Events.Clear();
                disc.Player.Stop();
                Assert.True(disc.Player.IsStopped());
                Assert.False(disc.Player.CanStop());
                // Stop is expected to raise exactly two events, both Stop.
                Assert.All(disc.PumpEvents(), code => Assert.Equal(PlaybackEventCode.Stop, code));
                Assert.Equal(2, disc.Events.Count);
            }
        }

        [Fact]
        public void SeekingIsClampedToTheTitle()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                TimeSpan min, max;
                // The seek range runs from zero to the current title's 90 minutes.
                Assert.True(disc.Player.GetSeekRange(out min, out max));
                Assert.Equal(TimeSpan.Zero, min);
                Assert.Equal(TimeSpan.FromMinutes(90), max);

                disc.Player.Position = TimeSpan.FromMinutes(10);
                Assert.Equal(TimeSpan.FromMinutes(10), disc.Player.Position);

                // Positions outside the title are clamped: two hours becomes 90 minutes, and minus
                // one minute becomes zero.
                disc.Player.Position = TimeSpan.FromHours(2);
                Assert.Equal(TimeSpan.FromMinutes(90), disc.Player.Position);

                disc.Player.Position = TimeSpan.FromMinutes(-1);
                Assert.Equal(TimeSpan.Zero, disc.Player.Position);
            }
        }

        [Fact]
        public void SpeedIsSetWithinTheEnginesRangeAndRefusedBeyondIt()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                // Speed 2 with false is set without starting playback, while -4 with true starts
                // it and raises SpeedChanged. Speed 64 is out of range and speed 0 is refused, and
                // both leave speed 2.
                Assert.True(disc.Player.SetSpeed(2, false));
                Assert.Equal(2, disc.Player.Speed);
                Assert.False(disc.Player.IsPlaying());

                Assert.False(disc.Player.CanSetSpeed(64));
                Assert.False(disc.Player.SetSpeed(64, false));
                Assert.False(disc.Player.SetSpeed(0, true));
                Assert.Equal(2, disc.Player.Speed);

                Assert.True(disc.Player.SetSpeed(-4, true));
                Assert.Equal(-4, disc.Player.Speed);
                Assert.True(disc.Player.IsPlaying());
                Assert.Contains(PlaybackEventCode.SpeedChanged, disc.PumpEvents());
            }
        }
    }
}
