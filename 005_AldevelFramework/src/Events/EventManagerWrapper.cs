/*
 * Routes event work to Sitecore: raising a named event, queueing an event object on the event
 * queue, and pulling a typed parameter out of event arguments by position.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.Eventing;
using EventArgs = System.EventArgs;
using Event = Sitecore.Events.Event;

namespace Aldevel.Framework.Events
{
  public class EventManagerWrapper : IEventManager
  {
    public T ExtractParameter<T>(EventArgs p_Arguments, int p_ArgumentIndex) where T : class
    {
      Precondition.NotNull(p_Arguments, () => () => p_Arguments);

      return Event.ExtractParameter<T>(p_Arguments, p_ArgumentIndex);
    }

    public void QueueEvent(object p_Event)
    {
      Precondition.NotNull(p_Event, () => () => p_Event);

      // A new DefaultEventQueueProvider is created for every call; no provider is kept between
      // calls.
      new DefaultEventQueueProvider().QueueEvent(p_Event);
    }

    public void RaiseEvent(string p_EventName, params object[] p_Parameters)
    {
      Precondition.NotEmpty(p_EventName, () => () => p_EventName);

      Event.RaiseEvent(p_EventName, p_Parameters);
    }
  }
}
