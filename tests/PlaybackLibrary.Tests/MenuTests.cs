/*
 * Drives menu navigation on the Demo DVD and the VCD from TestDisc: entering the root and title
 * menus, leaving them by Resume, and picking menu buttons with keys and the mouse. Engine events
 * reach Events only when PumpEvents runs the dispatcher. Each test therefore pumps and clears
 * Events before a call, so it sees only what that call causes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Xunit;

namespace PlaybackLibrary.Tests
{
    public class MenuTests
    {
        [Fact]
        public void TheDiscMenusAreEnteredAndLeftByResume()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                Assert.True(disc.Player.IsRootMenuExisting());
                Assert.True(disc.Player.IsTitleMenuExisting());
                Assert.True(disc.Player.CanSelectRootMenu);
                Assert.False(disc.Player.IsMenuActive());

                // Seeking to 20 minutes first gives Resume a position to return to, which is
                // checked after Resume.
                disc.Player.Position = TimeSpan.FromMinutes(20);
                disc.PumpEvents();
                // Pumping and then clearing means the DomainChanged and TitleChanged checked next
                // come only from GoToRootMenu.
                disc.Events.Clear();
                disc.Player.GoToRootMenu();
                Assert.True(disc.Player.IsMenuActive());
                Assert.True(disc.Player.CanResume);
                Assert.Contains(PlaybackEventCode.DomainChanged, disc.PumpEvents());
                Assert.Contains(PlaybackEventCode.TitleChanged, disc.Events);

                disc.Events.Clear();
                Assert.True(disc.Player.Resume());
                Assert.Contains(PlaybackEventCode.TitleChanged, disc.PumpEvents());
                Assert.False(disc.Player.IsMenuActive());
                Assert.Equal(TimeSpan.FromMinutes(20), disc.Player.Position);
                // Once the menu has been left, a second Resume is refused.
                Assert.False(disc.Player.Resume());

                disc.Player.GoToTitleMenu();
                Assert.True(disc.Player.IsMenuActive());
            }
        }

        [Fact]
        public void TheRootMenuIsNotEnteredAgainFromAMenu()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                disc.Player.GoToRootMenu();
                disc.PumpEvents();
                disc.Events.Clear();
                disc.Player.GoToRootMenu();
                // Calling GoToRootMenu while the root menu is already active is expected to raise
                // no event at all.
                Assert.Empty(disc.PumpEvents());
            }
        }

        [Fact]
        public void ADiscWithoutMenusHasNone()
        {
            // This text has a single title and no menu line, so neither menu exists and both Go
            // calls leave no menu active.
            using (TestDisc disc = TestDisc.Dvd("title: Only | 00:10:00 | One"))
            {
                Assert.False(disc.Player.IsRootMenuExisting());
                Assert.False(disc.Player.IsTitleMenuExisting());
                disc.Player.GoToRootMenu();
                disc.Player.GoToTitleMenu();
                Assert.False(disc.Player.IsMenuActive());
            }
        }

        [Fact]
        public void AVcdGoesToItsReturnMenu()
        {
            // The Vcd text declares only a Return menu, yet CanSelectRootMenu holds and
            // GoToRootMenu enters a menu.
            using (TestDisc disc = TestDisc.VideoCd())
            {
                Assert.True(disc.Player.CanSelectRootMenu);
                disc.Player.GoToRootMenu();
                Assert.True(disc.Player.IsMenuActive());
            }
        }

        [Fact]
        public void MenuButtonsAreSelectedAndActivatedByKeys()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                disc.Player.GoToRootMenu();
                // Demo has two buttons. Right then Left then Enter is expected to start playing
                // title 1.
                disc.Player.SendKeyboardEvent(false, Key.Right);
                disc.Player.SendKeyboardEvent(true, Key.Left);
                disc.Player.SendKeyboardEvent(false, Key.Enter);
                Assert.False(disc.Player.IsMenuActive());
                Assert.Equal(1, disc.Player.CurrentTitleNumber);
                Assert.True(disc.Player.IsPlaying());

                disc.Player.GoToTitleMenu();
                disc.Player.SendKeyboardEvent(false, Key.Right);
                disc.Player.SendKeyboardEvent(false, Key.Left);
                // In the title menu, Right then Left and then Space are expected to select title
                // 0.
                disc.Player.SendKeyboardEvent(false, Key.Space);
                Assert.Equal(0, disc.Player.CurrentTitleNumber);
            }
        }

        [Fact]
        public void MenuButtonsAreSelectedAndActivatedByTheMouse()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                // A 200 by 100 display area places the point (150, 50) inside it. The test expects
                // a click there to select title 1.
                disc.Player.SetDisplayArea(0, 0, 200, 100);
                disc.Player.GoToRootMenu();
#pragma warning disable 618
                disc.Player.SendMouseEvent(new MouseEventParameter { mouseEvent = MouseEvent.MouseClick, position = new Point(150, 50) });
#pragma warning restore 618
                Assert.Equal(1, disc.Player.CurrentTitleNumber);

                disc.Player.GoToRootMenu();
                // A mouse move followed by Enter is expected to end the same way as the click:
                // title 1, with the menu left.
                disc.Player.SendMouseEvent(new MouseEventParameter { mouseEvent = MouseEvent.MouseMove, position = new Point(150, 50) });
                disc.Player.SendKeyboardEvent(false, Key.Enter);
                Assert.Equal(1, disc.Player.CurrentTitleNumber);
                Assert.False(disc.Player.IsMenuActive());
            }
        }
    }
}
