namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.IndexLocation
{
    /// <summary>
    /// Reads and writes the index location settings of the index configuration file.
    /// </summary>
    internal interface IIndexLocationConfigurator : IConfigurationReader<IndexLocationConfigurationValues>, IConfigurationWriter<IndexLocationConfigurationValues>
    {
    }
}
