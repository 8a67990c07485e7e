/*
 * Builds the search request for the REST endpoint. AppendRequestParameters writes the pipeline and
 * index choices into the URL query string. FormatRequest turns all other QueryParams settings into
 * a URL-encoded form body. Expressions, sort criteria, group-by fields and ranking expressions are
 * flattened into the string or JSON formats the endpoint reads. Parameters whose value ends up
 * null or empty are left out of the body entirely.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Collections;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest
{
    public class RequestFormatter
    {
        private readonly ISerializer m_JsonSerializer;

        /// <summary>
        /// Defaults to the framework JsonSerializer for group-by, field-list and non-string custom
        /// parameters.
        /// </summary>
        public RequestFormatter()
            : this(new JsonSerializer())
        {
        }

        public RequestFormatter(ISerializer p_JsonSerializer)
        {
            Precondition.NotNull(p_JsonSerializer, () => p_JsonSerializer);

            m_JsonSerializer = p_JsonSerializer;
        }

        /// <summary>
        /// The virtual-pipeline flag takes precedence: pipeline is then sent with an empty value
        /// and QueryPipelineName is ignored. indexName is added only when it is set.
        /// </summary>
        public void AppendRequestParameters(AldevelUriBuilder p_UriBuilder, QueryParams p_Params)
        {
            Precondition.NotNull(p_UriBuilder, () => p_UriBuilder);
            Precondition.NotNull(p_Params, () => p_Params);

            if (p_Params.UseVirtualQueryPipeline)
            {
                p_UriBuilder.AddQueryParameter("pipeline", string.Empty);
            }
            else if (!string.IsNullOrEmpty(p_Params.QueryPipelineName))
            {
                p_UriBuilder.AddQueryParameter("pipeline", p_Params.QueryPipelineName);
            }

            if (!string.IsNullOrEmpty(p_Params.IndexName))
            {
                p_UriBuilder.AddQueryParameter("indexName", p_Params.IndexName);
            }
        }

        /// <summary>
        /// Every value goes into a dictionary first, and BuildFormRequest then drops empty entries.
        /// So a null expression passed through OrEmpty removes that parameter instead of sending an
        /// empty one.
        /// </summary>
        public string FormatRequest(QueryParams p_Params)
        {
            Precondition.NotNull(p_Params, () => p_Params);

            // Booleans are sent as "True"/"False" and numbers are formatted with invariant
            // culture. The timezone is always the UTC zone's id.
            var requestParametersToAdd = new Dictionary<string, string>()
            {
                { "aq", BuildAdvancedExpression(p_Params) },
                { "childField", StringUtilities.OrEmpty(p_Params.ChildFieldName) },
                { "cq", StringUtilities.OrEmpty(p_Params.ConstantExpression) },
                { "dq", StringUtilities.OrEmpty(p_Params.DisjunctionExpression) },
                { "q", StringUtilities.OrEmpty(p_Params.Expression) },
                { "parentField", StringUtilities.OrEmpty(p_Params.ParentFieldName) },
                { "language", StringUtilities.OrEmpty(p_Params.PreferredLanguage) },
                { "debug", ToBooleanString(p_Params.Debug) },
                { "enableDidYouMean", ToBooleanString(p_Params.EnableDidYouMean) },
                { "enableDuplicateFiltering", ToBooleanString(p_Params.EnableDuplicateFiltering) },
                { "excerptLength", p_Params.ExcerptLength.ToString(NumberFormatInfo.InvariantInfo) },
                { "firstResult", p_Params.FirstResult.ToString(NumberFormatInfo.InvariantInfo) },
                { "groupBy", ConvertGroupByFields(p_Params.GroupByFields) },
                { "maximumAge", p_Params.MaximumAge.ToString(NumberFormatInfo.InvariantInfo) },
                { "sortCriteria", ConvertSortByList(p_Params.SortByCriteria) },
                { "retrieveFirstSentences", ToBooleanString(p_Params.RetrieveFirstSentences) },
                { "summaryLength", p_Params.SummaryLength.ToString(NumberFormatInfo.InvariantInfo) },
                { "timezone", System.TimeZoneInfo.Utc.Id },
                { "searchHub", StringUtilities.OrEmpty(p_Params.SearchHub) }
            };

            // Field lists are sent as JSON arrays, and only when they contain at least one name.
            if (p_Params.FieldsToExclude.Any())
            {
                requestParametersToAdd.Add("fieldsToExclude", ConvertToJsonArray(p_Params.FieldsToExclude));
            }

            if (p_Params.FieldsToInclude.Any())
            {
                requestParametersToAdd.Add("fieldsToInclude", ConvertToJsonArray(p_Params.FieldsToInclude));
            }

            // numberOfResults is sent only when it was set explicitly, so otherwise the endpoint's
            // own default applies.
            if (p_Params.NumberOfResultsSet)
            {
                requestParametersToAdd.Add("numberOfResults", p_Params.NumberOfResults.ToString(NumberFormatInfo.InvariantInfo));
            }

            // String values are sent as they are, and other values are serialized to JSON.
            // Dictionary.Add throws ArgumentException if a custom key repeats one already present,
            // such as "q".
            foreach (var customParameter in p_Params.CustomParameters())
            {
                requestParametersToAdd.Add(customParameter.Key, customParameter.Value is string ? customParameter.Value.ToString() : m_JsonSerializer.SerializeToString(customParameter.Value));
            }

            return BuildFormRequest(requestParametersToAdd);
        }

        private string ToBooleanString(bool p_Value)
        {
            return p_Value ? bool.TrueString : bool.FalseString;
        }

        private string ConvertSortByList(IEnumerable<AbstractSortBy> p_SortByCriteria)
        {
            IEnumerable<string> sortByCriterionConvertions = p_SortByCriteria.Select(ConverSortByCriterion);
            return string.Join(",", sortByCriterionConvertions);
        }

        /// <summary>
        /// A field criterion becomes "name ascending" only for FieldAscending; any other sort type
        /// on a field criterion becomes "descending". Non-field criteria are sent as their SortType
        /// name.
        /// </summary>
        private string ConverSortByCriterion(AbstractSortBy p_SortBy)
        {
            if (p_SortBy is FieldSortBy)
            {
                var fieldSortCriterion = (FieldSortBy)p_SortBy;

                bool isSortOrderAscending = fieldSortCriterion.SortType == SortByTypes.FieldAscending;

                return string.Format("{0} {1}", fieldSortCriterion.FieldName, isSortOrderAscending ? "ascending" : "descending");
            }

            return p_SortBy.SortType.ToString();
        }

        /// <summary>
        /// The group-by fields are serialized together as one JSON array of objects.
        /// </summary>
        private string ConvertGroupByFields(IEnumerable<GroupByField> p_GroupByFields)
        {
            IEnumerable<object> groupByFieldsInJson = p_GroupByFields.Select(ConvertGroupByField);
            return m_JsonSerializer.SerializeToString(groupByFieldsInJson);
        }

        /// <summary>
        /// An anonymous object is used so the JSON property names come out as field,
        /// injectionDepth, maximumNumberOfValues and sortCriteria. The sort criterion is sent as
        /// its enum name.
        /// </summary>
        private object ConvertGroupByField(GroupByField p_GroupByField)
        {
            return new
            {
                field = p_GroupByField.FieldName,
                injectionDepth = p_GroupByField.InjectionDepth,
                maximumNumberOfValues = p_GroupByField.MaximumNumberOfValues,
                sortCriteria = p_GroupByField.SortCriterion.ToString()
            };
        }

        private string ConvertToJsonArray<T>(IEnumerable<T> p_List)
        {
            return m_JsonSerializer.SerializeToString(p_List);
        }

        private string BuildAdvancedExpression(QueryParams p_Params)
        {
            string advExp = p_Params.AdvancedExpression ?? "";
            string rankingExp = FormatRankingExpressions(p_Params.RankingExpressions);
            bool mustAddRankingExpInAdvQ = !string.IsNullOrEmpty(advExp) && !advExp.EndsWith(" ");
            bool rankingExpNotEmptyAndStartsWithoutSpace = !string.IsNullOrEmpty(rankingExp) && !rankingExp.StartsWith(" ");
            if (mustAddRankingExpInAdvQ && rankingExpNotEmptyAndStartsWithoutSpace)
            {
                advExp += " ";
            }
            return advExp + rankingExp;
        }

        /// <summary>
        /// Only values are URL-encoded; keys are written as they are. Pairs with null or empty
        /// values are skipped, and the rest are joined with "&amp;", as in "q=foo&amp;debug=False".
        /// </summary>
        private string BuildFormRequest(IDictionary<string, string> formValues)
        {
            var keyValues = new List<string>();
            foreach (var pair in formValues)
            {
                if (!string.IsNullOrEmpty(pair.Value))
                {
                    keyValues.Add(string.Format("{0}={1}", pair.Key, HttpUtility.UrlEncode(pair.Value)));
                }
            }
            return string.Join("&", keyValues);
        }

        /// <summary>
        /// Each expression is written as $qre(expression:'x', modifier:'y') with both values
        /// inserted verbatim, and items are separated by single spaces. An empty sequence yields an
        /// empty string.
        /// </summary>
        private string FormatRankingExpressions(IEnumerable<RankingExpression> p_RankingExpressions)
        {
            var stringBuilder = new System.Text.StringBuilder();
            bool firstItem = true;
            foreach (var rankingExpression in p_RankingExpressions)
            {
                if (!firstItem)
                {
                    stringBuilder.Append(' ');
                }
                stringBuilder.Append($"$qre(expression:'{rankingExpression.Expression}', modifier:'{rankingExpression.Modifier}')");
                if (firstItem)
                {
                    firstItem = false;
                }
            }
            return stringBuilder.ToString();
        }
    }
}
