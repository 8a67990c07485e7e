/*
 * Works out, once at construction, how the running Sitecore version relates to the versions this
 * Aldevel package expects, and exposes those inputs and the verdict as read-only properties. The
 * verdict is a DiagnosticState holding a message and a severity class: info when fully compatible,
 * warn when Sitecore is newer than the latest supported version, and error otherwise.
 */
using System;
using System.Collections.Generic;

using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Admin
{
  public class VersionCompatibilityResolver : IVersionCompatibilityResolver
  {
    public SitecoreVersion SitecoreVersion { get; private set; }
    public Version AldevelForSitecoreVersion { get; private set; }
    public IEnumerable<Version> ExpectedSitecoreVersions { get; private set; }
    public Version LatestSupportedSitecoreVersion { get; private set; }
    public DiagnosticState CompatibilityDiagnosticState { get; private set; }

    public VersionCompatibilityResolver()
    {
      AldevelForSitecoreVersionResolver aldevelForSitecoreVersionResolver = new AldevelForSitecoreVersionResolver();
      AboutWrapper aboutWrapper = new AboutWrapper();

      AldevelForSitecoreVersion = aldevelForSitecoreVersionResolver.AldevelForSitecoreVersion;
      var sitecoreVersion = aboutWrapper.GetVersionNumber(true);
      SitecoreVersion = new SitecoreVersion(sitecoreVersion);
      ExpectedSitecoreVersions = aldevelForSitecoreVersionResolver.ExpectedSitecoreVersions;
      LatestSupportedSitecoreVersion = aldevelForSitecoreVersionResolver.LatestSupportedSitecoreVersion;

      VersionCompatibilityUtilities versionCompatibilityUtilities = new VersionCompatibilityUtilities();

      // Full compatibility is checked first; the newer-than-supported branch is reached only when
      // this check fails.
      if (versionCompatibilityUtilities.IsFullyCompatible(SitecoreVersion.Version, ExpectedSitecoreVersions))
      {
        CompatibilityDiagnosticState = new DiagnosticState("these versions are compatible", "info");
      }
      else if (versionCompatibilityUtilities.IsNewerThanLatestVersionSupportedByCurrentAldevelPackage(SitecoreVersion.Version, ExpectedSitecoreVersions, LatestSupportedSitecoreVersion))
      {
        var closestSupportedVersion = versionCompatibilityUtilities.GetClosestSupportedVersion(SitecoreVersion.Version, ExpectedSitecoreVersions, LatestSupportedSitecoreVersion);
        CompatibilityDiagnosticState = new DiagnosticState(String.Format("the Sitecore version is not supported yet. The latest supported version is {0}.", closestSupportedVersion), "warn");
      }
      else
      {
        // Expected versions are joined with " or ", e.g. versions 8.1 and 8.2 give "Sitecore 8.1
        // or 8.2 is expected."
        CompatibilityDiagnosticState = new DiagnosticState(String.Format("these versions are incompatible. Sitecore {0} is expected.", String.Join(" or ", ExpectedSitecoreVersions)), "error");
      }
    }
  }
}
