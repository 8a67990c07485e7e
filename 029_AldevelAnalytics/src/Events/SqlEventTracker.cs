/*
 * Forwards page events to an ITracker, but only while that tracker reports itself active. A
 * missing Sitecore page-event definition becomes a logged warning instead of an exception.
 */
using System.Reflection;

using Sitecore.Analytics.Data;
using Sitecore.Analytics.Exceptions;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.Analytics.Events
{
    public class SqlEventTracker : IEventTracker
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ITracker m_Tracker;

        public SqlEventTracker(ITracker p_Tracker)
        {
            Precondition.NotNull(p_Tracker, () => p_Tracker);
            
            m_Tracker = p_Tracker;
        }

        public bool IsActive
        {
            get
            {
                return m_Tracker.IsActive;
            }
        }

        public void Track(PageEventData p_EventData)
        {
            s_Logger.TraceEntering("Track");

            Precondition.NotNull(p_EventData, () => p_EventData);
            // An event needs a non-empty name. These checks run before the active test, so invalid
            // data is rejected even when nothing would be recorded.
            Precondition.NotEmpty(p_EventData.Name, () => p_EventData.Name);

            // While the tracker is inactive the event is dropped without a log entry; only the
            // entry and exit traces run.
            if (m_Tracker.IsActive)
            {
                try
                {
                    m_Tracker.RegisterPageEvent(p_EventData);
                }
                catch (PageEventDefinitionNotFoundException ex)
                {
                    // Only PageEventDefinitionNotFoundException is absorbed; any other exception
                    // from RegisterPageEvent propagates and skips the exit trace.
                    s_Logger.Warn(string.Format("Page Event \"{0}\" could not be found in Sitecore's item database.", p_EventData.Name), ex); 
                }
            }

            s_Logger.TraceExiting("Track");
        }
    }
}
