/*
 * A job's current state and its collected messages.
 */
using System.Collections.Specialized;

namespace Aldevel.Framework.Jobs
{
  public interface IJobStatus
  {
    StringCollection Messages { get; }    

    JobState State { get; }
  }
}
