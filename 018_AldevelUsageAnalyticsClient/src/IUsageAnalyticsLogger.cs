/*
 * Contract for sending an analytics event, optionally passing a request callback through to the
 * post.
 */
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.UsageAnalyticsClient
{
    public interface IUsageAnalyticsLogger
    {
        void LogCustomEvent(AnalyticsEvent p_Event);
        void LogCustomEvent(AnalyticsEvent p_Event, RequestCallbackDelegate p_RequestCallback);
    }
}
