namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy
{
    /// <summary>
    /// Reads and writes the proxy bypass setting of the REST endpoint configuration file.
    /// </summary>
    internal interface IProxyConfigurator : IConfigurationReader<ProxyConfigurationValues>, IConfigurationWriter<ProxyConfigurationValues>
    {
    }
}
