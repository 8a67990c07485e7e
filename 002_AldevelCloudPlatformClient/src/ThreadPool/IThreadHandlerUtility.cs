using System.Threading;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
  /// <summary>
  /// Creates done events and shared contexts, so that tests can supply substitutes. The caller owns
  /// each ManualResetEvent and must dispose it.
  /// </summary>
  public interface IThreadHandlerUtility
  {
    /// <summary>
    /// Creates a new ManualResetEvent instance
    /// </summary>
    /// <returns>A new ManualResetEvent instance</returns>
    ManualResetEvent CreateManualResetEvent();

    /// <summary>
    /// Creates a new ThreadHandlerContext instance
    /// </summary>
    /// <returns>A new ThreadHandlerContext instance</returns>
    ThreadHandlerContext CreateThreadHandlerContext();
  }
}
