/*
 * Builds an activation validator by asking the injected configurator factory for the organization,
 * Sitecore credentials and document options configurators, then pairing them with a newly wired
 * cloud license validator. The parameterless constructor supplies a default factory built on a
 * configuration file path builder. Each Create call constructs new instances and caches nothing
 * between calls.
 */
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Configuration.PathBuilders;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
  internal class ActivateInstanceValidatorFactory : IActivateInstanceValidatorFactory
  {
    private readonly IConfiguratorFactory m_ConfiguratorFactory;

    public ActivateInstanceValidatorFactory() : this(new ConfiguratorFactory(new ConfigurationFilePathBuilder()))
    {
    }

    public ActivateInstanceValidatorFactory(IConfiguratorFactory p_ConfiguratorFactory)
    {
      // A null factory is rejected here, so Create can use the field without a check.
      Precondition.NotNull(p_ConfiguratorFactory, () => () => p_ConfiguratorFactory);

      m_ConfiguratorFactory = p_ConfiguratorFactory;
    }

    public IActivateInstanceValidator Create()
    {
      var organizationConfigurator = m_ConfiguratorFactory.CreateOrganization();
      var sitecoreCredentialsConfigurator = m_ConfiguratorFactory.CreateSitecoreCredentials();
      var documentOptionsConfigurator = m_ConfiguratorFactory.CreateDocumentOptions();
      // The license validator is built directly here and is not taken from the configurator
      // factory.
      var cloudLicenseValidator = new CloudLicenseValidator(new CloudPlatformClientFactory(), new AldevelSettings(new SettingsWrapper()), new ConfigurationValueEncrypter(), CriticalExceptionHandler.Instance);

      return new ActivateInstanceValidator(organizationConfigurator, sitecoreCredentialsConfigurator, documentOptionsConfigurator, cloudLicenseValidator);
    }
  }
}
