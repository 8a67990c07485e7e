/*
 * Holds the Aldevel for Sitecore version string that PackageInformationReader fills in.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Package
{
  internal class PackageInformationValues
  {
    public string AldevelForSitecoreVersion { get; set; }
  }
}
