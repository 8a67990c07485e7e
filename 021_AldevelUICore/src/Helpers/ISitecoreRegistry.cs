namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Provides a way to store and get configurations in the Sitecore registry.
    /// </summary>
    public interface ISitecoreRegistry
    {
        /// <summary>
        /// Gets the boolean value of a registry key.
        /// </summary>
        /// <param name="p_Key">The key.</param>
        /// <param name="p_DefaultValue">Value returned if registry key is not present.</param>
        /// <returns>The boolean value of the registry key.</returns>
        bool GetBool(string p_Key, bool p_DefaultValue);

        /// <summary>
        /// Sets the boolean value of a key in the registry. Creates the registry key if it doesn't exist.
        /// </summary>
        /// <param name="p_Key">The key.</param>
        /// <param name="p_Value">The new value.</param>
        void SetBool(string p_Key, bool p_Value);
    }
}
