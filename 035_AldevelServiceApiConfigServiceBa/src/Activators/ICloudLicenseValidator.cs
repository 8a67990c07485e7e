/*
 * Declares an internal check over organization and document-options configuration values together,
 * whose void Validate returns no result to callers.
 */
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    internal interface ICloudLicenseValidator
    {
        void Validate(OrganizationConfigurationValues p_OrgConfigValues, DocumentOptionsConfigurationValues p_DocumentOptionsConfigValues);
    }
}
