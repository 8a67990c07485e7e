using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// Thread context.
    /// </summary>
    public class ThreadContext : IThreadContext
    {
        #region Members

        /// <summary>
        /// The queue.
        /// </summary>
        private readonly ConcurrentQueue<IThreadContext> m_Queue;

        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets or sets the thread handler.
        /// </summary>
        /// <value>The thread handler.</value>
        public IThreadHandler ThreadHandler { get; set;}

        /// <summary>
        /// Gets or set the pulse event.
        /// </summary>
        /// <value>The pulse event.</value>
        public EventWaitHandle PulseEvent { get; private set; }

        /// <summary>
        /// Gets or set the cancelled.
        /// </summary>
        /// <value>True is the context is cancelled, otherwise false.</value>
        public bool Cancelled { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadContext"/> class.
        /// </summary>
        /// <param name="p_Queue">Queue created by an <see cref="IThreadContextFactory"/></param>
        /// <exception cref="ArgumentNullException">If [<paramref name="p_Queue"/>] is null.</exception>
        public ThreadContext(ConcurrentQueue<IThreadContext> p_Queue)
        {
            Precondition.NotNull(p_Queue, () => p_Queue);

            m_Queue = p_Queue;

            // An auto-reset event wakes exactly one waiting Process loop per Set and then resets
            // by itself, so each signal dispatches a single handler.
            PulseEvent = new AutoResetEvent(false);
        }

        #endregion

        #region IThreadContext Interface

        /// <summary>
        /// Thread process.
        /// </summary>
        public void Process()
        {
            do
            {
                // The handler is null on the first pass and after a cancellation wake-up. In that
                // case the context only enqueues itself as idle.
                if (ThreadHandler != null)
                {
                    try
                    {
                        // Exceptions are logged and swallowed so that one failing handler cannot
                        // end this worker's loop.
                        ThreadHandler.Process(Thread.CurrentThread.GetHashCode());
                    }
                    catch (Exception exception)
                    {
                        s_Logger.Error("An error has occurred while executing the action.", exception);
                    }

                    // The handler is cleared before re-enqueueing, so the same handler is never
                    // run twice on a later wake-up.
                    ThreadHandler = null;
                }

                // Enqueueing before waiting makes this context available to Queue. The pool counts
                // these entries to decide that all work is finished.
                m_Queue.Enqueue(this);
                PulseEvent.WaitOne();
            } while (!Cancelled); // Keep working endlessly or until cancelled.
        }

        #endregion
    }
}
