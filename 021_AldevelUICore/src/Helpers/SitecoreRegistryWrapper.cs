using Aldevel.Framework.CNL;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Thin wrapper over the static Sitecore Registry so callers can depend on ISitecoreRegistry.
    /// </summary>
    public class SitecoreRegistryWrapper : ISitecoreRegistry
    {
        #region ISitecoreRegistry members

        /// <summary>
        /// Extracts a boolean value from Sitecore registry using the specified key.
        /// </summary>
        /// <param name="p_Key">The key used to look for the boolean value.</param>
        /// <param name="p_DefaultValue">The default value to use in case the key does not exist in the registry.</param>
        /// <returns>The boolean value the the registry keeps.</returns>
        public bool GetBool(string p_Key, bool p_DefaultValue)
        {
            Precondition.NotEmpty(p_Key, () => p_Key);
            // The default is returned when the key is absent from the registry.
            return Registry.GetBool(p_Key, p_DefaultValue);
        }

        /// <summary>
        /// Sets a boolean value from Sitecore registry using the specified key.
        /// </summary>
        /// <param name="p_Key">The key used to record the boolean value.</param>
        /// <param name="p_Value">The default value to record.</param>
        public void SetBool(string p_Key, bool p_Value)
        {
            Precondition.NotEmpty(p_Key, () => p_Key);
            Registry.SetBool(p_Key, p_Value);
        }
        #endregion
    }
}
