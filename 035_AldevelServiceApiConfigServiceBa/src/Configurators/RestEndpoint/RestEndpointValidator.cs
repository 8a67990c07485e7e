/*
 * Rejects only a null model, which makes Validate throw InvalidApiModelException. EnsureIsValid
 * replaces null with a new default values object and returns any other model unchanged.
 */
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.RestEndpoint
{
  internal class RestEndpointValidator : IModelValidator<RestEndpointConfigurationValues>
  {
    public void Validate(RestEndpointConfigurationValues p_Model)
    {
      if (p_Model == null)
      {
        throw new InvalidApiModelException("The provided rest endpoint configuration is invalid.");
      }
    }

    public RestEndpointConfigurationValues EnsureIsValid(RestEndpointConfigurationValues p_Model)
    {
      return p_Model ?? new RestEndpointConfigurationValues();
    }
  }
}
