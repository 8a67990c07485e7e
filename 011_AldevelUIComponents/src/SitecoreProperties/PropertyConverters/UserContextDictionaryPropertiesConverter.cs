/*
 * Builds a user context from the flat field dictionary. The fields are read into
 * UserContextConfigurationProperties, and the generator turns those, together with the
 * serialization context, into the returned object. As a composite converter it receives all
 * fields, not one value.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Components.Validation;
using System.Collections.Generic;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    public class UserContextDictionaryPropertiesConverter : ISitecoreCompositePropertyConverter
    {
        private readonly IPropertiesReader m_PropertiesReader;
        private readonly IUserContextGenerator m_UserContextGenerator;

        /// <summary>
        /// The parameterless constructor gets both services from the static service fetcher so
        /// reflection can create the converter.
        /// </summary>
        public UserContextDictionaryPropertiesConverter()
            : this(StaticComponentsServiceFetcher.GetService<IPropertiesReader>(), StaticComponentsServiceFetcher.GetService<IUserContextGenerator>())
        {
        }

        public UserContextDictionaryPropertiesConverter(IPropertiesReader p_PropertiesReader, IUserContextGenerator p_UserContextGenerator)
        {
            Precondition.NotNull(p_PropertiesReader, () => p_PropertiesReader);
            Precondition.NotNull(p_UserContextGenerator, () => p_UserContextGenerator);

            m_PropertiesReader = p_PropertiesReader;
            m_UserContextGenerator = p_UserContextGenerator;
        }

        public object Convert(IDictionary<string, string> p_Values, ISerializationContext p_SerializationContext)
        {
            Precondition.NotNull(p_Values, () => p_Values);
            Precondition.NotNull(p_SerializationContext, () => p_SerializationContext);

            // Reading happens first, because the generator works from the typed configuration
            // rather than from the raw strings.
            var properties = m_PropertiesReader.Read<UserContextConfigurationProperties>(p_Values, p_SerializationContext);
            return m_UserContextGenerator.GenerateUserContext(properties, p_SerializationContext);
        }
    }
}
