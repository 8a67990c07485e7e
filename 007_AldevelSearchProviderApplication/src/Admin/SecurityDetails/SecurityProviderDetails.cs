/*
 * Data holder for a provider's name, permission flags and fetch status; the public constructor
 * requires the status, and both flags default to false.
 */
namespace Aldevel.SearchProvider.Applications.Admin.SecurityDetails
{
  public class SecurityProviderDetails
  {
    public string SecurityProviderName { get; set; }

    public bool IsExpandedPermissionsProvider { get; set; }

    public bool ShouldUpdateToExpanded { get; set; }

    public string FetchingStatus { get; set; }

    public SecurityProviderDetails(string p_FetchingStatus)
    {
      FetchingStatus = p_FetchingStatus;
    }

    private SecurityProviderDetails()
    {
    }
  }
}
