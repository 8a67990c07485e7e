/*
 * Extends wizard state with organization credentials and install type; IsCloudInstall is read-only
 * while the rest are settable.
 */
namespace Aldevel.SearchProvider.Applications.States
{
    public interface IOrganizationWizardState : IWizardState
    {
        bool IsCloudInstall { get; }
        string AccessToken { get; set; }
        string ApiKey { get; set; }
        string SearchApiKey { get; set; }
        string InstallationType { get; set; }
        string OrganizationId { get; set; }
    }
}
