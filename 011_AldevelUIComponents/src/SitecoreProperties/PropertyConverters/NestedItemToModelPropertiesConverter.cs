/*
 * Treats a field value as an item id, fetches all of that item's fields, and reads them into a
 * model of type T using the current serialization context. This is how an item reference becomes a
 * nested model. An empty id returns a default-constructed T instead of null.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Components.Validation;
using System;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    /// <summary>
    /// Converts a item Id to a model fields of type <typeparamref name="T"/>
    /// </summary>
    public class NestedItemToModelPropertiesConverter<T> : ISitecoreContextualPropertyConverter where T : IReadableModel, new()
    {
        private readonly IItemFieldsFetcher m_ItemFieldsFetcher;
        private readonly IPropertiesReader m_PropertiesReader;

        /// <summary>
        /// The parameterless constructor gets both services from the static service fetcher for
        /// reflection-based creation.
        /// </summary>
        public NestedItemToModelPropertiesConverter()
            : this(StaticComponentsServiceFetcher.GetService<IItemFieldsFetcher>(), StaticComponentsServiceFetcher.GetService<IPropertiesReader>())
        {
        }

        public NestedItemToModelPropertiesConverter(IItemFieldsFetcher p_ItemFieldsFetcher, IPropertiesReader p_PropertiesReader)
        {
            Precondition.NotNull(p_ItemFieldsFetcher, () => p_ItemFieldsFetcher);
            Precondition.NotNull(p_PropertiesReader, () => p_PropertiesReader);

            m_ItemFieldsFetcher = p_ItemFieldsFetcher;
            m_PropertiesReader = p_PropertiesReader;
        }

        public object Convert(string p_Property, ISerializationContext p_SerializationContext)
        {
            // The context is required even when the id is empty and no read happens.
            Precondition.NotNull(p_SerializationContext, () => p_SerializationContext);

            if (!string.IsNullOrEmpty(p_Property))
            {
                var allFields = m_ItemFieldsFetcher.GetAllFields(p_Property);
                return m_PropertiesReader.Read<T>(allFields, p_SerializationContext);
            }

            return new T();
        }
    }
}
