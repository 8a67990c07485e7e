/*
 * Serializable single group-by bucket holding the value and its lookup value, a result count, a
 * score, a GroupByValueType tag and any computed-field results.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class GroupByValue
    {
        private IList<ComputedFieldResult> m_ComputedFields;

        public IList<ComputedFieldResult> ComputedFields
        {
            get { return m_ComputedFields; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_ComputedFields = value;
            }
        }

        public string Value { get; set; }

        public string LookupValue { get; set; }

        public int NumberOfResults { get; set; }

        public int Score { get; set; }

        public GroupByValueType ValueType { get; set; }

        /// <summary>
        /// Starting ComputedFields through its setter gives each new bucket an empty list, so
        /// readers can iterate it without a null check until someone replaces it.
        /// </summary>
        public GroupByValue()
        {
            ComputedFields = new List<ComputedFieldResult>();
        }
    }
}
