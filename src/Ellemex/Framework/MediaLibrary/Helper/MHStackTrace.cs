using System;

namespace Ellemex.Framework.MediaLibrary.Helper
{
    /// <summary>
    /// Traces exceptions that the playback handles.
    /// </summary>
    internal sealed class MHStackTrace
    {
        private static readonly MHStackTrace instance = new MHStackTrace();

        private MHStackTrace()
        {
        }

        /// <summary>
        /// Gets the tracer.
        /// </summary>
        public static MHStackTrace Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Writes the exception with its stack trace to <see cref="System.Diagnostics.Trace"/>.
        /// </summary>
        /// <param name="exception">The exception to trace.</param>
        public void Trace(Exception exception)
        {
            System.Diagnostics.Trace.WriteLine(exception.ToString());
        }
    }
}
