using System;

namespace Aldevel.Framework.Synchronization
{
  /// <summary>
  /// Like a C# timer, which raises events from time to time. But with the difference
  /// that we can start and stop it as we want and we can define it to run only once (not
  /// as a countdown, simply to run every X times).
  /// </summary>
  public interface ITickTimer : IDisposable
  {
    /// <summary>
    /// Starts the timer to trigger in the specified amount of time.
    /// If the timer was already running, it is stopped and restarted with the new specified duration.
    /// </summary>
    /// <param name="p_DueTime">[Required] How much time until the tick timer triggers.</param>
    void TriggerAfter(TimeSpan p_DueTime);

    /// <summary>
    /// Stops the timer completely.
    /// </summary>
    void Stop();
  }
}
