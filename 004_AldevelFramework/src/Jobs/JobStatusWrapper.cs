/*
 * Wraps a Sitecore JobStatus, exposing its message list and its state converted to the framework
 * JobState.
 */
using Aldevel.Framework.CNL;
using System.Collections.Specialized;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Jobs
{
   public class JobStatusWrapper : IJobStatus
   {
      private readonly Sitecore.Jobs.JobStatus m_JobStatus;

      /// <summary>
      /// The same StringCollection is returned, not a copy, so messages added through it land on
      /// the Sitecore status.
      /// </summary>
      public StringCollection Messages => m_JobStatus.Messages;
      /// <summary>
      /// Recomputed on every read, so it follows changes in the underlying status.
      /// </summary>
      public JobState State => JobStateUtilities.Parse(m_JobStatus.State);

      public JobStatusWrapper(Sitecore.Jobs.JobStatus p_JobStatus)
      {
         Precondition.NotNull(p_JobStatus, () => p_JobStatus);

         m_JobStatus = p_JobStatus;
      }
   }
}
