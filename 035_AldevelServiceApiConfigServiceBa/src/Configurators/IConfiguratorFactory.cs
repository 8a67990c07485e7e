/*
 * Declares an internal factory with seven parameterless creation methods, one each for farm,
 * Sitecore credentials, organization, document options, default values, package information and
 * proxy.
 */
using Aldevel.Service.Api.ConfigServiceBase.Activators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Package;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
    internal interface IConfiguratorFactory
    {
        IFarmConfigurator CreateFarm();
        ISitecoreCredentialsConfigurator CreateSitecoreCredentials();
        IOrganizationConfigurator CreateOrganization();
        IDocumentOptionsConfigurator CreateDocumentOptions();
        /// <summary>
        /// The return type is the public IInstanceDefaultValuesConfigurator from the Activators
        /// namespace, which is why that namespace is imported.
        /// </summary>
        IInstanceDefaultValuesConfigurator CreateDefaultValues();
        /// <summary>
        /// Its return type is named as a reader, unlike the configurator types the other methods
        /// return.
        /// </summary>
        IPackageInformationReader CreatePackageInformation();
        IProxyConfigurator CreateProxy();
    }
}
