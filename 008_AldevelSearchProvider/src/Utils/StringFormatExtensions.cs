using System.Globalization;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// string.Format in the invariant culture, as an extension of the format.
  /// </summary>
  public static class StringFormatExtensions
  {
    public static string FormatWithInvariantCulture(this string p_Format, params object[] p_Args)
    {
      return string.Format(CultureInfo.InvariantCulture, p_Format, p_Args);
    }
  }
}
