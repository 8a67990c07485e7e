namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Package
{
    /// <summary>
    /// Reads the installed package information.
    /// </summary>
    internal interface IPackageInformationReader : IConfigurationReader<PackageInformationValues>
    {
    }
}
