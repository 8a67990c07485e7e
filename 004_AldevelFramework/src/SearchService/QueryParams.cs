/*
 * Serializable query request whose public settings live in the keyed property store inherited from
 * AbstractCloudObject, each under a private string constant. Scalar getters pass a fallback to
 * GetProperty: the empty string, false, 0, or null for TimeZone. List getters pass a backing field
 * that the constructor fills with an empty list, and list setters write both that field and the
 * store. The same constants also serve as the list of standard names: the constructor gathers them
 * by reflection, and CustomParameters returns every stored key that matches none of them, ignoring
 * case.
 */
using Aldevel.Framework.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class QueryParams : AbstractCloudObject
    {
        /// <summary>
        /// These are the fallback lists that the list getters hand to GetProperty, and each also
        /// keeps the last assigned list. The constructor fills each one with an empty list, so a
        /// fresh instance has a non-null fallback for every list setting.
        /// </summary>
        private IList<string> m_FieldsToExclude;
        private IList<string> m_FieldsToInclude;
        private IList<GroupByField> m_GroupByFields;
        private IList<RankingExpression> m_RankingExpressions;
        private IList<AbstractSortBy> m_SortByCriteria;
        private IList<string> m_Origins;
        /// <summary>
        /// Holds the values of this class's private string constants, gathered once per instance in
        /// the constructor; CustomParameters treats any store key that matches one of them,
        /// case-insensitively, as standard.
        /// </summary>
        private readonly IList<string> m_StandardParameterNames;
        /// <summary>
        /// Each constant is both the store key for its property and an entry in the reflected
        /// standard-name list. A new standard property therefore only needs a private constant here
        /// to be kept out of CustomParameters. The constant's string, not the property name, is the
        /// key that gets stored.
        /// </summary>
        private const string ADVANCED_EXPRESSION_PROPERTY_NAME = "AdvancedExpression";
        private const string CHILD_FIELD_NAME_PROPERTY_NAME = "ChildFieldName";
        private const string CONSTANT_EXPRESSION_PROPERTY_NAME = "ConstantExpression";
        private const string CUSTOM_FILTER_PROPERTY_NAME = "CustomFilter";
        private const string DEBUG_PROPERTY_NAME = "Debug";
        private const string DISJUNCTION_EXPRESSION_PROPERTY_NAME = "DisjunctionExpression";
        private const string ENABLE_DID_YOU_MEAN_PROPERTY_NAME = "EnableDidYouMean";
        private const string ENABLE_DUPLICATE_FILTERING_PROPERTY_NAME = "EnableDuplicateFiltering";
        private const string EXCERPT_LENGTH_PROPERTY_NAME = "ExcerptLength";
        /// <summary>
        /// The store key is EnableExpandQuery while the property is named ExpandQuery, so code
        /// reading the store by key must use this string.
        /// </summary>
        private const string ENABLE_EXPAND_QUERY_PROPERTY_NAME = "EnableExpandQuery";
        private const string EXPRESSION_PROPERTY_NAME = "Expression";
        private const string FIELDS_TO_EXCLUDE_PROPERTY_NAME = "FieldsToExclude";
        private const string FIELDS_TO_INCLUDE_PROPERTY_NAME = "FieldsToInclude";
        private const string FIRST_RESULT_PROPERTY_NAME = "FirstResult";
        private const string GROUP_BY_FIELDS_PROPERTY_NAME = "GroupByFields";
        private const string MAXIMUM_AGE_PROPERTY_NAME = "MaximumAge";
        private const string MINIMUM_NUMBER_OF_FACET_VALUE_OCCURRENCES_PROPERTY_NAME = "MinimumNumberOfFacetValueOccurrences";
        private const string NUMBER_OF_RESULTS_PROPERTY_NAME = "NumberOfResults";
        private const string ORIGINS_PROPERTY_NAME = "Origins";
        private const string PARENT_FIELD_NAME_PROPERTY_NAME = "ParentFieldName";
        private const string PREFERRED_LANGUAGE_PROPERTY_NAME = "PreferredLanguage";
        private const string QUERY_PIPELINE_NAME_PROPERTY_NAME = "QueryPipelineName";
        private const string USE_VIRTUAL_QUERY_PIPELINE_PROPERTY_NAME = "UseVirtualQueryPipeline";
        private const string RANKING_EXPRESSIONS_PROPERTY_NAME = "RankingExpressions";
        private const string RETRIEVE_FIRST_SENTENCES_PROPERTY_NAME = "RetrieveFirstSentences";
        private const string SORT_BY_CRITERIA_PROPERTY_NAME = "SortByCriteria";
        private const string SUMMARY_LENGTH_PROPERTY_NAME = "SummaryLength";
        private const string TIME_ZONE_PROPERTY_NAME = "TimeZone";
        private const string INDEX_NAME_PROPERTY_NAME = "IndexName";
        private const string SEARCH_HUB_PROPERTY_NAME = "SearchHub";

        /// <summary>
        /// Tracks whether NumberOfResults was ever assigned; only that property's setter writes it.
        /// </summary>
        internal bool NumberOfResultsSet { get; private set; }

        /// <summary>
        /// String settings pass the empty string to GetProperty as their fallback, and their
        /// setters hand the value on with no check of their own.
        /// </summary>
        public string AdvancedExpression
        {
            get { return GetProperty(ADVANCED_EXPRESSION_PROPERTY_NAME, ""); }

            set { SetProperty(ADVANCED_EXPRESSION_PROPERTY_NAME, value); }
        }

        public string ChildFieldName
        {
            get { return GetProperty(CHILD_FIELD_NAME_PROPERTY_NAME, ""); }

            set { SetProperty(CHILD_FIELD_NAME_PROPERTY_NAME, value); }
        }

        public string ConstantExpression
        {
            get { return GetProperty(CONSTANT_EXPRESSION_PROPERTY_NAME, ""); }

            set { SetProperty(CONSTANT_EXPRESSION_PROPERTY_NAME, value); }
        }

        public string CustomFilter
        {
            get { return GetProperty(CUSTOM_FILTER_PROPERTY_NAME, ""); }

            set { SetProperty(CUSTOM_FILTER_PROPERTY_NAME, value); }
        }

        /// <summary>
        /// Boolean settings pass false as their fallback and int settings pass 0; none of these
        /// setters validates its value, so negative lengths or offsets are handed to SetProperty
        /// unchanged.
        /// </summary>
        public bool Debug
        {
            get { return GetProperty(DEBUG_PROPERTY_NAME, false); }

            set { SetProperty(DEBUG_PROPERTY_NAME, value); }
        }

        public string DisjunctionExpression
        {
            get { return GetProperty(DISJUNCTION_EXPRESSION_PROPERTY_NAME, ""); }

            set { SetProperty(DISJUNCTION_EXPRESSION_PROPERTY_NAME, value); }
        }

        public bool EnableDidYouMean
        {
            get { return GetProperty(ENABLE_DID_YOU_MEAN_PROPERTY_NAME, false); }

            set { SetProperty(ENABLE_DID_YOU_MEAN_PROPERTY_NAME, value); }
        }

        public bool EnableDuplicateFiltering
        {
            get { return GetProperty(ENABLE_DUPLICATE_FILTERING_PROPERTY_NAME, false); }

            set { SetProperty(ENABLE_DUPLICATE_FILTERING_PROPERTY_NAME, value); }
        }

        public int ExcerptLength
        {
            get { return GetProperty(EXCERPT_LENGTH_PROPERTY_NAME, 0); }

            set { SetProperty(EXCERPT_LENGTH_PROPERTY_NAME, value); }
        }

        public bool ExpandQuery
        {
            get { return GetProperty(ENABLE_EXPAND_QUERY_PROPERTY_NAME, false); }

            set { SetProperty(ENABLE_EXPAND_QUERY_PROPERTY_NAME, value); }
        }

        public string Expression
        {
            get { return GetProperty(EXPRESSION_PROPERTY_NAME, ""); }

            set { SetProperty(EXPRESSION_PROPERTY_NAME, value); }
        }

        /// <summary>
        /// The getter falls back to m_FieldsToExclude, which starts as the constructor's empty
        /// list. The setter records the list in both the field and the store, so the fallback keeps
        /// pace with the last assignment.
        /// </summary>
        public IList<string> FieldsToExclude
        {
            get { return GetProperty(FIELDS_TO_EXCLUDE_PROPERTY_NAME, m_FieldsToExclude); }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_FieldsToExclude = value;
                SetProperty(FIELDS_TO_EXCLUDE_PROPERTY_NAME, m_FieldsToExclude);
            }
        }

        public IList<string> FieldsToInclude
        {
            get { return GetProperty(FIELDS_TO_INCLUDE_PROPERTY_NAME, m_FieldsToInclude); }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_FieldsToInclude = value;
                SetProperty(FIELDS_TO_INCLUDE_PROPERTY_NAME, value);
            }
        }

        public int FirstResult
        {
            get { return GetProperty(FIRST_RESULT_PROPERTY_NAME, 0); }

            set { SetProperty(FIRST_RESULT_PROPERTY_NAME, value); }
        }

        public IList<GroupByField> GroupByFields
        {
            get { return GetProperty(GROUP_BY_FIELDS_PROPERTY_NAME, m_GroupByFields); }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_GroupByFields = value;
                SetProperty(GROUP_BY_FIELDS_PROPERTY_NAME, value);
            }
        }

        public int MaximumAge
        {
            get { return GetProperty(MAXIMUM_AGE_PROPERTY_NAME, 0); }

            set { SetProperty(MAXIMUM_AGE_PROPERTY_NAME, value); }
        }

        public int MinimumNumberOfFacetValueOccurrences
        {
            get { return GetProperty(MINIMUM_NUMBER_OF_FACET_VALUE_OCCURRENCES_PROPERTY_NAME, 0); }

            set { SetProperty(MINIMUM_NUMBER_OF_FACET_VALUE_OCCURRENCES_PROPERTY_NAME, value); }
        }

        public uint NumberOfResults
        {
            // The cast makes the fallback a uint so the generic read is typed as uint; a bare 0
            // would be an int and would not match the property type.
            get { return GetProperty(NUMBER_OF_RESULTS_PROPERTY_NAME, (uint)0); }

            set
            {
                SetProperty(NUMBER_OF_RESULTS_PROPERTY_NAME, value);
                // The flag is raised after the value is stored, so code checking
                // NumberOfResultsSet can tell that a caller chose the count even when it equals
                // the 0 fallback.
                NumberOfResultsSet = true;
            }
        }


        public IList<string> Origins
        {
            get { return GetProperty(ORIGINS_PROPERTY_NAME, m_Origins); }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_Origins = value;
                SetProperty(ORIGINS_PROPERTY_NAME, value);
            }
        }

        public string ParentFieldName
        {
            get { return GetProperty(PARENT_FIELD_NAME_PROPERTY_NAME, ""); }

            set { SetProperty(PARENT_FIELD_NAME_PROPERTY_NAME, value); }
        }

        public string PreferredLanguage
        {
            get { return GetProperty(PREFERRED_LANGUAGE_PROPERTY_NAME, ""); }

            set { SetProperty(PREFERRED_LANGUAGE_PROPERTY_NAME, value); }
        }

        public string QueryPipelineName
        {
            get { return GetProperty(QUERY_PIPELINE_NAME_PROPERTY_NAME, ""); }

            set { SetProperty(QUERY_PIPELINE_NAME_PROPERTY_NAME, value); }
        }

        public bool UseVirtualQueryPipeline
        {
            get { return GetProperty(USE_VIRTUAL_QUERY_PIPELINE_PROPERTY_NAME, false); }

            set { SetProperty(USE_VIRTUAL_QUERY_PIPELINE_PROPERTY_NAME, value); }
        }

        public IList<RankingExpression> RankingExpressions
        {
            get { return GetProperty(RANKING_EXPRESSIONS_PROPERTY_NAME, m_RankingExpressions); }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_RankingExpressions = value;
                SetProperty(RANKING_EXPRESSIONS_PROPERTY_NAME, value);
            }
        }

        public bool RetrieveFirstSentences
        {
            get { return GetProperty(RETRIEVE_FIRST_SENTENCES_PROPERTY_NAME, false); }

            set { SetProperty(RETRIEVE_FIRST_SENTENCES_PROPERTY_NAME, value); }
        }

        public IList<AbstractSortBy> SortByCriteria
        {
            get { return GetProperty(SORT_BY_CRITERIA_PROPERTY_NAME, m_SortByCriteria); }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_SortByCriteria = value;
                SetProperty(SORT_BY_CRITERIA_PROPERTY_NAME, value);
            }
        }

        public int SummaryLength
        {
            get { return GetProperty(SUMMARY_LENGTH_PROPERTY_NAME, 0); }

            set { SetProperty(SUMMARY_LENGTH_PROPERTY_NAME, value); }
        }

        public TimeZoneInfo TimeZone
        {
            // The type argument is spelled out because a null fallback gives the compiler no type
            // to infer.
            get { return GetProperty<TimeZoneInfo>(TIME_ZONE_PROPERTY_NAME, null); }

            set { SetProperty(TIME_ZONE_PROPERTY_NAME, value); }
        }

        public string IndexName
        {
            get { return GetProperty(INDEX_NAME_PROPERTY_NAME, ""); }

            set { SetProperty(INDEX_NAME_PROPERTY_NAME, value); }
        }

        public string SearchHub
        {
            get { return GetProperty(SEARCH_HUB_PROPERTY_NAME, ""); }

            set { SetProperty(SEARCH_HUB_PROPERTY_NAME, value); }
        }

        /// <summary>
        /// The backing lists are created before m_StandardParameterNames, and none of them goes
        /// through its setter, so the constructor itself never calls SetProperty for the list
        /// settings.
        /// </summary>
        public QueryParams()
        {
            m_FieldsToExclude = new List<string>();
            m_FieldsToInclude = new List<string>();
            m_GroupByFields = new List<GroupByField>();
            m_Origins = new List<string>();
            m_RankingExpressions = new List<RankingExpression>();
            m_SortByCriteria = new List<AbstractSortBy>();
            // Reflection runs on each construction, so the name list is rebuilt for every instance
            // rather than shared.
            m_StandardParameterNames = GetStandardParameterNames();
        }

        /// <summary>
        /// Walks every key in the inherited store and copies the entries whose name matches no
        /// standard constant, using an invariant-culture, case-insensitive comparison. For example,
        /// keys FirstResult and myFlag yield a dictionary holding only myFlag with its stored
        /// value, and a key spelled debug would also be dropped. A new dictionary is built on each
        /// call, so adding or removing its keys leaves the store alone.
        /// </summary>
        public Dictionary<string, object> CustomParameters()
        {
            Dictionary<string, object> customParametersList = new Dictionary<string, object>();

            foreach (string keyName in Keys)
            {
                // Enumerable.Contains with a comparer does a linear scan of the name list for each
                // key.
                if (!m_StandardParameterNames.Contains(keyName, StringComparer.InvariantCultureIgnoreCase))
                {
                    customParametersList.Add(keyName, this[keyName]);
                }
            }

            return customParametersList;
        }

        private List<string> GetStandardParameterNames()
        {
            // Collects the values of this class's non-public static fields, which in this class
            // are the private const strings, through GetRawConstantValue. That call only works on
            // literal fields, so adding a non-constant static field to this class would make
            // construction throw.
            return typeof(QueryParams).GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy).Select(fieldInfo => fieldInfo.GetRawConstantValue().ToString()).ToList();
        }

    }
}
