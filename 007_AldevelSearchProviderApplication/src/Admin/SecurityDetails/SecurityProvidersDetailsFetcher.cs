/*
 * Reports security provider details for the Aldevel search indexes. GetAllSecurityProvidersDetails
 * groups the indexes by the provider name that a conversion helper, chosen by index name, resolves
 * from the index names builder, and yields one SecurityProviderDetails per group. Each group is
 * served by a fetcher picked from its first index: a cloud fetcher built from a new platform
 * client and the configuration loaded at construction, or an on-premises fetcher.
 */
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.SearchProvider.Utils.SecurityProviderConversion;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchProvider.Applications.Admin.SecurityDetails
{
    public class SecurityProvidersDetailsFetcher : ISecurityProvidersDetailsFetcher
    {
        private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;
        private readonly CloudPlatformConfiguration m_CloudPlatformConfiguration;
        private readonly ISecurityProviderConversionHelperFactory m_SecurityProviderConversionHelperFactory;

        public SecurityProvidersDetailsFetcher() :
            this(new CloudPlatformClientFactory(),
              new CloudPlatformConfigurationLoader().GetCloudPlatformConfiguration(),
              new SecurityProviderConversionHelperFactory())
        {
        }

        internal SecurityProvidersDetailsFetcher(ICloudPlatformClientFactory p_CloudPlatformClientFactory,
            CloudPlatformConfiguration p_CloudPlatformConfiguration, ISecurityProviderConversionHelperFactory p_SecurityProviderConversionHelperFactory)
        {
            Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
            Precondition.NotNull(p_CloudPlatformConfiguration, () => p_CloudPlatformConfiguration);
            Precondition.NotNull(p_SecurityProviderConversionHelperFactory, () => p_SecurityProviderConversionHelperFactory);

            m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
            m_CloudPlatformConfiguration = p_CloudPlatformConfiguration;
            m_SecurityProviderConversionHelperFactory = p_SecurityProviderConversionHelperFactory;
        }

        public IEnumerable<SecurityProviderDetails> GetAllSecurityProvidersDetails(IAldevelIndexFetcher p_AldevelIndexFetcher)
        {
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

            // GroupBy is deferred, so nothing runs until the caller enumerates; name resolution
            // and the Cast run then, and their errors reach the caller. Example: indexes A and B
            // resolving to one name and C to another yield two entries, the first built from A.
            return p_AldevelIndexFetcher.GetAldevelSearchIndexes().Cast<IProviderIndex>().GroupBy(GetCapitalizedSecurityProviderName, GetSecurityProviderDetails);
        }

        private SecurityProviderDetails GetSecurityProviderDetails(string p_SecurityProviderName, IEnumerable<IProviderIndex> p_Indexes)
        {
            // Any error while fetching becomes a details object carrying the exception text and
            // the provider name, so one failing group does not stop the others.
            try
            {
                // Only the first index of the group decides cloud versus on-premises and supplies
                // the conversion helper.
                IProviderIndex index = p_Indexes.First();
                return GetSecurityProviderDetailsFetcherForIndexes(index).GetSecurityProvidersDetails(p_SecurityProviderName);
            }
            catch (System.Exception o_Exception)
            {
                return new SecurityProviderDetails($"An unexpected error happened while fetching the security provider: {o_Exception}")
                {
                    SecurityProviderName = p_SecurityProviderName
                };
            }
        }

        private ISecurityProviderDetailsFetcher GetSecurityProviderDetailsFetcherForIndexes(IProviderIndex p_Index)
        {
            if(p_Index.IndexCommunication.IsCloud)
            {
                // A new cloud client is requested from the factory for every group.
                return new CloudSecurityProviderDetailsFetcher( m_CloudPlatformClientFactory.GetCloudPlatformClient(m_CloudPlatformConfiguration), GetSecurityProviderConversionHelper(p_Index));
            }
            else
            {
                return new OnPremisesSecurityProviderDetailsFetcher();
            }
        }

        private string GetCapitalizedSecurityProviderName(IProviderIndex p_Index)
        {
            return GetSecurityProviderConversionHelper(p_Index).ResolveSecurityProviderName(p_Index.IndexNamesBuilder);
        }

        private ISecurityProviderConversionHelper GetSecurityProviderConversionHelper(IProviderIndex p_ProviderIndex)
        {
            return m_SecurityProviderConversionHelperFactory.GetSecurityProviderConversionHelper(p_ProviderIndex.Name);
        }
    }
}
