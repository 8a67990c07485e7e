using System;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Represents an access rule.
    /// </summary>
    [Serializable]
    public class IndexableReadAccessRule
    {
        #region Public members

        #region Properties
        /// <summary>
        /// Gets or sets the account on which the rule applies.
        /// </summary>
        public IndexableAccount Account { get; set; }

        /// <summary>
        /// Gets or sets the permission type.
        /// </summary>
        public IndexablePermissionType PermissionType { get; set; }

        /// <summary>
        /// Gets or sets the propagation type.
        /// </summary>
        public IndexablePropagationType PropagationType { get; set; }

        /// <summary>
        /// Gets or sets the security permission.
        /// </summary>
        public IndexableSecurityPermission SecurityPermission { get; set; }
        #endregion
        #endregion
    }
}
