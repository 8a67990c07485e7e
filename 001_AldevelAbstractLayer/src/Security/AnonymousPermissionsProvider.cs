using Aldevel.AbstractLayer.Security.AldevelSecurityModel;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Represents anonymous permissions provider.
    /// </summary>
    public class AnonymousPermissionsProvider : IPermissionsProvider
    {
        /// <summary>
        /// Both names are fixed, so every item indexed by this provider gets the same single
        /// anonymous level and set.
        /// </summary>
        private const string BASE_LEVEL_NAME = "Anonymous Level";
        private const string BASE_SET_NAME = "Anonymous Set";

        /// <summary>
        /// Common method for all security providers, used in order to test availability of new users whenever
        /// need to index permissions again.
        /// </summary>
        public void ClearIdentityExistenceCache()
        {
            // Do nothing
        }

        /// <summary>
        /// Obtains security model for given access rules hierarchy.
        /// </summary>
        /// <param name="p_AccessRulesHierarchy">Reference to an instance of an access rules hierarchy.</param>
        /// <param name="p_OwnerName">Identifies the owner to be assigned as item's creator.</param>
        /// <returns>An instance of <see cref="SecurityModel"/> object.</returns>
        public SecurityModel GetSecurityModel(AccessRulesHierarchy p_AccessRulesHierarchy, string p_OwnerName)
        {
            // Both arguments are ignored, so null is accepted and the owner never shows up in the
            // model.
            SecurityModel securityModel = new SecurityModel();
            PermissionSet set = new PermissionSet
            {
                AllowAnonymous = true,
                Name = BASE_SET_NAME
            };

            PermissionLevel level = new PermissionLevel
            {
                Name = BASE_LEVEL_NAME
            };
            level.AddPermissionSet(set);

            securityModel.AddPermissionLevel(level);
            return securityModel;
        }
    }
}
