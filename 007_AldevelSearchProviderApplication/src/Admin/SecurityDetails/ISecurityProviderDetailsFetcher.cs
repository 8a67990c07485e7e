/*
 * Contract returning the details of a single security provider, looked up by its name.
 */
namespace Aldevel.SearchProvider.Applications.Admin.SecurityDetails
{
    public interface ISecurityProviderDetailsFetcher
    {
        #region Methods

        SecurityProviderDetails GetSecurityProvidersDetails(string p_SecurityProviderName);

        #endregion
    }
}
