using System.Threading;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// Thread handler utility.
    /// </summary>
    public class ThreadHandlerUtility : IThreadHandlerUtility
    {
        #region IThreadHandlerUtility methods
        /// <summary>
        /// Creates the manual reset event.
        /// </summary>
        /// <returns>The manual reset event.</returns>
        public ManualResetEvent CreateManualResetEvent()
        {
            // The event starts unsignalled, so a waiter blocks until the handler sets it. Being a
            // manual reset event, it stays set for every later waiter.
            return new ManualResetEvent(false);
        }

        /// <summary>
        /// Create thread handler context.
        /// </summary>
        /// <returns>The thread handler context.</returns>
        public ThreadHandlerContext CreateThreadHandlerContext()
        {
            // A new context is returned on each call, with InError false and no exception.
            return new ThreadHandlerContext();
        }
        #endregion
    }
}
