using System;
using System.Threading;

namespace Ellemex.Library.Helper
{
    /// <summary>
    /// Runs actions in the background.
    /// </summary>
    internal static class SimpleTaskThreadPool
    {
        /// <summary>
        /// Runs the action on the thread pool.
        /// </summary>
        /// <param name="action">The action to run.</param>
        public static void QueueUserWorkItem(Action action)
        {
            ThreadPool.QueueUserWorkItem(state => action());
        }
    }
}
