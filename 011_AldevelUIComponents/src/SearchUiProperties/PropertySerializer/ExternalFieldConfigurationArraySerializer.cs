/*
 * Serializes a sequence of external field configurations into a JSON array with one item per
 * field, holding its name and escape flag. A null value, a value of another type or an empty
 * sequence gives an empty string rather than JSON. The JSON serializer comes from the static
 * service fetcher or from the caller.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Serialization;
using Aldevel.UI.Components.Dependencies;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  public class ExternalFieldConfigurationArraySerializer : IPropertySerializer
  {
    private readonly IJsonSerializer m_JsonSerializer;

    public ExternalFieldConfigurationArraySerializer() : this(StaticComponentsServiceFetcher.GetService<IJsonSerializer>())
    {
    }

    public ExternalFieldConfigurationArraySerializer(IJsonSerializer p_JsonSerializer)
    {
      Precondition.NotNull(p_JsonSerializer, () => () => p_JsonSerializer);
      m_JsonSerializer = p_JsonSerializer;
    }

    public string Serialize(object p_Value)
    {
      var fieldsConfigurations = p_Value as IEnumerable<ExternalFieldConfiguration>;
      // The as-cast turns a value of any other type into null, so wrong types and empty sequences
      // both end here.
      if (fieldsConfigurations == null || !fieldsConfigurations.Any())
      {
        return string.Empty;
      }

      return m_JsonSerializer.Serialize(MapFieldConfigurationToJsonObject(fieldsConfigurations));
    }

    private IEnumerable<object> MapFieldConfigurationToJsonObject(
      IEnumerable<ExternalFieldConfiguration> p_FieldConfigurations)
    {
      // The anonymous type's lower-case names set the JSON keys, e.g. a field named title with
      // ShouldEscape true gives an item with name title and escapeHtml true.
      return p_FieldConfigurations.Select(field => new { name = field.FieldName, escapeHtml = field.ShouldEscape });
    }
  }
}
