/*
 * Serializes a sequence of source-specific field configurations into a JSON array whose items hold
 * only the field name. A null value, a value of another type or an empty sequence gives an empty
 * string instead of JSON. The JSON serializer comes from the static service fetcher or from the
 * caller, and a null one is rejected.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Serialization;
using Aldevel.UI.Components.Dependencies;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  public class SourceSpecificFieldConfigurationArraySerializer : IPropertySerializer
  {
    private readonly IJsonSerializer m_JsonSerializer;

    public SourceSpecificFieldConfigurationArraySerializer() : this(StaticComponentsServiceFetcher.GetService<IJsonSerializer>())
    {
    }

    public SourceSpecificFieldConfigurationArraySerializer(IJsonSerializer p_JsonSerializer)
    {
      Precondition.NotNull(p_JsonSerializer, () => () => p_JsonSerializer);
      m_JsonSerializer = p_JsonSerializer;
    }

    public string Serialize(object p_Value)
    {
      var fieldsSpecificConfigurations = p_Value as IEnumerable<SourceSpecificFieldConfiguration>;
      // The as-cast yields null for any other type, so wrong types and empty sequences return the
      // same empty string.
      if (fieldsSpecificConfigurations == null || !fieldsSpecificConfigurations.Any())
      {
        return string.Empty;
      }

      return m_JsonSerializer.Serialize(MapFieldConfigurationToJsonObject(fieldsSpecificConfigurations));
    }

    private IEnumerable<object> MapFieldConfigurationToJsonObject(
      IEnumerable<SourceSpecificFieldConfiguration> p_FieldConfigurations)
    {
      // Only FieldName is kept, under the key name, e.g. a field title becomes an item with name
      // title.
      return p_FieldConfigurations.Select(field => new { name = field.FieldName });
    }
  }
}
