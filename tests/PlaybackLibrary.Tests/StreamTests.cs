/*
 * Checks stream selection and stream descriptions on the Demo DVD: audio, subtitle and angle
 * indexes, the current audio codec, and the video stream. It also checks a disc with no audio and
 * a WMV9 video line.
 */
using System.Windows;
using Xunit;

namespace PlaybackLibrary.Tests
{
    public class StreamTests
    {
        [Fact]
        public void AudioSubtitleAndAngleAreSelected()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                // Demo lists two audio streams, two subtitles and two angles. Index 1 is the last
                // valid one, and index 2 is refused where tried.
                Assert.True(disc.Player.SelectAudio(1));
                Assert.Equal(1, disc.Player.CurrentAudioIndex);
                Assert.False(disc.Player.CanSelectAudio(2));
                Assert.False(disc.Player.SelectAudio(2));

                // Subtitles start inactive. Selecting one turns them on, and
                // SetSubtitleState(false) turns them off again.
                Assert.False(disc.Player.IsSubtitleActive);
                Assert.True(disc.Player.SelectSubtitle(1));
                Assert.Equal(1, disc.Player.CurrentSubtitleIndex);
                Assert.True(disc.Player.IsSubtitleActive);
                Assert.True(disc.Player.CanSetSubtitleState());
                disc.Player.SetSubtitleState(false);
                Assert.False(disc.Player.IsSubtitleActive);
                Assert.False(disc.Player.SelectSubtitle(2));

                Assert.True(disc.Player.CanSelectAngle(1));
                Assert.True(disc.Player.SelectAngle(1));
                Assert.Equal(1, disc.Player.CurrentAngleIndex);
            }
        }

        [Fact]
        public void TheCurrentAudioCodecAndVideoStreamAreDescribed()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                // Demo's AC3 audio line has 6 channels, and the output is expected to keep all 6.
                AudioCodecInfo audio = disc.Player.GetCurrentAudioCodecInfo().Value;
                Assert.Equal(AudioCoding.AC3, audio.InputAudioCoding);
                Assert.Equal(6, audio.InputChannelCount);
                Assert.Equal(6, audio.OutputChannelCount);

                VideoStreamInfo video = disc.Player.GetCurrentVideoStreamInfo().Value;
                Assert.Equal(VideoCoding.MPEG2, video.Coding);
                Assert.Equal(new Size(720, 576), video.Resolution);
                Assert.Equal(25, video.FrameRate);
                Assert.Equal(new Size(720, 576), disc.Player.GetVideoResolution());
            }
        }

        [Fact]
        public void WithoutAudioThereIsNoCodecAndWmv9IsVc1()
        {
            // With no audio line, GetCurrentAudioCodecInfo returns null. A WMV9 video line is
            // expected to be reported as VC1.
            using (TestDisc disc = TestDisc.Dvd("title: Only | 00:10:00 | One\nvideo: WMV9 | 1280x720 | 30"))
            {
                Assert.Null(disc.Player.GetCurrentAudioCodecInfo());
                Assert.Equal(VideoCoding.VC1, disc.Player.GetCurrentVideoStreamInfo().Value.Coding);
            }
        }
    }
}
