/*
 * Turns a LINQ expression tree into a TQuery by parsing it, optimizing the parsed IndexQuery and
 * mapping the result. Each composed LINQ operator goes through CreateQuery, which builds a new
 * AldevelQueryable carrying the same index, mapper, optimizer, item type, translator, parser and
 * trace writer. This way the whole chain uses one pipeline.
 */
using System;
using System.Linq;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Aldevel.SearchProvider
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelQueryable<TElement, TQuery> : GenericQueryable<TElement, TQuery>
    {
        #region Fields

        private readonly IExpressionParser m_ExpressionParser;
        /// <summary>
        /// The logger is created per instance, not shared statically.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        /// <summary>
        /// The mapper is handed to the base class through an as-cast, so a mapper that is not a
        /// QueryMapper&lt;TQuery&gt; arrives there as null.
        /// </summary>
        public AldevelQueryable(Sitecore.ContentSearch.Linq.Indexing.Index<TElement, TQuery> p_Index, IQueryMapper p_QueryMapper, IQueryOptimizer p_QueryOptimizer, Sitecore.ContentSearch.Linq.Common.FieldNameTranslator p_FieldNameTranslator, IExpressionParser p_ExpressionParser)
            : base(p_Index, p_QueryMapper as QueryMapper<TQuery>, p_QueryOptimizer, p_FieldNameTranslator)
        {
            m_ExpressionParser = p_ExpressionParser;
        }

        protected AldevelQueryable(Sitecore.ContentSearch.Linq.Indexing.Index<TQuery> p_Index, IQueryMapper p_QueryMapper, IQueryOptimizer p_QueryOptimizer, System.Linq.Expressions.Expression p_Expression, Type p_ItemType,  Sitecore.ContentSearch.Linq.Common.FieldNameTranslator p_FieldNameTranslator, IExpressionParser p_ExpressionParser)
            : base(p_Index, p_QueryMapper as QueryMapper<TQuery>, p_QueryOptimizer, p_Expression, p_ItemType, p_FieldNameTranslator)
        {
            m_ExpressionParser = p_ExpressionParser;
        }

       #endregion

        #region Public Methods

        public TQuery GetQuery()
        {
            // Expression holds the whole chain composed so far, so this returns the query for
            // every operator applied to this queryable.
            return GetQuery(Expression);
        }

        public override IQueryable<TElement1> CreateQuery<TElement1>(System.Linq.Expressions.Expression expression)
        {
            // QueryMapper is cast back to IQueryMapper to fit the protected constructor, which
            // repeats the as-cast to QueryMapper<TQuery>.
            var aldevelQueryable = new AldevelQueryable<TElement1, TQuery>(Index, QueryMapper as IQueryMapper, QueryOptimizer, expression, ItemType,  FieldNameTranslator, m_ExpressionParser);
            // Without this copy, tracing would stop at the first composed operator.
            aldevelQueryable.TraceWriter = TraceWriter;
            return aldevelQueryable;
        }

        #endregion

        #region Protected Methods

        protected override TQuery GetQuery(System.Linq.Expressions.Expression p_Expression)
        {
            m_Logger.TraceEntering("GetQuery");
            // The optimizer only sees what the parser produced, and the mapper only sees the
            // optimized query. Both intermediate forms are logged at debug level.
            IndexQuery parsedQuery = m_ExpressionParser.Parse(p_Expression);
            m_Logger.Debug("Raw parsed query: {0}", parsedQuery);
            IndexQuery optimizedQuery = QueryOptimizer.Optimize(parsedQuery);
            m_Logger.Debug("Optimized query: {0}", optimizedQuery);
            TQuery aldevelQuery = QueryMapper.MapQuery(optimizedQuery);
            m_Logger.TraceExiting("GetQuery");
            return aldevelQuery;
        }

        #endregion
    }
}
