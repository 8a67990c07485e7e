using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;

using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchProvider.Applications
{
  /// <summary>
  /// Utilities to manage version compatibilities for different versions
  /// of the Sitecore framework.
  /// </summary>
  public class VersionCompatibilityUtilities
  {
    private const string KNOWN_INVALID_VERSION = "7.0.130424";

    private readonly Version m_KnownInvalidVersion;

    /// <summary>
    /// Initializes a new instance of the <see cref="VersionCompatibilityUtilities"/> class.
    /// </summary>
    public VersionCompatibilityUtilities()
    {
      m_KnownInvalidVersion = VersionParser.Parse(KNOWN_INVALID_VERSION).First();
    }

    /// <summary>
    /// Returns whether the current version is explicitly compatible with the Aldevel Package.
    ///
    /// For the purposes of this method, we assume:
    /// * That the Aldevel package is backward compatible with each version of the package.
    /// * That the Aldevel package is not forward compatible with a new version even if its particular enough to
    /// seem like a horrible idea to actually add another version number.
    ///
    /// For example, say that the Aldevel Pacakge knows it is compatible with any Sitecore 8.1 and we get as a version
    /// 8.2. Said version is considered non-compatible.
    ///
    /// Example: Let's say that the expected versions are 8.1.140724 and 8.1.140820, and the running version
    /// happens to be 8.1.140922, then:
    /// {8.1.140922}.IsFullyCompatible({8.1.140724, 8.1.140820}) == false
    /// </summary>
    public bool IsFullyCompatible(Version p_CurrentSitecoreVersion, IEnumerable<Version> p_ExpectedSitecoreVersions)
    {
      Precondition.NotNull(p_CurrentSitecoreVersion, () => p_CurrentSitecoreVersion);
      Precondition.NotNull(p_ExpectedSitecoreVersions, () => p_ExpectedSitecoreVersions);

      Version latestVersionForSameMajorMinor = GetLatestSupportedVersionForSameMajorAndMinor(
        p_CurrentSitecoreVersion,
        p_ExpectedSitecoreVersions
      );

      return !IsKnownInvalidVersion(p_CurrentSitecoreVersion)
        && latestVersionForSameMajorMinor != null
        // Since we assume the versions are backward compatible, if we're there the versions are fully compatible.
        && !(latestVersionForSameMajorMinor.Build < p_CurrentSitecoreVersion.Build);
    }

    /// <summary>
    /// Returns whether the current version is newer than any version supported by the current aldevel package.
    /// </summary>
    /// <param name="p_CurrentSitecoreVersion">The current version of the solution Numerical Version.</param>
    /// <param name="p_ExpectedSitecoreVersions">The Sitecore versions that are expected by the current Aldevel Package.</param>
    /// <param name="p_LatestSupportedSitecoreVersion">The latest version supported by the current Aldevel Package.</param>
    /// <returns>Whether the current version is newer than any version supported by the current aldevel package.</returns>
    public bool IsNewerThanLatestVersionSupportedByCurrentAldevelPackage(
      Version p_CurrentSitecoreVersion,
      IEnumerable<Version> p_ExpectedSitecoreVersions,
      Version p_LatestSupportedSitecoreVersion
    )
    {
      Precondition.NotNull(p_CurrentSitecoreVersion, () => p_CurrentSitecoreVersion);
      Precondition.NotNull(p_ExpectedSitecoreVersions, () => p_ExpectedSitecoreVersions);

      Version latestVersionForSameMajorMinor = GetLatestSupportedVersionForSameMajorAndMinor(
        p_CurrentSitecoreVersion,
        p_ExpectedSitecoreVersions
      );

      return !IsKnownInvalidVersion(p_CurrentSitecoreVersion) &&
        (    IsBuildNewer(p_CurrentSitecoreVersion, latestVersionForSameMajorMinor)
          || IsMajorOrMinorNewerThanLatestSupported(p_CurrentSitecoreVersion, p_LatestSupportedSitecoreVersion)
        );
    }

    /// <summary>
    /// Returns the version we're closest to a supported version.
    /// </summary>
    /// <param name="p_CurrentSitecoreVersion">The current version of the solution Numerical Version.</param>
    /// <param name="p_ExpectedSitecoreVersions">The Sitecore versions that are expected by the current Aldevel Package.</param>
    /// <param name="p_LatestSupportedSitecoreVersion">The latest version supported by the current Aldevel Package.</param>
    /// <returns>The version we're closest to a supported version.</returns>
    /// <remarks>
    /// We intentionally do not check for the compatible version being ok. If the compatible version is not ok, it will return that version too. This is because
    /// if we're in the logic on it being not ok, then the version is guaranteed to be not ok.
    /// </remarks>
    public Version GetClosestSupportedVersion(
      Version p_CurrentSitecoreVersion,
      IEnumerable<Version> p_ExpectedSitecoreVersions,
      Version p_LatestSupportedSitecoreVersion
    )
    {
      Precondition.NotNull(p_CurrentSitecoreVersion, () => p_CurrentSitecoreVersion);
      Precondition.NotNull(p_ExpectedSitecoreVersions, () => p_ExpectedSitecoreVersions);

      Version latestVersionForSameMajorMinor = GetLatestSupportedVersionForSameMajorAndMinor(
        p_CurrentSitecoreVersion,
        p_ExpectedSitecoreVersions
      );

      Version closestSupportedVersion = null;
      if (IsBuildNewer(p_CurrentSitecoreVersion, latestVersionForSameMajorMinor))
      {
        closestSupportedVersion = latestVersionForSameMajorMinor;
      }
      else if (IsMajorOrMinorNewerThanLatestSupported(p_CurrentSitecoreVersion, p_LatestSupportedSitecoreVersion))
      {
        closestSupportedVersion = p_LatestSupportedSitecoreVersion;
      }

      return closestSupportedVersion;
    }

    private bool IsKnownInvalidVersion(Version p_CurrentSitecoreVersion)
    {
      return p_CurrentSitecoreVersion.Major == m_KnownInvalidVersion.Major
        && p_CurrentSitecoreVersion.Minor == m_KnownInvalidVersion.Minor
        && p_CurrentSitecoreVersion.Build == m_KnownInvalidVersion.Build;
    }

    private Version GetLatestSupportedVersionForSameMajorAndMinor(Version p_VersionToFind, IEnumerable<Version> p_PossibleVersions)
    {
      return p_PossibleVersions.Where(possibleVersion =>
        possibleVersion.Major == p_VersionToFind.Major && possibleVersion.Minor == p_VersionToFind.Minor
      ).OrderByDescending(possibleVersion => possibleVersion.Build).FirstOrDefault();
    }

    private bool IsBuildNewer(Version p_CurrentSitecoreVersion, Version p_ExpectedSitecoreVersion)
    {
      return p_ExpectedSitecoreVersion != null && p_CurrentSitecoreVersion.Build > p_ExpectedSitecoreVersion.Build;
    }

    /// <summary>
    /// Returns whether the major or minor is greater than the latest supported.
    /// </summary>
    /// <param name="p_CurrentSitecoreVersion">The current version.</param>
    /// <param name="p_LatestSupportedSitecoreVersion">The latest supported version.</param>
    private bool IsMajorOrMinorNewerThanLatestSupported(Version p_CurrentSitecoreVersion, Version p_LatestSupportedSitecoreVersion)
    {
      return p_LatestSupportedSitecoreVersion != null
        && (    p_CurrentSitecoreVersion.Major > p_LatestSupportedSitecoreVersion.Major
             || (    p_CurrentSitecoreVersion.Major == p_LatestSupportedSitecoreVersion.Major
                  && p_CurrentSitecoreVersion.Minor > p_LatestSupportedSitecoreVersion.Minor
                )
          );
    }
  }
}
