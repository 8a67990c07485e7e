/*
 * Contract for regex matching, extracting one captured group with or without a fallback default,
 * and pattern replacement.
 */
namespace Aldevel.Service.Api.Framework.Helpers
{
  public interface IRegexHelper
  {
    bool IsMatch(string p_String, string p_Pattern);

    string ExtractSingleGroup(string p_String, string p_Pattern);

    string ExtractSingleGroupOrDefault(string p_String, string p_Pattern, string p_Default);

    string Replace(string p_String, string p_PatternToReplace, string p_Replacement);
  }
}
