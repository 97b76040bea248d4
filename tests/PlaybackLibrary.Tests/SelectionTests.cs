/*
 * Checks selecting titles, chapters and positions through ImplementSelectionChange, the selections
 * it refuses, and Next and Previous on the Demo DVD and the VCD. The asserts read the arguments as
 * title, chapter and a position in milliseconds. A -1 leaves that part unchosen.
 */
using System;
using Xunit;

namespace PlaybackLibrary.Tests
{
    public class SelectionTests
    {
        [Fact]
        public void ATitleAChapterOrAPositionIsSelected()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                disc.Player.ImplementSelectionChange(1, -1, -1);
                Assert.Equal(1, disc.Player.CurrentTitleNumber);
                Assert.Equal(0, disc.Player.CurrentChapterNumber);
                Assert.Contains(PlaybackEventCode.TitleChanged, disc.PumpEvents());

                // Main Feature runs 90 minutes over three chapters. Chapter 2, counted from 0, is
                // expected to begin at 60 minutes, which matches 2 × 30.
                disc.Player.ImplementSelectionChange(0, 2, -1);
                Assert.Equal(0, disc.Player.CurrentTitleNumber);
                Assert.Equal(2, disc.Player.CurrentChapterNumber);
                Assert.Equal(TimeSpan.FromMinutes(60), disc.Player.Position);

                // 90000 ms traces to 90 seconds.
                disc.Player.ImplementSelectionChange(0, -1, 90000);
                Assert.Equal(TimeSpan.FromSeconds(90), disc.Player.Position);
            }
        }

        [Fact]
        public void SelectionsOutsideTheDiscChangeNothing()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                // The first call is valid and sets chapter 1. The other three are expected to
                // change nothing, so chapter 1 remains: title -1, title 5, and chapter 3 of a
                // three-chapter title.
                disc.Player.ImplementSelectionChange(0, 1, -1);
                disc.Player.ImplementSelectionChange(-1, 0, -1);
                disc.Player.ImplementSelectionChange(5, -1, -1);
                disc.Player.ImplementSelectionChange(0, 3, -1);
                Assert.Equal(0, disc.Player.CurrentTitleNumber);
                Assert.Equal(1, disc.Player.CurrentChapterNumber);

                // Demo has titles 0 and 1, and Extras has a single chapter, so only chapter 0 of
                // title 1 can be selected.
                Assert.True(disc.Player.CanSelectTitle(1));
                Assert.False(disc.Player.CanSelectTitle(2));
                Assert.True(disc.Player.CanSelectChapter(0, 2));
                Assert.True(disc.Player.CanSelectChapter(1, 0));
                Assert.False(disc.Player.CanSelectChapter(1, 1));
                Assert.False(disc.Player.CanSelectChapter(2, 0));
            }
        }

        [Fact]
        public void NextAndPreviousMoveThroughTheChaptersAndNextLeavesTheLast()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                // At chapter 0 there is no previous chapter. Two Next calls reach chapter 2.
                Assert.False(disc.Player.CanPrevious());
                disc.Player.Next();
                disc.Player.Next();
                Assert.Equal(2, disc.Player.CurrentChapterNumber);
                disc.Player.Previous();
                Assert.Equal(1, disc.Player.CurrentChapterNumber);
                Assert.True(disc.Player.CanPrevious());

                // From chapter 1, the first Next reaches the last chapter and the second leaves
                // it. Playback then stops, and Complete is the last event pumped.
                disc.Player.Play();
                disc.Player.Next();
                disc.Player.Next();
                Assert.True(disc.Player.IsStopped());
                // PumpEvents returns the Events list itself, so Events.Count - 1 indexes its last
                // entry.
                Assert.Equal(PlaybackEventCode.Complete, disc.PumpEvents()[disc.Events.Count - 1]);
            }
        }

        [Fact]
        public void VcdTracksAreSelectedAndSteppedThrough()
        {
            using (TestDisc disc = TestDisc.VideoCd())
            {
                // On a VCD each track is a title. Track 2 is the last of three, so CanNext is
                // false.
                disc.Player.ImplementSelectionChange(2, -1, 60000);
                Assert.Equal(2, disc.Player.CurrentTitleNumber);
                Assert.Equal(TimeSpan.FromMinutes(1), disc.Player.Position);
                Assert.False(disc.Player.CanNext());

                disc.Player.Previous();
                disc.Player.Previous();
                Assert.Equal(0, disc.Player.CurrentTitleNumber);
                Assert.False(disc.Player.CanPrevious());
                disc.Player.Next();
                Assert.Equal(1, disc.Player.CurrentTitleNumber);
                Assert.True(disc.Player.CanSelectTitle(2));
                Assert.False(disc.Player.CanSelectTitle(3));
                // A negative title is expected to throw ArgumentException on a VCD. The DVD test
                // above only saw title -1 ignored.
                Assert.Throws<ArgumentException>(() => disc.Player.ImplementSelectionChange(-1, -1, -1));
            }
        }

        [Fact]
        public void VcdTrackChangesAndSeeksGoBackToNormalSpeed()
        {
            using (TestDisc disc = TestDisc.VideoCd())
            {
                // Speed 4 is expected to fall back to 1 both after a seek and after a track
                // change.
                disc.Player.SetSpeed(4, false);
                disc.Player.Position = TimeSpan.FromMinutes(2);
                Assert.Equal(1, disc.Player.Speed);

                disc.Player.SetSpeed(4, false);
                disc.Player.ImplementSelectionChange(1, -1, -1);
                Assert.Equal(1, disc.Player.Speed);
            }
        }
    }
}
