namespace Aldevel.AbstractLayer.Security
{
    using System;

    /// <summary>
    /// Defines the different security permission types that can be pushed to the index.
    /// </summary>
    [Serializable]
    public enum IndexablePermissionType
    {
        /// <summary>
        /// Indicates a permission type that hasn't been determined.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates a permission type of the access type.
        /// </summary>
        Access = 1,

        /// <summary>
        /// Indicates a permission type of the inheritance type.
        /// </summary>
        Inheritance = 2,

        /// <summary>
        /// Indicates a permission type of the any type.
        /// </summary>
        Any = 3,

        Deny = 4
    }
}
