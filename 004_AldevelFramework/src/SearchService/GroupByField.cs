/*
 * Serializable settings for grouping on one field: field and lookup names, query override strings,
 * allowed values, computed fields, ranges, a sort criterion and two int settings. The constructor
 * assigns the three lists through their setters, so they get the same CNL.Precondition.NotNull
 * check as later assignments. It takes InjectionDepth and MaximumNumberOfValues from the two
 * constants.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class GroupByField
    {
        /// <summary>
        /// These defaults are used only by the constructor; the int properties have no range check,
        /// so callers can overwrite them with any value.
        /// </summary>
        private const int DEFAULT_INJECTION_DEPTH = 1000;
        private const int DEFAULT_MAXIMUM_NUMBER_OF_VALUES = 10;
        /// <summary>
        /// The getters return these lists themselves, so changes made to a returned list show up in
        /// this object.
        /// </summary>
        private IList<string> m_AllowedValues;
        private IList<ComputedField> m_ComputedFields;
        private IList<GroupByRange> m_Ranges;

        public IList<string> AllowedValues
        {
            get { return m_AllowedValues; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_AllowedValues = value;
            }
        }

        public IList<ComputedField> ComputedFields
        {
            get { return m_ComputedFields; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_ComputedFields = value;
            }
        }

        public string ConstantQueryOverride { get; set; }

        public string FieldName { get; set; }

        public bool GenerateAutomaticRanges { get; set; }

        public int InjectionDepth { get; set; }

        public string LookupFieldName { get; set; }

        public int MaximumNumberOfValues { get; set; }

        public string QueryOverride { get; set; }

        public IList<GroupByRange> Ranges
        {
            get { return m_Ranges; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_Ranges = value;
            }
        }

        public GroupBySortCriteria SortCriterion { get; set; }

        public GroupByField()
        {
            AllowedValues = new List<string>();
            ComputedFields = new List<ComputedField>();
            Ranges = new List<GroupByRange>();
            InjectionDepth = DEFAULT_INJECTION_DEPTH;
            MaximumNumberOfValues = DEFAULT_MAXIMUM_NUMBER_OF_VALUES;
        }
    }
}
