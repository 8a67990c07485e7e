/*
 * Adapts a Sitecore BaseJob to the framework's IJob interface, exposing its category and status
 * and accepting messages. Text messages go into the job status's message list, while IMessage
 * objects are put on the job's message queue.
 */
using Aldevel.Framework.CNL;
using Sitecore.Abstractions;
using Sitecore.Jobs.AsyncUI;

namespace Aldevel.Framework.Jobs
{
    /// <summary>
    /// Wrapper around Job that supports Sitecore version 9.2
    /// </summary>
    public class JobWrapper92 : IJob
    {
        /// <summary>
        /// The encapsulated Sitecore job
        /// </summary>
        private readonly BaseJob m_SitecoreJob;

        /// <inheritdoc />
        public string Category => m_SitecoreJob.Category;

        /// <inheritdoc />
        public IJobStatus Status
        {
            get
            {
                // JobStatusWrapper92 rejects a null status, so a missing status comes back as null
                // rather than as a wrapper; each read builds a new wrapper.
                if (m_SitecoreJob.Status == null)
                {
                    return null;
                }

                return new JobStatusWrapper92(m_SitecoreJob.Status);
            }
        }

        public JobWrapper92(BaseJob p_SitecoreJob)
        {
            Precondition.NotNull(p_SitecoreJob, () => p_SitecoreJob);

            m_SitecoreJob = p_SitecoreJob;
        }
        
        /// <inheritdoc />
        public void AddMessage(string p_Message)
        {
            Precondition.NotNull(p_Message, () => p_Message);

            // This text then appears in the Messages collection of the wrapper returned by Status.
            m_SitecoreJob.Status.Messages.Add(p_Message);
        }
        
        /// <inheritdoc />
        public void AddMessage(IMessage p_Message)
        {
            Precondition.NotNull(p_Message, () => p_Message);

            // This goes to the job's message queue, which is kept apart from the status message
            // list.
            m_SitecoreJob.MessageQueue.PutMessage(p_Message);
        }
    }
}
