/*
 * Username and password pair. The username may be given with or without a domain prefix, and the
 * configurator adds a prefix when it is missing.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials
{
  [ExcludeFromCodeCoverage]
  internal class SitecoreCredentialsConfigurationValues
  {
    public string Username { get; set; }

    public string Password { get; set; }
  }
}
