using Aldevel.Framework.CNL;
using System.Collections.Generic;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  /// <summary>
  /// Builds one T from several sibling properties instead of converting a single string.
  /// </summary>
  public class SameLevelPropertiesToNestedPropertiesConverter<T> : ISitecoreCompositePropertyConverter where T : IReadableModel, new()
  {
    private readonly IPropertiesReader m_PropertiesReader;

    public SameLevelPropertiesToNestedPropertiesConverter() : this (StaticComponentsServiceFetcher.GetService<IPropertiesReader>())
    {
    }

    public SameLevelPropertiesToNestedPropertiesConverter(IPropertiesReader p_PropertiesReader)
    {
      Precondition.NotNull(p_PropertiesReader, () => p_PropertiesReader);

      m_PropertiesReader = p_PropertiesReader;
    }

    /// <summary>
    /// Converts a flat list of properties to a composite model structure with nested properties.
    /// Each nested property will be converted using the corresponding registered property converter, unless explicitly overriden with the given serialization context.
    /// </summary>
    /// <param name="p_Values">A dictionary of properties for which to create a nested composite object.</param>
    ///  <param name="p_SerializationContext">The serialization context defining how to read the properties, which conerter to use overriding the defaults, and constrains external dependencies needed for the conversion.</param>
    /// <returns>The converted property.</returns>
    public object Convert(IDictionary<string, string> p_Values, ISerializationContext p_SerializationContext)
    {
      Precondition.NotNull(p_Values, () => p_Values);
      Precondition.NotNull(p_SerializationContext, () => p_SerializationContext);

      // The serialization context can override the converter used for each nested property. Both
      // arguments must be non-null.
      return m_PropertiesReader.Read<T>(p_Values, p_SerializationContext);
    }
  }
}
