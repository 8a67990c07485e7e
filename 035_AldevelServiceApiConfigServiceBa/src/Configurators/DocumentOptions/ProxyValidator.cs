/*
 * Normalizes and checks proxy models, whose one field is a nullable bypass flag. EnsureIsValid
 * returns a new model whose flag defaults to false when either the model or the flag is null.
 * Validate requires both a model and an explicit flag value.
 */
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
  internal class ProxyValidator : IModelValidator<ProxyConfigurationValues>
  {
    public ProxyConfigurationValues EnsureIsValid(ProxyConfigurationValues p_Model)
    {
      var values = new ProxyConfigurationValues
      {
        BypassAldevelForSitecoreProxy = false
      };

      if (p_Model != null)
      {
        values.BypassAldevelForSitecoreProxy = p_Model.BypassAldevelForSitecoreProxy ?? false;
      }

      return values;
    }

    public void Validate(ProxyConfigurationValues p_Model)
    {
      if (p_Model == null)
      {
        throw new InvalidApiModelException("The provided proxy configuration is invalid.");
      }

      // A missing flag is rejected here, even though EnsureIsValid would read it as false.
      if (!p_Model.BypassAldevelForSitecoreProxy.HasValue)
      {
        throw new InvalidApiModelException("The bypass Aldevel for Sitecore proxy value must be provided.");
      }
    }
  }
}
