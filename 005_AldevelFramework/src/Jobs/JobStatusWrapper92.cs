using System.Collections.Specialized;
using Aldevel.Framework.CNL;
using Sitecore.Abstractions;

namespace Aldevel.Framework.Jobs
{
    /// <summary>
    /// Wrapper around JobStatus that supports Sitecore version 9.2
    /// </summary>
    public class JobStatusWrapper92 : IJobStatus
    {
        /// <summary>
        /// The encapsulated job status
        /// </summary>
        private readonly BaseJobStatus m_JobStatus;

        /// <inheritdoc />
        public StringCollection Messages => m_JobStatus.Messages;

        /// <inheritdoc />
        public JobState State => JobStateUtilities.Parse(m_JobStatus.State);

        /// <summary>
        /// Wraps an existing status instead of copying it, so Messages and State always read its
        /// current values.
        /// </summary>
        public JobStatusWrapper92(BaseJobStatus p_JobStatus)
        {
            // Rejects a null status, so the getters never have to check for one.
            Precondition.NotNull(p_JobStatus, () => p_JobStatus);

            m_JobStatus = p_JobStatus;
        }
    }
}
