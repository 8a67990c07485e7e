using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Implementation of <see cref="ITopResultSitecoreKeyHandler" />.
  /// </summary>
  public class TopResultSitecoreKeyHandler : ITopResultSitecoreKeyHandler
  {
    private const string SITECORE_KEY_FORMAT = "Sitecore top result ({0};{1};{2};{3})";
    /// <summary>
    /// Each part must be non-empty and free of ';', so a value holding ';' produces a key that no
    /// longer parses back; the whole query must be the key, anchored at both ends.
    /// </summary>
    private const string SITECORE_KEY_PARSING_PATTERN = @"^Sitecore\stop\sresult\s\((?<sourcehash>[^;]+);(?<itemid>[^;]+);(?<database>[^;]+);(?<language>[^;]+)\)$";
    /// <summary>
    /// Compiled once, shared by all instances; Regex matching is thread-safe.
    /// </summary>
    private static readonly Regex s_ParseSitecoreKeyPattern = new Regex(SITECORE_KEY_PARSING_PATTERN, RegexOptions.Compiled);
    private const string SOURCE_HASH_GROUP_NAME = "sourcehash";
    private const string ITEM_ID_GROUP_NAME = "itemid";
    private const string DATABASE_GROUP_NAME = "database";
    private const string LANGUAGE_GROUP_NAME = "language";

    /// <summary>
    /// Gets the Sitecore key used for the "specified" parameters.
    /// </summary>
    /// <param name="p_SourceHash">The source hashcode.</param>
    /// <param name="p_ItemId">The source item id.</param>
    /// <param name="p_DatabaseName">The source database name.</param>
    /// <param name="p_Language">The language.</param>
    /// <returns>Sitecore key.</returns>
    public string GetSitecoreKey(string p_SourceHash, string p_ItemId, string p_DatabaseName, string p_Language)
    {
      // Every part must be non-empty, matching the parse pattern, which requires at least one
      // character per group.
      Precondition.NotEmpty(() => p_SourceHash);
      Precondition.NotEmpty(() => p_ItemId);
      Precondition.NotEmpty(() => p_DatabaseName);
      Precondition.NotEmpty(() => p_Language);

      // For example, parts h1, id1, master and en give "Sitecore top result (h1;id1;master;en)".
      return string.Format(SITECORE_KEY_FORMAT, p_SourceHash, p_ItemId, p_DatabaseName, p_Language);
    }

    /// <summary>
    /// Parses the Sitecore key that may be present in a specified value. <see cref="GetSitecoreKey" />.
    /// </summary>
    /// <param name="p_Value">The value that may contain a Sitecore key.</param>
    /// <param name="p_Key">The parsed Sitecore key.</param>
    /// <returns><c>true</c> if the specified value contains a Sitecore key; <c>false</c> otherwise.</returns>
    public bool TryParseSitecoreKey(string p_Value, out TopResultSitecoreKey p_Key)
    {
      // Null or empty input returns false with a null key and never reaches the regex.
      p_Key = null;
      bool result = false;
      if (!string.IsNullOrEmpty(p_Value))
      {
        Match match = s_ParseSitecoreKeyPattern.Match(p_Value);
        if (match.Success)
        {
          p_Key = new TopResultSitecoreKey
          {
            SourceHash = match.Groups[SOURCE_HASH_GROUP_NAME].Value,
            ItemId = match.Groups[ITEM_ID_GROUP_NAME].Value,
            DatabaseName = match.Groups[DATABASE_GROUP_NAME].Value,
            Language = match.Groups[LANGUAGE_GROUP_NAME].Value
          };
          result = true;
        }
      }
      return result;
    }
  }
}
