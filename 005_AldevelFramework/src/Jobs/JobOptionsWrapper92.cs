using Sitecore.Abstractions;
using Sitecore.Jobs;

namespace Aldevel.Framework.Jobs
{
    /// <summary>
    /// Wrapper around JobOptions that supports Sitecore version 9.2
    /// </summary>
    public class JobOptionsWrapper92 : IJobOptions
    {
        /// <summary>
        /// The encapsulated job options
        /// </summary>
        private readonly DefaultJobOptions m_JobOptions;

        /// <inheritdoc />
        public string Category => m_JobOptions.Category;

        /// <inheritdoc />
        public string SiteName => m_JobOptions.SiteName;

        /// <inheritdoc />
        public DefaultJobOptions JobOptions => m_JobOptions;

        /// <summary>
        /// Builds a new DefaultJobOptions from the given values and passes none of the arguments
        /// through a null check, unlike the other wrappers.
        /// </summary>
        public JobOptionsWrapper92(string p_JobName, string p_Category, string p_SiteName, object p_Object,
                                   string p_MethodName, object[] p_Parameters)
        {
            // Created once here; the JobOptions property returns this same instance on every read.
            m_JobOptions = new DefaultJobOptions(p_JobName, p_Category, p_SiteName, p_Object, p_MethodName, p_Parameters);
        }
    }
}
