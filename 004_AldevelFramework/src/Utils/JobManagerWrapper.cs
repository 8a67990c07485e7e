/*
 * Exposes Sitecore's JobManager and context job through IJob wrappers, returning null where there
 * is no job to wrap.
 */
#region using

using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Jobs;
using Sitecore.Jobs;

#endregion

namespace Aldevel.Framework.Utils
{
  public class JobManagerWrapper : IJobManager
  {
    public IJob GetCurrentJob()
    {
      return Sitecore.Context.Job != null 
        ? new JobWrapper(Sitecore.Context.Job)
        : null;
    }

    public IEnumerable<IJob> GetJobs()
    {
      return JobManager.GetJobs().SelectOrDefault(job => new JobWrapper(job));
    }

    public IJob Start(IJobOptions p_Options)
    {
      Precondition.NotNull(p_Options, () => p_Options);
      Precondition.NotEmpty(p_Options.SiteName, () => p_Options.SiteName);
      
      // Only a JobOptionsWrapper exposes underlying Sitecore JobOptions; any other IJobOptions
      // implementation starts no job and the method returns null.
      Job job = (p_Options as JobOptionsWrapper) != null
        ? JobManager.Start(((JobOptionsWrapper)p_Options).JobOptions)
        : null;

      return job != null 
        ? new JobWrapper(job) 
        : null;
    }

    public IJob Start(JobOptions p_Options)
    {
      Precondition.NotNull(p_Options, () => p_Options);

      // Unlike the overload above, the started job is wrapped without checking it for null.
      return new JobWrapper(JobManager.Start(p_Options));
    }
  }
}
