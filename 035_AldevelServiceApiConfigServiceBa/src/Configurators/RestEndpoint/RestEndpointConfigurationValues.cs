/*
 * Holds one flag telling whether the REST endpoint is configured. Only code in this assembly can
 * set it.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.RestEndpoint
{
  [ExcludeFromCodeCoverage]
  internal class RestEndpointConfigurationValues
  {
    public bool IsConfigured { get; internal set; }
  }
}
