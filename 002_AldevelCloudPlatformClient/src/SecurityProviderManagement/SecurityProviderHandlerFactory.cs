using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;

namespace Aldevel.CloudPlatformClient.SecurityProviderManagement
{
    /// <summary>
    ///     A factory for <see cref="CloudPlatformSecurityProviderHandler" />.
    /// </summary>
    public class SecurityProviderHandlerFactory : ISecurityProviderHandlerFactory
    {
        /// <summary>
        /// Captured once at construction and shared by every handler this factory creates, so all
        /// handlers see the same index database properties.
        /// </summary>
        private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SecurityProviderHandlerFactory" /> class.
        /// </summary>
        /// <param name="p_IndexDatabaseProperties">The index database properties.</param>
        public SecurityProviderHandlerFactory(IIndexDatabaseProperties p_IndexDatabaseProperties)
        {
            // Rejecting null here makes a missing dependency fail at construction rather than
            // later inside a created handler.
            Precondition.NotNull(p_IndexDatabaseProperties, () => () => p_IndexDatabaseProperties);

            m_IndexDatabaseProperties = p_IndexDatabaseProperties;
        }

        /// <summary>
        ///     Creates a new instance of <see cref="CloudPlatformSecurityProviderHandler" />.
        /// </summary>
        /// <param name="p_CloudPlatformClient">
        ///     The Cloud Platform client (use to communicate with the
        ///     Cloud Platform).
        /// </param>
        /// <returns>
        ///     An <see cref="ICloudPlatformSecurityProviderHandler" /> of type
        ///     <see cref="CloudPlatformSecurityProviderHandler" />.
        /// </returns>
        public ICloudPlatformSecurityProviderHandler CreateSecurityProviderHandler(ICloudPlatformClient p_CloudPlatformClient)
        {
            // Each call builds a new handler bound to the given client; nothing is cached, so
            // callers own the returned instance.
            Precondition.NotNull(p_CloudPlatformClient, () => () => p_CloudPlatformClient);

            return new CloudPlatformSecurityProviderHandler(p_CloudPlatformClient, m_IndexDatabaseProperties);
        }
    }
}
