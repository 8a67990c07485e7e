using System;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.States;
using Aldevel.SearchProvider.Applications.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// Represents the postinstallation Wizard.The postinstallation Wizard is responsible
    /// to guide the user through connecting to the Aldevel API and configuring the Aldevel for Sitecore.
    /// To be noted that the sequence of execution of this wizard is hardcoded.
    /// </summary>
    public class PostInstallationWizard : AbstractAldevelConfigurationWizard
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="PostInstallationWizard" /> class.
        /// </summary>
        public PostInstallationWizard()
            : this(new SitecoreContextWrapper(), new AldevelConfigurationWizardState(),
                new CloudPlatformClientFactory(), new AldevelSettings(new SettingsWrapper()), new SheerResponseWrapper())
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PostInstallationWizard" /> class.
        /// </summary>
        /// <param name="p_Context">SitecoreContext instance to call Sitecore context.</param>
        /// <param name="p_WizardState">State of the wizard being run.</param>
        /// <param name="p_CloudPlatformClientFactory">The CloudPlatformClient factory.</param>
        /// <param name="p_AldevelSettings">The configuration settings for Aldevel.</param>
        /// <param name="p_SheerResponse">The sheer response.</param>
        /// <exception cref="ArgumentNullException"><paramref name="p_Context"/> is <c>null</c>.</exception>
        public PostInstallationWizard(ISitecoreContext p_Context, AldevelConfigurationWizardState p_WizardState,
            ICloudPlatformClientFactory p_CloudPlatformClientFactory, IAldevelSettings p_AldevelSettings, ISheerResponse p_SheerResponse)
            : base(p_Context, p_WizardState, p_CloudPlatformClientFactory, p_AldevelSettings, p_SheerResponse)
        {
        }

        /// <summary>
        ///     Raises the <see cref="E:Load" /> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first so that the wizard's buttons exist and are set up before
            // the override hides one of them.
            base.OnLoad(e);

            // Hide Cancel Button
            CancelButton.Visible = false;
        }
    }
}
