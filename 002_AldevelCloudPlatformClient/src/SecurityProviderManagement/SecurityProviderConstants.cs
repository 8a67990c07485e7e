/*
 * Extends the base security provider constants with one deprecated provider-type value; only
 * subclasses can construct it.
 */
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;

namespace Aldevel.CloudPlatformClient.SecurityProviderManagement
{
  public class SecurityProviderConstants : Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders.SecurityProviderConstants
  {
    protected SecurityProviderConstants()
    {
    }

    /// <summary>
    /// Any use triggers a compiler warning naming the replacement.
    /// </summary>
    [System.Obsolete("Use \"SecurityConstants.EXPANDED_SITECORE_SECURITY_PROVIDER_TYPE\" instead.")]
    public const string SITECORE_SECURITY_PROVIDER_TYPE = "EXPANDED";
  }
}
