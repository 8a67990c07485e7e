/*
 * Reads and writes the proxy bypass setting through a configuration file handler, with the
 * validator guarding both directions. Read passes the model from the file through EnsureIsValid
 * before returning it. Write validates at once and wraps the file update in a delegate held by the
 * returned handle, so the update is deferred rather than performed during Write.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy
{
  internal class ProxyConfigurator : IProxyConfigurator
  {
    private readonly IModelValidator<ProxyConfigurationValues> m_Validator;
    private readonly IConfigurationFileHandler<ProxyConfigurationValues> m_BypassProxyHandler;

    internal ProxyConfigurator(IModelValidator<ProxyConfigurationValues> p_Validator, IConfigurationFileHandler<ProxyConfigurationValues> p_BypassProxyHandler)
    {
      Precondition.NotNull(p_Validator, () => p_Validator);
      Precondition.NotNull(p_BypassProxyHandler, () => p_BypassProxyHandler);

      m_Validator = p_Validator;
      m_BypassProxyHandler = p_BypassProxyHandler;
    }

    public ProxyConfigurationValues Read()
    {
      var model = m_BypassProxyHandler.ReadConfigurationFile();
      return m_Validator.EnsureIsValid(model);
    }

    public IConfiguratorHandle Write(ProxyConfigurationValues p_ConfigurationValues)
    {
      m_Validator.Validate(p_ConfigurationValues);
      // Validation failures surface while Write runs, before any handle is created. The lambda
      // captures the values object itself, so changes made to it before the delegate runs are
      // written too.
      return new DelegateConfiguratorHandle(() => m_BypassProxyHandler.UpdateConfigurationFile(p_ConfigurationValues));
    }
  }
}
