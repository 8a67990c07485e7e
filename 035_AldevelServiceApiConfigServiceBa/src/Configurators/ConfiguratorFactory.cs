/*
 * Builds each configurator from fresh validators, XML handlers and file handlers on every call.
 * Nothing is cached, so two calls return independent object graphs. Each file handler pairs one
 * path from the path builder with one XML handler. Several handlers target the same search
 * provider file through different XML handlers: document options, farm, credentials, organization
 * and index location. CreateDefaultValues reuses the other create methods, so it gets its own
 * copies of those configurators.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Configuration;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Configuration.PathBuilders;
using Aldevel.Service.Api.ConfigServiceBase.Activators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.IndexLocation;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Package;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.RestEndpoint;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials;
using Aldevel.Service.Api.Framework.Security;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
  [ExcludeFromCodeCoverage]
  internal class ConfiguratorFactory : IConfiguratorFactory
  {
    #region Members

    /// <summary>
    /// Supplies the search provider, REST and cloud platform paths. It is asked again for every
    /// handler rather than once per factory.
    /// </summary>
    private readonly IConfigurationFilePathBuilder m_ConfigurationFilePathBuilder;

    #endregion

    #region Constructors

    /// <summary>
    /// Uses the default ConfigurationFilePathBuilder.
    /// </summary>
    public ConfiguratorFactory()
      : this(new ConfigurationFilePathBuilder())
    {
    }

    /// <summary>
    /// Lets a caller supply another path builder. Null is rejected by the precondition.
    /// </summary>
    public ConfiguratorFactory(IConfigurationFilePathBuilder p_ConfigurationFilePathBuilder)
    {
      Precondition.NotNull(p_ConfigurationFilePathBuilder, () => () => p_ConfigurationFilePathBuilder);

      m_ConfigurationFilePathBuilder = p_ConfigurationFilePathBuilder;
    }

    #endregion

    #region Implementation of IConfiguratorFactory

    /// <summary>
    /// Document options get two handlers on the same search provider file that differ only in their
    /// XML handler, the security one and the body one.
    /// </summary>
    public IDocumentOptionsConfigurator CreateDocumentOptions()
    {
      return new DocumentOptionsConfigurator(new DocumentOptionsValidator(),
                                             new ConfigurationFileHandler<DocumentOptionsConfigurationValues>(m_ConfigurationFilePathBuilder.BuildSearchProviderPath(),
                                                                                                              new DocumentOptionsConfigurationValuesSecurityXmlHandler()),
                                             new ConfigurationFileHandler<DocumentOptionsConfigurationValues>(m_ConfigurationFilePathBuilder.BuildSearchProviderPath(),
                                                                                                              new DocumentOptionsConfigurationValuesBodyXmlHandler()));
    }

    /// <summary>
    /// Proxy settings are read from and written to the REST file.
    /// </summary>
    public IProxyConfigurator CreateProxy()
    {
      return new ProxyConfigurator(new ProxyValidator(),
                                   new ConfigurationFileHandler<ProxyConfigurationValues>(m_ConfigurationFilePathBuilder.BuildRestPath(),
                                                                                          new ProxyConfigurationValuesBypassProxyXmlHandler()));
    }

    /// <summary>
    /// The farm configurator is the only one here given a SitecoreFactoryWrapper, which it uses to
    /// read the effective farm name from the loaded configuration.
    /// </summary>
    public IFarmConfigurator CreateFarm()
    {
      return new FarmConfigurator(new FarmValidator(),
                                  new ConfigurationFileHandler<FarmConfigurationValues>(m_ConfigurationFilePathBuilder.BuildSearchProviderPath(),
                                                                                        new FarmConfigurationValuesXmlHandler()),
                                  new SitecoreFactoryWrapper());
    }

    /// <summary>
    /// Two validators are passed. SitecoreCredentialsValidator checks that both fields are present,
    /// and CredentialsValidator tests the username and password themselves.
    /// </summary>
    public ISitecoreCredentialsConfigurator CreateSitecoreCredentials()
    {
      return new SitecoreCredentialsConfigurator(new SitecoreCredentialsValidator(),
                                                 new CredentialsValidator(),
                                                 new ConfigurationFileHandler<SitecoreCredentialsConfigurationValues>(m_ConfigurationFilePathBuilder.BuildSearchProviderPath(),
                                                                                                                      new SitecoreCredentialsConfigurationValuesXmlHandler()));
    }

    /// <summary>
    /// The organization configurator uses handlers on all three files: cloud platform, REST and the
    /// search provider index part. It also gets the document options security handler on the search
    /// provider file. Its CloudLicenseValidator gets its own client factory, settings and
    /// encrypter, plus the shared CriticalExceptionHandler.Instance.
    /// </summary>
    public IOrganizationConfigurator CreateOrganization()
    {
      return new OrganizationConfigurator(new OrganizationValidator(),
                                          new ConfigurationFileHandler<OrganizationConfigurationValues>(m_ConfigurationFilePathBuilder.BuildCloudPlatformPath(),
                                                                                                        new OrganizationConfigurationValuesXmlHandler()),
                                          new ConfigurationFileHandler<OrganizationConfigurationValues>(m_ConfigurationFilePathBuilder.BuildRestPath(),
                                                                                                        new OrganizationConfigurationValuesRestXmlHandler()),
                                          new ConfigurationFileHandler<OrganizationConfigurationValues>(m_ConfigurationFilePathBuilder.BuildSearchProviderPath(),
                                                                                                        new OrganizationConfigurationValuesIndexXmlHandler()),
                                          new ConfigurationFileHandler<DocumentOptionsConfigurationValues>(m_ConfigurationFilePathBuilder.BuildSearchProviderPath(),
                                                                                                           new DocumentOptionsConfigurationValuesSecurityXmlHandler()),
                                          new CloudLicenseValidator(new CloudPlatformClientFactory(),
                                                                    new AldevelSettings(new SettingsWrapper()),
                                                                    new ConfigurationValueEncrypter(),
                                                                    CriticalExceptionHandler.Instance),
                                          new AldevelIndexFetcher());
    }

    /// <summary>
    /// REST endpoint settings use the REST file.
    /// </summary>
    public IRestEndpointConfigurator CreateRestEndpoint()
    {
      return new RestEndpointConfigurator(new RestEndpointValidator(),
                                          new ConfigurationFileHandler<RestEndpointConfigurationValues>(m_ConfigurationFilePathBuilder.BuildRestPath(),
                                                                                                        new RestEndpointConfigurationValuesXmlHandler()));
    }

    /// <summary>
    /// Index location settings use the search provider file.
    /// </summary>
    public IIndexLocationConfigurator CreateIndexLocation()
    {
      return new IndexLocationConfigurator(new IndexLocationValidator(),
                                           new ConfigurationFileHandler<IndexLocationConfigurationValues>(m_ConfigurationFilePathBuilder.BuildSearchProviderPath(),
                                                                                                          new IndexLocationConfigurationValuesXmlHandler()));
    }

    /// <summary>
    /// Composes four configurators built by the methods above, so it reads and writes through the
    /// same files and handlers they set up. A fresh settings object is created here as well.
    /// </summary>
    public IInstanceDefaultValuesConfigurator CreateDefaultValues()
    {
      return new InstanceDefaultValuesConfigurator(CreateOrganization(),
                                                   CreateDocumentOptions(),
                                                   CreateRestEndpoint(),
                                                   CreateIndexLocation(),
                                                   new AldevelSettings(new SettingsWrapper()));
    }

    /// <summary>
    /// Only reads package information. The version resolver is its sole dependency.
    /// </summary>
    public IPackageInformationReader CreatePackageInformation()
    {
      return new PackageInformationReader(new AldevelForSitecoreVersionResolver());
    }

    #endregion
  }
}
