/*
 * Builds LINQ queryables over an Aldevel index for a Sitecore search context. The constructors
 * check and store the index, security options, connection and query-building collaborators once.
 * Each GetQueryable call goes through GetAldevelQueryable, which assembles a fresh query mapper
 * from the index configuration, its virtual fields, the mapper options and the associated
 * database. It also builds an expression parser typed to the requested item, wraps these in a
 * LinqToAldevelIndex processor, and attaches a trace writer when search debugging is on.
 * SearchContextOptions is read at each of these calls, so it must be set before GetQueryable to
 * affect that query.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Diagnostics;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Parsing;
using Sitecore.ContentSearch.Security;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase;
using Aldevel.SearchProvider.LinqBase.Helper;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// Abstract class that provides common logic for Provider Search Context implementations across Sitecore versions.
    /// </summary>
    /// <remarks>
    /// A search context provides access to an index for a specified consumer and search security options.
    /// </remarks>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class AbstractProviderSearchContext : IAldevelSearchContext
    {
        #region Fields

        /// <summary>
        /// One logger is shared by all instances and subclasses; it is resolved from the declaring
        /// type of the static initializer, so it is always named after
        /// AbstractProviderSearchContext.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Can't rename.")]
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These collaborators are assigned only in the constructor and are reused by every
        /// queryable this context builds.
        /// </summary>
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly IExpressionParserProvider m_ExpressionParserProvider;
        private readonly IQueryMapperProvider m_QueryMapperProvider;
        private readonly ISelectMethodResolver m_SelectMethodResolver;
        private readonly IContentSearchConfigurationSettings m_ContentSearchConfigurationSettings;
        private readonly IConfigurationVirtualFieldsAccessor m_ConfigurationVirtualFieldsAccessor;

        #endregion

        #region Properties

        public IClientSessionWrapper AldevelIndexConnection { get; private set; }
        public IProviderIndexBase ProviderIndex { get; private set; }
        public SearchSecurityOptions SecurityOptions { get; private set; }
        /// <summary>
        /// This is the only mutable state. GetQueryMapperOptions reads it on each query, and a null
        /// value adds no context-level options.
        /// </summary>
        public AldevelSearchContextOptions SearchContextOptions { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractProviderSearchContext" /> class.
        /// </summary>
        /// <param name="p_Index">The index configuration.</param>
        /// <param name="p_Options">Options for search security.</param>
        /// <param name="p_Connection">Connection to store need to query Aldevel for results.</param>
        /// <param name="p_SitecoreContext">The sitecore context.</param>
        /// <param name="p_SitecoreFactory">The Sitecore factory wrapper.</param>
        /// <param name="p_ExpressionParserProvider">The expression parser provider.</param>
        /// <param name="p_QueryMapperProvider">The query mapper provider.</param>
        /// <param name="p_SelectMethodResolver">The select method resolver</param>
        protected AbstractProviderSearchContext(IProviderIndexBase p_Index, SearchSecurityOptions p_Options, IClientSessionWrapper p_Connection, ISitecoreContext p_SitecoreContext, ISitecoreFactory p_SitecoreFactory, IExpressionParserProvider p_ExpressionParserProvider, IQueryMapperProvider p_QueryMapperProvider, ISelectMethodResolver p_SelectMethodResolver)
            : this(p_Index, p_Options, p_Connection, p_SitecoreContext, p_SitecoreFactory, p_ExpressionParserProvider, p_QueryMapperProvider, p_SelectMethodResolver, ContentSearchConfigurationSettingsProvider.GetInstance(), ConfigurationVirtualFieldsAccessorProvider.GetInstance())
        {
        }

        /// <summary>
        /// The protected constructor reaches this one with the settings and virtual-field accessor
        /// taken from their providers. Tests or internal callers can pass their own instead.
        /// </summary>
        internal AbstractProviderSearchContext(IProviderIndexBase p_Index, SearchSecurityOptions p_Options, IClientSessionWrapper p_Connection, ISitecoreContext p_SitecoreContext, ISitecoreFactory p_SitecoreFactory, IExpressionParserProvider p_ExpressionParserProvider, IQueryMapperProvider p_QueryMapperProvider, ISelectMethodResolver p_SelectMethodResolver, IContentSearchConfigurationSettings p_ContentSearchConfigurationSettings, IConfigurationVirtualFieldsAccessor p_ConfigurationVirtualFieldsAccessor)
        {
            // All ten arguments go through Precondition.NotNull before any property or field is
            // assigned.
            Precondition.NotNull(p_Index, () => p_Index);
            Precondition.NotNull(p_Options, () => p_Options);
            Precondition.NotNull(p_Connection, () => p_Connection);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_ExpressionParserProvider, () => p_ExpressionParserProvider);
            Precondition.NotNull(p_QueryMapperProvider, () => p_QueryMapperProvider);
            Precondition.NotNull(p_SelectMethodResolver, () => p_SelectMethodResolver);
            Precondition.NotNull(p_ContentSearchConfigurationSettings, () => p_ContentSearchConfigurationSettings);
            Precondition.NotNull(p_ConfigurationVirtualFieldsAccessor, () => p_ConfigurationVirtualFieldsAccessor);

            SecurityOptions = p_Options;
            AldevelIndexConnection = p_Connection;
            ProviderIndex = p_Index;
            m_SitecoreContext = p_SitecoreContext;
            m_SitecoreFactory = p_SitecoreFactory;
            m_ExpressionParserProvider = p_ExpressionParserProvider;
            m_QueryMapperProvider = p_QueryMapperProvider;
            m_SelectMethodResolver = p_SelectMethodResolver;
            m_ContentSearchConfigurationSettings = p_ContentSearchConfigurationSettings;
            m_ConfigurationVirtualFieldsAccessor = p_ConfigurationVirtualFieldsAccessor;
        }

        #endregion

        #region IAldevelSearchContext members

        public void Dispose()
        {
        }

        #endregion

        #region ISearchContext members

        /// <summary>
        /// Gets the results of the specified query.
        /// </summary>
        /// <typeparam name="TItem">The type of the results obtained from the query.</typeparam>
        /// <param name="p_ExecutionContext">The Linq to Sitecore execution context object.</param>
        /// <returns>
        /// Returns an <see cref="T:System.Linq.IQueryable`1" /> result of the query.
        /// </returns>
        public virtual IQueryable<TItem> GetQueryable<TItem>(IExecutionContext p_ExecutionContext)
        {
            // The execution context is not passed on. Each call builds a new query processor, so
            // two queryables from one context share no query state.
            return GetAldevelQueryable<TItem>();
        }

        public IQueryable<TItem> GetQueryable<TItem>()
        {
            // Passing null is enough here because the base implementation never reads the
            // execution context. An override that does read it must handle null.
            return GetQueryable<TItem>(null);
        }

        public IEnumerable<SearchIndexTerm> GetTermsByFieldName(string p_FieldName, string p_Prefix)
        {
            return null;
        }

        #endregion

        #region Protected Methods

        protected IQueryable<TItem> GetAldevelQueryable<TItem>()
        {
            s_Logger.TraceEntering("GetAldevelQueryable");
            // The mapper receives the translator, the virtual fields for this configuration, the
            // value formatter, the options from GetQueryMapperOptions and the associated database.
            // The direct cast to AldevelIndexConfiguration throws InvalidCastException for any
            // other configuration type, whereas GetQueryMapperOptions tolerates one. The parser is
            // given TItem as both its source and result type.
            var queryProcessor = new LinqToAldevelIndex<TItem>(this, m_QueryMapperProvider.GetQueryMapper(ProviderIndex.FieldNameTranslator, m_ConfigurationVirtualFieldsAccessor.Get(ProviderIndex.Configuration), ProviderIndex.Configuration.IndexFieldStorageValueFormatter, new QueryHelperWrapper(), GetQueryMapperOptions(), new FieldTypeResolver((AldevelIndexConfiguration)ProviderIndex.Configuration), GetAssociatedDatabase(), new TemplateManagerWrapper()), new AldevelQueryOptimizer(), m_SitecoreContext, new PipelineRunnerHandler(new PipelineRunner()), m_ExpressionParserProvider.GetExpressionParser(typeof(TItem), typeof(TItem), ProviderIndex.FieldNameTranslator), m_SelectMethodResolver);
            // The trace writer is attached before GetQueryable is called, so the processor already
            // holds it when the queryable is produced.
            StartLogging(queryProcessor);
            s_Logger.TraceExiting("GetAldevelQueryable");
            return queryProcessor.GetQueryable();
        }

        private void StartLogging<TItem>(LinqToAldevelIndex<TItem> p_Index)
        {
            s_Logger.TraceEntering("StartLogging");

            // When search debugging is off, TraceWriter is left as the processor set it, and no
            // search-log output is produced.
            if (m_ContentSearchConfigurationSettings.EnableSearchDebug())
            {
              p_Index.TraceWriter = new LoggingTraceWriter(SearchLog.Log);
            }
            s_Logger.TraceExiting("StartLogging");
        }

        private AldevelQueryMapperOptions GetQueryMapperOptions()
        {
            var queryMapperOptions = new AldevelQueryMapperOptions();

            // Index-level defaults apply only when the configuration is a
            // AldevelIndexConfiguration. For any other type, the mapper options keep the values
            // they were constructed with.
            var aldevelIndexConfiguration = ProviderIndex.Configuration as AldevelIndexConfiguration;
            if (aldevelIndexConfiguration != null)
            {
                // The four index-level defaults are copied as they are from the query
                // configuration. The facet options come from a method call rather than a stored
                // property.
                queryMapperOptions.DefaultNumberOfResults = aldevelIndexConfiguration.QueryConfiguration.DefaultNumberOfResults;
                queryMapperOptions.DefaultNumberOfFacetValues = aldevelIndexConfiguration.QueryConfiguration.DefaultNumberOfFacetValues;
                queryMapperOptions.DefaultFacetInjectionDepth = aldevelIndexConfiguration.QueryConfiguration.DefaultInjectionDepth;
                queryMapperOptions.DefaultFacetOptions = aldevelIndexConfiguration.QueryConfiguration.GetDefaultFacetOptions();
            }

            // Context options are applied after the index defaults and map to different members,
            // so neither overrides the other. RawQueryExpression becomes AdditionalQueryParameter.
            // When SearchContextOptions is null, these four members keep their constructed values.
            if (SearchContextOptions != null)
            {
                queryMapperOptions.AdditionalQueryParameter = SearchContextOptions.RawQueryExpression;
                queryMapperOptions.AdditionalBoostingRules = SearchContextOptions.AdditionalBoostingRules;
                queryMapperOptions.ExternalSources = SearchContextOptions.ExternalSources;
                queryMapperOptions.ExternalCollections = SearchContextOptions.ExternalCollections;
            }
            return queryMapperOptions;
        }

        // note: we look for name from the site configured to be in use; failing that, we look for a matching name from a configured Sitecore database
        private IDatabaseWrapper GetAssociatedDatabase() 
        {
            IDatabaseWrapper result = m_SitecoreContext.GetCurrentDatabase(); // site's configured database
            if (result == null)
            {
                // The index's own database name is consulted only when the site context yields no
                // database. The factory's result is returned as it stands.
                string databaseName = ProviderIndex.GetAssociatedDatabaseName();
                result = m_SitecoreFactory.GetDatabase(databaseName); // configured Sitecore database
            }
            return result;
        }

        #endregion
    }
}
