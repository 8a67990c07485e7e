/*
 * Serializable group-by outcome for one field: the field name plus its GroupByValue entries, which
 * the constructor starts as an empty list through the checked Values setter.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class GroupByResult
    {
        private IList<GroupByValue> m_Values;

        public string FieldName { get; set; }

        public IList<GroupByValue> Values
        {
            get { return m_Values; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_Values = value;
            }
        }

        public GroupByResult()
        {
            Values = new List<GroupByValue>();
        }
    }
}
