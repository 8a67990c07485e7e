/*
 * Splits a version string at its first space into a Version parsed by VersionParser and free
 * revision text, and ToString joins the two back together.
 */
#region using

using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;

#endregion

namespace Aldevel.Framework.Utils
{
  public class SitecoreVersion
  {
    public string RevisionText { get; private set; }
    public Version Version { get; private set; }

    public SitecoreVersion(string p_SitecoreVersion)
    {
      Precondition.NotEmpty(p_SitecoreVersion, () => p_SitecoreVersion);

      // With a limit of 2, "8.2 rev. 123" gives "8.2" and "rev. 123", while a string without
      // spaces gives one part and empty revision text.
      string[] versionParts = p_SitecoreVersion.Split(new[] {' '}, 2);
      if (versionParts.Length == 2)
      {
        SetVersionValues(versionParts[0], versionParts[1]);
      }
      else
      {
        SetVersionValues(p_SitecoreVersion, "");
      }
    }

    private void SetVersionValues(string p_Version, string p_Revision)
    {
      RevisionText = p_Revision;
      // First throws if VersionParser yields no versions, so an unparsable version part makes the
      // constructor fail.
      Version = VersionParser.Parse(p_Version).First();
    }

    public override string ToString()
    {
      // The separating space is added only when revision text is present.
      return Version?.ToString() + (string.IsNullOrEmpty(RevisionText) ? "" : " " + RevisionText);
    }
  }
}
