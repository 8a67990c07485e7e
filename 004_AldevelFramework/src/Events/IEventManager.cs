/*
 * Raises named events with parameters, queues event objects, and pulls a reference-typed argument
 * by index out of EventArgs.
 */
using System;

namespace Aldevel.Framework.Events
{
    public interface IEventManager
    {
        T ExtractParameter<T>(EventArgs p_Args, int p_ArgumentIndex) where T : class;

        void QueueEvent(object p_Event);

        void RaiseEvent(string p_EventName, params object[] p_Parameters);
    }
}
