/*
 * Declares an internal configurator that both reads and writes
 * SitecoreCredentialsConfigurationValues and can check a given set of credentials, returning a
 * bool.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials
{
    internal interface ISitecoreCredentialsConfigurator : IConfigurationWriter<SitecoreCredentialsConfigurationValues>, IConfigurator, IConfigurationReader<SitecoreCredentialsConfigurationValues>
    {
        bool ValidateCredentials(SitecoreCredentialsConfigurationValues p_SitecoreCredentials);
    }
}
