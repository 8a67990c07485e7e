/*
 * Converts enum values to strings by preferring the first string mapped by the enum mapping
 * resolver. When the resolver returns null, or the first mapped string is null or empty, it falls
 * back to the base EnumConverter conversion.
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Components.Serialization.JsonConverters
{
  public class StringMappingEnumConverter<TEnum> : EnumConverter<TEnum> where TEnum : struct
  {
    private readonly IEnumMappingResolver m_EnumMappingResolver;

    /// <summary>
    /// The parameterless constructor takes the resolver from the static service registry.
    /// </summary>
    public StringMappingEnumConverter() : this(StaticServiceRegistrer.GetService<IEnumMappingResolver>()) { }

    internal StringMappingEnumConverter(IEnumMappingResolver p_EnumMappingResolver)
    {
      Precondition.NotNull(p_EnumMappingResolver, () => p_EnumMappingResolver);

      m_EnumMappingResolver = p_EnumMappingResolver;
    }

    protected override string ConvertToString(TEnum p_EnumValue)
    {
      string value;
      if (!TryGetStringMappingValue(p_EnumValue, out value))
      {
        value = base.ConvertToString(p_EnumValue);
      }

      return value;
    }

    private bool TryGetStringMappingValue(TEnum p_EnumValue, out string p_StringMappingValue)
    {
      p_StringMappingValue = "";
      var stringMappingValues = m_EnumMappingResolver.GetEnumMappingValues(p_EnumValue);
      if (stringMappingValues != null)
      {
        // Only the first mapped string is used. An empty collection leaves the value null, which
        // makes this method return false.
        p_StringMappingValue = stringMappingValues.FirstOrDefault();
      }

      return !string.IsNullOrEmpty(p_StringMappingValue);
    }
  }
}
