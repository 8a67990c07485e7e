/*
 * Creates the field fetchers used to build search documents, one for each field source: computed
 * fields, the field map, the indexing pipeline, special fields and analytics fields. The only
 * state is the pipeline runner handler given to the constructor, which is passed on to the
 * indexing pipeline fetcher; each factory method returns a new fetcher.
 */
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Analytics.Fields
{
    public class AnalyticsFieldFetcherFactory : IFieldFetcherFactory
    {
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        public AnalyticsFieldFetcherFactory(IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            // Rejecting a null handler here lets GetEffectiveIndexedFieldFetcher pass it on
            // without checking it again.
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        public IFieldFetcher CreateComputedFieldFetcher(IDocumentBuilderOptions p_DocumentBuilderOptions)
        {
            Precondition.NotNull(p_DocumentBuilderOptions, () => p_DocumentBuilderOptions);

            return new ComputedFieldsFetcher(p_DocumentBuilderOptions);
        }

        /// <summary>
        /// The field map is neither checked nor used, so a null map is accepted and a no-op fetcher
        /// comes back.
        /// </summary>
        public IFieldFetcher CreateExternalFieldFetcher(IAldevelFieldMap p_FieldMap)
        {
            return new NoopFieldFetcher();
        }

        public IFieldFetcher CreateFieldMapFieldFetcher(IAldevelFieldMap p_FieldMap)
        {
            Precondition.NotNull(p_FieldMap, () => p_FieldMap);

            return new FieldMapFetcher(p_FieldMap);
        }

        public IFieldFetcher GetEffectiveIndexedFieldFetcher(AldevelIndexConfiguration p_IndexConfiguration, IEnumerable<IDatabaseWrapper> p_IndexDatabases, string p_IndexName)
        {
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);
            // The index name must be non-empty, not merely non-null.
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            // The two boolean arguments are fixed at false and true for every fetcher this factory
            // builds.
            return new InvokeAldevelIndexingGetFieldsFieldFetcher(m_PipelineRunnerHandler, p_IndexConfiguration, p_IndexDatabases, p_IndexName, false, true);
        }

        public IFieldFetcher CreateSitecoreSpecialFieldFetcher()
        {
            return new AnalyticsSitecoreSpecialFieldsFetcher();
        }

        public IFieldFetcher CreateAldevelSpecialFieldFetcher()
        {
            return new AldevelSpecialFieldsFetcher();
        }

        /// <summary>
        /// Takes no arguments, so each call yields a fetcher with no per-index state.
        /// </summary>
        public IFieldFetcher CreateAnalyticsFieldsFetcher()
        {
            return new SitecoreAnalyticsFieldsFetcher();
        }
    }
}
