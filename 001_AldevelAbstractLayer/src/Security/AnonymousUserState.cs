namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// The different state for regarding the anonymous user permissions.
    /// </summary>
    public enum AnonymousUserState
    {
        /// <summary>
        /// The anonymous user is allowed.
        /// </summary>
        Allowed,
        /// <summary>
        /// The anonymous user has been denied
        /// </summary>
        Denied,
        /// <summary>
        /// The anonymous permissions is not known.
        /// </summary>
        Undefined,
    }
}
