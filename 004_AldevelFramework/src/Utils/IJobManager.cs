/*
 * Gets the current job or all jobs, and starts a job from either Aldevel or Sitecore job options.
 */
using System.Collections.Generic;
using Aldevel.Framework.Jobs;

namespace Aldevel.Framework.Utils
{
  public interface IJobManager
  {
    IJob GetCurrentJob();

    IEnumerable<IJob> GetJobs();

    IJob Start(IJobOptions p_Options);

    IJob Start(Sitecore.Jobs.JobOptions p_Options);
  }
}
