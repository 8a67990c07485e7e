/*
 * Parses a ";"-separated list of versions, skipping empty entries and matching "[unknown]"
 * case-insensitively. For example, "8.1;[unknown];9.0" gives 8.1, 0.0 and 9.0.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Compatibility
{
  public static class VersionParser
  {
    private const string UNKNOWN_SITECORE_VERSION = "[unknown]";

    /// <summary>
    /// As an iterator, it runs its check and its parsing only when enumerated, and again on each
    /// enumeration.
    /// </summary>
    public static IEnumerable<Version> Parse(string p_Versions)
    {
      Precondition.NotEmpty(p_Versions, () => p_Versions);

      var versionAsStrings = p_Versions.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

      foreach (var versionAsString in versionAsStrings)
      {
        if (string.Equals(versionAsString, UNKNOWN_SITECORE_VERSION, StringComparison.InvariantCultureIgnoreCase))
        {
          yield return new Version();
          continue;
        }

        if (Version.TryParse(versionAsString, out var version))
        {
          yield return version;
          continue;
        }

        // Version.TryParse needs at least two parts, so an entry such as "8" on its own lands
        // here.
        throw new FormatException($"The version '{versionAsString}' has an invalid format.");
      }
    }
  }
}
