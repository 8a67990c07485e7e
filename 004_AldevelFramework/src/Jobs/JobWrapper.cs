/*
 * Wraps a Sitecore Job as IJob. It exposes the job's category and status and allows messages to be
 * added either to the status log or to the job's asynchronous UI message queue.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Jobs
{
   public class JobWrapper : IJob
   {
      private readonly Sitecore.Jobs.Job m_SitecoreJob;

      public string Category => m_SitecoreJob.Category;

      /// <summary>
      /// A missing status gives null, and otherwise a new JobStatusWrapper is built on each read.
      /// The JobUtilities message checks rely on this null.
      /// </summary>
      public IJobStatus Status
      {
         get
         {
            if (m_SitecoreJob.Status == null)
            {
               return null;
            }
            return new JobStatusWrapper(m_SitecoreJob.Status);
         }
      }

      public JobWrapper(Sitecore.Jobs.Job p_SitecoreJob)
      {
         Precondition.NotNull(p_SitecoreJob, () => p_SitecoreJob);

         m_SitecoreJob = p_SitecoreJob;
      }

      public void AddMessage(string p_Message)
      {
         Precondition.NotNull(p_Message, () => p_Message);

         // Appends to the status message list, where ContainsMessage and HasMessage can see it.
         // This is how JobUtilities tags jobs.
         m_SitecoreJob.Status.Messages.Add(p_Message);
      }

      public void AddMessage(Sitecore.Jobs.AsyncUI.IMessage p_Message)
      {
         Precondition.NotNull(p_Message, () => p_Message);

         // Puts the message on the job's message queue instead of the status list, so the
         // JobUtilities message checks do not see it.
         m_SitecoreJob.MessageQueue.PutMessage(p_Message);
      }
   }
}
