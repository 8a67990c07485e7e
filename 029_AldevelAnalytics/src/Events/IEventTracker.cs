/*
 * Contract for recording Sitecore PageEventData; SqlEventTracker implements it.
 */
using Sitecore.Analytics.Data;

namespace Aldevel.Analytics.Events
{
    public interface IEventTracker
    {
        bool IsActive { get; }

        void Track(PageEventData p_EventData);
    }
}
