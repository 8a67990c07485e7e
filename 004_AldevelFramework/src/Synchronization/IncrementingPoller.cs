/*
 * Blocks while running an action until it returns true. Between attempts it sleeps, and the delay
 * grows through the supplied incrementer up to a maximum. The action receives the poller as its
 * controller, so it can call Reset to return the delay to its initial value.
 */
using System;
using System.Threading;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Synchronization
{
  public class IncrementingPoller : IPoller, IIncrementingPollerController
  {
    private readonly Func<IIncrementingPollerController, bool> m_Action;
    private readonly TimeSpan m_InitialDelay;
    private readonly Func<TimeSpan, TimeSpan> m_Incrementer;
    private readonly TimeSpan m_MaximumDelay;

    public TimeSpan CurrentRetryDelay { get; private set; }
    internal int NumberOfExecutedActions { get; private set; }
    internal int NumberOfRetries { get; private set; }

    public IncrementingPoller(Func<IIncrementingPollerController, bool> p_Action, Func<TimeSpan, TimeSpan> p_Incrementer, TimeSpan p_InitialDelay, TimeSpan p_MaximumDelay)
    {
      Precondition.NotNull(p_Action, () => p_Action);
      Precondition.NotNull(p_Incrementer, () => p_Incrementer);

      m_Action = p_Action;
      m_InitialDelay = p_InitialDelay;
      CurrentRetryDelay = p_InitialDelay;
      m_Incrementer = p_Incrementer;
      m_MaximumDelay = p_MaximumDelay;
      // The initial delay is capped too: an initial 10s with a 5s maximum starts at 5s.
      ApplyMaximumDelayCap();

      NumberOfExecutedActions = 0;
      NumberOfRetries = 0;
    }

    public void WaitUntilComplete()
    {
      while (true)
      {
        if (ExecuteAction())
        {
          // Successfully executed the action.
          break;
        }

        // Sleeps before increasing the delay, so the first wait uses the initial delay.
        Wait();
        IncrementDelay();
      }
    }

    public void Reset()
    {
      CurrentRetryDelay = m_InitialDelay;
    }

    private bool ExecuteAction()
    {
      NumberOfExecutedActions++;
      return m_Action(this);
    }

    private void IncrementDelay()
    {
      // Once the cap is reached the incrementer is no longer called. Doubling from 1s with a 5s
      // cap gives waits of 1, 2, 4, 5, 5 seconds.
      if (CurrentRetryDelay < m_MaximumDelay)
      {
        CurrentRetryDelay = m_Incrementer(CurrentRetryDelay);
      }

      ApplyMaximumDelayCap();
    }

    private void ApplyMaximumDelayCap()
    {
      if (CurrentRetryDelay > m_MaximumDelay)
      {
        CurrentRetryDelay = m_MaximumDelay;
      }
    }

    private void Wait()
    {
      NumberOfRetries++;
      Thread.Sleep(CurrentRetryDelay);
    }
  }
}
