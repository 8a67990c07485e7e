using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Threads;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// ManagedThreadPool provides a simple thread pool implementation that offers more control than .NET's standard thread pool.
    /// Sample usage:
    /// ManagedThreadPool threadPool = new ManagedThreadPool(new ThreadContextFactory(), 4);
    /// threadPool.Queue(new ExampleThreadHandler("A"));
    /// threadPool.Queue(new ExampleThreadHandler("B"));
    /// threadPool.Queue(new ExampleThreadHandler("C"));
    /// threadPool.Queue(new ExampleThreadHandler("D"));
    /// Thread.Sleep(500);
    /// threadPool.CancelAllThreads();
    /// </summary>
    public class ManagedThreadPool : IManagedThreadPool
    {
        #region Members

        /// <summary>
        /// The number of threads in the thread pool.
        /// Cannot be changed once the thread pool has been created.
        /// Cannot be bigger than THREAD_NUMBER_LIMIT.
        /// </summary>
        private readonly int m_ThreadNumber = THREAD_NUMBER_LIMIT;  // Never make this field nor its properties public or protected!

        /// <summary>
        /// The upper limit of the number of threads in the thread pool.
        /// </summary>
        private const int THREAD_NUMBER_LIMIT = 50;

        /// <summary>
        /// The queue of <see cref="IThreadContext"/>s.
        /// </summary>
        private ConcurrentQueue<IThreadContext> m_Queue;

        /// <summary>
        /// The thread context factory.
        /// </summary>
        private readonly IThreadContextFactory m_ThreadContextFactory;

        /// <summary>
        /// The thread factory.
        /// </summary>
        private readonly IThreadFactory m_ThreadFactory;

        /// <summary>
        /// The thread contexts.
        /// </summary>
        private readonly List<IThreadContext> m_ThreadContexts;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedThreadPool"/> class.
        /// </summary>
        /// <param name="p_ThreadContextFactory">Thread context factory.</param>
        /// <param name="p_MaximumNumberOfThreads">Maximum number of thread allocated.</param>
        /// <exception cref="ArgumentNullException">If [<paramref name="p_ThreadContextFactory"/>] is null.</exception>
        public ManagedThreadPool(IThreadContextFactory p_ThreadContextFactory, int p_MaximumNumberOfThreads)
            : this(p_ThreadContextFactory, new ThreadFactory(), p_MaximumNumberOfThreads)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedThreadPool"/> class.
        /// </summary>
        /// <param name="p_ThreadContextFactory">Thread context factory.</param>
        /// <param name="p_ThreadFactory">Thread factory.</param>
        /// <param name="p_MaximumNumberOfThreads">Maximum number of thread allocated.</param>
        /// <exception cref="ArgumentNullException">If [<paramref name="p_ThreadContextFactory"/>] is null.</exception>
        /// <exception cref="ArgumentNullException">If [<paramref name="p_ThreadFactory"/>] is null.</exception>
        internal ManagedThreadPool(IThreadContextFactory p_ThreadContextFactory, IThreadFactory p_ThreadFactory, int p_MaximumNumberOfThreads)
        {
            Precondition.NotNull(p_ThreadContextFactory, () => p_ThreadContextFactory);
            Precondition.NotNull(p_ThreadFactory, () => p_ThreadFactory);

            // Clamps the requested count into the range 1 to 50. For example, 0 or a negative
            // value gives 1 thread and 80 gives 50, so the pool always has at least one worker.
            m_ThreadNumber = Math.Min(THREAD_NUMBER_LIMIT, p_MaximumNumberOfThreads);
            m_ThreadNumber = Math.Max(1, m_ThreadNumber);
            m_ThreadContextFactory = p_ThreadContextFactory;
            m_ThreadFactory = p_ThreadFactory;
            // Each worker context enqueues itself here when it becomes idle. This queue therefore
            // holds idle workers, not pending work.
            m_Queue = m_ThreadContextFactory.CreateThreadContextQueue();
            m_ThreadContexts = new List<IThreadContext>();
        }

        #endregion

        #region ManagedThreadPool Interface
        /// <summary>
        /// Queues a new thread handler to be executed by the thread pool.
        /// The thread pool will initialize and start all of its threads as soon as the first call to Queue is made.
        /// </summary>
        /// <param name="p_ThreadHandler">A <see cref="IThreadHandler"/> implementation that has a constructor taking no argument and implements the Process() method.</param>
        /// <exception cref="ArgumentNullException">If [<paramref name="p_ThreadHandler"/>] is null.</exception>
        public void Queue(IThreadHandler p_ThreadHandler)
        {
            // A null handler is rejected before any thread is started.
            Precondition.NotNull(p_ThreadHandler, () => p_ThreadHandler);
            // Start all the threads if it's not already started.
            lock (m_ThreadContexts)
            {
                // The start check and StartThreads run under the same lock. Two concurrent first
                // calls therefore cannot both create a full set of workers.
                if (!AreThreadsStarted())
                {
                    StartThreads();
                }
            }

            // Blocks the caller until a worker has enqueued itself as idle. With every worker
            // busy, Queue spins in 1 ms sleeps and never returns early or times out.
            IThreadContext threadContext;
            while (!m_Queue.TryDequeue(out threadContext))
            {
                lock (m_ThreadContexts)
                {
                    if (!AreThreadsStarted())
                    {
                        StartThreads();
                    }
                }
                Thread.Sleep(1);
            }
            // The handler must be assigned before the event is set, or the woken worker could see
            // a null handler and go straight back to idle.
            threadContext.ThreadHandler = p_ThreadHandler;
            threadContext.PulseEvent.Set();
        }

        /// <summary>
        /// Cancels all the threads by notifying them and removing them from the pool.
        /// </summary>
        public void CancelAllThreads()
        {
            lock (m_ThreadContexts)
            {
                if (AreThreadsStarted())
                {
                    // Each worker is flagged and then woken. A worker that is idle leaves its loop
                    // at once, while a busy one finishes its current handler first.
                    foreach (IThreadContext threadContext in m_ThreadContexts)
                    {
                        threadContext.Cancelled = true;
                        threadContext.PulseEvent.Set();
                    }
                    // Clearing the list means the next Queue call starts a fresh set of workers.
                    // The queue is replaced so that the old, cancelled contexts can never be
                    // handed new work.
                    m_ThreadContexts.Clear();
                    m_Queue = m_ThreadContextFactory.CreateThreadContextQueue();
                }
            }
        }

        /// <summary>
        /// Waits for all queued items to be processed and thread handlers to become idle.
        /// </summary>
        /// <param name="p_WaitInterval">Time to wait between each check of the state of the threads.</param>
        /// <param name="p_Timeout">Time to wait until all threads have resumed.</param>
        /// <returns>True if the threads have resumed.</returns>
        public bool WaitForAllThreadsToFinish(TimeSpan p_WaitInterval, TimeSpan p_Timeout)
        {
            DateTime dateTimeUtcStart = DateTime.UtcNow;
            // Polls at p_WaitInterval. The elapsed time can therefore overshoot p_Timeout by up to
            // one interval.
            while (!AreAllThreadsFinished() && DateTime.UtcNow - dateTimeUtcStart < p_Timeout)
            {
                Thread.Sleep(p_WaitInterval);
            }

            // Return true when done.
            return AreAllThreadsFinished();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Determines whether all threads are finished.
        /// </summary>
        /// <returns><c>true</c> if all threads are in idle state or none of the threads having been started; otherwise <c>false</c> .</returns>
        private bool AreAllThreadsFinished()
        {
            bool areAllThreadsFinished;
            lock (m_ThreadContexts)
            {
                // The pool is idle when every started worker has enqueued itself as idle. A pool
                // that was never started, or was cancelled, also counts as finished.
                areAllThreadsFinished = !AreThreadsStarted() || m_Queue.Count == m_ThreadContexts.Count;
            }

            return areAllThreadsFinished;
        }

        /// <summary>
        /// Determines whether all threads have been started.
        /// </summary>
        /// <returns><c>true</c> if all threads have been started; otherwise, <c>false</c> .</returns>
        private bool AreThreadsStarted()
        {
            // The pool counts as started only when the full m_ThreadNumber contexts exist, which
            // is why Clear in CancelAllThreads makes this false again.
            return m_ThreadContexts.Count == m_ThreadNumber;
        }

        /// <summary>
        /// Starts the threads for the pool.
        /// </summary>
        private void StartThreads()
        {
            // The lock is re-entrant, so taking it here is harmless when the caller, Queue,
            // already holds it.
            lock (m_ThreadContexts)
            {
                for (int i = 0; i < m_ThreadNumber; i++)
                {
                    // Every context shares the pool's current queue, and it is through this queue
                    // that idle workers are handed out.
                    IThreadContext context = m_ThreadContextFactory.CreateThreadContext(m_Queue);
                    m_ThreadContexts.Add(context);
                    // The thread process is an endless loop, so it never ends.
                    m_ThreadFactory.StartThreadWithAction(context.Process);
                }
            }
        }

        #endregion
    }
}
