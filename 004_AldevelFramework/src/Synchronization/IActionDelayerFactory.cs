using System;

namespace Aldevel.Framework.Synchronization
{
  // Factory interface for action delayer.
  public interface IActionDelayerFactory<T>
  {
    // Creates another action delayer.
    IActionDelayer<T> CreateActionDelayer(Action<T> p_Action, Func<T, T, bool> p_TriggerValidation, TimeSpan p_TriggerTimeout);

    // Creates or reuses an action delayer with the action and "trigger on" parameters given in parameter.
    IActionDelayer<T> CreateOrReuseActionDelayer(Action<T> p_Action, Func<T, T, bool> p_TriggerValidation, TimeSpan p_TriggerTimeout);
  }
}
