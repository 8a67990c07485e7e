using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.ConditionalExecution;

namespace Aldevel.CloudPlatformClient.OrganizationManagement
{
    /// <summary>
    ///     Allow the communication with the Cloud Platform REST API.
    /// </summary>
    public class CloudPlatformOrganizationHandler : ICloudPlatformOrganizationHandler
    {
        private readonly ICloudPlatformClient m_CloudPlatformClient;
        private readonly ICachedExecutor<OrganizationStatus> m_OrganizationStatusGetter;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CloudPlatformOrganizationHandler" /> class.
        /// </summary>
        /// <param name="p_CloudPlatformClient">The Cloud Platform REST Client.</param>
        public CloudPlatformOrganizationHandler(ICloudPlatformClient p_CloudPlatformClient)
            : this(
            p_CloudPlatformClient,
            new CachedExecutor<OrganizationStatus>(new OncePerCycleOccurrenceTracker(new AldevelSettings(new SettingsWrapper()).GetOrganizationStatusCacheExpiry))) 
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CloudPlatformOrganizationHandler" /> class.
        /// </summary>
        /// <remarks>Made for integration test sake.</remarks>
        /// <param name="p_CloudPlatformClient">The Cloud Platform REST Client.</param>
        /// <param name="p_OrganizationStatusGetter">The organization status getter.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="p_CloudPlatformClient"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="p_OrganizationStatusGetter"/> is <c>null</c>.</exception>
        internal CloudPlatformOrganizationHandler(
            ICloudPlatformClient p_CloudPlatformClient,
            ICachedExecutor<OrganizationStatus> p_OrganizationStatusGetter)
        {
            Precondition.NotNull(p_CloudPlatformClient, "p_CloudPlatformClient");
            Precondition.NotNull(p_OrganizationStatusGetter, "p_OrganizationStatusGetter");

            m_CloudPlatformClient = p_CloudPlatformClient;
            m_OrganizationStatusGetter = p_OrganizationStatusGetter;
        }

        /// <inheritdoc />
        public bool IsOrganizationInitialProvisioningDone()
        {
            OrganizationStatus organizationStatus = GetStatus();

            // A null status counts as not provisioned, so callers treat an unknown organization
            // state as not ready.
            return organizationStatus != null && organizationStatus.ProvisioningStatus.InitialProvisioningDone;
        }

        /// <inheritdoc />
        public bool IsOrganizationPaused()
        {
            OrganizationStatus organizationStatus = GetStatus();

            // A null status counts as not paused, so an unknown state does not block work the way
            // a known pause would.
            return organizationStatus != null && organizationStatus.Paused;
        }

        private OrganizationStatus GetStatus()
        {
            // The cached executor limits how often the remote status is fetched; both public
            // checks share this cached value, so results can lag the real state until the cache
            // expiry from settings has passed.
            return m_OrganizationStatusGetter.Execute(() => m_CloudPlatformClient.GetOrganizationStatus());
        }
    }
}
