namespace Aldevel.AbstractLayer.Security
{
    using System;

    /// <summary>
    /// Defines the different types of accounts that can be pushed to the index.
    /// </summary>
    [Serializable]
    public enum IndexableAccountType
    {
        /// <summary>
        /// Indicates account type that hasn't been determined.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Indicates an account type of the role type.
        /// </summary>
        Role = 1,

        /// <summary>
        /// Indicates an account type of the user type.
        /// </summary>
        User = 2,
    }
}
