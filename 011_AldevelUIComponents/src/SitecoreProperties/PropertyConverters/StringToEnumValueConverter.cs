/*
 * Turns a field string into a nullable TEnum through the enum mapping resolver.
 */
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Dependencies;
using System;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    /// <summary>
    /// Converts the property of the value of a mapped enum<typeparamref name="TEnum"/>, to the enum type.
    /// </summary>
    public class StringToEnumValueConverter<TEnum> : ISitecorePropertyConverter where TEnum : struct
    {
        private readonly IEnumMappingResolver m_EnumMappingResolver;

        /// <summary>
        /// The parameterless constructor gets the resolver from the static service fetcher for
        /// reflection-based creation.
        /// </summary>
        public StringToEnumValueConverter()
        : this(StaticComponentsServiceFetcher.GetService<IEnumMappingResolver>())
        {
        }

        public StringToEnumValueConverter(IEnumMappingResolver p_EnumMappingResolver)
        {
            Precondition.NotNull(p_EnumMappingResolver, () => p_EnumMappingResolver);

            m_EnumMappingResolver = p_EnumMappingResolver;
        }

        public object Convert(string p_Property)
        {
            // A null or empty field gives a TEnum? with no value.
            return string.IsNullOrEmpty(p_Property) ? default(TEnum?) : GetMappingValue(p_Property);
        }

        private TEnum? GetMappingValue(string p_Property)
        {
            if (!m_EnumMappingResolver.TryParseFromMapping(p_Property, out TEnum value))
            {
                // An unmatched string gives default(TEnum), the zero value, rather than null, so
                // it differs from the empty-field result.
                return default(TEnum);
            }
            return value;
        }
    }
}
