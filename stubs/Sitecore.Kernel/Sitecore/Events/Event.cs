// Stand-in for the host's Sitecore.Events.Event: raises a named event to the handlers the host config lists for it (<events><event name><handler type method/>).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.Pipelines;

namespace Sitecore.Events
{
    /// <summary>
    /// Raises an event first to the handlers the config lists for its name, each invoked through
    /// CorePipeline with one shared args object, then to handlers subscribed in code, copied under
    /// the lock so they run outside it; ExtractParameter gives null for an index out of range.
    /// </summary>
    public static class Event
    {
        private static readonly Dictionary<string, List<EventHandler>> s_Subscribers = new Dictionary<string, List<EventHandler>>();

        public static void RaiseEvent(string eventName, params object[] parameters)
        {
            var args = new SitecoreEventArgs(eventName, parameters, Guid.NewGuid());
            var handlers = Factory.GetConfigNodes("events/event[@name='" + eventName + "']/handler");
            foreach (var handler in handlers.OfType<XmlElement>())
            {
                CorePipeline.Invoke(handler, CorePipeline.GetInstance(handler), handler.GetAttribute("method"), null, args);
            }
            List<EventHandler> subscribers;
            lock (s_Subscribers)
            {
                subscribers = s_Subscribers.TryGetValue(eventName, out var list) ? list.ToList() : new List<EventHandler>();
            }
            subscribers.ForEach(subscriber => subscriber(null, args));
        }

        /// <summary>Adds a handler of a named event in code, as an index update strategy does.</summary>
        public static void Subscribe(string eventName, EventHandler handler)
        {
            lock (s_Subscribers)
            {
                if (!s_Subscribers.TryGetValue(eventName, out var list))
                {
                    s_Subscribers[eventName] = list = new List<EventHandler>();
                }
                list.Add(handler);
            }
        }

        public static object ExtractParameter(EventArgs args, int index)
        {
            var parameters = (args as SitecoreEventArgs)?.Parameters;
            return parameters != null && index >= 0 && index < parameters.Length ? parameters[index] : null;
        }

        public static T ExtractParameter<T>(EventArgs args, int index) where T : class
        {
            return ExtractParameter(args, index) as T;
        }
    }
}
