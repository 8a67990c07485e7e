/*
 * Queries jobs by kind: indexing updates, rebuilds, refreshes, installs and resource cleanup, with
 * some checks narrowed to an index name and a path. The Tag methods mark the current job as an
 * indexing update or rebuild job, optionally for one index.
 */
namespace Aldevel.Framework.Jobs
{
  public interface IJobUtilities
  {
    bool ContainsMessage( IJob p_Job, string p_Message );

    bool IsCleanUpUnusedResourcesJobRunnning();

    bool IsIndexingJobRunning();

    bool IsInstallJobRunning();

    bool IsCurrentJobAnIndexingUpdateJob();

    bool IsCurrentJobAnInstallJob();

    bool IsCurrentJobARebuildJob( string p_IndexName );

    bool IsUpdateJobRunning( string p_IndexName );

    bool IsRebuildJobRunning();

    bool IsRefreshJobRunning( string p_IndexName );

    bool IsRefreshJobRunning( string p_IndexName, string p_Path );

    bool IsRefreshJobQueued( string p_IndexName, string p_Path );

    void TagCurrentJobAsIndexingUpdateJob();

    void TagCurrentJobAsIndexingUpdateJob( string p_IndexName );

    void TagCurrentJobAsRebuildJob( string p_IndexName );
  }
}
