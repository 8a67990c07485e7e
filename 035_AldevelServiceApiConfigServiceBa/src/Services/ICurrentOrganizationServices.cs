/*
 * Declares internal operations on the current organization: reading its status and license,
 * resuming it, and synchronizing its license.
 */
using Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models;

namespace Aldevel.Service.Api.ConfigServiceBase.Services
{
    internal interface ICurrentOrganizationServices
    {
        OrganizationStatusModel GetOrganizationStatus();

        bool ResumeOrganization();

        void SynchronizeLicense();

        LicenseBaseModel GetLicense();
    }
}
