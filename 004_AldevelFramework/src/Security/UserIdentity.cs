namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Represents a user.
    /// </summary>
    public class UserIdentity
    {
        /// <summary>
        /// Name (Domain\Username).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Provider internal Sitecore name.
        /// </summary>
        public string SecurityProviderName { get; set; }
    }
}
