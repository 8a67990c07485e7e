/*
 * Factory for the RestEndpointConfiguration.
 */
namespace Aldevel.Framework.Configuration
{
    public interface IRestEndpointConfigurationFactory
    {
        RestEndpointConfiguration GetConfiguration();
    }
}
