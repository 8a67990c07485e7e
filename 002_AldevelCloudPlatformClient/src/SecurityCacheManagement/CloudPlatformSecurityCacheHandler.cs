/*
 * Routes security cache work through an ICloudPlatformClient supplied once at construction and
 * kept for the handler's lifetime. RefreshSecurityCache forwards straight to the client, while
 * UpdateSecurityCacheEntity first validates its three strings, then packs them into an
 * UpdateSecurityEntityParameters object and sends that.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.SecurityCacheManagement
{
    /// <summary>
    ///     Allow the communication with the Cloud Platform REST API.
    /// </summary>
    public class CloudPlatformSecurityCacheHandler : ICloudPlatformSecurityCacheHandler
    {
        private readonly ICloudPlatformClient m_CloudPlatformClient;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CloudPlatformSecurityCacheHandler" /> class.
        /// </summary>
        /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
        public CloudPlatformSecurityCacheHandler(ICloudPlatformClient p_CloudPlatformClient)
        {
            // Rejecting null here means neither method has to check the client again.
            Precondition.NotNull(p_CloudPlatformClient, () => () => p_CloudPlatformClient);

            m_CloudPlatformClient = p_CloudPlatformClient;
        }

        /// <inheritdoc />
        public void RefreshSecurityCache()
        {
            m_CloudPlatformClient.RefreshSecurityCache();
        }

        /// <inheritdoc />
        public void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName)
        {
            // Each of the three values must be non-null and non-empty before anything is sent to
            // the client.
            Precondition.NotEmpty(p_Name, () => () => p_Name);
            Precondition.NotEmpty(p_Type, () => () => p_Type);
            Precondition.NotEmpty(p_SecurityProviderName, () => () => p_SecurityProviderName);

            // The security provider name is sent in the Provider property.
            var args = new UpdateSecurityEntityParameters
                           {
                               Name = p_Name,
                               Type = p_Type,
                               Provider = p_SecurityProviderName
                           };

            m_CloudPlatformClient.UpdateSecurityCacheEntity(args);
        }
    }
}
