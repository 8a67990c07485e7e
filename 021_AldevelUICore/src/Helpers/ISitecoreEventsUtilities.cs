using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Provides some information extraction out of a Sitecore event object.
    /// </summary>
    public interface ISitecoreEventsUtilities
    {
        /// <summary>
        /// Determines whether the <see cref="Message"/> represents a specified event.
        /// </summary>
        /// <param name="p_Message">The message to validate.</param>
        /// <param name="p_EventName">Name of the event.</param>
        /// <returns>
        ///     <c>true</c> if message is a specified message; otherwise, <c>false</c>.
        /// </returns>
        bool IsEvent(Message p_Message, string p_EventName);
        
        /// <summary>
        /// Determines whether the <see cref="Message"/> represents a change event.
        /// </summary>
        /// <param name="p_Message">The message to validate.</param>
        /// <returns>
        ///     <c>true</c> if message is a change message; otherwise, <c>false</c>.
        /// </returns>
        bool IsChangeEvent(Message p_Message);

        /// <summary>
        /// Gets the event value.
        /// </summary>
        /// <param name="p_Message">The message containing arguments for the event.</param>
        /// <param name="p_ValueKey">The key containing the value in the message.</param>
        /// <returns>The event value.</returns>
        string GetEventValue(Message p_Message, string p_ValueKey);

        /// <summary>
        /// Gets the event source.
        /// </summary>
        /// <param name="p_Message">The message containing arguments for the event.</param>
        /// <returns>The event source.</returns>
        string GetEventSource(Message p_Message);
    }
}
