using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Shell.Commands;
using Aldevel.SearchProvider.Applications.Utils;

using Sitecore.Shell.Framework.Commands;
using Sitecore.Web.UI.Pages;
using Sitecore.Web.UI.XmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// Defines the dialog for the aldevel configuration tool.
    /// </summary>
    public class ConfigurationDialog : DialogForm
    {
        private readonly IAldevelForSitecoreFeaturesResolver m_AldevelFeaturesResolver;

        /// <summary>
        /// Gets the control containing the elements required to link to the cloud connection wizard.
        /// </summary>
        protected GenericControl ConfigureCloudConnectionListItem;

        /// <summary>
        /// Gets the control containing the elements required to link to the queue wizard.
        /// </summary>
        protected GenericControl ConfigureQueueConnectionListItem;

        /// <summary>
        /// Gets the control containing the elements required to link to the admin service wizard.
        /// </summary>
        protected GenericControl ConfigureAdminServiceConnectionListItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDialog"/> class.
        /// </summary>
        public ConfigurationDialog()
            : this(new SitecoreContextWrapper(), AldevelForSitecoreFeaturesResolver.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDialog"/> class.
        /// </summary>
        /// <param name="p_Context">The Sitecore context.</param>
        /// <param name="p_AldevelFeaturesResolver">Resolves the enabled features.</param>
        public ConfigurationDialog(ISitecoreContext p_Context, IAldevelForSitecoreFeaturesResolver p_AldevelFeaturesResolver)
        {
            Precondition.NotNull(p_Context, () => p_Context);

            // Access is checked in the constructor, so the dialog cannot be built for a user who
            // fails the check.
            SecuredDialogUtilities.ValidateUserAccess(p_Context);
            m_AldevelFeaturesResolver = p_AldevelFeaturesResolver;
        }

        /// <summary>
        /// Executes the OpenConfigureAldevelCloudConnectionWizardCommand resulting in the opening of the cloud connection wizard.
        /// </summary>
        public void OpenConfigureAldevelCloudConnectionWizard()
        {
            ExecuteCommand(new OpenConfigureAldevelCloudConnectionWizardCommand());
        }

        /// <summary>
        /// Executes the OpenConfigureQueueWizardCommand resulting in the opening of the queue wizard.
        /// </summary>
        public void OpenConfigureQueueWizard()
        {
            ExecuteCommand(new OpenConfigureQueueWizardCommand());
        }

        /// <summary>
        /// Executes the OpenConfigureAdminServiceWizardCommand resulting in the opening of the admin service wizard.
        /// </summary>
        public void OpenConfigureAdminServiceWizard()
        {
            ExecuteCommand(new OpenConfigureAdminServiceWizardCommand());
        }

        /// <summary>
        /// Executes the OpenConfigureSitecoreCredentialsWizardCommand resulting in the opening of the Sitecore credentials wizard.
        /// </summary>
        public void OpenConfigureSitecoreCredentialsWizard()
        {
            ExecuteCommand(new OpenConfigureSitecoreCredentialsWizardCommand());
        }

        /// <summary>
        /// Executes the OpenConfigureAldevelCloudOrganizationWizardCommand resulting in the opening of the cloud organization wizard.
        /// </summary>
        public void OpenConfigureAldevelCloudOrganizationWizard()
        {
            ExecuteCommand(new OpenConfigureAldevelCloudOrganizationWizardCommand());
        }

        /// <summary>
        /// Executes the OpenConfigureFarmNameWizardCommand resulting in the opening of the farm name wizard.
        /// </summary>
        public void OpenConfigureFarmNameWizard()
        {
            ExecuteCommand(new OpenConfigureFarmNameWizardCommand());
        }

        /// <summary>Raises the <see cref="E:Load" /> event.</summary>
        /// <param name="p_Args">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);

            // The list items may be absent from the layout, so each one is checked for null before
            // setting visibility.
            if (ConfigureCloudConnectionListItem != null)
            {
                ConfigureCloudConnectionListItem.Visible = m_AldevelFeaturesResolver.IsCloudEnabled();
            }

            if (ConfigureQueueConnectionListItem != null)
            {
                // The queue and admin service wizards are both tied to the on-premise feature.
                ConfigureQueueConnectionListItem.Visible = m_AldevelFeaturesResolver.IsOnPremiseEnabled();
            }

            if (ConfigureAdminServiceConnectionListItem != null)
            {
                ConfigureAdminServiceConnectionListItem.Visible = m_AldevelFeaturesResolver.IsOnPremiseEnabled();
            }
        }

        private void ExecuteCommand(Command p_Command)
        {
            // Commands are run with a null context, so they must not depend on the command
            // context.
            p_Command.Execute(null);
        }
    }
}
