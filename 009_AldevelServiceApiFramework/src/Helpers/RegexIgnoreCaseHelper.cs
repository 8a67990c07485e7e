using System.Text.RegularExpressions;

namespace Aldevel.Service.Api.Framework.Helpers
{
  /// <summary>
  /// Regular expressions matched without regard to case.
  /// </summary>
  public class RegexIgnoreCaseHelper : IRegexHelper
  {
    public bool IsMatch(string p_String, string p_Pattern)
    {
      return Regex.IsMatch(p_String, p_Pattern, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// The first group of the first match; null when nothing matches.
    /// </summary>
    public string ExtractSingleGroup(string p_String, string p_Pattern)
    {
      Match match = Regex.Match(p_String ?? "", p_Pattern, RegexOptions.IgnoreCase);
      return match.Success ? match.Groups[1].Value : null;
    }

    public string ExtractSingleGroupOrDefault(string p_String, string p_Pattern, string p_Default)
    {
      return ExtractSingleGroup(p_String, p_Pattern) ?? p_Default;
    }

    public string Replace(string p_String, string p_PatternToReplace, string p_Replacement)
    {
      return Regex.Replace(p_String, p_PatternToReplace, p_Replacement, RegexOptions.IgnoreCase);
    }
  }
}
