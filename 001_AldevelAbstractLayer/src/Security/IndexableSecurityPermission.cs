namespace Aldevel.AbstractLayer.Security
{
    using System;

    /// <summary>
    /// Defines the different security permission that can be pushed to the index.
    /// </summary>
    [Serializable]
    public enum IndexableSecurityPermission
    {
        /// <summary>
        /// Indicates a security permission that hasn't been determined.
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// Indicates a security permission of the allow-access type.
        /// </summary>
        AllowAccess = 1,

        /// <summary>
        /// Indicates a security permission of the deny-access type.
        /// </summary>
        DenyAccess = 2,

        /// <summary>
        /// Indicates a security permission of the inherit-allow type.
        /// </summary>
        AllowInheritance = 3,

        /// <summary>
        /// Indicates a security permission of the inherit-deny type.
        /// </summary>
        DenyInheritance = 4,

        /// <summary>The allow-access value, as the default-identity rule names it.</summary>
        Allow = AllowAccess,

        /// <summary>A rule with no permission of its own (it inherits), which the permission sets builder skips.</summary>
        InheritBit = NotSet
    }
}
