using Aldevel.Framework.Items;
using Aldevel.UI.Core.State;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Interface for implementations that are responsible for creating a profile panel according to profile state.
    /// </summary>
    /// <typeparam name="T">Type of the state (or parameter) to use.</typeparam>
    public interface IProfilePanelControlFactory<in T> where T : SitecoreProfileState
    {
        /// <summary>
        /// Creates a profile control panel.
        /// </summary>
        /// <param name="p_ProfileId">The profile identifier.</param>
        /// <param name="p_Profile">The profile to create the panel for using its domains.</param>
        /// <param name="p_State">The configured or current state of the profile.</param>
        /// <returns>Instantiated panel control.</returns>
        Panel CreateProfilePanel(string p_ProfileId, IItem p_Profile, T p_State);
    }
}
