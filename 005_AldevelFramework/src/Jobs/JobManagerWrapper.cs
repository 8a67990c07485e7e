/*
 * Adapts Sitecore's static JobManager and Context.Job to IJobManager, wrapping each Sitecore job
 * it returns in a JobWrapper93. Starting from IJobOptions works only for JobOptionsWrapper93
 * instances; for any other implementation nothing starts and null is returned.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Utils;
using Sitecore;
using Sitecore.Abstractions;
using Sitecore.Jobs;

namespace Aldevel.Framework.Jobs
{
  public class JobManagerWrapper : IJobManager
  {
    public IEnumerable<IJob> GetJobs()
    {
      return JobManager.GetJobs().SelectOrDefault(job => new JobWrapper93(job));
    }

    public IJob GetCurrentJob()
    {
      return Context.Job == null ? null : new JobWrapper93(Context.Job);
    }

    public IJob Start(IJobOptions p_Options)
    {
      Precondition.NotNull(p_Options, () => () => p_Options);
      // Both checks run before the type test, so an empty site name fails even for options that
      // would not be started.
      Precondition.NotEmpty(p_Options.SiteName, () => () => p_Options.SiteName);

      BaseJob sitecoreJob = p_Options is JobOptionsWrapper93 jobOptionsWrapper ?
        JobManager.Start(jobOptionsWrapper.JobOptions) : null;

      return sitecoreJob == null ?  null : new JobWrapper93(sitecoreJob);
    }

    public IJob Start(JobOptions p_Options)
    {
      Precondition.NotNull(p_Options, () => () => p_Options);

      // Skips the site-name check and wraps the result without a null test.
      return new JobWrapper93(JobManager.Start(p_Options));
    }
  }
}
