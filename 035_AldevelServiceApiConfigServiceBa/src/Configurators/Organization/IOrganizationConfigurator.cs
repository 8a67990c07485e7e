namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
    /// <summary>
    /// Reads and writes the organization settings of the cloud client, REST endpoint and index configuration files.
    /// </summary>
    internal interface IOrganizationConfigurator : IConfigurationReader<OrganizationConfigurationValues>, IConfigurationWriter<OrganizationConfigurationWithOptionsValues>
    {
    }
}
