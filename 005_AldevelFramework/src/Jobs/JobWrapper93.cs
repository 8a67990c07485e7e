/*
 * Wraps a Sitecore BaseJob as IJob, exposing its category and status and letting callers add
 * messages to it.
 */
using Aldevel.Framework.CNL;
using Sitecore.Abstractions;
using Sitecore.Jobs.AsyncUI;

namespace Aldevel.Framework.Jobs
{
  public class JobWrapper93 : IJob
  {
    private readonly BaseJob m_SitecoreJob;

    public string Category => m_SitecoreJob.Category;

    /// <summary>
    /// A new status wrapper is built on each read; null is returned when the job has no status.
    /// </summary>
    public IJobStatus Status => m_SitecoreJob.Status == null ? null : new JobStatusWrapper93(m_SitecoreJob.Status);

    public JobWrapper93(BaseJob p_SitecoreJob)
    {
      Precondition.NotNull(p_SitecoreJob, () => () => p_SitecoreJob);

      m_SitecoreJob = p_SitecoreJob;
    }

    public void AddMessage(string p_Message)
    {
      Precondition.NotNull(p_Message, () => () => p_Message);

      m_SitecoreJob.Status.Messages.Add(p_Message);
    }

    public void AddMessage(IMessage p_Message)
    {
      Precondition.NotNull(p_Message, () => () => p_Message);

      // Unlike the string overload, which appends to the status message list, this puts the
      // message on the job's async UI message queue.
      m_SitecoreJob.MessageQueue.PutMessage(p_Message);
    }
  }
}
