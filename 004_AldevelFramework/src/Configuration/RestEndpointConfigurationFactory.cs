/*
 * Creates the REST endpoint configuration from the Sitecore config node at
 * aldevel/restEndpointConfiguration.
 */
using Aldevel.Framework.CNL;
using Sitecore.Configuration;

namespace Aldevel.Framework.Configuration
{
  /// <inheritdoc />
  public class RestEndpointConfigurationFactory : IRestEndpointConfigurationFactory
  {
    /// <inheritdoc />
    public RestEndpointConfiguration GetConfiguration()
    {
      // The true argument makes Sitecore's factory assert creation.
      return (RestEndpointConfiguration)Factory.CreateObject("aldevel/restEndpointConfiguration", true);
    }
  }
}
