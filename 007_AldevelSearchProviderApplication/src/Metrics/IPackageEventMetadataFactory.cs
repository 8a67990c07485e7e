/*
 * Declares builders of usage-analytics event metadata for package installation, upgrade (both
 * returning installed-event metadata) and configuration, the latter driven by two flags.
 */
namespace Aldevel.SearchProvider.Applications.Metrics
{
  using Aldevel.UsageAnalyticsClient.ProductMetrics.Events;
  internal interface IPackageEventMetadataFactory
  {

    PackageInstalledEventMetadata CreatePackageUpgradedMetadata();

    PackageInstalledEventMetadata CreatePackageInstalledMetadata();

    PackageConfiguredEventMetadata CreatePackageConfiguredEventMetadata(bool p_IsInitialActivation, bool p_IsFromCommandCenter);

  }
}
