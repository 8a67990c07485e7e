namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
    /// <summary>
    /// Reads and writes the security and body indexing options of the index configuration file.
    /// </summary>
    internal interface IDocumentOptionsConfigurator : IConfigurationReader<DocumentOptionsConfigurationValues>, IConfigurationWriter<DocumentOptionsConfigurationValues>
    {
    }
}
