namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm
{
    /// <summary>
    /// Reads and writes the farm name of the index configuration file.
    /// </summary>
    internal interface IFarmConfigurator : IConfigurationReader<FarmConfigurationValues>, IConfigurationWriter<FarmConfigurationValues>
    {
    }
}
