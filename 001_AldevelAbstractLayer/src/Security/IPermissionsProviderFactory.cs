namespace Aldevel.AbstractLayer.Security
{
    using Aldevel.Framework.Configuration;
    /// <summary>
    /// Defines a factory that permits to create <see cref="IPermissionsProvider"/> objects.
    /// </summary>
    public interface IPermissionsProviderFactory
    {
        /// <summary>
        /// Creates an <see cref="IPermissionsProvider"/> using a <see cref="SecurityConfiguration"/> and a flag indicating
        /// if security providers can be created or not.
        /// </summary>
        /// <param name="p_SecurityConfiguration">The <see cref="SecurityConfiguration"/> to use to get the needed parameters to instanciate the <see cref="IPermissionsProvider"/>.</param>
        /// <param name="p_IsSecurityProviderCreationAllowed">True if security providers are allowed to be created, otherwise false.</param>
        /// <returns>An <see cref="IPermissionsProvider"/> instance.</returns>
        IPermissionsProvider CreateProvider(SecurityConfiguration p_SecurityConfiguration, bool p_IsSecurityProviderCreationAllowed);
    }
}
