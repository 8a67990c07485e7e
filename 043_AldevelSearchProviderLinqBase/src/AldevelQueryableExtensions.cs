using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Sitecore.ContentSearch.SearchTypes;

namespace Aldevel.SearchProvider.LinqBase {
    ///<summary>
    /// A set of extension methods that allow for the use of <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instances as normal <see cref="IQueryable{TSource}"/>
    /// objects while adding functionality to LINQ queries. Any non-Aldevel extension method called on a <see cref="AldevelLinqToSitecoreQueryable{TSource}"/>
    /// instance will result in the base behavior being executed on the contained <see cref="IQueryable{TSource}"/> instance and returning a new
    /// AldevelLinqToSitecoreQueryable instance.
    ///</summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public static class AldevelQueryableExtensions {
        #region Constants
        /// <summary>
        /// Page size for GetAllResults. The end-of-data test compares against this same value, so
        /// both read from this one constant.
        /// </summary>
        private const int GET_ALL_RESULTS_PAGE_SIZE = 100;
        #endregion

        #region Fields
        /// <summary>
        /// The logger is named after the declaring type, taken by reflection during static
        /// initialisation.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region AldevelWhere
        #region Constants
        public const string ALDEVEL_WHERE = "AldevelWhere";
        /// <summary>
        /// Includes the source queryable, so this is 1 plus the single expression string.
        /// </summary>
        public const int ALDEVEL_WHERE_ARGUMENT_COUNT = 2;
        #endregion

        ///<summary>
        /// Executes a query against Aldevel's search index using the specified Aldevel query expression, returning
        /// a mapped <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instance
        ///</summary>
        /// <typeparam name="TSource">The type of the result source</typeparam>
        /// <param name="p_Source">The queryable source to return results from</param>
        /// <param name="p_AldevelExpression">The query expression to execute</param>
        public static IQueryable<TSource> AldevelWhere<TSource>(this IQueryable<TSource> p_Source, string p_AldevelExpression) {
            s_Logger.TraceEntering(ALDEVEL_WHERE);

            Precondition.NotNull(p_Source, () => p_Source);
            Precondition.NotEmpty(p_AldevelExpression, () => p_AldevelExpression);

            // GetCurrentMethod is taken inside this overload, so the recorded node names this
            // exact signature. The string is stored as a constant for the provider to translate.
            var queryable = ForwardQueryableMethodCall(MethodBase.GetCurrentMethod() as MethodInfo, p_Source, Expression.Constant(p_AldevelExpression));

            s_Logger.TraceExiting(ALDEVEL_WHERE);
            return queryable;
        }
        #endregion

        #region AldevelOr
        #region Constants
        public const string ALDEVEL_OR = "AldevelOr";
        public const int ALDEVEL_OR_ARGUMENT_COUNT = 2;
        #endregion

        ///<summary>
        /// Executes a query against Aldevel's search index using the specified Aldevel query expression, returning
        /// a mapped <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instance that will try to match the search text with OR logic
        ///</summary>
        /// <typeparam name="TSource">The type of the result source</typeparam>
        /// <param name="p_Source">The queryable source to return results from</param>
        /// <param name="p_AldevelExpression">The query expression to execute</param>
        public static IQueryable<TSource> AldevelOr<TSource>(this IQueryable<TSource> p_Source, string p_AldevelExpression) {
            s_Logger.TraceEntering(ALDEVEL_OR);

            Precondition.NotNull(p_Source, () => p_Source);
            Precondition.NotEmpty(p_AldevelExpression, () => p_AldevelExpression);

            var queryable = ForwardQueryableMethodCall(MethodBase.GetCurrentMethod() as MethodInfo, p_Source, Expression.Constant(p_AldevelExpression));

            s_Logger.TraceExiting(ALDEVEL_OR);
            return queryable;
        }
        #endregion

        #region AldevelBoost
        public const string ALDEVEL_BOOST = "AldevelBoost";
        /// <summary>
        /// Source, quoted predicate and boost modifier.
        /// </summary>
        public const int ALDEVEL_BOOST_ARGUMENT_COUNT = 3;

        ///<summary>
        /// Executes a query against Aldevel's search index using the specified Linq expression, returning
        /// a mapped <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instance
        ///</summary>
        /// <typeparam name="TSource">The type of the result source</typeparam>
        /// <param name="p_Source">The queryable source to return results from</param>
        /// <param name="p_Predicate">The query predicate/expression to execute</param>
        /// <param name="p_BoostModifier">The boost modifier to apply when the predicate evaluates to true for a result</param>
        public static IQueryable<TSource> AldevelBoost<TSource>(this IQueryable<TSource> p_Source, Expression<Func<TSource, bool>> p_Predicate, int p_BoostModifier) {
            // Unlike the other query operators, this one checks neither the source nor the
            // predicate and writes no trace. A null predicate is passed straight to
            // Expression.Quote.
            return ForwardQueryableMethodCall(MethodBase.GetCurrentMethod() as MethodInfo, p_Source, Expression.Quote(p_Predicate), Expression.Constant(p_BoostModifier));
        }
        #endregion

        #region AldevelAdvancedExpression
        #region Constants
        public const string ALDEVEL_ADVANCED_EXPRESSION = "AldevelAdvancedExpression";
        public const int ALDEVEL_ADVANCED_EXPRESSION_ARGUMENT_COUNT = 2;
        #endregion

        ///<summary>
        /// Executes a query against Aldevel's search index using the specified Aldevel query expression, returning
        /// a mapped <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instance that will include an advanced expression
        ///</summary>
        /// <typeparam name="TSource">The type of the result source</typeparam>
        /// <param name="p_Source">The queryable source to return results from</param>
        /// <param name="p_Predicate">The query predicate/expression to execute</param>
        public static IQueryable<TSource> AldevelAdvancedExpression<TSource>(this IQueryable<TSource> p_Source, Expression<Func<TSource, bool>> p_Predicate) {
            s_Logger.TraceEntering(ALDEVEL_ADVANCED_EXPRESSION);

            Precondition.NotNull(p_Source, () => p_Source);
            Precondition.NotNull(p_Predicate, () => p_Predicate);

            // Quote keeps the predicate as an expression tree inside the call node, so the
            // provider can read the lambda instead of a compiled delegate.
            var queryable = ForwardQueryableMethodCall(MethodBase.GetCurrentMethod() as MethodInfo, p_Source, Expression.Quote(p_Predicate));

            s_Logger.TraceExiting(ALDEVEL_ADVANCED_EXPRESSION);
            return queryable;
        }

        ///<summary>
        /// Executes a query against Aldevel's search index using the specified Aldevel query expression, returning
        /// a mapped <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instance that will include an advanced expression
        ///</summary>
        /// <typeparam name="TSource">The type of the result source</typeparam>
        /// <param name="p_Source">The queryable source to return results from</param>
        /// <param name="p_FreeTextExpression">The free text expression to query on </param>
        public static IQueryable<TSource> AldevelAdvancedExpression<TSource>(this IQueryable<TSource> p_Source, string p_FreeTextExpression) {
            s_Logger.TraceEntering(ALDEVEL_ADVANCED_EXPRESSION);

            Precondition.NotNull(p_Source, () => p_Source);
            Precondition.NotEmpty(p_FreeTextExpression, () => p_FreeTextExpression);

            var queryable = ForwardQueryableMethodCall(MethodBase.GetCurrentMethod() as MethodInfo, p_Source, Expression.Constant(p_FreeTextExpression));

            s_Logger.TraceExiting(ALDEVEL_ADVANCED_EXPRESSION);
            return queryable;
        }
        #endregion

        #region AldevelConstantExpression
        public const string ALDEVEL_CONSTANT_EXPRESSION = "AldevelConstantExpression";
        public const int ALDEVEL_CONSTANT_EXPRESSION_ARGUMENT_COUNT = 2;

        ///<summary>
        /// Executes a query against Aldevel's search index using the specified Aldevel query expression, returning
        /// a mapped <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instance that will include a constant expression
        ///</summary>
        /// <typeparam name="TSource">The type of the result source</typeparam>
        /// <param name="p_Source">The queryable source to return results from</param>
        /// <param name="p_Predicate">The query predicate/expression to execute</param>
        public static IQueryable<TSource> AldevelConstantExpression<TSource>(this IQueryable<TSource> p_Source, Expression<Func<TSource, bool>> p_Predicate) {
            s_Logger.TraceEntering(ALDEVEL_CONSTANT_EXPRESSION);

            Precondition.NotNull(p_Source, () => p_Source);
            Precondition.NotNull(p_Predicate, () => p_Predicate);

            var queryable = ForwardQueryableMethodCall(MethodBase.GetCurrentMethod() as MethodInfo, p_Source, Expression.Quote(p_Predicate));

            s_Logger.TraceExiting(ALDEVEL_CONSTANT_EXPRESSION);
            return queryable;
        }

        ///<summary>
        /// Executes a query against Aldevel's search index using the specified Aldevel query expression, returning
        /// a mapped <see cref="AldevelLinqToSitecoreQueryable{TSource}"/> instance that will include a constant expression
        ///</summary>
        /// <typeparam name="TSource">The type of the result source</typeparam>
        /// <param name="p_Source">The queryable source to return results from</param>
        /// <param name="p_FreeTextExpression">The free text expression to query on </param>
        public static IQueryable<TSource> AldevelConstantExpression<TSource>(this IQueryable<TSource> p_Source, string p_FreeTextExpression) {
            s_Logger.TraceEntering(ALDEVEL_CONSTANT_EXPRESSION);

            Precondition.NotNull(p_Source, () => p_Source);
            Precondition.NotEmpty(p_FreeTextExpression, () => p_FreeTextExpression);

            var queryable = ForwardQueryableMethodCall(MethodBase.GetCurrentMethod() as MethodInfo, p_Source, Expression.Constant(p_FreeTextExpression));

            s_Logger.TraceExiting(ALDEVEL_CONSTANT_EXPRESSION);
            return queryable;
        }

        #endregion

        #region AldevelIn
        #region Constants
        public const string ALDEVEL_IN = "AldevelIn";
        /// <summary>
        /// Counts the outfield, infield selector and predicate. Unlike the query operators above,
        /// no source queryable is counted here.
        /// </summary>
        public const int ALDEVEL_IN_ARGUMENT_COUNT = 3;
        #endregion

        ///<summary>
        /// Determines if the specified field value is contained within a collection of target objects
        ///</summary>
        /// <typeparam name="TSource">The type of field on which to execute the method</typeparam>
        /// <typeparam name="TIn">The type of objects on which to execute the infield expression</typeparam>
        /// <typeparam name="TKey">The type of the key within the infield expression</typeparam>
        /// <param name="p_Outfield">The object whose field value will determine if it is found in the specified collection</param>
        /// <param name="p_Infield">An <see cref="Expression{TDelegate}"/> that determines which field of the target object
        /// to compare against <paramref name="p_Outfield"/></param>
        /// <param name="p_Predicate">An <see cref="Expression{TDelegate}"/> that determines which object to compare for equality with <paramref name="p_Outfield"/></param>
        public static bool AldevelIn<TSource, TIn, TKey>(this TSource p_Outfield, Expression<Func<TIn, TKey>> p_Infield, Expression<Func<TIn, Boolean>> p_Predicate) {
            // The body is never meant to decide anything in memory. The method is only a marker
            // inside a predicate expression for the provider to translate, so run as plain LINQ to
            // Objects it matches everything.
            return true;
        }
        #endregion

        #region PhoneticMatch
        public const string ALDEVEL_PHONETIC = "PhoneticMatch";
        public const int ALDEVEL_PHONETIC_ARGUMENT_COUNT = 2;

        /// <summary>
        /// Determines if the specified field value phonetically matches the specified parameter
        /// </summary>
        /// <typeparam name="TSource">The type of field on which to execute the method</typeparam>
        /// <param name="p_Value">Field value that will be checked</param>
        /// <param name="p_PhraseComparison">The phrase that will be used to compare against the field value</param>
        public static bool PhoneticMatch<TSource>(this TSource p_Value, string p_PhraseComparison) {
            // Marker for the provider only. Evaluated in memory, it accepts every value.
            return true;
        }
        #endregion

        #region ContainsKeyword
        #region Constants
        public const string ALDEVEL_CONTAINS_KEYWORD = "ContainsKeyword";
        public const int ALDEVEL_CONTAINS_KEYWORD_ARGUMENT_COUNT = 2;
        #endregion

        ///<summary>
        /// Determines if the specified field value contains the search specified in the search term
        ///</summary>
        /// <param name="p_FieldValue">The field value containing the keyword</param>
        /// <param name="p_SearchTerm">A search term to evaluate against the field value</param>
        public static bool ContainsKeyword(this String p_FieldValue, String p_SearchTerm) {
            // Marker for the provider only. Evaluated in memory, it accepts every value, including
            // null.
            return true;
        }
        #endregion

        #region ExactMatch
        #region Constants
        public const string ALDEVEL_EXACT_MATCH = "ExactMatch";
        public const int ALDEVEL_EXACT_MATCH_ARGUMENT_COUNT = 2;
        #endregion

        ///<summary>
        /// Determines if the specified field value is an exact match to a given search phrase (string)
        ///</summary>
        /// <param name="p_FieldValue">The field value containing the keyword</param>
        /// <param name="p_PhraseComparison">A search term to evaluate against the field value</param>
        public static bool ExactMatch(this string p_FieldValue, string p_PhraseComparison) {
            // Marker for the provider only. Evaluated in memory, it accepts every value.
            return true;
        }
        #endregion

        #region GetAldevelQueryResults
        #region Constants
        public const String GET_ALDEVEL_QUERY_RESULTS = "GetAldevelQueryResults";

        public static QueryResults<TSource> GetAldevelQueryResults<TSource>(this IQueryable<TSource> p_Source) {
            // Runs at once through Execute rather than building a deferred query. The call node
            // names this parameterless overload, so the provider sees one argument.
            return p_Source.Provider.Execute<QueryResults<TSource>>(
                Expression.Call(
                    null,
                    ((MethodInfo)(MethodBase.GetCurrentMethod())).MakeGenericMethod(typeof(TSource)),
                    p_Source.Expression
                    )
                );
        }

        public static QueryResults<TSource> GetAldevelQueryResults<TSource>(this IQueryable<TSource> p_Source, AldevelQueryResultsOptions p_Options) {
            // The options object is placed in the tree as a constant next to the source
            // expression, giving the provider two arguments to tell this overload apart.
            return p_Source.Provider.Execute<QueryResults<TSource>>(
                Expression.Call(
                    null,
                    ((MethodInfo)(MethodBase.GetCurrentMethod())).MakeGenericMethod(typeof(TSource)),
                    p_Source.Expression, Expression.Constant(p_Options)
                    )
                );
        }
        #endregion
        #endregion

        #region Helper Methods
        /// <summary>
        /// This is an iterator: nothing is queried until enumeration starts. The null check on
        /// p_Queryable also runs only then, not at the call. Each page is a separate engine query,
        /// so items added or removed between pages may be missed or seen.
        /// </summary>
        public static IEnumerable<TSource> GetAllResults<TSource>(this IQueryable<TSource> p_Queryable) where TSource : SearchResultItem {
            Precondition.NotNull(p_Queryable, () => p_Queryable);

            long currentSysRowId = 0;
            // Keyset paging on SysRowId: each pass asks for up to 100 items whose SysRowId is
            // above the last one yielded, so the cursor only moves forward. The value -1 marks the
            // end, so a real SysRowId of -1 cannot be used as a cursor.
            while (currentSysRowId != -1) {
                // The lambda captures currentSysRowId by reference. Each ToList runs the query at
                // once, so it sees the cursor value current for that pass.
                var pagedResult =
                    p_Queryable.Where(r => r.SysRowId > currentSysRowId).OrderBy(r => r.SysRowId).Take(GET_ALL_RESULTS_PAGE_SIZE).ToList();

                // A page shorter than 100 ends the loop after it is yielded. An empty source ends
                // after one query. A source of exactly 200 items takes three queries, the last one
                // returning nothing.
                if (pagedResult.Count() != GET_ALL_RESULTS_PAGE_SIZE) {
                    currentSysRowId = -1;
                } else {
                    // The ordering by SysRowId is what makes the last item the highest id seen.
                    // Without the OrderBy the next page could skip or repeat items.
                    currentSysRowId = pagedResult.Last().SysRowId;
                }

                foreach (var result in pagedResult) {
                    yield return result;
                }
            }
        }


        /// <summary>
        /// Rebuilds the calling extension as a generic method call node over the source expression
        /// and hands it to the source's provider. The provider is expected to recognise the method
        /// by name and argument count (see the constants) rather than invoke it.
        /// </summary>
        private static IQueryable<TSource> ForwardQueryableMethodCall<TSource>(MethodInfo p_CurrentMethod, IQueryable<TSource> p_Source, params Expression[] p_ArgumentExpressions) {
            var provider = p_Source.Provider;
            var elementType = typeof (TSource);
            // p_CurrentMethod is the open generic definition returned by GetCurrentMethod inside a
            // generic method. It has exactly one type parameter here, TSource.
            var methodInfo = p_CurrentMethod.MakeGenericMethod(elementType);
            // The source expression goes first because the extensions take the queryable as their
            // first parameter. The argument count constants count that source as one of the
            // arguments.
            var expressions = new[] {p_Source.Expression}.Concat(p_ArgumentExpressions).ToArray();

            return provider.CreateQuery<TSource>(Expression.Call(null, methodInfo, expressions));
        }
        #endregion
    }
}
