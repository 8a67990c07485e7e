using System;

namespace Aldevel.Framework.Synchronization
{
  /// <summary>
  /// Builds a poller instance.
  /// </summary>
  public interface IPollerFactory
  {
    /// <summary>
    /// Builds a poller on top of a given method.
    /// </summary>
    /// <param name="p_Action">Method to poll.</param>
    /// <param name="p_RetryDelay">Time to wait between calls.</param>
    IPoller Create(Func<bool> p_Action, TimeSpan p_RetryDelay);

    /// <summary>
    /// Builds an incrementing poller.
    /// </summary>
    /// <param name="p_Action">Method to poll.</param>
    /// <param name="p_Incrementer">Method that returns the time to wait before the next iteration, based on the previous period time.</param>
    /// <param name="p_InitialDelay">Time to wait between the first and second iteration.</param>
    /// <param name="p_MaximumDelay">Maximum time between iterations.</param>
    IPoller CreateIncrementingPoller(Func<IIncrementingPollerController, bool> p_Action, Func<TimeSpan, TimeSpan> p_Incrementer, TimeSpan p_InitialDelay, TimeSpan p_MaximumDelay);
  }
}
