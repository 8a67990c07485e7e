/*
 * Maps field names between the platform's form and the index's form, in both directions.
 * TranslateToAldevelFormat builds the index name, and GetIndexFieldName calls it with the "@"
 * query prefix. TranslateToSitecoreFormat strips the prefix, the source hash and the escaping
 * again. Both directions first ask KeepsItsName whether a name is left untouched. FieldMap and
 * IndexNamesBuilder are optional properties that may be set after construction; when escaping,
 * they decide whether to add the hashed source suffix and build it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Configuration;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Fields
{
  /// <summary>
  /// Translates Sitecore field names to the index's field names and back. The platform's own
  /// fields and the external fields of the field map keep their names; any other field becomes
  /// "f", its lower-case name with every character outside a-w, y, z and 0-9 written as "x" and two
  /// hexadecimal digits ("xu" and four above 0xFF), then, for a source-specific field, the hashed
  /// source name.
  /// </summary>
  public class AldevelFieldNameTranslator : AbstractFieldNameTranslator, IFieldNameTranslator
  {
    private const string FIELD_PREFIX = "f";
    private const string QUERY_PREFIX = "@";

    /// <summary>
    /// Built once on first use and shared by all instances. With the case-insensitive comparer,
    /// "Title" and "title" both match, and TryGetValue hands back the spelling stored in the set.
    /// </summary>
    private static readonly Lazy<HashSet<string>> s_PlatformFieldNames = new Lazy<HashSet<string>>(
      () => new HashSet<string>(DefaultFieldsCloudPlatform.GetFieldsList().Select(field => field.AldevelFieldName), StringComparer.OrdinalIgnoreCase));

    public IIndexNamesBuilder IndexNamesBuilder { get; set; }

    public IAldevelFieldMap FieldMap { get; set; }

    public AldevelFieldNameTranslator()
    {
    }

    public AldevelFieldNameTranslator(IIndexNamesBuilder p_IndexNamesBuilder)
    {
      IndexNamesBuilder = p_IndexNamesBuilder;
    }

    public override string GetIndexFieldName(string p_FieldName)
    {
      return TranslateToAldevelFormat(p_FieldName, true);
    }

    public string TranslateToAldevelFormat(string p_SitecoreFieldName)
    {
      return TranslateToAldevelFormat(p_SitecoreFieldName, false);
    }

    public string TranslateToAldevelFormat(string p_SitecoreFieldName, bool p_UsePrefix)
    {
      // Null and empty names pass through unchanged, in this direction and in the reverse one.
      if (string.IsNullOrEmpty(p_SitecoreFieldName))
      {
        return p_SitecoreFieldName;
      }

      // Every leading "@" is dropped, so "@@My Field" and "My Field" translate alike. Example: "My
      // Field", when not kept and source-specific, becomes "fmyx20field" followed by the hash, and
      // "@fmyx20field" plus the hash with the prefix.
      string name = p_SitecoreFieldName.TrimStart('@');
      // A platform field keeps the platform's own name (its case too).
      string translatedName = KeepsItsName(name)
        ? (s_PlatformFieldNames.Value.TryGetValue(name, out string platformName) ? platformName : name)
        : FIELD_PREFIX + Escape(name) + (IsSourceSpecific(name) ? GetHashedSourceName() : "");

      return p_UsePrefix ? QUERY_PREFIX + translatedName : translatedName;
    }

    public string TranslateToSitecoreFormat(string p_AldevelFieldName)
    {
      if (string.IsNullOrEmpty(p_AldevelFieldName))
      {
        return p_AldevelFieldName;
      }

      string name = p_AldevelFieldName.TrimStart('@');
      // A name without the "f" prefix is taken to be in platform form already and is returned
      // without its "@".
      if (KeepsItsName(name) || !name.StartsWith(FIELD_PREFIX, StringComparison.Ordinal))
      {
        return name;
      }

      string escapedName = name.Substring(FIELD_PREFIX.Length);
      string hashedSourceName = GetHashedSourceName();
      // The hash is stripped only when some text would remain before it. With no
      // IndexNamesBuilder, or one returning null, the hash is empty and nothing is stripped.
      if (hashedSourceName.Length > 0 && escapedName.Length > hashedSourceName.Length && escapedName.EndsWith(hashedSourceName, StringComparison.Ordinal))
      {
        escapedName = escapedName.Substring(0, escapedName.Length - hashedSourceName.Length);
      }

      // Escaping lower-cased the name, so "fmyx20field" comes back as "my field". An invalid
      // escape returns the name with its "f" prefix kept.
      return Unescape(escapedName) ?? name;
    }

    private bool KeepsItsName(string p_Name)
    {
      return s_PlatformFieldNames.Value.Contains(p_Name) || (FieldMap != null && FieldMap.IsExternalAldevelSpecificField(p_Name));
    }

    private bool IsSourceSpecific(string p_Name)
    {
      // Without a field map, every escaped field gets the source hash.
      return FieldMap == null || FieldMap.IsSourceSpecificField(p_Name);
    }

    private string GetHashedSourceName()
    {
      return IndexNamesBuilder != null ? IndexNamesBuilder.BuildHashedSourceName() ?? "" : "";
    }

    private static string Escape(string p_Name)
    {
      var escaped = new StringBuilder();
      // Example: "é" (0xE9) becomes "xe9", a literal "x" becomes "x78", and a character above 0xFF
      // such as 0x4E2D becomes "xu4e2d".
      foreach (char character in p_Name.ToLowerInvariant())
      {
        if ((character >= 'a' && character <= 'z' && character != 'x') || (character >= '0' && character <= '9'))
        {
          escaped.Append(character);
        }
        else
        {
          escaped.Append(character <= 0xFF ? "x" + ((int) character).ToString("x2") : "xu" + ((int) character).ToString("x4"));
        }
      }
      return escaped.ToString();
    }

    /// <summary>
    /// Gives null when the text is not an escaped name.
    /// </summary>
    private static string Unescape(string p_EscapedName)
    {
      var name = new StringBuilder();
      for (int i = 0; i < p_EscapedName.Length; i++)
      {
        if (p_EscapedName[i] != 'x')
        {
          name.Append(p_EscapedName[i]);
          continue;
        }
        // A "u" after "x" can only start the four-digit form, because a two-digit escape starts
        // with a hex digit and "u" is not one.
        bool isLong = i + 1 < p_EscapedName.Length && p_EscapedName[i + 1] == 'u';
        int start = isLong ? i + 2 : i + 1;
        int length = isLong ? 4 : 2;
        int code;
        // A truncated escape or digits that are not hex, such as "xzz", make the whole name
        // invalid.
        if (start + length > p_EscapedName.Length || !int.TryParse(p_EscapedName.Substring(start, length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
        {
          return null;
        }
        name.Append((char) code);
        // Moves past the escape; the loop's increment then lands on the first unread character.
        i = start + length - 1;
      }
      return name.ToString();
    }
  }
}
