using System;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.Assembly
{
  /// This class can be used to locate the AldevelForSitecore UI version in the assembly.
  [AttributeUsage(AttributeTargets.Assembly)]
  public class AldevelForSitecoreSearchUiVersionAttribute : Attribute
  {
    /// This property points to the version of the AldevelForSitecore UI.
    public string AldevelForSitecoreSearchUiVersion { get; }

    /// The constructor that takes a string as an argument.
    /// <param name="p_AldevelForSitecoreSearchUiVersion">The version of the AldevelForSitecore UI.</param>
    public AldevelForSitecoreSearchUiVersionAttribute(string p_AldevelForSitecoreSearchUiVersion)
    {
      // Rejects a missing or empty version at the point the assembly attributes are read.
      Precondition.NotEmpty(p_AldevelForSitecoreSearchUiVersion, () => p_AldevelForSitecoreSearchUiVersion);
      AldevelForSitecoreSearchUiVersion = p_AldevelForSitecoreSearchUiVersion;
    }
  }
}
