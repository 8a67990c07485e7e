/*
 * Creates a TimerWrapper for the callback; the timer starts out idle.
 */
using System.Threading;

namespace Aldevel.Framework.Synchronization
{
  public class TickTimerFactory : ITickTimerFactory
  {
    public ITickTimer CreateTickTimer(TimerCallback p_Callback)
    {
      return new TimerWrapper(p_Callback);
    }
  }
}
