/*
 * Blocks the calling thread, calling the action until it returns true and sleeping for the fixed
 * RetryDelay after each failure. There is no timeout, and an exception thrown by the action leaves
 * the loop.
 */
using System;
using System.Threading;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Synchronization
{
  public class Poller : IPoller
  {
    internal Func<bool> Action { get; private set; }
    internal TimeSpan RetryDelay { get; private set; }
    internal int NumberOfExecutedActions { get; private set; }
    /// <summary>
    /// Counts sleeps, so once the action succeeds it is one lower than NumberOfExecutedActions.
    /// </summary>
    internal int NumberOfRetries { get; private set; }

    public Poller(Func<bool> p_Action, TimeSpan p_RetryDelay)
    {
      Precondition.NotNull(p_Action, () => p_Action);

      Action = p_Action;
      RetryDelay = p_RetryDelay;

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

        Wait();
      }
    }

    private bool ExecuteAction()
    {
      NumberOfExecutedActions++;
      return Action();
    }

    private void Wait()
    {
      NumberOfRetries++;
      Thread.Sleep(RetryDelay);
    }
  }
}
