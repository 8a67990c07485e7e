/*
 * Factory that returns the default AldevelIndexConfiguration.
 */
namespace Aldevel.Framework.Configuration
{
    public interface IAldevelIndexConfigurationFactory
    {
        AldevelIndexConfiguration GetDefaultConfiguration();
    }
}
