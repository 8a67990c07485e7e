using System;
using System.Collections.Specialized;
using System.Linq;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Defines functions related to Sitecore events.
    /// </summary>
    public class SitecoreEventsUtilities : ISitecoreEventsUtilities
    {
        /// <summary>
        /// Determines whether the specified event was raised.
        /// </summary>
        /// <param name="p_Message">The message containing the event.</param>
        /// <param name="p_EventName">The name of the event events.</param>
        /// <returns><c>true</c> if the event was raised, <c>false</c> otherwise.</returns>
        public bool IsEvent(Message p_Message, string p_EventName)
        {
            // The comparison ignores case, so "EVENT:CHANGE" and "event:change" both match. A null
            // message name throws here rather than returning false.
            return p_Message.Name.Equals(p_EventName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether the specified event is a change event.
        /// </summary>
        /// <param name="p_Message">The message containing the event.</param>
        /// <returns><c>true</c> if the event is a change event, <c>false</c> otherwise.</returns>
        public bool IsChangeEvent(Message p_Message)
        {
            return IsEvent(p_Message, "event:change");
        }

        /// <summary>
        /// Gets the value of the specified key in the sender's NameValueCollection object.
        /// </summary>
        /// <param name="p_Message">The message.</param>
        /// <param name="p_ValueKey">The key of the value to get.</param>
        /// <returns>The value associated with the specified key, or null if the key was not found.</returns>
        public string GetEventValue(Message p_Message, string p_ValueKey)
        {
            string eventValue = null;
            var messageSenderValue = p_Message.Sender as NameValueCollection;
            // A sender that is not a NameValueCollection, or lacks the key, yields null rather
            // than an exception, so callers must handle null.
            if (messageSenderValue != null && messageSenderValue.AllKeys.Contains(p_ValueKey))
            {
                eventValue = messageSenderValue[p_ValueKey];
            }
            return eventValue;
        }

        /// <summary>
        /// Gets the event source.
        /// </summary>
        /// <param name="p_Message">The message.</param>
        /// <returns>The event source.</returns>
        public string GetEventSource(Message p_Message)
        {
            // Returns null when the sender carries no "__SOURCE" entry.
            return GetEventValue(p_Message, "__SOURCE");
        }
    }
}
