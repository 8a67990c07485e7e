namespace Aldevel.AbstractLayer.Security.AldevelSecurityModel
{
    /// <summary>
    /// Represents an allowed or denied identity.
    /// </summary>
    public class IdentityModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether the value of the <see cref="Identity"/> field is case sensitive
        /// </summary>
        public bool NameIsCaseSensitive { get; set; }
        /// <summary>
        /// Gets or sets the <see cref="ISecurityType"/> of the <see cref="Identity"/>
        /// </summary>
        public string SecurityType { get; set; }
        /// <summary>
        /// Gets or sets the Aldevel index type of the <see cref="Identity"/>
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Gets or sets the name of the <see cref="IAccessRule"/>'s that correspond to this <see cref="IdentityModel"/>
        /// </summary>
        public string Identity { get; set; }
    }
}
