namespace Aldevel.AbstractLayer.Security
{
    using Aldevel.AbstractLayer.Security.AldevelSecurityModel;

    /// <summary>
    /// Defines a type of objects that are used to provide permissions.
    /// </summary>
    public interface IPermissionsProvider
    {
        /// <summary>
        /// Reset the identitity existence cache.
        /// </summary>
        void ClearIdentityExistenceCache();

        /// <summary>
        /// Return a <see cref="SecurityModel"/> generated according to an <see cref="AccessRulesHierarchy"/>.
        /// </summary>
        /// <param name="p_AccessRulesHierarchy">The <see cref="AccessRulesHierarchy"/> to use to compute the <see cref="SecurityModel"/>.</param>
        /// <param name="p_OwnerName">The owner name at the level of this access rules hierarchy for the <see cref="SecurityModel"/>.</param>
        SecurityModel GetSecurityModel(AccessRulesHierarchy p_AccessRulesHierarchy, string p_OwnerName);
    }
}
