/*
 * Gets an index's field list by building a get-fields argument object from this fetcher's
 * settings, running it through the pipeline runner, and returning the fields that the pipeline's
 * processors put on the arguments. Each call runs the pipeline again, and nothing is cached
 * between calls.
 */
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases; 
using Aldevel.Framework.Fields; 
using Aldevel.Framework.Pipelines; 
using Sitecore.Data.Items; 
using System.Collections.Generic;

namespace Aldevel.AbstractLayer.FieldManagement
{
    /// <summary>
    /// Lists the fields of an index by running the Aldevel indexing get fields pipeline with this
    /// fetcher's settings.
    /// </summary>
    public class InvokeAldevelIndexingGetFieldsFieldFetcher : IFieldFetcher
    {
        #region Constructors

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="p_PipelineRunnerHandler">The Handler responsible for executing the appropriate pipelines.</param>
        /// <param name="p_IndexConfiguration">The <see cref="AldevelIndexConfiguration"/> object to use to fetch the fields with.</param>
        public InvokeAldevelIndexingGetFieldsFieldFetcher(IPipelineRunnerHandler p_PipelineRunnerHandler, 
                                                        AldevelIndexConfiguration p_IndexConfiguration,
                                                        IEnumerable<IDatabaseWrapper> p_IndexDatabases,
                                                        string p_IndexName,
                                                        bool p_IncludeExternalFields,
                                                        bool p_IsAnalyticsIndex)
        {
            // The two flags are not checked; they are kept as given and passed through to the
            // pipeline arguments.
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            this.m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            this.m_IndexConfiguration = p_IndexConfiguration;
            // The database collection is stored as given, so a lazy sequence would be enumerated
            // again by each pipeline run.
            this.m_IndexDatabases = p_IndexDatabases;
            this.m_IndexName = p_IndexName;
            this.IncludeExternalFields = p_IncludeExternalFields;
            this.IsAnalyticsIndex = p_IsAnalyticsIndex;
        }

        #endregion

        /// <summary>
        /// Each call builds new arguments, so processors do not see fields left over from an
        /// earlier run.
        /// </summary>
        public IEnumerable<FieldInformation> ListFieldInformation()
        {
            var args = new AldevelIndexingGetFieldsArgs(
                m_IndexConfiguration,
                m_IndexDatabases,
                m_IndexName,
                this.IncludeExternalFields,
                this.IsAnalyticsIndex);

            // The pipeline is run synchronously; any exception from the runner reaches the caller,
            // because nothing here catches it.
            m_PipelineRunnerHandler.RunPipeline(args);

            // The result is whatever the processors left in args.Fields, so the fetched list
            // depends entirely on the configured processors.
            return args.Fields;
        }

        #region Instance Variables
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly AldevelIndexConfiguration m_IndexConfiguration;
        private readonly IEnumerable<IDatabaseWrapper> m_IndexDatabases;
        private readonly string m_IndexName;
        #endregion

        /// <summary>
        /// Both flags are fixed at construction and are only read, when the pipeline arguments are
        /// built.
        /// </summary>
        public bool IsAnalyticsIndex { get; private set; }
        public bool IncludeExternalFields { get; private set; }
    }
}
