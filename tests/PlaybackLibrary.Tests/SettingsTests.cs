using System;
using System.Drawing;
using NMPlaybackComponentLib;
using Xunit;

namespace PlaybackLibrary.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Expected engine setting strings, compared whole against what the engine stores.
        /// </summary>
        private const string TwoChannel = "NMPC.Settings.Value.Preferred.Output.Hardware.Two.Channel..{48DC5550-04C7-4639-B4B5-C692C93B3676";
        private const string SixChannel = "NMPC.Settings.Value.Preferred.Output.Hardware.Six.Channel..{CB23104F-B945-4bbc-81CF-609D96971D70}";
        private const string EightChannel = "NMPC.Settings.Value.Preferred.Output.Hardware.Eight.Channel..{983C47AA-5A67-4b61-835F-5DE01B8D178E}";
        private const string Spdif = "NMPC.Settings.Value.Preferred.Output.Hardware.Spdif..{6AAD389E-D722-474f-B44C-BFF5A0F2D439}";
        private const string DefaultHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Default..{CCFED861-AA06-49e0-A084-BDFCCC1B384D}";
        private const string SurroundUpmix = "NMPC.Settings.Value.Upmix.Mode.Ellemex.Surround..{C5EE77F7-E322-47ec-944C-A20BE114E0AB}";
        private const string DefaultUpmix = "NMPC.Settings.Value.Upmix.Mode.Default..{8C5381D4-CAC4-44df-B2DA-CC0F1A7BD73F}";

        [Fact]
        public void MuteAndVolumeWithinItsRangeReachTheEngine()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                var audio = (INMPCSABasicAudio)disc.Engine;
                Assert.True(disc.Player.SetMute(true));
                Assert.True(audio.Mute);

                Assert.True(disc.Player.ChangeVolume(0.5));
                // A volume outside 0 to 1 is refused and leaves the earlier 0.5 in place.
                Assert.False(disc.Player.ChangeVolume(1.5));
                Assert.False(disc.Player.ChangeVolume(-0.1));
                Assert.Equal(0.5, audio.Volume);
            }
        }

        /// <summary>
        /// Each row gives a mode, a speakers value to append to Demo (empty for none), and the
        /// hardware and upmix strings expected in the engine. The 5.1 and 7.1 rows expect surround
        /// upmix. The Windows-settings and HDMI rows take the speakers value when there is one; the
        /// Windows row falls back to two channels without it. An unrecognised speakers value gives
        /// default hardware.
        /// </summary>
        [Theory]
        [InlineData(AudioOutputMode.NeroSurround20, "", TwoChannel, DefaultUpmix)]
        [InlineData(AudioOutputMode.NeroSurround51, "", SixChannel, SurroundUpmix)]
        [InlineData(AudioOutputMode.NeroSurround71, "", EightChannel, SurroundUpmix)]
        [InlineData(AudioOutputMode.SPDIF, "", Spdif, DefaultUpmix)]
        [InlineData(AudioOutputMode.UseWindowsAudioSettings, SixChannel, SixChannel, SurroundUpmix)]
        [InlineData(AudioOutputMode.HDMI, Spdif, Spdif, DefaultUpmix)]
        [InlineData(AudioOutputMode.UseWindowsAudioSettings, "", TwoChannel, DefaultUpmix)]
        [InlineData(AudioOutputMode.AC3EX71, "NMPC.Settings.Value.Preferred.Output.Hardware.Other", DefaultHardware, DefaultUpmix)]
        public void AudioOutputModesSetTheOutputHardwareAndUpmix(AudioOutputMode mode, string speakers, string hardware, string upmix)
        {
            // The speakers line goes after Demo's last line, which already ends with a newline.
            using (TestDisc disc = TestDisc.Dvd(speakers.Length > 0 ? TestDisc.Demo + "speakers: " + speakers : TestDisc.Demo))
            {
                disc.Player.SetAudioOutputMode(mode);
                var remix = (INMPCSAAudioRemix)disc.Engine;
                Assert.Equal(hardware, remix.PreferredOutputHardware);
                Assert.Equal(upmix, remix.UpmixMode);
                // Only a speakers value equal to the Spdif string is expected to count as the
                // default digital audio setting.
                Assert.Equal(speakers == Spdif, disc.Player.IsDefaultDigitalAudioSetting());
            }
        }

        [Fact]
        public void DynamicRangeControlAndPostProcessingReachTheEngine()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                var drc = (INMPCSAAudioDrc)disc.Engine;
                // The second call passes an empty mode. It is expected to keep the Night mode
                // while scale 5 still reaches both the low and high values.
                disc.Player.SetDynamicRangeControl("NMPC.Drc.Mode.Night", 3);
                disc.Player.SetDynamicRangeControl("", 5);
                Assert.Equal("NMPC.Drc.Mode.Night", drc.Mode);
                Assert.Equal(5, drc.ScaleLow);
                Assert.Equal(5, drc.ScaleHigh);

                var remix = (INMPCSAAudioRemix)disc.Engine;
                disc.Player.SetAudioPostProcessing(false);
                // With post-processing off, DownmixMode is expected to be null. Turning it on sets
                // the Basic downmix string.
                Assert.Null(remix.DownmixMode);
                disc.Player.SetAudioPostProcessing(true);
                Assert.Equal("NMPC.Settings.Value.Downmix.Mode.Basic..{4E288968-84F6-45b9-A91C-4839EACFD073}", remix.DownmixMode);
            }
        }

        [Fact]
        public void VideoSettingsReachTheEngine()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                var resize = (INMPCSASmartResize)disc.Engine;
                // Smart resize is expected to be on already after Setup, before any setter runs.
                Assert.True(resize.EnableSmartResizePlugin);
                disc.Player.SetHardwareAcceleration(true);
                disc.Player.SetDeinterlacing(DeinterlacingModeInternal.Bob);
                disc.Player.SetSplitScreen(true);
                disc.Player.SetEnhancedResizeSharpness(0.25);
                disc.Player.SetAutoColor(true);
                disc.Player.SetFrameRateOptimization(true);
                // 1031 is passed through and read back unchanged as the default audio language.
                disc.Player.SetDefaultAudioLanguage(1031);
                Assert.True(((INMPCSABasicVideo)disc.Engine).UseHardwareAcceleration);
                Assert.Equal(DeinterlacingModeInternal.Bob, ((INMPCSADeinterlacing)disc.Engine).DeinterlacingMode);
                Assert.True(resize.SmartResizeSplitScreen);
                Assert.Equal(0.25, resize.EnhancedResizeSharpness);
                Assert.True(((INMPCSASmartColor)disc.Engine).UseAutoEnhancement);
                Assert.True(((INMPCSAForcedFramerate)disc.Engine).MatchFramerateToRefreshrate);
                Assert.Equal(1031, ((INMPCSADefaultDVDLanguages)disc.Engine).DefaultAudioLanguage);

                var sharpen = (INMPCSASmartSharpen)disc.Engine;
                // High-definition upscale is expected to set sharpening to half its maximum;
                // turning it off sets the minimum.
                disc.Player.SetHighDefUpscale(true);
                Assert.Equal(sharpen.SmartSharpenStrength_Max / 2, sharpen.SmartSharpenStrength);
                disc.Player.SetHighDefUpscale(false);
                Assert.Equal(sharpen.SmartSharpenStrength_Min, sharpen.SmartSharpenStrength);
            }
        }

        [Fact]
        public void RenderingModesAreSetAndALinearStretchIsFree()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                const string auto = "NMPC.RenderingMode.StretchAuto..{CAF8B9D2-CED1-4889-83E0-F5E9F608D171}";
                Assert.Contains(auto, disc.Player.GetRenderingModes());
                disc.Player.SetCurrentRenderingMode(auto);
                Assert.Equal(auto, disc.Player.GetCurrentMode());

                // Turning non-linear stretch off is expected to switch from the StretchAuto mode
                // chosen above to the Free rendering mode.
                disc.Player.UseNonLinearStretch(false);
                Assert.Equal("NMPC.RenderingMode.Free..{D43F5B11-8F6F-4bd5-B67F-947594732211}", disc.Player.GetCurrentMode());
            }
        }

        [Fact]
        public void TheOsdBitmapIsSetUpdatedAndCleared()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                NMPCAdvancedMediaPlaybackClass engine = disc.Engine;
                // The rectangles are given as left, top, width, height, and the engine is expected
                // to hold right and bottom. For the destination that is 0.25 + 0.5 = 0.75 and 0.5
                // + 0.25 = 0.75. For the source (0, 0, 100, 50) it is right 100 and bottom 50.
                // IntPtr(7) is read back unchanged.
                disc.Player.SetOSDAlphaBitmap(new IntPtr(7), new RectangleF(0.25f, 0.5f, 0.5f, 0.25f), new Rectangle(0, 0, 100, 50), 0.5f);
                Assert.True(engine.HasAlphaBitmap);
                Assert.Equal(new IntPtr(7), engine.AlphaBitmapDC);
                Assert.Equal(100, engine.AlphaBitmapSource.right);
                Assert.Equal(50, engine.AlphaBitmapSource.bottom);
                Assert.Equal(0.75f, engine.AlphaBitmapDestination.right);
                Assert.Equal(0.75f, engine.AlphaBitmapDestination.bottom);

                // Update replaces the source rectangle and the alpha, so left becomes 10 and alpha
                // 0.25.
                disc.Player.UpdateOSDAlphaBitmap(new IntPtr(7), new RectangleF(0, 0, 1, 1), new Rectangle(10, 10, 100, 50), 0.25f);
                Assert.Equal(10, engine.AlphaBitmapSource.left);
                Assert.Equal(0.25f, engine.AlphaBitmapAlpha);

                disc.Player.ClearOSDAlphaBitmap();
                Assert.False(engine.HasAlphaBitmap);
            }
        }

        [Fact]
        public void EjectReportsItsCompletion()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                EjectCompletedEventArgs completed = null;
                disc.Player.EjectCompleted += (sender, e) => completed = e;
                // EjectDisc returns false here. EjectCompleted has already fired before the call
                // returns, with IsSuccessful true, and the player reports IsEjected.
                Assert.False(disc.Player.EjectDisc());
                Assert.True(completed.IsSuccessful);
                Assert.True(disc.Player.IsEjected);
            }
        }
    }
}
