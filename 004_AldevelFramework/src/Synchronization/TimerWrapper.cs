/*
 * Wraps System.Threading.Timer as a one-shot trigger. TriggerAfter schedules a single callback and
 * replaces any pending one. Stop cancels it with infinite due time and period.
 */
using System;
using System.Threading;

namespace Aldevel.Framework.Synchronization
{
  public class TimerWrapper : ITickTimer
  {

    private readonly Timer m_Timer;

    public TimerWrapper(TimerCallback p_Callback)
    {
      m_Timer = new Timer(p_Callback);
    }

    public void TriggerAfter(TimeSpan p_DueTime)
    {
      m_Timer.Change(p_DueTime, Timeout.InfiniteTimeSpan);
    }

    public void Dispose()
    {
      m_Timer.Dispose();
    }

    public void Stop()
    {
      m_Timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
    }

  }

}
