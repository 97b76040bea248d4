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
    }

    internal struct MouseEventParameter
    {
        public Point position;
        public MouseEvent mouseEvent;
    }
}
