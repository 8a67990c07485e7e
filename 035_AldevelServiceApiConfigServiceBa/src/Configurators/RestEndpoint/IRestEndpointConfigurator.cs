namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.RestEndpoint
{
    /// <summary>
    /// Reads and writes the REST endpoint configuration file.
    /// </summary>
    internal interface IRestEndpointConfigurator : IConfigurationReader<RestEndpointConfigurationValues>, IConfigurationWriter<RestEndpointConfigurationValues>
    {
    }
}
