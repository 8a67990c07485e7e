using System;
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.SitecoreProperties
{
  /// <summary>
  ///   Class reading Sitecore properties.  Supports the multiple property types that Sitecore provides.
  /// </summary>
  /// <remarks>
  ///   This type is required to convert Sitecore specific types into usable standard .Net framework types.
  /// </remarks>
  public class SitecoreDataTypesPropertyReader
  {
    /// <summary>
    /// The lookup matches exact types only: int, double and other types missing here are not
    /// converted.
    /// </summary>
    private static readonly IDictionary<Type, Func<string, object>> s_TypesConverters =
      new Dictionary<Type, Func<string, object>>
      {
        {typeof (bool), propertyValue => ToBool(propertyValue)},
        {typeof (int?), propertyValue => ToNullableInt(propertyValue)},
        {typeof (bool?), propertyValue => ToNullableBool(propertyValue)},
        {typeof (double?), propertyValue => ToNullableDouble(propertyValue)}
      };

    /// <summary>
    ///   Convert a property to the specified type.
    /// </summary>
    /// <param name="p_Type">The type to convert the property to.</param>
    /// <param name="p_PropertyValue">The property value.</param>
    /// <returns>A value.  Can be null.</returns>
    public object ConvertProperty(Type p_Type, string p_PropertyValue)
    {
      // Unsupported types give null, which callers cannot tell apart from a failed parse.
      if (!CanConvert(p_Type))
      {
        return null;
      }

      return s_TypesConverters[p_Type](p_PropertyValue);
    }

    public bool CanConvert(Type p_Type)
    {
      return s_TypesConverters.ContainsKey(p_Type);
    }

    private static int? ToNullableInt(string p_PropertyValue)
    {
      var result = default(int);

      // Unparsable text gives null instead of 0, e.g. "abc" is null and "42" is 42.
      return int.TryParse(p_PropertyValue, out result) ? (int?) result : null;
    }

    private static bool? ToNullableBool(string p_PropertyValue)
    {
      switch (p_PropertyValue)
      {
        // An empty value counts as false, the same as "0"; any other text is null.
        case "0":
        case "":
          return false;

        case "1":
          return true;

        default:
          return null;
      }
    }

    private static bool ToBool(string p_PropertyValue)
    {
      // Only "1" is true; everything else, including null or "true", is false.
      return p_PropertyValue == "1";
    }

    private static double? ToNullableDouble(string p_PropertyValue)
    {
      var result = default(double);

      // Parsing uses the current culture, so "1.5" may fail where comma is the decimal mark.
      return double.TryParse(p_PropertyValue, out result) ? (double?)result : null;
    }
  }
}
