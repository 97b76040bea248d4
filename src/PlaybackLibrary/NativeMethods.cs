namespace PlaybackLibrary
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Windows functions that the playback calls.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Creates a COM stream over global memory.
        /// </summary>
        [DllImport("ole32.dll")]
        internal static extern int CreateStreamOnHGlobal(IntPtr hGlobal, [MarshalAs(UnmanagedType.Bool)] bool deleteOnRelease, out IntPtr stream);
    }
}
