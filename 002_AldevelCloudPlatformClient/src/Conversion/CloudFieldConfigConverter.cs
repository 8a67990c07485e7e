using System.Collections.Generic;
using System.Linq;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.CloudPlatformClient.Conversion
{
    /// <summary>
    ///     Converts a <see cref="FieldConfig" /> object to a <see cref="CloudFieldConfig" /> object.
    /// </summary>
    public class CloudFieldConfigConverter : ICloudFieldConfigConverter
    {
        private readonly MappingTable<FieldType, CloudFieldTypes> m_MappingTable;
        private readonly string m_MultipleValueSeparator;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CloudFieldConfigConverter" /> class.
        /// </summary>
        /// <param name="p_MultipleValueSeparator">The multiple value separator.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="p_MultipleValueSeparator" /> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="p_MultipleValueSeparator" /> is not a non-empty string.</exception>
        public CloudFieldConfigConverter(string p_MultipleValueSeparator)
        {
            Precondition.NotEmpty(p_MultipleValueSeparator, () => () => p_MultipleValueSeparator);

            m_MultipleValueSeparator = p_MultipleValueSeparator;

            m_MappingTable = new MappingTable<FieldType, CloudFieldTypes>();

            // Boolean maps to the string type, so boolean values are sent as text. Types missing
            // from this table fall back to the string type during conversion.
            m_MappingTable.Add(FieldType.DateTime, CloudFieldTypes.DATE).Add(FieldType.Float, CloudFieldTypes.DOUBLE).Add(FieldType.Boolean, CloudFieldTypes.STRING).Add(FieldType.Int, CloudFieldTypes.LONG).Add(FieldType.Long, CloudFieldTypes.LONG_64).Add(FieldType.Text, CloudFieldTypes.STRING);
        }

        /// <summary>
        ///     Converts to an Cloud Platform field config.
        /// </summary>
        /// <param name="p_FieldConfig">The field config.</param>
        /// <returns>The converted field config.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="p_FieldConfig" /> is <c>null</c>.</exception>
        public CloudFieldConfig ConvertToIndexFieldConfig(FieldConfig p_FieldConfig)
        {
            Precondition.NotNull(p_FieldConfig, () => () => p_FieldConfig);

            var conversion = new CloudFieldConfig
                                 {
                                     SitecoreFieldName = p_FieldConfig.SitecoreFieldName,
                                     DateFormat = p_FieldConfig.DateFormat,
                                     MultiValueFacet = p_FieldConfig.IsMultiValue,
                                     Sort = p_FieldConfig.IsSortable,
                                     Facet = p_FieldConfig.IsFacet,
                                     Description = p_FieldConfig.Description,
                                     Name = p_FieldConfig.AldevelFieldName,
                                     Type = ConvertToCloudFieldType(p_FieldConfig.FieldType),
                                     IncludeInResults = p_FieldConfig.IncludeInResults,
                                     IncludeInQuery = p_FieldConfig.IncludeForFieldQueries,
                                     MergeWithLexicon = p_FieldConfig.IncludeForFreeTextSearch
                                 };

            // The tokenizer is set only for multi-value fields; single-value fields get null so no
            // value is split. For example, with separator ";" a multi-value field holding "a;b"
            // yields the facet values "a" and "b".
            conversion.MultiValueFacetTokenizers = p_FieldConfig.IsMultiValue ? m_MultipleValueSeparator : null;

            // An unset ranking flag counts as false, so fields rank only when explicitly enabled.
            conversion.Ranking = p_FieldConfig.UseForRanking ?? false;
            conversion.Stemming = p_FieldConfig.UseStemming;

            conversion.UseCacheForComputedFacet = p_FieldConfig.UseCacheForComputedFacet;
            conversion.UseCacheForNestedQuery = p_FieldConfig.UseCacheForNestedQuery;
            conversion.UseCacheForNumericQuery = p_FieldConfig.UseCacheForNumericQuery;
            conversion.UseCacheForSort = p_FieldConfig.UseCacheForSort;

            // Validation runs after every property is set, so it checks the finished definition;
            // an invalid config surfaces here rather than at the cloud platform.
            conversion.Validate();

            return conversion;
        }

        /// <summary>
        ///     Converts to an Cloud Platform field config list.
        ///     Uses <see cref="ConvertToIndexFieldConfig" />.
        /// </summary>
        /// <param name="p_FieldConfigList">The field config list.</param>
        /// <returns>The converted field config list.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="p_FieldConfigList" /> is <c>null</c>.</exception>
        public IEnumerable<CloudFieldConfig> ConvertToIndexFieldConfigList(IEnumerable<FieldConfig> p_FieldConfigList)
        {
            Precondition.NotNull(p_FieldConfigList, () => () => p_FieldConfigList);

            // Lazily evaluated: each item is converted, and may fail validation, only when the
            // result is enumerated, and again on every enumeration.
            return p_FieldConfigList.Select(fieldConfig => ConvertToIndexFieldConfig(fieldConfig));
        }

        private CloudFieldTypes ConvertToCloudFieldType(FieldType p_FieldType)
        {
            // Any field type without a mapping becomes the string type instead of failing.
            return m_MappingTable.ToSource(p_FieldType, CloudFieldTypes.STRING);
        }
    }
}
