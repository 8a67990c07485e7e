/*
 * A search context bound to one index and user session; most querying is handled by
 * AbstractProviderSearchContext. GetQueryable adds a step: the queryable is passed through the
 * contentSearch.getGlobalLinqFilters pipeline and whatever query the pipeline leaves in its
 * arguments is returned. ConvertQueryDatesToUtc prefers an explicitly assigned value and otherwise
 * reads settings resolved lazily from Index.Locator, so Index must be set before that property is
 * read. The explicit interface members forward to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Pipelines.QueryGlobalFilters;
using Sitecore.ContentSearch.Security;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.Pipelines;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// The implementation of <see cref="IProviderSearchContext" />
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class ProviderSearchContext : AbstractProviderSearchContext, IProviderSearchContext
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs the global LINQ filter pipeline in GetQueryable; shared with other contexts when
        /// supplied by SearchContextFactory.
        /// </summary>
        private readonly IPipelineRunner m_PipelineRunner;

        /// <summary>
        /// Null means no override was assigned; being nullable lets an assigned false be told apart
        /// from unset.
        /// </summary>
        private bool? m_ConvertQueryDatesToUtc;
        /// <summary>
        /// Not filled by any constructor: the settings passed to the constructor go to the base
        /// class, and this field is resolved on first use by EnsureSettings.
        /// </summary>
        private IContentSearchConfigurationSettings m_ContentSearchConfigurationSettings;

        public bool ConvertQueryDatesToUtc
        {
            // For example, after the setter assigns false, the getter returns false even if the
            // configured setting is true; EnsureSettings still runs, so Index must already be set.
            get
            {
                EnsureSettings();
                return m_ConvertQueryDatesToUtc ?? m_ContentSearchConfigurationSettings.ConvertQueryDatesToUtc;
            }
            set { m_ConvertQueryDatesToUtc = value; }
        }

        /// <summary>
        /// Uses default wrappers, the current parser, mapper and select method resolver providers,
        /// and a new PipelineRunner.
        /// </summary>
        public ProviderSearchContext(IProviderIndexBase p_ProviderIndex, SearchSecurityOptions p_SearchSecurityOptions, IClientSessionWrapper p_SessionWrapper)
            : this(p_ProviderIndex, p_SearchSecurityOptions, p_SessionWrapper, new SitecoreContextWrapper(), new SitecoreFactoryWrapper(), ExpressionParserProvider.Current, QueryMapperProvider.Current, SelectMethodResolverProvider.Current.GetSelectMethodResolver(), new PipelineRunner())
        {
        }

        /// <summary>
        /// Adds the configuration settings and virtual fields accessor from their provider
        /// instances.
        /// </summary>
        public ProviderSearchContext(IProviderIndexBase p_ProviderIndex, SearchSecurityOptions p_SearchSecurityOptions, IClientSessionWrapper p_SessionWrapper, ISitecoreContext p_SitecoreContext, ISitecoreFactory p_SitecoreFactory, IExpressionParserProvider p_ExpressionParserProvider, IQueryMapperProvider p_QueryMapperProvider, ISelectMethodResolver p_SelectMethodResolver, IPipelineRunner p_PipelineRunner)
            : this(p_ProviderIndex, p_SearchSecurityOptions, p_SessionWrapper, p_SitecoreContext, p_SitecoreFactory, p_ExpressionParserProvider, p_QueryMapperProvider, p_SelectMethodResolver, p_PipelineRunner, ContentSearchConfigurationSettingsProvider.GetInstance(), ConfigurationVirtualFieldsAccessorProvider.GetInstance())
        {
        }

        /// <summary>
        /// Only the pipeline runner is checked here; every other argument is handed to the base
        /// constructor.
        /// </summary>
        internal ProviderSearchContext(IProviderIndexBase p_ProviderIndex, SearchSecurityOptions p_SearchSecurityOptions, IClientSessionWrapper p_SessionWrapper, ISitecoreContext p_SitecoreContext, ISitecoreFactory p_SitecoreFactory, IExpressionParserProvider p_ExpressionParserProvider, IQueryMapperProvider p_QueryMapperProvider, ISelectMethodResolver p_SelectMethodResolver, IPipelineRunner p_PipelineRunner, IContentSearchConfigurationSettings p_ContentSearchConfigurationSettings, IConfigurationVirtualFieldsAccessor p_ConfigurationVirtualFieldsAccessor)
            : base(p_ProviderIndex, p_SearchSecurityOptions, p_SessionWrapper, p_SitecoreContext, p_SitecoreFactory, p_ExpressionParserProvider, p_QueryMapperProvider, p_SelectMethodResolver, p_ContentSearchConfigurationSettings, p_ConfigurationVirtualFieldsAccessor)
        {
            Precondition.NotNull(p_PipelineRunner, () => p_PipelineRunner);

            m_PipelineRunner = p_PipelineRunner;
        }

        /// <summary>
        /// No constructor assigns this; SearchContextFactory sets it through an object initializer
        /// right after construction.
        /// </summary>
        public ISearchIndex Index { get; set; }

        IQueryable<TItem> IProviderSearchContext.GetQueryable<TItem>()
        {
            return base.GetQueryable<TItem>();
        }

        /// <summary>
        /// Wraps the single context in a one-element array; a null context still passes the array
        /// null check below.
        /// </summary>
        public override IQueryable<TItem> GetQueryable<TItem>(IExecutionContext p_ExecutionContext)
        {
            s_Logger.TraceEntering("GetQueryable");

            var result = GetQueryable<TItem>(new[] { p_ExecutionContext });

            s_Logger.TraceExiting("GetQueryable");

            return result;
        }

        /// <summary>
        /// Builds the filter arguments from the Aldevel queryable, the item type and the contexts,
        /// runs the pipeline, then casts back the query it holds.
        /// </summary>
        public IQueryable<TItem> GetQueryable<TItem>(IExecutionContext[] p_ExecutionContexts)
        {
            s_Logger.TraceEntering("GetQueryable");

            Precondition.NotNull(p_ExecutionContexts, () => p_ExecutionContexts);

            var globalFiltersArgs = new QueryGlobalFiltersArgs(GetAldevelQueryable<TItem>(), typeof(TItem), p_ExecutionContexts.ToList());
            // Must run after the arguments exist, and the Query property must be read only
            // afterwards, because the pipeline may replace it.
            m_PipelineRunner.Run("contentSearch.getGlobalLinqFilters", globalFiltersArgs);

            s_Logger.TraceExiting("GetQueryable");

            return (IQueryable<TItem>)globalFiltersArgs.Query;
        }

        IEnumerable<SearchIndexTerm> IProviderSearchContext.GetTermsByFieldName(string fieldName, string prefix)
        {
            return base.GetTermsByFieldName(fieldName, prefix);
        }

        void IDisposable.Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Resolves the settings only on the first call while the field is null; later calls reuse
        /// the stored instance.
        /// </summary>
        private void EnsureSettings()
        {
            if (m_ContentSearchConfigurationSettings == null)
            {
                m_ContentSearchConfigurationSettings = Index.Locator.GetInstance<IContentSearchConfigurationSettings>();
            }
        }
    }
}
