/*
 * Recognises dynamic placeholder keys of the form parent_dynamic_suffix and recovers the parent
 * part. The public method fails on null or empty input, cuts a slash path down to its last segment
 * and runs one shared compiled pattern over it. On failure the out value is a fixed error text,
 * never null.
 */
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.ExperienceEditor.Helpers
{
  public class DynamicPlaceholderKeyHelper : IDynamicPlaceholderKeyHelper
  {
    private const string EXTRACTED_PLACEHOLDER_SETTINGS_KEY_GROUP = "parent";
    private const string ALLOWED_PLACEHOLDER_SETTINGS_CHARACTERS = @"[-_{}a-zA-Z0-9]+";
    private const string INVALID_DYNAMIC_PLACEHOLDER_KEY = "Invalid dynamic placeholder";    

    /// <summary>
    /// The pattern is unanchored, and the parent group is greedy over a set that includes
    /// underscores, so main_dynamic_x_dynamic_y yields main_dynamic_x.
    /// </summary>
    private static readonly Regex s_DynamicKeyRegex = new Regex(string.Format(@"(?<{0}>{1})_dynamic_{1}", EXTRACTED_PLACEHOLDER_SETTINGS_KEY_GROUP, ALLOWED_PLACEHOLDER_SETTINGS_CHARACTERS), RegexOptions.Compiled);

    public bool TryGetUnderlyingDynamicPlaceholderKey(string p_PlaceholderKey, out string p_UnderlyingPlaceholderKey)
    {
      if (!string.IsNullOrEmpty(p_PlaceholderKey))
      {
        return ExtractUnderlyingDynamicPlaceholderKey(GetPlaceholderKeyFromPlaceholderPath(p_PlaceholderKey), out p_UnderlyingPlaceholderKey);
      }

      p_UnderlyingPlaceholderKey = INVALID_DYNAMIC_PLACEHOLDER_KEY;
      return false;
    }

    private bool ExtractUnderlyingDynamicPlaceholderKey(string p_PlaceholderKey, out string p_UnderlyingPlaceholderKey)
    {
      Match match = s_DynamicKeyRegex.Match(p_PlaceholderKey);

      bool isMatch = match.Success && match.Groups.Count > 0;

      p_UnderlyingPlaceholderKey = isMatch ? match.Groups[EXTRACTED_PLACEHOLDER_SETTINGS_KEY_GROUP].Value : INVALID_DYNAMIC_PLACEHOLDER_KEY;
      return isMatch;
    }

    private string GetPlaceholderKeyFromPlaceholderPath(string p_PlaceholderKey)
    {
      int lastIndexOfPlaceholderPathSeparator = p_PlaceholderKey.LastIndexOf('/');

      if (lastIndexOfPlaceholderPathSeparator == -1)
      {
        return p_PlaceholderKey;
      }

      // The slash is kept, so /main/body_dynamic_2 becomes /body_dynamic_2, and the match then
      // begins after the slash, yielding body.
      return p_PlaceholderKey.Substring(lastIndexOfPlaceholderPathSeparator);
    }
  }
}
