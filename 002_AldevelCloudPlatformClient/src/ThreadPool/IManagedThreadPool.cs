using System;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
  /// <summary>
  /// Runs queued thread handlers. WaitForAllThreadsToFinish checks every wait interval until the
  /// timeout. For example, a 1 second interval and a 30 second timeout allow about 30 checks. The
  /// bool result shows whether the threads finished in time. CancelAllThreads is the way to stop
  /// outstanding work.
  /// </summary>
  public interface IManagedThreadPool
  {
    /// <summary>
    /// Queues the thread handler.
    /// </summary>
    /// <param name="p_ThreadHandler">The thread handler.</param>
    void Queue(IThreadHandler p_ThreadHandler);

    /// <summary>
    /// Cancels all threads.
    /// </summary>
    void CancelAllThreads();

    /// <summary>
    /// Waits until all threads have finished.
    /// </summary>
    /// <param name="p_WaitInterval">The wait interval.</param>
    /// <param name="p_Timeout">The timeout.</param>
    /// <returns></returns>
    bool WaitForAllThreadsToFinish(TimeSpan p_WaitInterval, TimeSpan p_Timeout);
  }
}
