/*
 * Serializes a sequence of custom range values into a JSON array whose items carry start, end,
 * endInclusive and label. A null value, a value of another type or an empty sequence gives an
 * empty string. The JSON serializer is fetched from the static service fetcher unless one is
 * passed in, and a null one is rejected.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  public class RangesPropertySerializer : IPropertySerializer
  {
    private readonly IJsonSerializer m_JsonSerializer;

    public RangesPropertySerializer() : this(StaticComponentsServiceFetcher.GetService<IJsonSerializer>())
    {
    }

    public RangesPropertySerializer(IJsonSerializer p_JsonSerializer)
    {
      Precondition.NotNull(p_JsonSerializer, () => () => p_JsonSerializer);
      m_JsonSerializer = p_JsonSerializer;
    }

    public string Serialize(object p_Value)
    {
      var rangeValues = p_Value as IEnumerable<CustomRangeValue>;
      // Any() enumerates the sequence once here, and serialization enumerates it again through the
      // lazy Select below.
      if (rangeValues == null || !rangeValues.Any())
      {
        return string.Empty;
      }

      return m_JsonSerializer.Serialize(SerializeCustomRangeValues(rangeValues));
    }

    private IEnumerable<object> SerializeCustomRangeValues(
      IEnumerable<CustomRangeValue> p_RangeValues)
    {
      // The anonymous type's member names fix the JSON keys, and each range's values pass through
      // unchanged.
      return p_RangeValues.Select(range => new { 
        start = range.Start,
        end = range.End, 
        endInclusive = range.EndInclusive,
        label = range.Label
      });
    }
  }
}
