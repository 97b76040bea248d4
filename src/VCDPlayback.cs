/*
 * Adapts the shared PTTPlayback base to video CDs, where the video tracks serve as titles and
 * there are no angles. Every track operation asks PTTHelper for an element-selection interface on
 * MediaPlayback, picks the video-track selection by its tag, and disposes both wrappers through
 * nested using blocks at the end of the call. Queries catch and trace exceptions and return
 * neutral values (-1, false, zero time, an empty list). Commands such as Next, Previous and the
 * Position setter let exceptions propagate. Seeking and explicit track selection first reset the
 * speed to normal.
 */
using NMPlaybackComponentLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Ellemex.Framework.MediaLibrary.Helper;

namespace PlaybackLibrary
{
    internal class VCDPlayback : PTTPlayback
    {
        public VCDPlayback(RenderingTargetType type)
            : base(type)
        { }

        /// <summary>
        /// Position is in TimeSpan ticks, taken directly from the seeking interface. Reading falls
        /// back to zero on any failure, while writing catches nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override TimeSpan Position
        {
            get
            {
                try
                {
                    // The seeking interface is fetched fresh on each read and disposed at once, so
                    // nothing is cached between calls.
                    using (var seekingInterface = PTTHelper.RequestRuntimeControlInterface<INMPCRTSeeking>(MediaPlayback))
                    {
                        return TimeSpan.FromTicks(seekingInterface.Ptr.GetCurrentPosition());
                    }
                }
                catch (Exception ex)
                {
                    MHStackTrace.Instance.Trace(ex);
                    // Callers cannot tell a failed read from a real position at the very start.
                    return TimeSpan.FromSeconds(0);
                }
            }
            set
            {
                using (var seekingInterface = PTTHelper.RequestRuntimeControlInterface<INMPCRTSeeking>(MediaPlayback))
                {
                    // If the stream cannot seek, the setter does nothing at all: no speed reset,
                    // no clamp and no error.
                    if (seekingInterface.Ptr.CanSeek())
                    {
                        // Speed returns to normal before the seek, so a seek made during fast or
                        // slow play continues at normal rate.
                        SetSpeed(Constants.playbackNormalSpeed, false);

                        long min = 0;
                        long max = 0;
                        var position = value.Ticks;

                        // The requested value is clamped into the reported range, which is
                        // compared in the same units as value.Ticks. For example, with a range of
                        // 0..5000, a request of 7000 seeks to 5000 and a request of -10 seeks to
                        // 0.
                        seekingInterface.Ptr.GetSeekRange(out min, out max);
                        if (value.Ticks < min)
                        {
                            position = min;
                        }

                        if (value.Ticks > max)
                        {
                            position = max;
                        }

                        seekingInterface.Ptr.Seek(position);
                    }
                }
            }
        }

        /// <summary>
        /// Root-menu availability is whatever PTTHelper reports for returning to the menu on this
        /// playback.
        /// </summary>
        public override bool CanSelectRootMenu
        {
            get
            {
                return PTTHelper.CanReturnMenu(MediaPlayback);
            }
        }

        /// <summary>
        /// GoToRootMenu does not consult CanSelectRootMenu first, so callers should check it
        /// themselves.
        /// </summary>
        public override void GoToRootMenu()
        {
            PTTHelper.ReturnToMenu(MediaPlayback);
        }

        /// <summary>
        /// The selection of -1 marks "nothing selected", the same value that CurrentAngleIndex
        /// returns.
        /// </summary>
        public override ICollectionView GetAngles()
        {
            // no angles in VCD disc
            return PlaybackEventHelper.GetNewView(new List<AngleInfo>(), -1);
        }

        /// <summary>
        /// Both angle methods return false for any number, including valid-looking ones.
        /// </summary>
        public override bool CanSelectAngle(int number)
        {
            // no angles in VCD disc
            return false;
        }

        public override bool SelectAngle(int number)
        {
            // no angles in VCD disc
            return false;
        }

        public override int CurrentAngleIndex
        {
            get 
            {
                // no angles in VCD disc
                return -1;
            }
        }

        /// <summary>
        /// Each video track's description becomes a TitleName, in index order, and the track
        /// selection's current element becomes the view's selected index.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override ICollectionView GetTitles()
        {
            int currentSelection = -1;

            var resultSet = new List<TitleInfo>();

            // On failure the list built so far is kept. If the count or a description throws, the
            // earlier titles and an already-read selection still reach the view.
            try
            {
                using (var runtimeControl = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
                using (var elementSelection = new AutoComPtr<INMPCRTElementSelection>(runtimeControl.Ptr.GetElementSelection("NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}")))
                {
                    currentSelection = elementSelection.Ptr.GetCurrentElement();
                    var count = elementSelection.Ptr.GetElementCount();

                    for (int i = 0; i < count; ++i)
                    {
                        resultSet.Add(new TitleInfo
                        {
                            // for VCD player, we use Track description as titles
                            TitleName = elementSelection.Ptr.GetElementDescription(i),
                        });

                    }
                }
            }
            catch (Exception ex)
            {
                MHStackTrace.Instance.Trace(ex);
            }

            return PlaybackEventHelper.GetNewView(resultSet, currentSelection);
        }

        /// <summary>
        /// chapterNumber is never used. titleNumber indexes the video tracks, and position is in
        /// milliseconds; a negative position keeps wherever the new track starts.
        /// </summary>
        public override void ImplementSelectionChange(int titleNumber, int chapterNumber, long position)
        {
            if (titleNumber < 0)
            {
                // A negative title throws before anything changes, so the speed stays untouched.
                throw new ArgumentException("titleNumber must be equal to or larger than zero.", "titleNumber");
            }

            //If user selected another title/track reset playback speed to normal speed
            SetSpeed(Constants.playbackNormalSpeed, false);

            // we ignore chapter related operation, because 
            // 1) chapter info can not be retrieved from MH VCD playback at this time (no such interface found so far)
            //    so we have the risk that chapter number can only go till chapter 5 ("Done" is the 5th element)
            // 2) chapter search operation is useless from UI point of view.

            using (var runtimeControl = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
            using (var elementSelection = new AutoComPtr<INMPCRTElementSelection>(runtimeControl.Ptr.GetElementSelection("NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}")))
            {
                // An index at or beyond the track count is skipped silently. For example, with 3
                // tracks, titleNumber 3 selects nothing, but the speed reset and any seek still
                // run on the current track.
                if (titleNumber >= 0 && titleNumber < elementSelection.Ptr.GetElementCount())
                {
                    elementSelection.Ptr.SelectElement(titleNumber);
                }
            }

            // we ignore chapter related operation, because 
            // 1) chapter info can not be retrieved from MH VCD playback at this time (no such interface found so far)
            //    so we have the risk that chapter number can only go till chapter 5 ("Done" is the 5th element)
            // 2) chapter search operation is useless from UI point of view.

            if (position >= 0)
            {
                // Assigning through the Position setter clamps the value to the seek range and
                // resets the speed again. For example, 1500 ms becomes 15,000,000 ticks before
                // clamping.
                Position = TimeSpan.FromMilliseconds(position);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override int CurrentTitleNumber
        {
            get
            {
                try
                {
                    // -1 on failure matches the "no selection" value that GetTitles starts from.
                    return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}");
                }
                catch (Exception ex)
                {
                    MHStackTrace.Instance.Trace(ex);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Uses the same video-track tag, so its index space matches GetTitles and
        /// ImplementSelectionChange. Unlike the neighbouring queries, it is not wrapped in a try
        /// block here.
        /// </summary>
        public override bool CanSelectTitle(int index)
        {
            return PTTHelper.CanSelectElement(MediaPlayback, "NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}", index);
        }

        /// <summary>
        /// Answers from the track selection itself. Any failure reads as "cannot advance", so
        /// callers see false rather than an exception.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanNext()
        {
            try
            {
                using (var runtimeControl = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
                using (var elementSelection = new AutoComPtr<INMPCRTElementSelection>(runtimeControl.Ptr.GetElementSelection("NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}")))
                {
                    return elementSelection.Ptr.CanSelectNextElement();
                }
            }
            catch (Exception ex)
            {
                MHStackTrace.Instance.Trace(ex);
                return false;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool CanPrevious()
        {
            try
            {
                using (var runtimeControl = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
                using (var elementSelection = new AutoComPtr<INMPCRTElementSelection>(runtimeControl.Ptr.GetElementSelection("NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}")))
                {
                    return elementSelection.Ptr.CanSelectPrevElement();
                }
            }
            catch (Exception ex)
            {
                MHStackTrace.Instance.Trace(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks again before selecting, so Next on the last track is a no-op. Failures while
        /// acquiring the interfaces propagate, and the speed is not reset.
        /// </summary>
        public override void Next()
        {
            using (var runtimeControl = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
            using (var elementSelection = new AutoComPtr<INMPCRTElementSelection>(runtimeControl.Ptr.GetElementSelection("NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}")))
            {
                if (elementSelection.Ptr.CanSelectNextElement())
                {
                    elementSelection.Ptr.SelectNextElement();
                }
            }
        }

        /// <summary>
        /// Mirrors Next: Previous on the first track does nothing, and exceptions from the
        /// interface lookup are not caught.
        /// </summary>
        public override void Previous()
        {
            using (var runtimeControl = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
            using (var elementSelection = new AutoComPtr<INMPCRTElementSelection>(runtimeControl.Ptr.GetElementSelection("NMPC.ElementSelection.VideoTracks..{7F4E46FC-540D-4962-BAAA-A1CF4A24AE12}")))
            {
                if (elementSelection.Ptr.CanSelectPrevElement())
                {
                    elementSelection.Ptr.SelectPrevElement();
                }
            }
        }
    }
}
