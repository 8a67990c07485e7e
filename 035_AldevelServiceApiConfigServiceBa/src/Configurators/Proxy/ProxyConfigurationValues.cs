/*
 * Carries the bypass-proxy flag. Null means no value was read from the file or none should be
 * written.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy
{
  internal class ProxyConfigurationValues
  {
    public bool? BypassAldevelForSitecoreProxy { get; set; }
  }
}
