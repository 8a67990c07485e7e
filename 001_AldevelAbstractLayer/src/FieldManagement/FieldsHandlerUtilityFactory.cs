/*
 * Creates field handler utilities for Sitecore search indexes, each set up with this factory's
 * index configuration, facet fetcher, pipeline runner and field cache. Indexes that implement
 * IIndexCrawling have their associated database names resolved to database wrappers first, and
 * other indexes get no databases. Cached utilities are kept in a static dictionary keyed by index
 * name and shared by every factory instance. Those cached utilities are always built without
 * external fields.
 */
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields; 
using Aldevel.Framework.Fields.Config;  
using Aldevel.Framework.Pipelines;   
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;
using System.Collections.Concurrent;
using System.Linq;

namespace Aldevel.AbstractLayer.FieldManagement
{
    public class FieldsHandlerUtilityFactory : IFieldsHandlerUtilityFactory
    {
        /// <summary>
        /// Static, so the first utility cached for an index name is reused for the process
        /// lifetime, even by factory instances with other settings.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ICachedFieldsHandlerUtility> s_CachedFieldsHandlerUtilities = new ConcurrentDictionary<string, ICachedFieldsHandlerUtility>();
        /// <summary>
        /// The parameterless constructor builds the default Sitecore-backed collaborators and reads
        /// the default index configuration at construction.
        /// </summary>
        public FieldsHandlerUtilityFactory() : this(new Aldevel.Framework.Databases.SitecoreFactoryWrapper(), new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()).GetDefaultConfiguration(), new FacetItemsFetcher(new SitecoreContextWrapper()), new PipelineRunnerHandler(new PipelineRunner()), new FieldsCacheHandler())
        {
        }

        internal FieldsHandlerUtilityFactory(ISitecoreFactory p_SitecoreFactory, AldevelIndexConfiguration p_AldevelIndexConfiguration, IFacetItemsFetcher p_FacetItemsFetcher, IPipelineRunnerHandler p_PipelineRunnerHandler, ICacheHandler<FieldConfig> p_FieldCacheHandler) 
        {
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_AldevelIndexConfiguration, () => p_AldevelIndexConfiguration);
            Precondition.NotNull(p_FacetItemsFetcher, () => p_FacetItemsFetcher);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_FieldCacheHandler, () => p_FieldCacheHandler);

            m_SitecoreFactory = p_SitecoreFactory;
            m_AldevelIndexConfiguration = p_AldevelIndexConfiguration;
            m_FacetItemsFetcher = p_FacetItemsFetcher;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_FieldCacheHandler = p_FieldCacheHandler;
        }

        public IFieldsHandlerUtility CreateFieldsHandlerUtility(ISearchIndex p_Index)
        {
            // External fields are included by default; only the cached path passes false.
            return CreateFieldsHandlerUtility(p_Index, true);
        }

        public IFieldsHandlerUtility CreateFieldsHandlerUtility(ISearchIndex p_Index, bool p_IncludeExternalFields)
        {
            Precondition.NotNull(p_Index, () => p_Index);

            // Only indexes implementing IIndexCrawling report database names; all others get an
            // empty database array.
            var isAnalyticsIndex = p_Index is AbstractLayer.Indexing.IIndexCrawling;
            var indexDatabases = isAnalyticsIndex ? 
                                        ((AbstractLayer.Indexing.IIndexCrawling)p_Index).GetAssociatedDatabaseNames()
                                                                                        .Select(ConvertToDatabaseWrapper)
                                                                                        .ToArray()
                                        : new IDatabaseWrapper[0];

            return new FieldsHandlerUtility(m_AldevelIndexConfiguration,
                                            indexDatabases,
                                            p_Index.Name,
                                            m_FacetItemsFetcher,
                                           new FieldFetcherFactory(p_IncludeExternalFields),
                                            p_Index.FieldNameTranslator as IFieldNameTranslator,
                                            p_Index.Configuration.FieldMap as IAldevelFieldMap,
                                            m_PipelineRunnerHandler,
                                            m_FieldCacheHandler);
        }

        public ICachedFieldsHandlerUtility GetCachedFieldsHandlerUtility(ISearchIndex p_Index)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_Index, () => p_Index);

            // Under concurrent first calls for the same name, the value factory can run more than
            // once, but only one result is stored and returned to every caller.
            return s_CachedFieldsHandlerUtilities.GetOrAdd(p_Index.Name, (indexName) =>
            {
                // The cached utility is built without external fields, unlike the one returned by
                // the single-argument CreateFieldsHandlerUtility.
                return new CachedFieldsHandlerUtility(this.CreateFieldsHandlerUtility(p_Index, false));
            });
        }

        private Aldevel.Framework.Databases.IDatabaseWrapper ConvertToDatabaseWrapper(string p_DatabaseName)
        {
            // Each associated database name is resolved through the Sitecore factory when the
            // utility is created.
            return m_SitecoreFactory.GetDatabase(p_DatabaseName);
        }

        #region Private

        private readonly Aldevel.Framework.Databases.ISitecoreFactory m_SitecoreFactory;

        private readonly AldevelIndexConfiguration m_AldevelIndexConfiguration;

        private readonly IFacetItemsFetcher m_FacetItemsFetcher;

        private readonly Aldevel.Framework.Pipelines.IPipelineRunnerHandler m_PipelineRunnerHandler;

        private readonly Aldevel.Framework.Caching.ICacheHandler<FieldConfig> m_FieldCacheHandler;  
        #endregion

    }
}
