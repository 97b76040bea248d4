namespace PlaybackLibrary
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.InteropServices;

    using Ellemex.Framework.MediaLibrary.Helper;
    using Ellemex.Library.Helper;

    /// <summary>
    /// helper class to run the setup of a playback and turn its failure into an error code
    /// </summary>
    internal static class CustomExtensions
    {
        /// <summary>
        /// Runs a setup action.
        /// </summary>
        /// <param name="rollback">what undoes the setup when it fails, or null</param>
        /// <param name="action">the setup</param>
        /// <returns><see cref="PlaybackErrorCode.Success"/>, or the code matching the exception the setup threw</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static PlaybackErrorCode PatentActivation(Action rollback, Action action)
        {
            try
            {
                action();
                return PlaybackErrorCode.Success;
            }
            catch (Exception error)
            {
                // Rollback runs before tracing. If rollback throws, that exception leaves this
                // method and no error code is returned.
                if (rollback != null)
                {
                    rollback();
                }

                MHStackTrace.Instance.Trace(error);
                // The checks go by type, so derived exceptions match too. For example,
                // FileNotFoundException maps to IOException and ArgumentNullException maps to
                // InvalidArgument.
                if (error is IOException)
                {
                    return PlaybackErrorCode.IOException;
                }

                if (error is COMException)
                {
                    return PlaybackErrorCode.ComException;
                }

                if (error is ArgumentException)
                {
                    return PlaybackErrorCode.InvalidArgument;
                }

                // Any other exception type maps to FatalOnStartup.
                return PlaybackErrorCode.FatalOnStartup;
            }
        }

        /// <summary>
        /// Runs <see cref="PatentActivation"/> on a background thread, so that the calling thread is not blocked.
        /// </summary>
        /// <param name="rollback">what undoes the action when it fails, or null</param>
        /// <param name="action">the action</param>
        public static void AsyncPatentActivation(Action rollback, Action action)
        {
            // The returned error code is discarded, so a failure on the pool thread is only
            // traced.
            SimpleTaskThreadPool.QueueUserWorkItem(() => PatentActivation(rollback, action));
        }
    }
}
