/*
 * Passes event work to Sitecore's static Event and EventManager APIs behind IEventManager, adding
 * Precondition checks on the arguments and the event name. The argument index and the parameter
 * array are forwarded unchecked, and an empty parameter array is allowed.
 */
using System;
using Aldevel.Framework.CNL;
using Sitecore.Eventing;

namespace Aldevel.Framework.Events
{
  public class EventManagerWrapper : IEventManager
  {
    #region IEventManager Members

    public T ExtractParameter<T>(EventArgs p_Arguments, int p_ArgumentIndex) where T : class
    {
      Precondition.NotNull(p_Arguments, () => p_Arguments);

      return Sitecore.Events.Event.ExtractParameter<T>(p_Arguments, p_ArgumentIndex);
    }

    public void QueueEvent(object p_Event)
    {
      Precondition.NotNull(p_Event, () => p_Event);

      EventManager.QueueEvent(p_Event);
    }

    public void RaiseEvent(string p_EventName, params object[] p_Parameters)
    {
      Precondition.NotEmpty(p_EventName, () => p_EventName);

      Sitecore.Events.Event.RaiseEvent(p_EventName, p_Parameters);
    }

    #endregion
  }
}
