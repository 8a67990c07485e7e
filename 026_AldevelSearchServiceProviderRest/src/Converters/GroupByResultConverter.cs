/*
 * Converts a REST group-by result into the service's GroupByResult. The field name is copied, and
 * each group value is rebuilt with its computed fields, counts, score and value. The value-type
 * string is parsed into the GroupByValueType enum and falls back to the enum's default when
 * parsing fails.
 */
using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class GroupByResultConverter : IGroupByResultConverter
    {
        public GroupByResult Convert(Aldevel.SearchProvider.Rest.Serialization.GroupByResult p_Source)
        {
            Precondition.NotNull(p_Source, () => p_Source);

            return new GroupByResult()
            {
                FieldName = p_Source.Field,
                Values = p_Source.GroupByValues.SelectOrDefault(groupByValue =>
                            new GroupByValue()
                            {
                                ComputedFields = groupByValue.ComputedFieldResults.SelectOrDefault(computedFieldResult =>
                                                    new ComputedFieldResult()
                                                    {
                                                        Value = computedFieldResult
                                                    }).ToList(),
                                LookupValue = groupByValue.LookupValue,
                                NumberOfResults = groupByValue.NumberOfResults,
                                Score = groupByValue.Score,
                                Value = groupByValue.Value,
                        ValueType = this.ConvertValueType(groupByValue.ValueType)
                            }).ToList()
            };
        }

        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numeric strings. For example "1"
        /// parses to the member whose value is 1. A null, empty or unknown name gives
        /// default(GroupByValueType), which is the member with value 0.
        /// </summary>
        private GroupByValueType ConvertValueType(string p_ValueType)
        {
            GroupByValueType retVal;

            if (!Enum.TryParse(p_ValueType, out retVal))
                retVal = default(GroupByValueType);

            return retVal;
        }
    }
}
