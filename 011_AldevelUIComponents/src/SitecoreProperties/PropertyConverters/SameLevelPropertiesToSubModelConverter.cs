/*
 * Builds a sub-model from the same flat field dictionary as its parent. The fields are read into a
 * T, that T is serialized back through the properties writer, and both forms are returned together
 * in a SubModelProperties<T>. As a composite converter, it receives every field rather than one
 * value.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Validation;
using System.Collections.Generic;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    public class SameLevelPropertiesToSubModelConverter<T> : ISitecoreCompositePropertyConverter
        where T : class, IModelProperties, new()
    {
        private readonly IPropertiesReader m_PropertiesReader;
        private readonly IPropertiesWriter m_PropertiesWriter;

        /// <summary>
        /// The parameterless constructor gets the reader and writer from the static service fetcher
        /// so reflection can build the converter.
        /// </summary>
        public SameLevelPropertiesToSubModelConverter()
        : this(StaticComponentsServiceFetcher.GetService<IPropertiesReader>(), StaticComponentsServiceFetcher.GetService<IPropertiesWriter>())
        {
        }

        public SameLevelPropertiesToSubModelConverter(IPropertiesReader p_PropertiesReader, IPropertiesWriter p_PropertiesWriter)
        {
            Precondition.NotNull(p_PropertiesReader, () => p_PropertiesReader);
            Precondition.NotNull(p_PropertiesWriter, () => p_PropertiesWriter);

            m_PropertiesReader = p_PropertiesReader;
            m_PropertiesWriter = p_PropertiesWriter;
        }

        public object Convert(IDictionary<string, string> p_Values, ISerializationContext p_SerializationContext)
        {
            Precondition.NotNull(p_Values, () => p_Values);
            Precondition.NotNull(p_SerializationContext, () => p_SerializationContext);

            var props = m_PropertiesReader.Read<T>(p_Values, p_SerializationContext);
            // RawProperties is produced from the T just read, not copied from p_Values, so it
            // reflects the values as read.
            var rawProperties = m_PropertiesWriter.Serialize(props, p_SerializationContext);

            return new SubModelProperties<T>()
            {
                Properties = props,
                RawProperties = rawProperties
            };
        }
    }
}
