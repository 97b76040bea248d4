/*
 * Names the kinds of mouse input and pairs one with a WPF Point, so a single value carries both
 * what happened and where it happened.
 */
using System.Windows;

namespace PlaybackLibrary
{
    internal enum MouseEvent
    {
        LeftMouseDown = 0,
        LeftMouseUp = 1,
        RightMouseDown = 2,
        RightMouseUp = 3,
        MiddleMouseDown = 4,
        MiddleMouseUp = 5,
        MouseMove = 6,
        MouseEnter = 7,
        MouseLeave = 8,
        [System.Obsolete("A click is a LeftMouseDown followed by a LeftMouseUp.")]
        MouseClick = 9,
    }

    internal struct MouseEventParameter
    {
        public Point position;
        public MouseEvent mouseEvent;
    }
}
