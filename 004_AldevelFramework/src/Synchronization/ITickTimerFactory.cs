/*
 * Builds a tick timer that calls the given TimerCallback when it fires.
 */
using System.Threading;

namespace Aldevel.Framework.Synchronization
{
  public interface ITickTimerFactory
  {
    ITickTimer CreateTickTimer(TimerCallback p_Callback);
  }
}
