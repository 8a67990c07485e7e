/*
 * Builds pollers behind IPollerFactory. Callers get either a fixed-delay Poller or an
 * IncrementingPoller whose delay grows, without constructing either directly.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Synchronization
{
  public class PollerFactory : IPollerFactory
  {
    public IPoller Create(Func<bool> p_Action, TimeSpan p_RetryDelay)
    {
      Precondition.NotNull(p_Action, () => p_Action);

      return new Poller(p_Action, p_RetryDelay);
    }

    public IPoller CreateIncrementingPoller(Func<IIncrementingPollerController, bool> p_Action, Func<TimeSpan, TimeSpan> p_Incrementer, TimeSpan p_InitialDelay, TimeSpan p_MaximumDelay)
    {
      Precondition.NotNull(p_Action, () => p_Action);
      Precondition.NotNull(p_Incrementer, () => p_Incrementer);

      return new IncrementingPoller(p_Action, p_Incrementer, p_InitialDelay, p_MaximumDelay);
    }
  }
}
