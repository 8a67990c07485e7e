/*
 * Presents a Sitecore job status as IJobStatus. Messages hands back the underlying collection
 * itself, so additions through it reach the job; State is converted with JobStateUtilities.Parse
 * on every read.
 */
using System.Collections.Specialized;
using Aldevel.Framework.CNL;
using Sitecore.Abstractions;

namespace Aldevel.Framework.Jobs
{
  public class JobStatusWrapper93 : IJobStatus
  {
    private readonly BaseJobStatus m_JobStatus;

    public StringCollection Messages => m_JobStatus.Messages;

    public JobState State => JobStateUtilities.Parse(m_JobStatus.State);

    public JobStatusWrapper93(BaseJobStatus p_JobStatus)
    {
      Precondition.NotNull(p_JobStatus, () => () => p_JobStatus);

      m_JobStatus = p_JobStatus;
    }
  }
}
