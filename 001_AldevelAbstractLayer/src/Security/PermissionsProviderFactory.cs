using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Represents permissions provider factory.
    /// </summary>
    public class PermissionsProviderFactory : IPermissionsProviderFactory
    {
        #region Public members

        #region Methods

        #region Public Methods
        /// <summary>
        /// Creates permissions provider.
        /// </summary>
        /// <param name="p_SecurityConfiguration">Reference to an instance of a security configuration.</param>
        /// <param name="p_IsSecurityProviderCreationAllowed">States whether creation of security provider is allowed, or default (anonymous) security provider should be used instead.</param>
        /// <returns>Instance of <see cref="IPermissionsProvider"/>.</returns>
        public IPermissionsProvider CreateProvider(SecurityConfiguration p_SecurityConfiguration, bool p_IsSecurityProviderCreationAllowed)
        {
            Precondition.NotNull(p_SecurityConfiguration, () => p_SecurityConfiguration);

            // A real provider is built only when indexing is enabled in the configuration and
            // creation is allowed. Otherwise the result is anonymous.
            if (p_SecurityConfiguration.IndexPermissions && p_IsSecurityProviderCreationAllowed)
            {
                return new PermissionsProvider(p_SecurityConfiguration.AnonymousUsers);
            }

            // The message is picked from the creation flag alone. When creation is not allowed,
            // the licence message is logged even if indexing is disabled in the configuration.
            s_Logger.Warn(p_IsSecurityProviderCreationAllowed
                ? "Permissions indexing is currently disabled. All the documents will be indexed as anonymous."
                : "Permissions indexing is currently enabled, however, current license does not have enough number of security providers."
            );

            // Every item is then indexed as anonymous.
            return new AnonymousPermissionsProvider();
        }
        #endregion
        #endregion
        #endregion
        #region Private / protected members

        #region Fields
        /// <summary>
        /// Internal logger.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #endregion
    }
}
