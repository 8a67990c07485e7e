/*
 * Carries one flag that tells whether index location is configured.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.IndexLocation
{
  internal class IndexLocationConfigurationValues
  {
    public bool IsConfigured { get; internal set; }
  }
}
