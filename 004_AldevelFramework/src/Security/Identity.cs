namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Represents a user or a role.
    /// </summary>
    public class Identity
    {
        /// <summary>
        /// Name (Domain\Username).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Provider internal Sitecore name.
        /// </summary>
        public string SecurityProviderName { get; set; }

        /// <summary>
        /// Whether the identity is a user or a role.
        /// </summary>
        public IdentityType Type { get; set; }
    }
}
