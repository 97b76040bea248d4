// Stand-in for the NMPlaybackComponentLib COM class NMPCMediaTargetFactoryClass, which is not available here (see README): it creates window targets, which are never drawn into.
using System;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// Creates media targets.
    /// </summary>
    public class NMPCMediaTargetFactoryClass
    {
        /// <summary>
        /// Creates a target for the given window.
        /// </summary>
        public INMPCMediaTarget CreateMediaTargetByWindowHandle(IntPtr windowHandle) => new WindowMediaTarget(windowHandle);
    }
}
