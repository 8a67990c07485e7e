using System.Collections.Concurrent;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
  /// <summary>
  /// Creates contexts that belong to a shared queue. Contexts created for the same queue should use
  /// the queue from CreateThreadContextQueue, which is thread-safe.
  /// </summary>
  public interface IThreadContextFactory
  {
    /// <summary>
    /// Creates the thread context.
    /// </summary>
    /// <param name="p_Queue">The queue.</param>
    /// <returns></returns>
    IThreadContext CreateThreadContext(ConcurrentQueue<IThreadContext> p_Queue);

    /// <summary>
    /// Creates a queue of IThreadContext.
    /// </summary>
    /// <returns></returns>
    ConcurrentQueue<IThreadContext> CreateThreadContextQueue();
  }
}
