using System.Collections.Generic;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.Framework.Conversion
{
  /// <summary>
  /// A class to manage all format in regards to Sitecore guid.
  /// </summary>
  public class SitecoreGuidFormatter
  {
    /// <summary>
    /// Despite the prefix this is an instance field; each formatter holds its own replacement
    /// table.
    /// </summary>
    private readonly Dictionary<string, string> s_CharactersToReplace = new Dictionary<string, string>() {{"-", ""}, {"{", ""}, {"}", ""}};
    /// <summary>
    /// Matches one or more braced GUIDs, each optionally followed by pipes, e.g. "{...}|{...}";
    /// GUIDs without braces do not match.
    /// </summary>
    private readonly Regex m_GuidRegex = new Regex(@"^({[a-zA-Z\d]{8}-[a-zA-Z\d]{4}-[a-zA-Z\d]{4}-[a-zA-Z\d]{4}-[a-zA-Z\d]{12}}(\|)*)+$", RegexOptions.Compiled);

    public SitecoreGuidFormatter()
    {
      // Default separator is ";", matching the default of the base formatter.
      SetSeparator(";");
    }
    /// <summary>
    /// A method to check if a string is in a valid sitecore id or id list.
    /// </summary>
    /// <param name="p_Value">the value to check</param>
    /// <returns>true if it matches by the regex, false otherwise</returns>
    public bool IsGuidList(string p_Value)
    {
      Precondition.NotNull(p_Value, () => p_Value);
      return m_GuidRegex.IsMatch(p_Value);
    }
    /// <summary>
    /// This method sets the element thats is used to separate guid on the index.
    /// </summary>
    /// <param name="p_Separator">the separator to format with</param>
    public void SetSeparator(string p_Separator)
    {
      Precondition.NotEmpty(p_Separator, () => p_Separator);
      // Removing before adding keeps exactly one "|" entry, since Add throws on a duplicate key.
      s_CharactersToReplace.Remove("|");
      s_CharactersToReplace.Add("|", p_Separator);
    }
    /// <summary>
    /// This method converts a valid Sitecore guid list to a aldevel index value.
    /// This means stripping it of all characters and setting the multivalue delimiter.
    /// </summary>
    /// <param name="p_Value">the value to convert</param>
    /// <returns>a string of formatted Guid with the configured separator</returns>
    public string FormatToValidGuidList(string p_Value)
    {
      Precondition.NotNull(p_Value, () => p_Value);
      string value = p_Value.ToLowerInvariant();
      // Leading and trailing pipes are trimmed first so no separator is left at the ends.
      value = value.Trim(new[] {'|'});
      // Example with ";": "{AB-..}|{CD-..}" becomes "ab..;cd..", braces and dashes removed and
      // pipes replaced.
      s_CharactersToReplace.ForEach(pair => value = value.Replace(pair.Key, pair.Value));
      return value;
    }
  }
}
