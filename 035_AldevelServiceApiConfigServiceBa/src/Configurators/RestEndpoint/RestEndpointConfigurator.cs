/*
 * Reads and writes the REST endpoint settings through a configuration file handler. Unlike the
 * proxy configurator, Read returns the handler's model directly without calling EnsureIsValid.
 * Write validates the values first and then wraps the file update in a delegate inside the
 * returned handle, so the update happens only when that delegate is invoked.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Xml;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.RestEndpoint
{
  internal class RestEndpointConfigurator : IRestEndpointConfigurator
  {
    private readonly IModelValidator<RestEndpointConfigurationValues> m_ModelValidator;
    private readonly IConfigurationFileHandler<RestEndpointConfigurationValues> m_ConfigurationFileHandler;

    internal RestEndpointConfigurator(IModelValidator<RestEndpointConfigurationValues> p_ModelValidator, IConfigurationFileHandler<RestEndpointConfigurationValues> p_ConfigurationFileHandler)
    {
      Precondition.NotNull(p_ModelValidator, () => p_ModelValidator);
      Precondition.NotNull(p_ConfigurationFileHandler, () => p_ConfigurationFileHandler);

      m_ModelValidator = p_ModelValidator;
      m_ConfigurationFileHandler = p_ConfigurationFileHandler;
    }

    public RestEndpointConfigurationValues Read()
    {
      return m_ConfigurationFileHandler.ReadConfigurationFile();
    }

    public IConfiguratorHandle Write(RestEndpointConfigurationValues p_ConfigurationValues)
    {
      // A null model throws here, so no handle is ever returned for it.
      m_ModelValidator.Validate(p_ConfigurationValues);

      return new DelegateConfiguratorHandle(() => m_ConfigurationFileHandler.UpdateConfigurationFile(p_ConfigurationValues));
    }
  }
}
