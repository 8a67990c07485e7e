/*
 * Job lifecycle states, as reported through IJobStatus.State.
 */
namespace Aldevel.Framework.Jobs
{
  public enum JobState
  {
    Initializing,
    Queued,
    Running,
    Finished,
    Unknown
  }
}
