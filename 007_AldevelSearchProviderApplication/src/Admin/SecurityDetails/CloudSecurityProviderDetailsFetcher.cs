/*
 * Reports on a named cloud security provider by looking it up through a resource cache built from
 * the platform client, then combining the result with the conversion helper's state. When the
 * provider exists, IsExpandedPermissionsProvider and ShouldUpdateToExpanded both come from whether
 * the conversion is finished and are always opposite to each other. When it does not exist, the
 * requested name is echoed back with a "Not created" status and expanded permissions set, leaving
 * ShouldUpdateToExpanded false.
 */
using Aldevel.CloudPlatformClient.Cache;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Utils;
using Aldevel.SearchProvider.Utils.SecurityProviderConversion;

namespace Aldevel.SearchProvider.Applications.Admin.SecurityDetails
{
  public class CloudSecurityProviderDetailsFetcher : ISecurityProviderDetailsFetcher
  {
    private readonly ICloudPlatformClient m_CloudPlatformClient;
    private readonly ISecurityProviderConversionHelper m_SecurityProviderConversionHelper;
    private readonly IResourceCacheFactory m_ResourceCacheFactory;

    /// <summary>
    /// Public entry point that supplies a default ResourceCacheFactory; the internal overload lets
    /// a different factory be passed in.
    /// </summary>
    public CloudSecurityProviderDetailsFetcher(ICloudPlatformClient p_CloudPlatformClient, ISecurityProviderConversionHelper p_SecurityProviderConversionHelper) : this(p_CloudPlatformClient, p_SecurityProviderConversionHelper, new ResourceCacheFactory())
    {
    }

    internal CloudSecurityProviderDetailsFetcher(ICloudPlatformClient p_CloudPlatformClient, ISecurityProviderConversionHelper p_SecurityProviderConversionHelper, IResourceCacheFactory p_ResourceCacheFactory)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      Precondition.NotNull(p_SecurityProviderConversionHelper, () => p_SecurityProviderConversionHelper);
      Precondition.NotNull(p_ResourceCacheFactory, () => p_ResourceCacheFactory);

      m_CloudPlatformClient = p_CloudPlatformClient;
      m_SecurityProviderConversionHelper = p_SecurityProviderConversionHelper;
      m_ResourceCacheFactory = p_ResourceCacheFactory;
    }

    public SecurityProviderDetails GetSecurityProvidersDetails(string p_SecurityProviderName)
    {
      // A cache is obtained from the factory on each call rather than held in a field.
      var resourceCache = m_ResourceCacheFactory.GetResourceCache(m_CloudPlatformClient);
      var securityProvider = resourceCache.GetSecurityProvider<CloudPlatformClientBase.CloudObjects.SecurityProviders.SecurityProviderConfig>(p_SecurityProviderName);

      if (securityProvider != null)
      {
        // Checked only when the provider exists; e.g. a finished conversion gives
        // IsExpandedPermissionsProvider true and ShouldUpdateToExpanded false.
        var isConversionFinished = m_SecurityProviderConversionHelper.IsConversionFinished();
        var securityProviderDetails = new SecurityProviderDetails("Fetched succesfully")
                                        {
                                          SecurityProviderName = securityProvider.Name,
                                          IsExpandedPermissionsProvider = isConversionFinished,
                                          ShouldUpdateToExpanded = !isConversionFinished
                                        };

        return securityProviderDetails;
      }

      return new SecurityProviderDetails("Not created")
               {
                 SecurityProviderName = p_SecurityProviderName,
                 IsExpandedPermissionsProvider = true
               };
    }
  }
}
