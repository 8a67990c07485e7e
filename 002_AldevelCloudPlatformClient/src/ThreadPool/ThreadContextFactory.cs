using System.Collections.Concurrent;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// Thread context factory.
    /// </summary>
    public class ThreadContextFactory : IThreadContextFactory
    {
        #region IThreadContextFactory methods

        /// <summary>
        /// Creates the thread context.
        /// </summary>
        /// <param name="p_Queue">The queue.</param>
        /// <returns>IThreadContext.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_Queue"/> is null.</exception>
        public IThreadContext CreateThreadContext(ConcurrentQueue<IThreadContext> p_Queue)
        {
            // Each context created here enqueues itself into p_Queue, so contexts that share a
            // queue form one pool.
            Precondition.NotNull(p_Queue, () => p_Queue);

            return new ThreadContext(p_Queue);
        }

        /// <summary>
        /// Creates the thread context queue.
        /// </summary>
        /// <returns>A new empty queue.</returns>
        public ConcurrentQueue<IThreadContext> CreateThreadContextQueue()
        {
            // A new queue is returned on every call, which lets CancelAllThreads detach the old
            // contexts from the pool.
            return new ConcurrentQueue<IThreadContext>();
        }

        #endregion
    }
}
