/*
 * Adds extension methods that read a named field of a SearchResultItem through its string indexer
 * and parse it as a decimal or a date.
 */
using System;

using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.SearchTypes;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class SearchResultItemExtensions
  {
    /// <summary>
    /// Each constant holds the name of the matching method below.
    /// </summary>
    public const string GET_NUMERICAL_FIELD_VALUE_METHOD = "GetNumericalFieldValue";

    public const string GET_DATE_FIELD_VALUE_METHOD = "GetDateFieldValue";

    public static decimal GetNumericalFieldValue<T>(this T p_Item, string p_FieldName) where T : SearchResultItem
    {
      decimal value;
      // A missing or unparsable value leaves the default, so 0 is returned instead of throwing;
      // parsing uses the current culture.
      decimal.TryParse(p_Item[p_FieldName], out value);
      return value;
    }

    public static DateTime GetDateFieldValue<T>(this T p_Item, string p_FieldName) where T : SearchResultItem
    {
      DateTime value;
      // On failure the result is DateTime.MinValue.
      DateTime.TryParse(p_Item[p_FieldName], out value);
      return value;
    }
  }
}
