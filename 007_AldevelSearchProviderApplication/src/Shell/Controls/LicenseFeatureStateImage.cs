using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.XmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// Represents a Sitecore XML control that display an image representing the state of a license feature.
    /// </summary>
    public class LicenseFeatureStateImage : XmlControl
    {
        private readonly ISitecoreContext m_Context;
        /// <summary>
        /// Kept apart from panel visibility so the enabled state survives being hidden and shown
        /// again.
        /// </summary>
        private bool m_IsFeatureEnabled;

        /// <summary>
        /// Gets the border around the image displayed when the feature is enabled.
        /// </summary>
        protected Border EnabledImagePanel;

        /// <summary>
        /// Gets the border around the image displayed when the feature is disabled.
        /// </summary>
        protected Border DisabledImagePanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseFeatureStateImage"/> class.
        /// </summary>
        public LicenseFeatureStateImage()
            : this(new SitecoreContextWrapper())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseFeatureStateImage"/> class.
        /// </summary>
        /// <param name="p_Context">The sitecore context.</param>
        public LicenseFeatureStateImage(ISitecoreContext p_Context)
        {
            Precondition.NotNull(p_Context, () => p_Context);

            m_IsFeatureEnabled = false;
            m_Context = p_Context;
        }

        /// <summary>
        /// Sets whether the represented feature is enabled and updates the display accordingly.
        /// </summary>
        /// <param name="p_IsFeatureEnabled">Indicates whether the represented feature is enabled.</param>
        public void SetIsFeatureEnabled(bool p_IsFeatureEnabled)
        {
            m_IsFeatureEnabled = p_IsFeatureEnabled;

            EnabledImagePanel.Visible = p_IsFeatureEnabled;
            // Always the opposite of the enabled panel, so exactly one image shows while visible.
            DisabledImagePanel.Visible = !EnabledImagePanel.Visible;
        }

        /// <summary>
        /// Explicitly sets the visibility of the <see cref="LicenseFeatureStateImage" /> regardless of whether the feature is enabled.
        /// The latter is still preserved.
        /// </summary>
        /// <param name="p_IsVisible">Indicates whether the <see cref="LicenseFeatureStateImage" /> should be visible.</param>
        public void SetVisibility(bool p_IsVisible)
        {
            if (p_IsVisible)
            {
                // Showing again reapplies the stored enabled state instead of a fixed default.
                SetIsFeatureEnabled(m_IsFeatureEnabled);
            }
            else
            {
                EnabledImagePanel.Visible = false;
                DisabledImagePanel.Visible = false;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="p_Args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(System.EventArgs p_Args)
        {
            base.OnLoad(p_Args);

            // Panel ids get the control id as prefix, set only on the first load to stay stable
            // across events.
            if (!m_Context.ClientPage.IsEvent)
            {
                EnabledImagePanel.ID = ID + "_EnabledImagePanel";
                DisabledImagePanel.ID = ID + "_DisabledImagePanel";
            }
        }
    }
}
