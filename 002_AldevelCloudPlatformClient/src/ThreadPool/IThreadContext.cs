using System.Collections.Concurrent;
using System.Threading;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
  /// <summary>
  /// State for one worker. PulseEvent wakes the worker. Setting Cancelled asks it to stop.
  /// ThreadHandler holds the work that Process runs next.
  /// </summary>
  public interface IThreadContext
  {
    /// <summary>
    /// Gets or sets the thread handler.
    /// </summary>
    /// <value>
    /// The thread handler.
    /// </value>
    IThreadHandler ThreadHandler { get; set; }

    /// <summary>
    /// Gets the pulse event.
    /// </summary>
    /// <value>
    /// The pulse event.
    /// </value>
    EventWaitHandle PulseEvent { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="IThreadContext"/> is cancelled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if cancelled; otherwise, <c>false</c>.
    /// </value>
    bool Cancelled { get; set; }

    /// <summary>
    /// Processes this instance.
    /// </summary>
    void Process();
  }
}
