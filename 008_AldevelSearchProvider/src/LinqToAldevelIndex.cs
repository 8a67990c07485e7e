/*
 * Runs Sitecore LINQ queries, already mapped into an AldevelCompositeQuery, against an Aldevel
 * index connection and shapes the replies into the result types LINQ asks for. GetQueryable builds
 * the queryable and layers on the predefined-query attributes found on the item type and its base
 * types. FindElements and Execute resolve the select method, derive the queried types, and send
 * the QueryParams through ExecuteQuery. ExecuteQuery fills in language, configuration flags,
 * desired fields, boosting and a source constraint before running the query. Raw QueryResults are
 * wrapped in AldevelSearchResults, and Execute passes them to ApplyScalarMethod to produce counts,
 * single elements, facets or result sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.AutomaticBoosting;
using Aldevel.SearchProvider.LinqBase;
using Aldevel.SearchProvider.LinqBase.Methods;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Indexing;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Linq.Nodes;
using Sitecore.ContentSearch.Linq.Parsing;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.SearchProvider
{
    [Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
    public class LinqToAldevelIndex<TItem> : Index<TItem, AldevelCompositeQuery>
    {
        /// <summary>
        /// Supplies the provider index, the index connection that runs every query, and the search
        /// context options read by the quick view check.
        /// </summary>
        private readonly IAldevelSearchContext m_Context;
        private readonly IProviderIndexBase m_Index;
        /// <summary>
        /// Not readonly because RetrieveReflectionFactory assigns it after the constructor has
        /// stored m_Index; it stays null when the context has no provider index, and
        /// GetGenericTypeResult relies on it.
        /// </summary>
        private IAldevelReflectionFactory m_AldevelReflectionFactory;
        private readonly IExpressionParser m_ExpressionParser;
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
        private readonly IQueryMapper m_QueryMapper;
        private readonly IQueryOptimizer m_QueryOptimizer;
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly IPipelineRunnerHandler m_PipelineRunner;
        private readonly ISelectMethodResolver m_SelectMethodResolver;
        /// <summary>
        /// Holds results per instance, keyed by the composite query's hash code; only FindElements
        /// reads and writes it.
        /// </summary>
        private readonly LatestQueryCache m_LatestQueryCache;
        private readonly IAldevelContextProvider m_AldevelContextProvider;
        private readonly IConfigurationVirtualFieldsAccessor m_ConfigurationVirtualFieldsAccessor;

        /// <summary>
        /// Used for the boosting field name in ExecuteQuery and, cast to IFieldNameTranslator, for
        /// desired fields and facet names.
        /// </summary>
        protected override FieldNameTranslator FieldNameTranslator
        {
            get { return m_Index.FieldNameTranslator; }
        }

        protected override QueryMapper<AldevelCompositeQuery> QueryMapper
        {
            // Returns null if the mapper passed to the constructor is not a
            // QueryMapper<AldevelCompositeQuery>.
            get { return m_QueryMapper as QueryMapper<AldevelCompositeQuery>; }
        }

        protected override IQueryOptimizer QueryOptimizer
        {
            get { return m_QueryOptimizer; }
        }
        
        /// <summary>
        /// Passed to every predefined-query filter that GetQueryable applies.
        /// </summary>
        protected override IIndexValueFormatter ValueFormatter
        {
            get { return m_Index.Configuration.IndexFieldStorageValueFormatter; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinqToAldevelIndex{TItem}"/> class.
        /// </summary>
        /// <param name="p_Context">The context.</param>
        /// <param name="p_Mapper">The visitor.</param>
        /// <param name="p_Optimizer">The optimizer.</param>
        /// <param name="p_SitecoreContext">The sitecore context.</param>
        /// <param name="p_PipelineRunnerHandler">the pipeline factory</param>
        /// <param name="p_ExpressionParser">the expression parser</param>
        public LinqToAldevelIndex( IAldevelSearchContext p_Context, IQueryMapper p_Mapper, IQueryOptimizer p_Optimizer, ISitecoreContext p_SitecoreContext, IPipelineRunnerHandler p_PipelineRunnerHandler, IExpressionParser p_ExpressionParser, ISelectMethodResolver p_SelectMethodResolver )
            : this( p_Context, p_Mapper, p_Optimizer, p_SitecoreContext, p_PipelineRunnerHandler, p_ExpressionParser, p_SelectMethodResolver, new AldevelContextProvider(), ConfigurationVirtualFieldsAccessorProvider.GetInstance() )
        {
        }

        /// <summary>
        /// Lets callers inject the context provider and the virtual fields accessor; the public
        /// constructor supplies default instances of both.
        /// </summary>
        internal LinqToAldevelIndex( IAldevelSearchContext p_Context, IQueryMapper p_Mapper, IQueryOptimizer p_Optimizer, ISitecoreContext p_SitecoreContext, IPipelineRunnerHandler p_PipelineRunnerHandler, IExpressionParser p_ExpressionParser, ISelectMethodResolver p_SelectMethodResolver, IAldevelContextProvider p_AldevelContextProvider, IConfigurationVirtualFieldsAccessor p_ConfigurationVirtualFieldsAccessor )
        {
            m_Logger.TraceEntering( "LinqToAldevelIndex" );

            // Each of the nine dependencies goes through Precondition.NotNull before any of them
            // is stored.
            Precondition.NotNull( p_Context, () => p_Context );
            Precondition.NotNull( p_Mapper, () => p_Mapper );
            Precondition.NotNull( p_Optimizer, () => p_Optimizer );
            Precondition.NotNull( p_SitecoreContext, () => p_SitecoreContext );
            Precondition.NotNull( p_PipelineRunnerHandler, () => p_PipelineRunnerHandler );
            Precondition.NotNull( p_ExpressionParser, () => p_ExpressionParser );
            Precondition.NotNull( p_SelectMethodResolver, () => p_SelectMethodResolver );
            Precondition.NotNull( p_AldevelContextProvider, () => p_AldevelContextProvider );
            Precondition.NotNull( p_ConfigurationVirtualFieldsAccessor, () => p_ConfigurationVirtualFieldsAccessor );

            m_Context = p_Context;
            m_QueryMapper = p_Mapper;
            m_QueryOptimizer = p_Optimizer;
            m_SitecoreContext = p_SitecoreContext;
            // The index comes from the search context rather than from a parameter, and it must be
            // set before RetrieveReflectionFactory runs, because that method reads m_Index.
            m_Index = p_Context.ProviderIndex;
            m_PipelineRunner = p_PipelineRunnerHandler;
            m_ExpressionParser = p_ExpressionParser;
            m_SelectMethodResolver = p_SelectMethodResolver;
            RetrieveReflectionFactory();
            m_LatestQueryCache = new LatestQueryCache();
            m_AldevelContextProvider = p_AldevelContextProvider;
            m_ConfigurationVirtualFieldsAccessor = p_ConfigurationVirtualFieldsAccessor;

            m_Logger.TraceExiting( "LinqToAldevelIndex" );
        }

        /// <summary>
        /// Executes the query (scalar)
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="p_Query">The LINQ query.</param>
        /// <returns>Result with the desired return type.</returns>
        public override TResult Execute<TResult>( AldevelCompositeQuery p_Query )
        {
            m_Logger.TraceEntering( "Execute" );
            m_Logger.Debug( "TResult = {0}", typeof( TResult ).Name );

            Precondition.NotNull( p_Query, () => p_Query );
            Precondition.NotNull( p_Query.Params, () => p_Query.Params );

            // The select method matters for field selection, because GetQueriedTypes adds the
            // projection's parameter types to TResult.
            SelectMethod selectMethod = GetSelectMethod( p_Query );
            var queriedTypes = GetQueriedTypes<TResult>( selectMethod );

            // Execute the standard Sitecore search
            var results = ExecuteQuery<TResult>( p_Query.Params, queriedTypes );

            // Errors that the connection reports inside the results object, rather than throwing,
            // are turned into a LinqToAldevelIndexException carrying the error code and context.
            if ( results.Exception != null && results.Exception.HasError() )
            {
                throw new LinqToAldevelIndexException( string.Format( "{0} - {1}",
                                                                    results.Exception.Code,
                                                                    results.Exception.Context ) );
            }

            TResult result;
            // SearchResults<X> and QueryResults<X> need their element type X, which is only known
            // at run time, so they go through reflection; any other TResult also serves as the
            // document type.
            if ( IsSupportedGenericType<TResult>() )
            {
                result = GetGenericTypeResult<TResult>( p_Query, results, selectMethod );
            }
            else
            {
                // For a scalar call such as Execute<int> with Count, this builds
                // AldevelSearchResults<int>, although Count reads only the server's TotalCount.
                var processedResults = CreateAldevelResults<TResult>( results.Results, GetSelectMethod( p_Query ) );
                result = ApplyScalarMethod<TResult, TResult>( p_Query, processedResults, results );
            }

            m_Logger.TraceExiting( "Execute" );
            return result;
        }

        /// <summary>
        /// True for SearchResults&lt;Product&gt; or QueryResults&lt;Product&gt;; false for
        /// non-generic types such as int and for other generics such as List&lt;Product&gt;.
        /// </summary>
        private bool IsSupportedGenericType<TResult>()
        {
            return typeof( TResult ).IsGenericType && ( typeof( TResult ).GetGenericTypeDefinition() == typeof( SearchResults<> ) || typeof( TResult ).GetGenericTypeDefinition() == typeof( QueryResults<> ) );
        }

        /// <summary>
        /// Gets the generic type result.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="p_Query">The p_ query.</param>
        /// <param name="p_QueryResults">The p_ query results.</param>
        /// <param name="p_SelectMethod">The p_ select method.</param>
        private TResult GetGenericTypeResult<TResult>( AldevelCompositeQuery p_Query, QueryResults p_QueryResults, SelectMethod p_SelectMethod )
        {
            // For TResult SearchResults<Product>, resultsType is Product, and the results object
            // becomes AldevelSearchResults<Product>.
            Type resultsType = typeof( TResult ).GetGenericArguments()[ 0 ];

            Type cSearchType = typeof( AldevelSearchResults<> ).MakeGenericType( resultsType );
            // The argument order must match a AldevelSearchResults<T> constructor, because the
            // instance is built through the reflection factory and a mismatch only fails at run
            // time.
            object[] constructorParameters = new object[] { m_Context, ((IProviderIndex)m_Index).DocumentTypeMapper, p_QueryResults.Results, p_SelectMethod, m_ConfigurationVirtualFieldsAccessor.Get( m_Index.Configuration ).Values };
            object cResultsInstance = m_AldevelReflectionFactory.CreateInstance( cSearchType, constructorParameters );


            // ApplyScalarMethod has a second type parameter for the document type, which is only
            // known here as a Type, so it is closed with MakeGenericMethod and invoked; the
            // argument array follows its parameter order of query, processed results, raw results.
            TResult result = (TResult)GetType().GetMethod( "ApplyScalarMethod", BindingFlags.NonPublic | BindingFlags.Instance ).MakeGenericMethod( typeof( TResult ), resultsType ).Invoke( this, new[] { p_Query, cResultsInstance, p_QueryResults } );

            m_Logger.TraceExiting( "GetGenericTypeResult" );
            return result;
        }

        /// <summary>
        /// Convenience overload whose only queried type is TElement.
        /// </summary>
        public QueryResults ExecuteQuery<TElement>( QueryParams p_Query )
        {
            m_Logger.TraceEntering( "ExecuteQuery" );

            Precondition.NotNull( p_Query, () => p_Query );

            var queryResults = ExecuteQuery<TElement>( p_Query, new[] { typeof( TElement ) } );

            m_Logger.TraceExiting( "ExecuteQuery" );

            return queryResults;
        }

        /// <summary>
        /// Works on the QueryParams it is given, so each call adds to its Origins and appends to
        /// its ConstantExpression on that same object.
        /// </summary>
        public QueryResults ExecuteQuery<TElement>( QueryParams p_Query, IEnumerable<Type> p_QueriedTypes )
        {
            m_Logger.TraceEntering( "ExecuteQuery" );

            Precondition.NotNull( p_Query, () => p_Query );
            // An empty set of queried types is rejected, because the desired-fields pipeline is
            // built from them.
            Precondition.EnumerableNotEmpty( p_QueriedTypes, () => p_QueriedTypes );

            // This assumes the configuration is a AldevelIndexConfiguration; construction already
            // enforced that when an index was present.
            QueryConfiguration queryConfiguration = ( m_Index.Configuration as AldevelIndexConfiguration ).QueryConfiguration;

            p_Query.Origins.Add( "linq" );
            // The preferred language follows the culture of the current Sitecore context.
            p_Query.PreferredLanguage = m_SitecoreContext.GetCurrentCultureName();
            p_Query.EnableDuplicateFiltering = queryConfiguration.EnableDuplicateFiltering;
            p_Query.ExpandQuery = queryConfiguration.ExpandQueries;
            p_Query.ExcerptLength = queryConfiguration.ExcerptLength;
            p_Query.RetrieveFirstSentences = queryConfiguration.RetrieveFirstSentences;
            p_Query.SummaryLength = queryConfiguration.SummaryLength;

            // The pipeline decides which fields to fetch; only when it leaves ReturnAllFields
            // false are its field names translated and added to FieldsToInclude, otherwise
            // FieldsToInclude is left untouched.
            var args = RunDesiredFieldsPipeline( p_QueriedTypes );

            if ( args.ReturnAllFields == false )
            {
                AddDesiredFieldsToQuery( p_Query, args );
            }

            // Adds a ranking function over the index field that FieldNameTranslator maps
            // "BoostingValue" to, with normalization taken from the configuration.
            if ( queryConfiguration.EnableSitecoreBoosting )
            {
                AdaptiveBoostingQREGenerator.GenerateQueryRankingFunction( p_Query, FieldNameTranslator.GetIndexFieldName( "BoostingValue" ), queryConfiguration.NormalizeSitecoreBoosting );
            }

            // Appends, with a leading space so it joins any existing constant expression, a term
            // such as @syssource="name", where name is the source name built for this index.
            p_Query.ConstantExpression += String.Format( " @{0}=\"{1}\"", "syssource", m_Index.IndexNamesBuilder.BuildSourceName() );


            // The guard avoids formatting the three expressions when debug logging is off.
            if ( m_Logger.IsDebugEnabled )
            {
                m_Logger.Debug( "Executing LINQ search query. Details:" );
                m_Logger.Debug( "    q: {0}", p_Query.Expression );
                m_Logger.Debug( "    aq: {0}", p_Query.AdvancedExpression );
                m_Logger.Debug( "    cq: {0}", p_Query.ConstantExpression );
            }

            // A query run from inside a computed field is tagged with the computedField origin and
            // logged as a warning.
            var aldevelContext = m_AldevelContextProvider.GetCurrent();
            if ( aldevelContext.IsInComputedField )
            {
                p_Query.Origins.Add( "computedField" );
                LogExecutingFromComputedFieldWarning();
            }

            QueryResults results;
            // The second argument is the negation of AllowQueriesFromQuickView, so it is true when
            // the configuration forbids quick view queries; a denied request gets an empty
            // QueryResults with no exception, so callers just see no hits.
            if ( IsQuickViewRequestDenied( aldevelContext.IsRenderingQuickView, !queryConfiguration.AllowQueriesFromQuickView ) )
            {
                m_Logger.Warn( "The search query is denied because it originated from a Aldevel quick view. For more information, enable DEBUG logging for the '{0}' class.", typeof(LinqToAldevelIndex<>));
                results = new QueryResults();
            }
            else
            {
                results = m_Context.AldevelIndexConnection.ExecuteQuery( p_Query );
            }

            m_Logger.TraceExiting( "ExecuteQuery" );

            return results;
        }
        
        /// <summary>
        /// Returns the enumerated documents for a query, and reuses the results stored for an
        /// identical hash code instead of searching again.
        /// </summary>
        public override IEnumerable<TElement> FindElements<TElement>( AldevelCompositeQuery p_Query )
        {
            m_Logger.TraceEntering( "FindElements" );
            m_Logger.Debug( "TElement = {0}", typeof( TElement ).Name );
            IEnumerable<TElement> queryResults;

            var hashQuery = p_Query.GetHashCode();

            var latestQueryResults = m_LatestQueryCache.GetCachedQueryResults( hashQuery );

            if ( latestQueryResults == null )
            {
                SelectMethod selectMethod = GetSelectMethod( p_Query );
                var queriedTypes = GetQueriedTypes<TElement>( selectMethod );

                var results = ExecuteQuery<TElement>( p_Query.Params, queriedTypes );

                if ( results.Exception != null && results.Exception.HasError() )
                {
                    throw new LinqToAldevelIndexException( string.Format( "{0} - {1}", results.Exception.Code, results.Exception.Context ) );
                }

                // Results are wrapped with the same select method that was used to choose fields,
                // then enumerated before being cached.
                queryResults = CreateAldevelResults<TElement>( results.Results, selectMethod ).GetSearchResults();


                m_LatestQueryCache.SetQueryResults( hashQuery, queryResults );
            }
            else
            {
                queryResults = latestQueryResults as IEnumerable<TElement>;
            }

            m_Logger.TraceExiting( "FindElements" );
            return queryResults;
        }

        /// <summary>
        /// Gets the queryable.
        /// </summary>
        /// <returns>Type of IQueryable</returns>
        public override IQueryable<TItem> GetQueryable()
        {
            // The queryable is given this index as its executor, together with the same mapper,
            // optimizer, translator and expression parser.
            AldevelQueryable<TItem, AldevelCompositeQuery> result = new AldevelQueryable<TItem, AldevelCompositeQuery>( this, QueryMapper as IQueryMapper, QueryOptimizer, FieldNameTranslator, m_ExpressionParser );
            ((IHasTraceWriter)result).TraceWriter = ( (IHasTraceWriter)this ).TraceWriter;

            // Walks from TItem up to object, so predefined-query attributes declared on base
            // classes also filter the queryable.
            var typeInheritance = GetTypeInheritance( typeof( TItem ) );

            IEnumerable<IPredefinedQueryAttribute> typePredefinedQueries = typeInheritance.SelectMany( type => type.GetCustomAttributes( typeof( IPredefinedQueryAttribute ), true ) ).Cast<IPredefinedQueryAttribute>();

            foreach ( var predefinedQuery in typePredefinedQueries )
            {
                // ApplyFilter must return a AldevelQueryable of the same type arguments, or this
                // cast throws.
                result = (AldevelQueryable<TItem, AldevelCompositeQuery>)predefinedQuery.ApplyFilter( result, ValueFormatter );
            }
            return result;
        }

        /// <summary>
        /// Translates each field name from the pipeline into Aldevel format before adding it to the
        /// query's include list.
        /// </summary>
        private void AddDesiredFieldsToQuery( QueryParams p_Query, AldevelQueryFieldPipelineArgs p_Args )
        {
            var fieldNameTranslator = FieldNameTranslator as IFieldNameTranslator;

            p_Args.FieldNames.ForEach( @field => p_Query.FieldsToInclude.Add( fieldNameTranslator.TranslateToAldevelFormat( field ) ) );
        }

        /// <summary>
        /// Turns processed and raw results into the value requested by the query's scalar method;
        /// with no scalar method, the full enumerated result set is returned.
        /// </summary>
        private TResult ApplyScalarMethod<TResult, TDocument>( AldevelCompositeQuery p_CompositeQuery, AldevelSearchResults<TDocument> p_ProcessedResults, QueryResults p_Results )
        {
            m_Logger.TraceEntering( "ApplyScalarMethod" );

            QueryMethod queryMethod = p_CompositeQuery.ScalarMethod;
            object result;

            if ( queryMethod == null )
            {
                result = p_ProcessedResults.GetSearchResults();
            }
            else
            {
                switch ( queryMethod.MethodType )
                {
                    case QueryMethodType.All:
                        result = true;
                        break;

                    // Any and Count use the server's TotalCount, so they reflect every match and
                    // not just the documents returned in this page.
                    case QueryMethodType.Any:
                        result = p_Results.TotalCount > 0;
                        break;

                    case QueryMethodType.Count:
                        result = p_Results.TotalCount;
                        break;

                    // The element methods work on the processed documents, and the
                    // AllowDefaultValue flag picks the OrDefault variant; for example, ElementAt
                    // index 3 on a page of two documents throws unless defaults are allowed.
                    case QueryMethodType.ElementAt:
                        result = ( ( ElementAtMethod )queryMethod ).AllowDefaultValue ? p_ProcessedResults.ElementAtOrDefault( ( ( ElementAtMethod )queryMethod ).Index ) : p_ProcessedResults.ElementAt( ( ( ElementAtMethod )queryMethod ).Index );
                        break;

                    case QueryMethodType.First:
                        result = ( ( FirstMethod )queryMethod ).AllowDefaultValue ? p_ProcessedResults.FirstOrDefault() : p_ProcessedResults.First();
                        break;

                    case QueryMethodType.Last:
                        result = ( ( LastMethod )queryMethod ).AllowDefaultValue ? p_ProcessedResults.LastOrDefault() : p_ProcessedResults.Last();
                        break;

                    case QueryMethodType.Single:
                        result = ( ( SingleMethod )queryMethod ).AllowDefaultValue ? p_ProcessedResults.SingleOrDefault() : p_ProcessedResults.Single();
                        break;

                    case QueryMethodType.Max:
                    case QueryMethodType.Min:
                        {
                            // Reads the first computed field of the first value of the first
                            // group-by result, and falls back to 0.0 when the server returned no
                            // group-by results.
                            result = ( p_Results.GroupByResults != null ) ? p_Results.GroupByResults.First().Values.First().ComputedFields.First().Value : 0.0;
                        }
                        break;

                    case QueryMethodType.GetResults:
                        // A method that implements IAldevelCustomResultsMethod builds its own
                        // result from the documents and the raw results; otherwise a SearchResults
                        // is built from the hits, TotalCount cast to int, and filtered facets.
                        if ( queryMethod is IAldevelCustomResultsMethod )
                        {
                            result = ( queryMethod as IAldevelCustomResultsMethod ).ProcessResults( p_ProcessedResults.GetSearchResults(), p_Results );
                        }
                        else
                        {
                            result = new SearchResults<TDocument>( p_ProcessedResults.GetSearchHits(), ( int )p_Results.TotalCount, GetFacetResults( p_Results, p_CompositeQuery.Params.MinimumNumberOfFacetValueOccurrences ) );
                        }

                        break;

                    case QueryMethodType.GetFacets:
                        result = GetFacetResults( p_Results, p_CompositeQuery.Params.MinimumNumberOfFacetValueOccurrences );
                        break;

                    case QueryMethodType.GetEnumerator:
                        result = p_ProcessedResults.GetSearchResults();
                        break;

                    default:
                        // Any method type not listed here throws, naming the unexpected type.
                        throw new InvalidOperationException( string.Format( "Invalid query method: {0}", queryMethod.MethodType ) );
                }
            }

            m_Logger.TraceExiting( "ApplyScalarMethod" );

            // Convert.ChangeType converts the boxed value to TResult, so a numeric count comes
            // back as whatever numeric type the caller requested.
            return ( TResult )Convert.ChangeType( result, typeof( TResult ) );
        }

        /// <summary>
        /// Uses the same constructor arguments, in the same order, that GetGenericTypeResult passes
        /// through reflection; changes to one must be mirrored in the other.
        /// </summary>
        private AldevelSearchResults<TElement> CreateAldevelResults<TElement>( IList<QueryResult> p_Results, SelectMethod p_SelectMethod )
        {
            return new AldevelSearchResults<TElement>( m_Context, ((IProviderIndex)m_Index).DocumentTypeMapper, p_Results, p_SelectMethod, m_ConfigurationVirtualFieldsAccessor.Get( m_Index.Configuration ).Values );
        }

        /// <summary>
        /// Builds Sitecore facet categories from the group-by results, translating each field name
        /// and keeping only values that reach the minimum count.
        /// </summary>
        private FacetResults GetFacetResults( QueryResults p_Results, int p_MinimumNumberOfFacetValueOccurrences )
        {
            m_Logger.TraceEntering( "GetFacetResults" );

            FacetResults finalFacetResult = new FacetResults();
            IFieldNameTranslator fieldTranslator = FieldNameTranslator as IFieldNameTranslator;

            if ( p_Results.GroupByResults != null )
            {
                if ( fieldTranslator != null )
                {
                    // Group-by results whose Values are null are skipped; the others each yield a
                    // category, even when all of their values are filtered out.
                    foreach ( GroupByResult facet in p_Results.GroupByResults.Where( r => r.Values != null ).ToList() )
                    {
                        string facetName = fieldTranslator.TranslateToSitecoreFormat( facet.FieldName );
                        m_Logger.Debug( "Current Aldevel facet: {0}, Sitecore name: {1}", facet.FieldName, facetName );
                        List<FacetValue> finalFacetValues = new List<FacetValue>();

                        foreach ( GroupByValue facetValue in facet.Values )
                        {
                            m_Logger.Debug( "DisplayValue: {0}, nb: {1}", facetValue.Value, facetValue.NumberOfResults );
                            // With a minimum of 2, values with counts 5, 1 and 2 keep 5 and 2 and
                            // drop 1.
                            if ( facetValue.NumberOfResults >= p_MinimumNumberOfFacetValueOccurrences )
                                finalFacetValues.Add( new FacetValue( facetValue.Value, facetValue.NumberOfResults ) );
                        }

                        finalFacetResult.Categories.Add( new FacetCategory( facetName, finalFacetValues ) );
                    }
                }
                else
                {
                    // Without a translator no categories are added, so the caller gets an empty
                    // FacetResults.
                    m_Logger.Warn( "The FieldNameTranslator is not set properly in the index configuration. Unable to translate the facet fields." );
                }
                
                m_Logger.Debug( "Aldevel facets : {0}, Sitecore : {1}", p_Results.GroupByResults.Count, finalFacetResult.Categories.Count );
            }

            m_Logger.TraceExiting( "GetFacetResults" );
            return finalFacetResult;
        }


        /// <summary>
        /// Takes the reflection factory from the index configuration, which must be an
        /// AldevelIndexConfiguration.
        /// </summary>
        private void RetrieveReflectionFactory()
        {
            m_Logger.TraceEntering( "RetrieveReflectionFactory" );

            // With no provider index the factory stays unset. Any index whose configuration is not
            // a AldevelIndexConfiguration stops construction.
            if ( m_Index != null )
            {
                m_Logger.Debug( "Get AldevelIndexConfiguration from AldevelSearchContext.Index.Configuration" );
                var aldevelIndexConfiguration = m_Index.Configuration as AldevelIndexConfiguration;

                if ( aldevelIndexConfiguration != null )
                {
                    m_AldevelReflectionFactory = aldevelIndexConfiguration.AldevelReflectionFactory;
                }
                else
                {
                    // The message names the configuration type that the index configuration must
                    // use.
                    throw new AldevelIndexConfigurationException( string.Format( "AldevelIndexConfiguration not found as part of the ISearchIndex implementation. Be sure the Type '{0}' is set in the DefaultIndexConfiguration of your .config containing the index configuration.", typeof( AldevelIndexConfiguration ).FullName ) );
                }
            }

            m_Logger.TraceExiting( "RetrieveReflectionFactory" );
        }

        /// <summary>
        /// The pipeline fills ReturnAllFields and FieldNames on these args, which ExecuteQuery then
        /// reads.
        /// </summary>
        private AldevelQueryFieldPipelineArgs RunDesiredFieldsPipeline( IEnumerable<Type> p_QueriedTypes )
        {
            AldevelQueryFieldPipelineArgs args = new AldevelQueryFieldPipelineArgs( ((IProviderIndex)m_Index).Configuration, p_QueriedTypes );

            m_PipelineRunner.RunPipeline( args );

            return args;
        }

        private SelectMethod GetSelectMethod( AldevelCompositeQuery p_Query )
        {
            return m_SelectMethodResolver.GetSelectMethod( p_Query );
        }

        /// <summary>
        /// Returns TResult together with the parameter types of the select delegate's method after
        /// its first parameter, with duplicates removed by Union; a TResult of Foo and parameters
        /// (a, Foo, Bar) give {Foo, Bar}.
        /// </summary>
        private IEnumerable<Type> GetQueriedTypes<TResult>( SelectMethod p_SelectMethod )
        {
            Type[] results = { typeof( TResult ) };
            IEnumerable<Type> elements = Enumerable.Empty<Type>();
            if ( p_SelectMethod != null )
            {
                elements = p_SelectMethod.Delegate.Method.GetParameters().Skip( 1 )
                    .Select( parameter => parameter.ParameterType );
            }
            return results.Union( elements );
        }

        /// <summary>
        /// Yields the type itself and then each base class up to object; interfaces are not
        /// included.
        /// </summary>
        private IEnumerable<Type> GetTypeInheritance( Type p_Type )
        {
            yield return p_Type;

            Type baseType = p_Type.BaseType;
            while ( baseType != null )
            {
                yield return baseType;
                baseType = baseType.BaseType;
            }
        }

        /// <summary>
        /// Only quick view renderings can be denied: either the configuration forbids them, or the
        /// search context options are missing or do not allow them; with options null, a quick view
        /// query is denied even when the configuration allows it.
        /// </summary>
        private bool IsQuickViewRequestDenied( bool p_IsRenderingInQuickView, bool p_DenyAllQuickViewQueries )
        {
            bool isQuickViewRequestDenied = false;
            if ( p_IsRenderingInQuickView )
            {
                isQuickViewRequestDenied = p_DenyAllQuickViewQueries ||
                    (m_Context.SearchContextOptions == null || !m_Context.SearchContextOptions.AllowQueryFromQuickView);
            }
            return isQuickViewRequestDenied;
        }

        /// <summary>
        /// The stack trace is captured only when debug logging is on, because building one on every
        /// query is costly.
        /// </summary>
        private void LogExecutingFromComputedFieldWarning()
        {
            m_Logger.Warn( "A search query is being executed in the context of a computed field. This could execute a huge amount of search queries and lead to performance issues." );
            if ( m_Logger.IsDebugEnabled )
            {
                m_Logger.Debug( "Origin of the search query {0}", new System.Diagnostics.StackTrace() );
            }
        }
    }
}
