/*
 * Status strings reported for index rebuilds, index refreshes and index state.
 */
namespace Aldevel.Service.Api.IndexServiceBase
{
  internal static class IndexConstants
  {
    /// <summary>
    /// The rebuild and refresh idle states share the text Idle, so the string alone does not show
    /// which kind of status it is.
    /// </summary>
    internal const string REBUILD_STATUS_UNKNOWN = "Unknown";
    internal const string REBUILD_STATUS_IDLE = "Idle";
    internal const string REBUILD_STATUS_STARTING = "Starting";
    internal const string REBUILD_STATUS_REBUILDING = "Rebuilding";
    internal const string REBUILD_STATUS_PAUSED = "Paused";

    internal const string REFRESH_STATUS_IDLE = "Idle";
    internal const string REFRESH_STATUS_QUEUED = "Queued";
    internal const string REFRESH_STATUS_REFRESHING = "Refreshing";

    internal const string INDEX_NOT_INITIALIZED = "NotInitialized";
    internal const string INDEX_STATUS_UPDATING = "Updating";
  }
}
