// Part of the engine stand-in for NMPlaybackComponentLib (see README): the window target NMPCMediaTargetFactoryClass creates.
using System;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// A media target: the window the playback would draw into.
    /// </summary>
    internal sealed class WindowMediaTarget : INMPCMediaTarget
    {
        public WindowMediaTarget(IntPtr windowHandle)
        {
            WindowHandle = windowHandle;
        }

        public IntPtr WindowHandle { get; }
    }
}
