/*
 * Defines a source of security provider details, gathered for all providers through a given index
 * fetcher.
 */
namespace Aldevel.SearchProvider.Applications.Admin.SecurityDetails
{
    using System.Collections.Generic;
    using Aldevel.SearchProvider.ContentSearch;

    public interface ISecurityProvidersDetailsFetcher
    {
        IEnumerable<SecurityProviderDetails> GetAllSecurityProvidersDetails(IAldevelIndexFetcher p_AldevelIndexFetcher);
    }
}
