/*
 * Returns details for the given name without any lookup: fetched status, expanded permissions off
 * and no update suggested, whatever the name.
 */
namespace Aldevel.SearchProvider.Applications.Admin.SecurityDetails
{
  public class OnPremisesSecurityProviderDetailsFetcher : ISecurityProviderDetailsFetcher
  {
    public SecurityProviderDetails GetSecurityProvidersDetails(string p_SecurityProviderName)
    {
      return new SecurityProviderDetails("Fetched succesfully")
      {
        SecurityProviderName = p_SecurityProviderName,
        IsExpandedPermissionsProvider = false
      };
    }
  }
}
