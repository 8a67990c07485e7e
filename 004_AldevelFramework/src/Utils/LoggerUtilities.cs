/*
 * Builds log messages prefixed with a bracketed task label; the permissions, rebuild and refresh
 * helpers each compose their label and pass it to FormatTaskMessage.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils
{
    public static class LoggerUtilities
    {
        public static string FormatTaskMessage(string p_TaskName, string p_Message)
        {
            Precondition.NotEmpty(p_TaskName, () => p_TaskName);

            // The message is not checked; a null one leaves just the label and a trailing space.
            return string.Format("[{0}] {1}", p_TaskName, p_Message);
        }

        public static string FormatPermissionsSynchronizationTaskMessage(string p_SecurityProviderName, string p_Message)
        {
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

            return FormatTaskMessage(string.Format(@"Permissions synchronization ""{0}""", p_SecurityProviderName), p_Message);
        }

        public static string FormatRebuildTaskMessage(this string p_SourceName, string p_Message)
        {
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            // Example: "Web".FormatRebuildTaskMessage("done") gives [Rebuilding source "Web"]
            // done; only this helper is an extension method.
            return FormatTaskMessage(string.Format(@"Rebuilding source ""{0}""", p_SourceName), p_Message);
        }

        public static string FormatRefreshTaskMessage(string p_SourceName, string p_Message)
        {
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            return FormatTaskMessage(string.Format(@"Refreshing source ""{0}""", p_SourceName), p_Message);
        }
    }
}
