using System;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Compatibility
{
  /// <summary>
  /// The latest version of Sitecore for which this framework was tested and developed.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  public class LatestSupportedSitecoreVersionAttribute : Attribute
  {
    public Version LatestSupportedSitecoreVersion { get; private set; }

    /// <summary>
    /// Only the first version of a ";"-separated list is kept; "[unknown]" yields 0.0.
    /// </summary>
    public LatestSupportedSitecoreVersionAttribute(string p_LatestSupportedSitecoreVersion)
    {
      Precondition.NotEmpty(p_LatestSupportedSitecoreVersion, () => p_LatestSupportedSitecoreVersion);

      // Invalid formats throw FormatException from the parser when the attribute is read.
      LatestSupportedSitecoreVersion = VersionParser.Parse(p_LatestSupportedSitecoreVersion).First();
    }
  }
}
