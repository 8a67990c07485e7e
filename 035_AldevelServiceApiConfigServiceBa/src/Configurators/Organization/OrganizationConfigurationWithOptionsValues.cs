/*
 * Pairs organization configuration values with document options configuration values in one
 * object. Each property is set separately and stays null until assigned.
 */
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
  internal class OrganizationConfigurationWithOptionsValues
  {
    public OrganizationConfigurationValues OrganizationConfigurationValues { get; set; }

    public DocumentOptionsConfigurationValues DocumentOptionsConfigurationValues { get; set; }
  }
}
