/*
 * Builds package information by asking the injected version resolver for the Aldevel for Sitecore
 * version string on every Read call. Nothing is cached, and the constructor rejects a null
 * resolver through Precondition.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Package
{
  internal class PackageInformationReader : IPackageInformationReader
  {
    private readonly IAldevelForSitecoreVersionResolver m_AldevelForSitecoreVersionResolver;

    internal PackageInformationReader(IAldevelForSitecoreVersionResolver p_VersionResolver)
    {
      Precondition.NotNull(p_VersionResolver, () => p_VersionResolver);

      m_AldevelForSitecoreVersionResolver = p_VersionResolver;
    }

    public PackageInformationValues Read()
    {
      return new PackageInformationValues()
      {
        AldevelForSitecoreVersion = m_AldevelForSitecoreVersionResolver.GetAldevelForSitecoreVersionAsString()
      };
    }
  }
}
