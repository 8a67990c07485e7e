/*
 * Contract returning details of the cloud organization, already shaped as the diagnostic page's
 * view model.
 */
using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage;

namespace Aldevel.SearchProvider.Applications.Admin
{
    public interface ICloudOrganizationInformationRetriever
    {
        #region Methods

        AldevelDiagnosticPageInfo.CloudOrganizationViewModel GetOrganizationInformation();

        #endregion
    }
}
