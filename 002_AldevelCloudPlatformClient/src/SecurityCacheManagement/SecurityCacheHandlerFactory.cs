/*
 * Builds a new CloudPlatformSecurityCacheHandler around the given client on every call. The
 * factory itself keeps no state.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.SecurityCacheManagement
{
    /// <summary>
    ///     A factory for <see cref="CloudPlatformSecurityCacheHandler" />.
    /// </summary>
    public class SecurityCacheHandlerFactory : ISecurityCacheHandlerFactory
    {
        /// <inheritdoc />
        public ICloudPlatformSecurityCacheHandler CreateSecurityCacheHandler(ICloudPlatformClient p_CloudPlatformClient)
        {
            // A null client is rejected here, before the handler's constructor checks it again.
            Precondition.NotNull(p_CloudPlatformClient, () => () => p_CloudPlatformClient);

            return new CloudPlatformSecurityCacheHandler(p_CloudPlatformClient);
        }
    }
}
