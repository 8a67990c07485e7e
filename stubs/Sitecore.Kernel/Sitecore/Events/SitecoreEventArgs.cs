// Stand-in for the host's Sitecore.Events.SitecoreEventArgs: the name and positional parameters of a raised event.
using System;

namespace Sitecore.Events
{
    public class SitecoreEventArgs : EventArgs
    {
        public SitecoreEventArgs(string eventName, object[] parameters, Guid eventId)
        {
            EventName = eventName;
            Parameters = parameters ?? new object[0];
            EventId = eventId;
        }

        public string EventName { get; private set; }

        public object[] Parameters { get; private set; }

        public Guid EventId { get; private set; }

        public object Result { get; set; }
    }
}
