/*
 * Exposes a GET endpoint under the "package" route prefix that reports the Aldevel for Sitecore
 * version of the current package. GetAldevelPackageInformation reads PackageInformationValues
 * through a package-information configurator created by the injected factory. It then copies the
 * version into a GetPackageInformationResponse. A new configurator is created on each call, so
 * nothing is kept between requests.
 */
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.ConfigService.Api.v1.Models;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Package;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Controllers
{
  /// <summary>
  /// Operations on the current Aldevel for Sitecore package.
  /// </summary>
  [AldevelRoutePrefix("package")]
  public class PackageV1Controller : AldevelVersionedController
  {
    private readonly IConfiguratorFactory m_ConfiguratorFactory;

    public PackageV1Controller() : this(new ConfiguratorFactory())
    {
    }

    /// <summary>
    /// Lets a different configurator factory be supplied; the argument goes through
    /// Precondition.NotNull before it is stored.
    /// </summary>
    internal PackageV1Controller(IConfiguratorFactory p_ConfiguratorFactory)
    {
      Precondition.NotNull(p_ConfiguratorFactory, () => p_ConfiguratorFactory);

      m_ConfiguratorFactory = p_ConfiguratorFactory;
    }

    #region GetPackageInformation

    /// <summary>
    /// Returns the current package information.
    /// </summary>
    [HttpGet]
    [AldevelRoute("")]
    public GetPackageInformationResponse GetAldevelPackageInformation()
    {
      return ConvertToGetPackageInformationResponse(ReadPackageInformationValues());
    }

    private PackageInformationValues ReadPackageInformationValues()
    {
      return m_ConfiguratorFactory.CreatePackageInformation().Read();
    }

    private GetPackageInformationResponse ConvertToGetPackageInformationResponse(PackageInformationValues p_Values)
    {
      // Only AldevelForSitecoreVersion is copied from the values that were read.
      return new GetPackageInformationResponse
      {
        AldevelForSitecoreVersion = p_Values.AldevelForSitecoreVersion
      };
    }

    #endregion
  }
}
